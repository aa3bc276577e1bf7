using UnityEngine;
using System.Collections.Generic;

public class PathFinderScript : MonoBehaviour
{
	//an inner class used to store paths
	class APath
	{
		/// <summary>
		/// Each instance gets a new list, so paths never share node storage.
		/// </summary>
		public List<NodeScript> Nodes = new List<NodeScript>();
	}

	// Use this for initialization
	void Start ()
	{	
	}
	
	// Update is called once per frame
	void Update ()
	{	
	}

	static void DoStep(List<APath> Paths, APath ThePath)
	{	

	}

	public static Transform[] GetPath(NodeScript a_From, NodeScript a_To)
	{
		return null;
	}
}
