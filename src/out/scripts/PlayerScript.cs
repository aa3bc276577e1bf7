using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Class which handles movement and animation of the player.
/// </summary>
public class PlayerScript : MonoBehaviour
{	
	/// <summary>
	/// Starting node(from node) of the playerpath
	/// </summary>
	public PathNode from;
	
	/// <summary>
	/// Ending node(to node) of the playerpath
	/// </summary>
	public PathNode to;
	
	/// <summary>
	/// Array of nodes which indicate the player path
	/// </summary>
	public PathNode[] path;
	
	/// <summary>
	/// Index of current node
	/// </summary>
	private int thisIdx = 0;
	
	/// <summary>
	/// Index of next node
	/// </summary>
	private int nextIdx = 0;

	/// <summary>
	/// Distance interpolated between 2 nodes
	/// </summary>
	private float pct = 0;

	/// <summary>
	/// The last visited node
	/// </summary>
	public PathNode CurrentNode;

	private ButtonScript mUsedButton;

	private bool mIsIdle;

	public int g_ItemState;

	public GameObject InvisibleFatherMesh;

	/// <summary>
	/// Called at first frame.
	/// Finds the pathnodes in the scene and calculates the path between nodes.
	/// </summary>
	void Start()
	{
		// The path is precomputed only when both ends are assigned.
		if (from != null && to != null)
		{
			print("from: " + from.name + " to: " + to.name);
			
			// Call Astar calculation
			List<PathNode> pathList = AStarHelper.Calculate<PathNode>(from, to);
			
			// Save array path
			StorePath(pathList);
		}

		g_ItemState = DataBaseScript.LoadItems();
		// The saved name must match a scene object carrying PathNode; the player starts on it.
		string nodeName = DataBaseScript.LoadNode();
		GameObject node = GameObject.Find(nodeName);
		CurrentNode = (PathNode)node.GetComponent("PathNode");
		transform.position = node.transform.position;
		print("Loaded player position as " + node.name);

		if (DataBaseScript.HasInteractedWithTheo() > 0)
		{
			DataBaseScript.SetHasInteractedWithTheo(1);
			InvisibleFatherMesh.SetActiveRecursively(true);
		}

		//place the camera
		if (DataBaseScript.GetCamPosName().Length > 0)
		{
			print("Loaded camera position as " + DataBaseScript.GetCamPosName());
			Camera cam0 = GameObject.Find("Main Camera").camera;
			Camera cam1 = GameObject.Find("Main OverlayCamera").camera;
			Camera cam2 = GameObject.Find("Main PerspectiveCamera").camera;
			// The perspective camera takes the full pose from CamPosScript if present, else only
			// height and rotation. The main camera takes the whole position, the overlay only the
			// height.
			GameObject camPos = GameObject.Find(DataBaseScript.GetCamPosName());
			CamPosScript cps = camPos.GetComponent<CamPosScript>();
			if (cps)
			{
				cps.ApplyToCamera(cam2);
			}
			else
			{
				cam2.transform.position = new Vector3(cam2.transform.position.x,camPos.transform.position.y,cam2.transform.position.z);
				cam2.transform.rotation = camPos.transform.rotation;
			}
			cam0.transform.position = camPos.transform.position;
			cam1.transform.position = new Vector3(cam1.transform.position.x,camPos.transform.position.y,cam1.transform.position.z);
		}
	}
	
	void OnGUI()
	{
		//blocker for all clicks to scene but not to the GUI

		if (path != null && path.Length > 0)
		{
			// An empty GUIStyle draws nothing, so this invisible full-screen button swallows
			// clicks while the player walks.
			GUI.Button(new Rect(0, 0, Screen.width, Screen.height), "", new GUIStyle());
		}
	}

	void Update()
	{
		/// <summary>
		/// Movement of the player, using Astar algorithm. Also checks for idle player state
		/// to set default animations.
		/// </summary>  
		if (path != null && path.Length > 0)
		{
			float dis; 
			Vector3 diff = path[thisIdx].transform.position - path[nextIdx].transform.position;	

			//get the distance to the next node
			dis = diff.magnitude;			
			
			// Speed is 4 units per second along the path.
			pct += (Time.deltaTime * 4.0f);
			
			//is the player between the 2 nodes?
			while (pct > dis)
			{
				// The loop can pass several nodes in one frame. For example, pct 2 with segments
				// of 1.5 and 3 leaves 0.5 into the second, drawn at 0.5/3 of it.
				pct -= dis;
				thisIdx = nextIdx;
				nextIdx++;

				CurrentNode = path[thisIdx];
				
				// A one-node path has distance 0, so its first frame ends here and notifies the
				// button.
				if (nextIdx >= path.Length)
				{
					//stop the path
					path = null;
					thisIdx = 0;
					nextIdx = 0;
					pct = 0;
					
					if (mUsedButton != null)
					{
						mUsedButton.PlayerReachedDestination(this);
					}
					mUsedButton = null;
					
					break;
				}
				else
				{
					diff = path[thisIdx].transform.position - path[nextIdx].transform.position;				
					dis = diff.magnitude;
				}
			}

			//still got an active path?
			if (path != null && nextIdx >= path.Length)
			{
				path = null;
			}
			
			//still moving?
			if (path != null) 
			{
				// pct/dis is the fraction of the current segment covered.
				transform.position = Vector3.Lerp(path[thisIdx].transform.position , path[nextIdx].transform.position , (pct/dis));
				// Y stays at the player's height, so turning never tilts the model.
				transform.LookAt(new Vector3(path[nextIdx].transform.position.x, transform.position.y, path[nextIdx].transform.position.z));
			}

			// mIsIdle changes only when a child Animation exists, so animations switch only on a
			// change between moving and idle.
			if (mIsIdle)
			{
				ResumeAnimations();
			}
		}
		else 
		{
			if (!mIsIdle)
			{
				StopAnimations();
			}
		}
		
	}	
	
	/// <summary>
	/// Stores every node from the path in an array. 
	/// </summary>
	/// <param name="pathList">
	/// A list of nodes that strings all nodes from the path, includes a start and end node.
	/// </param>
	void StorePath(List<PathNode> pathList)
	{	
		// Validate pathlist
		if (pathList != null)
		{
			//get nodes and transfer them into an array
			path = new PathNode[pathList.Count];
			// A null list leaves the current path untouched. An empty one becomes an empty array,
			// which Update treats as no path.
			int idx = 0;
			foreach (PathNode node in pathList)
			{
				path[idx] = node;
				idx++;
			}
			
			//Reset
			thisIdx = 0;
			// thisIdx != nextIdx marks the player as moving for GotoNode.
			nextIdx = 1;
			pct = 0;
			
			// Set player to end node if path is too short
			if (path.Length < 2)
			{
				// For length 1 both indices are 0, so Update finishes at once.
				nextIdx = 0;
			}
		}
	}
	
	/// <summary>
	/// Internally called when a button is clicked.
	/// </summary>
	/// <param name="aNode">
	/// Destination node from Astar.
	/// </param>
	public void GotoNode(PathNode aNode, ButtonScript aUsedButton)
	{
		//don't let the player re-enter the goto while he's moving...
		if (thisIdx != nextIdx)
		{
			// thisIdx == nextIdx only while idle: both are 0 after arrival or before any path.
			return;
		}

		mUsedButton = aUsedButton;

		//first time set current node to where we are standing...
		if (CurrentNode == null)
		{
			// With no start node yet, the path runs from the destination to itself.
			CurrentNode = aNode;
		}
		
		if (CurrentNode != null)
		{
			print("GotoNode " + aNode.name);

			//get path with A*
			List<PathNode> list = AStarHelper.Calculate<PathNode>(CurrentNode, aNode);
			if (list != null)  
			{
				print("solved: " + list.Count);
				StorePath(list);
			}
			else 
			{
				// No path found is treated as arrival, so the button is notified at once.
				mUsedButton.PlayerReachedDestination(this);
			}
		}
	}
	
	public void FollowPath(Transform[] a_Path)
	{
	}

	public void SetCurrentNode(PathNode node)
	{
		CurrentNode = node;
		print("setting node to " + node.name);
	}

	public void StopAnimations()
	{
		Animation[] lstAnimations = GetComponentsInChildren<Animation>();
		foreach (Animation anim in lstAnimations) {
			anim.CrossFade("idle");
			mIsIdle = true;
			print("To idle");
		}
	}

	public void ResumeAnimations()
	{
		Animation[] lstAnimations = GetComponentsInChildren<Animation>();
		foreach (Animation anim in lstAnimations) {
			anim.CrossFade("run");
			mIsIdle = false;
			print("To run");
		}
	}
}
