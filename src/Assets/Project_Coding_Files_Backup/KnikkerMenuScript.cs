using UnityEngine;

/// <summary>
/// Holds no fields. Start, Update and OnGUI have empty bodies.
/// </summary>
public class KnikkerenMenuScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnGUI() {
	}
}
