using UnityEngine;

/// <summary>
/// A camera position of a room.
/// </summary>
public class CamPosScript : MonoBehaviour
{
	/// <summary>
	/// The camera takes this object's position and rotation.
	/// </summary>
	public void ApplyToCamera(Camera aCamera)
	{
		aCamera.transform.position = transform.position;
		aCamera.transform.rotation = transform.rotation;
	}
}
