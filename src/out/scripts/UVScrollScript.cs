using UnityEngine;

public class UVScrollScript : MonoBehaviour
{
	private Vector2 g_Offset;
	public float g_Speed = 1.0f;

	// Use this for initialization
	void Start ()
	{
		g_Offset = new Vector2(0, 0);
	}

	// Update is called once per frame
	void Update ()
	{
		g_Offset.y -= Time.deltaTime * g_Speed;
		// Keeps y in [0,1) so the offset never grows large, and the loop covers steps over 1. At
		// speed 1 it scrolls one full texture per second.
		while (g_Offset.y < 0)
		{
			g_Offset.y += 1;
		}
		renderer.material.SetTextureOffset("_MainTex", g_Offset);
	}
}
