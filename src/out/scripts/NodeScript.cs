using UnityEngine;

/// <summary>
/// Links are one-way, so two-way travel needs each node listing the other.
/// </summary>
public class NodeScript : MonoBehaviour
{
	//storing the nodes this node is connected to
	public NodeScript[] ConnectedNodes;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
