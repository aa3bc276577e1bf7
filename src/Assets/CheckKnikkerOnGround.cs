/*
 * Tracks contact with objects on layer 8: IsOnGround is set when such a collision begins and
 * cleared when one ends.
 */
using UnityEngine;

public class CheckKnikkerOnGround : MonoBehaviour {
	public bool IsOnGround;
	private void Start () {
	
	}
	
	private void Update () {
	
	}

	private void OnCollisionEnter(Collision theCollision)
	{
		if(theCollision.gameObject.layer == 8)
		{
			Debug.Log("Hit the floor");
			IsOnGround = true;
		}
	}

	private void OnCollisionExit(Collision theCollision)
	{
		if(theCollision.gameObject.layer == 8)
		{
			Debug.Log("bounced off the floor");
			IsOnGround = false;
		}
	}
}
