/*
 * Each frame, sets this object's material main texture to the day or night texture, following the
 * day flag held in DataBaseScript.
 */
using UnityEngine;

public class ChangeSkyScript : MonoBehaviour {
	public Texture m_DayTexture;
	public Texture m_NightTexture;

	private void Start () {
	
	}
	
	private void Update () {

		if (DataBaseScript.GetDayState ()) {
			renderer.material.SetTexture("_MainTex", m_DayTexture);
		} else {
			renderer.material.SetTexture("_MainTex", m_NightTexture);
		}
	}
}
