using UnityEngine;

/// <summary>
/// A hotspot of the village: clicking it walks the player to its node; on arrival the camera fades to the
/// hotspot's camera position and, where the hotspot is a door, the player stands at the next room's node.
/// </summary>
public class ButtonScript : MonoBehaviour
{
	public PathNode TargetNode;
	public GameObject CamPos;
	public PathNode NextRoomNode;

	void OnMouseDown()
	{
		PlayOnMouseFunction();
	}

	public void PlayOnMouseFunction()
	{
		PlayerScript player = GameObject.Find("Player").GetComponent<PlayerScript>();
		player.GotoNode(TargetNode, this);
	}

	/// <summary>
	/// Called by the player when he reaches the target node.
	/// </summary>
	public void PlayerReachedDestination(PlayerScript aPlayer)
	{
		if (CamPos == null)
		{
			return;
		}

		CameraScript cam = (CameraScript)Camera.main.GetComponent(typeof(CameraScript));
		cam.FadeToObject(CamPos, gameObject, aPlayer, NextRoomNode != null ? "EnterNextRoom" : "");
	}

	/// <summary>
	/// Sent by the camera while the screen is black.
	/// </summary>
	void EnterNextRoom(PlayerScript aPlayer)
	{
		aPlayer.transform.position = NextRoomNode.transform.position;
		aPlayer.SetCurrentNode(NextRoomNode);
	}
}
