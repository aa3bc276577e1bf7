using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A node of the walking graph. The Inspector fills its connections.
/// </summary>
public class PathNode : MonoBehaviour, IPathNode<PathNode>
{
	public List<PathNode> m_Connections = new List<PathNode>();

	public List<PathNode> Connections
	{
		get { return m_Connections; }
	}

	public Vector3 Position
	{
		get { return transform.position; }
	}

	/// <summary>
	/// A disabled node, or one whose object is inactive, can't be walked through.
	/// </summary>
	public bool Invalid
	{
		get { return !enabled || !gameObject.active; }
	}
}
