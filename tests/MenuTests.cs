/*
 * Plays the main menu and credits levels through the host. The tests check when buttons appear,
 * that Play, Credits, Skip and Quit act only after a delay, the hover colours of the 3D buttons,
 * and how the credits end.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void PlayStartsANewGameInTheVillageWhenTheVoiceOverEnds()
	{
		// Money is set to 9 first, so the later check for 2 shows that Play resets the saved
		// money.
		DataBaseScript.SetMoney(9);
		Start("MainMenu");
		Do("wait 2");
		// At 2 s the Play button is not drawn yet; by 4 s it can be pressed.
		Assert.False(Shows("Play"));
		Do("wait 2", "button Play");
		Assert.Equal("VoiceOver1", Camera.main.audio.clip.name);
		Assert.True(Camera.main.audio.isPlaying);
		Do("wait 5.5");
		// At 5.5 s after Play the screen is black but the level has not changed; it does 2 s
		// later.
		Assert.True(Shows("Black"));
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Do("wait 2");
		Assert.Equal("asdf", Application.loadedLevelName);
		Assert.Equal(2, DataBaseScript.LoadMoney());
	}

	[Fact]
	public void SkipCreditsAndQuitFadeBeforeTheyAct()
	{
		Start("MainMenu");
		Do("wait 4", "button Play", "wait 1", "button Skip", "wait 2.1");
		Assert.Equal("asdf", Application.loadedLevelName);

		Start("MainMenu");
		// Each menu action waits between 1.5 s and 2.1 s before it acts. The pairs of checks
		// either side pin that delay for Credits and for Quit.
		Do("wait 4", "button Credits", "wait 1.5");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Do("wait 0.6");
		Assert.Equal("Credits", Application.loadedLevelName);

		Start("MainMenu");
		Do("wait 4", "button Quit", "wait 1.5");
		Assert.False(Engine.QuitRequested);
		Do("wait 0.6");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void ThreeDButtonsTurnRedOnHoverAndAClickOnOneActs()
	{
		Start("MainMenu");
		// The 3D button is magenta at rest, red while hovered, and magenta again after the mouse
		// leaves.
		Assert.Equal(Color.magenta, Script<Renderer>("QuitButton").material.color);
		Do("hover QuitButton");
		Assert.Equal(Color.red, Script<Renderer>("QuitButton").material.color);
		Do("leave");
		Assert.Equal(Color.magenta, Script<Renderer>("QuitButton").material.color);
		Do("press QuitButton", "wait 2.1");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void CreditsRiseUntilTheirStopThenTheMenuLoads()
	{
		Start("Credits");
		float y = At("Credits").y;
		Do("wait 5");
		// The credits rise about one unit per second, checked to one decimal. The menu returns
		// between 5 s and 12.1 s.
		Assert.Equal(y + 5, At("Credits").y, 1);
		Assert.Equal("Credits", Application.loadedLevelName);
		Do("wait 7.1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void AClickEndsTheCredits()
	{
		Start("Credits");
		// A click anywhere on the screen leaves the credits at once.
		Do("click 5 5");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}
}
