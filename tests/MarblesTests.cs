/*
 * Drives the marbles level through the host and checks turns, scoring, the computer's shot, the
 * win screen and the shadow. RollAtThePot turns the pot's position into a mouse position and a
 * hold time, so the player's marble ends its roll at the pot. Game reads the level's game script
 * fresh on every access, so each read sees its current PlayerTurn.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MarblesTests : Play
{
	private static KnikkerGameScript Game
	{
		get { return Script<KnikkerGameScript>("KnikkerGame"); }
	}

	private static void StartMarbles()
	{
		Start("Knikkeren");
		Assert.True(Shows("StartMenu"));
		Do("button StartMenuButton");
	}

	/// <summary>On the player's turn: the mouse behind the marble, away from the pot, held as long as the roll needs.</summary>
	private static void RollAtThePot()
	{
		// Polls one frame at a time until PlayerTurn reads 1, so the roll is never made during the
		// computer's turn.
		while (Game.PlayerTurn != 1)
		{
			Host.Frames(1);
		}
		Host.Frames(20);
		Vector3 marble = At("Marble");
		Vector3 toPot = At("Pot") - marble;
		// Dropping the height keeps the aim and the hold time in the ground plane.
		toPot.y = 0;
		Vector3 aim = marble - toPot.normalized * 5;
		Camera cam = Camera.main;
		// The sine over cosine is tan 30°, so this is the half-height of the view at ground level.
		// For a camera 10 units up it gives about 5.77. The mapping treats the camera as looking
		// straight down over the world origin.
		float halfHeight = cam.transform.position.y * Mathf.Sin(30 * Mathf.Deg2Rad) / Mathf.Cos(30 * Mathf.Deg2Rad);
		float halfWidth = halfHeight * Screen.width / Screen.height;
		// World x is mapped across the width. World z is subtracted from Screen.height, so a
		// larger z gives a smaller mouse y.
		Do(string.Format("mouse {0} {1}", (aim.x / halfWidth + 1) * Screen.width / 2, Screen.height - (aim.z / halfHeight + 1) * Screen.height / 2), "hold");
		// a roll travels HitPower^2 power^2 / (2 Damping) = 25 power^2; power grows by a second a second held
		Host.Frames((int)System.Math.Round(Mathf.Sqrt(toPot.magnitude / 25) / Host.Step) - 1);
		Do("release");
	}

	[Fact]
	public void AMarbleRestingAtThePotForASecondScores()
	{
		StartMarbles();
		RollAtThePot();
		// Right after release, PlayerTurn is expected to read 200, not 1 or 2.
		Assert.Equal(200, Game.PlayerTurn);
		Do("wait 5");
		Assert.Contains(GUI.Records, r => r.style == "ScorePoints" && r.texture == "Score1");
		// After the score the marble no longer sits within 5 units of the pot.
		Assert.True((At("Marble") - At("Pot")).magnitude > 5);
	}

	[Fact]
	public void TheComputerAimsAtThePotOnItsTurn()
	{
		StartMarbles();
		// An arbitrary short roll, so that the turn passes to the computer.
		Do("wait 0.5", "mouse 900 100", "hold", "wait 0.3", "release");
		Assert.Equal(200, Game.PlayerTurn);
		Do("wait 2");
		Vector3 before = At("Marble");
		Assert.Equal(2, Game.PlayerTurn);
		Do("wait 8");
		Assert.Equal(1, Game.PlayerTurn);
		Assert.Contains("GOGO PLAYER", Engine.Log);
		// The computer's roll must leave the marble closer to the pot than it was before its turn.
		Assert.True((At("Marble") - At("Pot")).magnitude < (before - At("Pot")).magnitude);
	}

	[Fact]
	public void FiveMarblesWinTheGameAndTheButtonGoesBackToTheVillage()
	{
		StartMarbles();
		for (int i = 0; i < 5; i++)
		{
			RollAtThePot();
			Do("wait 3");
		}
		Assert.True(Shows("Congratulations!\n\nYou won!"));
		Do("button StartMenuButton");
		Assert.Equal("asdf", Application.loadedLevelName);
	}

	[Fact]
	public void TheShadowFollowsTheMarbleAndExitGoesBackToTheVillage()
	{
		StartMarbles();
		Do("wait 0.5", "mouse 900 100", "hold", "wait 0.3", "release", "wait 0.2");
		// The shadow's position must equal the marble's position plus its offset exactly, 0.2 s
		// into a roll.
		Assert.Equal(At("Marble") + Script<KnikkerShadowScript>("MarbleShadow").offset, At("MarbleShadow"));
		Do("button ExitButton");
		Assert.Equal("asdf", Application.loadedLevelName);
	}
}
