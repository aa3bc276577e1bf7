using UnityEngine;

public class KnikkerShadowScript : MonoBehaviour {
	
	public GameObject Knikker;
	
	public Vector3 offset;
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Follows Knikker each frame at a fixed world offset, leaving its own rotation unchanged.
		transform.position = Knikker.transform.position + offset;
	}
}
