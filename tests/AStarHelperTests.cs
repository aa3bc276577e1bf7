using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The scene lives in Engine's static lists, so these tests share it; that is why the assembly
/// turns test parallelization off.
/// </summary>
public class AStarHelperTests
{
	private readonly Dictionary<string, PathNode> mNodes = new Dictionary<string, PathNode>();

	// A at the origin, D ten to the right: three short steps through B and F just off the line, or two long ones
	// through C far off it, which are joined first.
	public AStarHelperTests()
	{
		Node("A", 0, 0);
		Node("B", 3, 1);
		Node("F", 6, 1);
		Node("C", 5, 8);
		Node("D", 10, 0);
		// E joins nothing, so no path ever reaches it.
		Node("E", 20, 20);
		Join("A", "C");
		Join("C", "D");
		Join("A", "B");
		Join("B", "F");
		Join("F", "D");
	}

	private void Node(string name, float x, float z)
	{
		mNodes[name] = Levels.Make(name, x, 0, z).AddComponent<PathNode>();
	}

	private void Join(string a, string b)
	{
		// Joins go both ways, so a path can be asked for from either end.
		mNodes[a].m_Connections.Add(mNodes[b]);
		mNodes[b].m_Connections.Add(mNodes[a]);
	}

	private string Path(string from, string to)
	{
		List<PathNode> path = AStarHelper.Calculate<PathNode>(mNodes[from], mNodes[to]);
		return path == null ? null : string.Join(" ", path.Select(n => n.name));
	}

	[Fact]
	public void TakesTheShorterOfTwoRoutes()
	{
		// A B F D is about 3.2 + 3 + 4.1 = 10.3 long, A C D about 9.4 + 9.4 = 18.9, so the route
		// joined first loses.
		Assert.Equal("A B F D", Path("A", "D"));
		Assert.Equal("D F B A", Path("D", "A"));
	}

	[Fact]
	public void GoesAroundAnInactiveOrDisabledNode()
	{
		mNodes["B"].gameObject.active = false;
		Assert.Equal("A C D", Path("A", "D"));
		// With the object active again, the disabled component alone must still block B.
		mNodes["B"].gameObject.active = true;
		mNodes["B"].enabled = false;
		Assert.Equal("A C D", Path("A", "D"));
	}

	[Fact]
	public void GivesNullWhereNoPathJoinsTheNodes()
	{
		Assert.Null(Path("A", "E"));
		// With B and C both disabled, nothing is left between A and D.
		mNodes["B"].enabled = false;
		mNodes["C"].enabled = false;
		Assert.Null(Path("A", "D"));
	}

	[Fact]
	public void FromANodeToItselfIsThatNode()
	{
		Assert.Equal("A", Path("A", "A"));
	}
}
