/*
 * Scrolls this object upward at Speed units per second, then loads NextLevel once its height
 * passes YValueToStop or the mouse is clicked.
 */
using UnityEngine;

public class CreditScreenScript : MonoBehaviour {

	public float Speed = 1.0f;
	public float YValueToStop;
	public string NextLevel = "MainMenu";
	public AudioClip EndSound;
	public AudioSource AudioSource;
	private void Start () 
	{
	
	}

	private void Update () 
	{
		transform.position += new Vector3(0,Time.deltaTime * Speed,0);

		if(YValueToStop < transform.position.y || Input.GetMouseButtonDown(0) )
		{
			Application.LoadLevel(NextLevel);
		}
	}
}
