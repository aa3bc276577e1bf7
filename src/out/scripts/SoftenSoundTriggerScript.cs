using UnityEngine;

public class SoftenSoundTriggerScript : MonoBehaviour
{
	public float SoftenSpeed = 1.0f;
	public AudioSource SoftenSound;

	bool Started = false;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// At SoftenSpeed 1, a full-volume sound goes silent one second after the first click.
		if (Started && SoftenSound.volume >= 0.0f)
		{
			SoftenSound.volume -= Time.deltaTime * SoftenSpeed;
		}
	}

	/// <summary>
	/// OnMouseDown needs a collider on this object.
	/// </summary>
	void OnMouseDown()
	{
		Started = true;
	}
}
