using UnityEngine;

/// <summary>
/// The main camera: fades the screen to black and back, moving to a camera position while black.
/// </summary>
public class CameraScript : MonoBehaviour
{
	public Texture FadeTexture;
	public float FadeSpeed = 1.0f;
	public AudioClip FlorinPickupSound;

	private float mAlpha;
	private float mFadeDirection;
	private GameObject mFadeTarget;
	private GameObject mMessageReceiver;
	private object mMessageValue;
	private string mMessage;

	/// <summary>
	/// Fades out, moves the camera to aObject (through its CamPosScript where it has one), sends aMessage with
	/// aValue to aReceiver where one is given, and fades in.
	/// </summary>
	public void FadeToObject(GameObject aObject, GameObject aReceiver, object aValue, string aMessage)
	{
		mFadeTarget = aObject;
		mMessageReceiver = aReceiver;
		mMessageValue = aValue;
		mMessage = aMessage;
		mFadeDirection = 1.0f;
	}

	/// <summary>
	/// Fades to black and stays black.
	/// </summary>
	public void fadeOut()
	{
		mFadeTarget = null;
		mFadeDirection = 1.0f;
	}

	public void PlayFlorinPickupSound()
	{
		audio.PlayOneShot(FlorinPickupSound);
	}

	void Update()
	{
		mAlpha = Mathf.Clamp01(mAlpha + mFadeDirection * FadeSpeed * Time.deltaTime);

		if (mAlpha >= 1.0f && mFadeDirection > 0)
		{
			mFadeDirection = 0;

			if (mFadeTarget != null)
			{
				CamPosScript cps = mFadeTarget.GetComponent<CamPosScript>();
				if (cps)
				{
					cps.ApplyToCamera(camera);
				}
				else
				{
					transform.position = mFadeTarget.transform.position;
					transform.rotation = mFadeTarget.transform.rotation;
				}

				if (mMessageReceiver != null && mMessage.Length > 0)
				{
					mMessageReceiver.SendMessage(mMessage, mMessageValue);
				}

				mFadeTarget = null;
				mFadeDirection = -1.0f;
			}
		}
		else if (mAlpha <= 0.0f)
		{
			mFadeDirection = 0;
		}
	}

	void OnGUI()
	{
		if (mAlpha > 0.0f)
		{
			GUI.color = new Color(1, 1, 1, mAlpha);
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), FadeTexture);
			GUI.color = new Color(1, 1, 1, 1);
		}
	}
}
