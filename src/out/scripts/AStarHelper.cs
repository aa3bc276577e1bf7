using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A* over the connections of path nodes, by the straight-line distance between their positions.
/// </summary>
public static class AStarHelper
{
	/// <summary>
	/// The nodes from aFrom to aTo, both included, along the shortest path that skips invalid nodes; null where none joins them.
	/// </summary>
	public static List<T> Calculate<T>(T aFrom, T aTo) where T : class, IPathNode<T>
	{
		List<T> open = new List<T>();
		HashSet<T> closed = new HashSet<T>();
		Dictionary<T, T> cameFrom = new Dictionary<T, T>();
		Dictionary<T, float> costFromStart = new Dictionary<T, float>();
		Dictionary<T, float> estimate = new Dictionary<T, float>();

		open.Add(aFrom);
		costFromStart[aFrom] = 0;
		estimate[aFrom] = Vector3.Distance(aFrom.Position, aTo.Position);

		while (open.Count > 0)
		{
			T current = open[0];
			foreach (T node in open)
			{
				if (estimate[node] < estimate[current])
				{
					current = node;
				}
			}

			if (current == aTo)
			{
				List<T> path = new List<T>();
				for (T node = aTo; node != null; node = cameFrom.ContainsKey(node) ? cameFrom[node] : null)
				{
					path.Insert(0, node);
				}
				return path;
			}

			open.Remove(current);
			closed.Add(current);

			foreach (T next in current.Connections)
			{
				if (next == null || next.Invalid || closed.Contains(next))
				{
					continue;
				}

				float cost = costFromStart[current] + Vector3.Distance(current.Position, next.Position);
				if (!open.Contains(next))
				{
					open.Add(next);
				}
				else if (cost >= costFromStart[next])
				{
					continue;
				}

				cameFrom[next] = current;
				costFromStart[next] = cost;
				estimate[next] = cost + Vector3.Distance(next.Position, aTo.Position);
			}
		}

		return null;
	}
}
