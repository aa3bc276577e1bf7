using UnityEngine;

public class RandomAnimationTimeScript : MonoBehaviour
{
	public int m_MaxTime = 10;

	// Use this for initialization
	void Start ()
	{
		// Integer Range excludes the maximum, so m_MaxTime 10 gives a start of 0.000 to 9.999
		// seconds and copies don't animate in step.
		animation["idle"].time = Random.Range(0, m_MaxTime * 1000) / 1000.0f;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
