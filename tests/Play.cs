using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the levels that the example builds, with the example host's commands, from a new game.
/// </summary>
public abstract class Play : IDisposable
{
	/// <summary>
	/// Every test starts from a new game with seed 1, a cleared database and English.
	/// </summary>
	protected Play()
	{
		UnityEngine.Random.seed = 1;
		DataBaseScript.ResetAll();
		DataBaseScript.SetJustStartedGame(false);
		LanguageScript.GetSingleton().SetLanguage(1);
	}

	protected static void Start(string level)
	{
		Host.Start(level);
	}

	protected static void Do(params string[] commands)
	{
		foreach (string c in commands)
		{
			Host.Execute(c);
		}
	}

	/// <summary>
	/// A click at 5,5 advances the open dialogue one line.
	/// </summary>
	protected static void Clicks(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Host.Execute("click 5 5");
		}
	}

	/// <summary>True where the last frame drew this text, or a control of this style or texture.</summary>
	protected static bool Shows(string what)
	{
		// Text, style and texture all count as a match, so a style name can stand for a drawn
		// control.
		return GUI.Records.Any(r => r.text == what || r.style == what || r.texture == what);
	}

	protected static T Script<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static Vector3 At(string name)
	{
		return GameObject.Find(name).transform.position;
	}

	public void Dispose()
	{
		// A logged exception fails the test even when its asserts passed.
		Assert.DoesNotContain(Engine.Log, line => line.StartsWith("Exception"));
	}
}
