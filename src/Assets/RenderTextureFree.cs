/*
 * Copies screen pixels into a new RGB24 texture without mipmaps; the overload with no arguments
 * captures the full screen at the texture origin.
 */
using UnityEngine;

public class RenderTextureFree
{
	static Texture2D tex2D;
	static Texture tex;
	
	
	public static Texture Capture()
	{
		return Capture( new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		
	}
	
	public static Texture Capture(Rect captureZone, int destX, int destY)
	{
		// The texture is enlarged by destX and destY so that pixels written at that offset fit: a
		// 100x50 zone at (10, 5) needs 110x55.
		Texture2D tex2D = new Texture2D(Mathf.RoundToInt(captureZone.width)+destX, Mathf.RoundToInt(captureZone.height)+destY, TextureFormat.RGB24, false);
		tex2D.ReadPixels(captureZone, destX, destY, false);
		tex2D.Apply();
		return tex2D;
	}
}
