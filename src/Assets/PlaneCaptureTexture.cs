/*
 * Each time this camera finishes rendering, copies the whole screen into a new texture and makes
 * it g_Plane's main texture.
 */
using UnityEngine;

public class PlaneCaptureTexture : MonoBehaviour 
{
	public GameObject g_Plane;


	public float refresh = 1.0f;

	// Use this for initialization
	void Start () 
	{
	}
	
	void SimulateRenderTexure() 
	{
		renderer.material.mainTexture =RenderTextureFree.Capture();
	}

	void OnPostRender()
	{
		g_Plane.renderer.material.mainTexture = RenderTextureFree.Capture();
	}

}
