using UnityEngine;

/// <summary>
/// Only holds a Hand reference. Start and Update are empty.
/// </summary>
public class LoadBar : MonoBehaviour {

	public GameObject Hand;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
