/*
 * Plays level "asdf" through typed commands and checks the state that outlives a level load: the
 * florin count, the saved money, the player's item state, a solved riddle and the start-up
 * picture. Each test loads the level with Start, drives it with Do commands such as press, click,
 * button, type, mouse and wait, and reads what was drawn through Shows and GUI.Records. Several
 * tests load the level a second time to see values come back, and call DataBaseScript.ResetAll
 * between loads to begin a new game. The tests share static Engine state, so the assembly runs
 * them one at a time.
 */
using UnityEngine;
using Xunit;

public class GameStateTests : Play
{
	/// <summary>
	/// Read from the running level's GameUIScript, unlike DataBaseScript.LoadMoney, which reads the
	/// saved value.
	/// </summary>
	private static int Florins
	{
		get { return Script<GameUIScript>("Main Camera").NumFlorins; }
	}

	[Fact]
	public void AFlorinPaysOneSavedWithItsSoundVanishesAndStaysGone()
	{
		Start("asdf");
		Do("press Florin1");
		Assert.True(Shows("You picked up a florin!"));
		Clicks(1);
		// A new game starts with 2 florins, as the reset test expects, so one pickup gives 3.
		Assert.Equal(3, Florins);
		Assert.Equal(3, DataBaseScript.LoadMoney());
		Assert.Contains("FlorinPickup", Engine.Sounds);
		Assert.True(Script<Animation>("Florin1").isPlaying);
		// A little over a second after the pickup, the florin can no longer be found, and it stays
		// gone after the level loads again.
		Do("wait 1.1");
		Assert.Null(GameObject.Find("Florin1"));
		Start("asdf");
		Assert.Null(GameObject.Find("Florin1"));
		Assert.NotNull(GameObject.Find("Florin2"));
	}

	[Fact]
	public void TheInventoryShowsTheFlorinsAndTheBookWithItsTwoPages()
	{
		Start("asdf");
		Do("button Inventory");
		Assert.True(Shows("2"));
		Assert.True(Shows("Inventory_StackOpen"));
		Do("button Inventory");
		Assert.False(Shows("InventoryStack"));

		Do("mouse 512 384", "press Book", "click 5 5", "click 5 5", "button Inventory", "mouse 360 290", "mouse 360 290");
		Assert.True(Shows("Inventory_StackBook2"));
		Do("click 360 290");
		Assert.False(Shows("InventoryStack"));
		Do("click 360 290");
		Assert.True(Shows("We believe the Old Catholic view-point to be wrong and want nothing to do with it. This limits the potential of man.\n" +
			"We emphasise man's training by God, the presence of god is in all things to seek the presence of god is to become close with nature."));
		Do("click 360 290");
		Assert.True(Shows("It is the mind and the heart which enabled mankind to partake of divine reality"));
		Do("click 360 290");
		Assert.False(Shows("It is the mind and the heart which enabled mankind to partake of divine reality"));
	}

	[Fact]
	public void TheStartUpPictureFadesOutOnANewGame()
	{
		DataBaseScript.SetJustStartedGame(true);
		Start("asdf");
		// The picture starts fully opaque and is at most about half visible after 5 seconds. After
		// 10.1 seconds in all it is gone and the started flag is cleared.
		Assert.Contains(GUI.Records, r => r.style == "StartUp" && r.color.a > 0.99f);
		Do("wait 5");
		Assert.Contains(GUI.Records, r => r.style == "StartUp" && r.color.a < 0.51f);
		Do("wait 5.1");
		Assert.False(Shows("StartUp"));
		Assert.False(DataBaseScript.GetStartedGameState());
	}

	[Fact]
	public void ValuesSurviveALevelLoadAndResetAllStartsANewGame()
	{
		Start("asdf");
		Do("press Florin1", "click 5 5", "wait 1.1", "press Book", "click 5 5", "click 5 5", "press Anna");
		Clicks(8);
		Do("button Yes", "button ExitButton");
		Assert.Equal("asdf", Application.loadedLevelName);
		Assert.Equal(3, Florins);
		Assert.Equal(1, Script<PlayerScript>("Player").g_ItemState);
		Assert.Null(GameObject.Find("Florin1"));
		Do("press Anna");
		Assert.True(Shows("Before you meet father, do you want a quick game of Noah's Ark?"));

		DataBaseScript.ResetAll();
		Start("asdf");
		Assert.Equal(2, Florins);
		Assert.Equal(0, Script<PlayerScript>("Player").g_ItemState);
		Assert.NotNull(GameObject.Find("Florin1"));
		// Waits as long as the start-up picture took to vanish in the test above.
		Do("wait 10.1", "press Anna");
		Assert.True(Shows("Vincent: Hey Anna, how are you today?"));
	}

	[Fact]
	public void ASpentFlorinStaysSpentAfterAnotherLevel()
	{
		// Four riddles and the grave riddle each buy one letter for 1 florin, so 9 − 5 = 4. The
		// count still holds at 4 after the Memory game exits and the level loads again.
		DataBaseScript.SetMoney(9);
		Start("asdf");
		foreach (string riddle in new[] { "Riddle1", "Riddle2", "Riddle3", "Riddle5" })
		{
			Do("press " + riddle, "button Yes", "button Buy letter for 1 florin", "button Submit", "click 5 5");
		}
		Do("press GraveRiddle", "click 5 5", "button Buy letter for 1 florin", "button Submit", "click 5 5");
		Assert.Equal(4, Florins);
		Do("press NPC_Test", "click 5 5", "click 5 5", "button Memory", "button ExitButton");
		Assert.Equal(4, Florins);
	}

	[Fact]
	public void ANewGameForgetsTheSolvedGraveRiddle()
	{
		Start("asdf");
		// Typing the answer solves the riddle, and pressing it again shows it as solved. After
		// ResetAll, the same press opens the riddle's dialogue again.
		Do("press GraveRiddle", "click 5 5", "type Gravestone", "button Submit", "click 5 5", "press GraveRiddle");
		Assert.True(Shows("You already solved the riddle."));
		Clicks(1);
		DataBaseScript.ResetAll();
		Start("asdf");
		Do("wait 10.1", "press GraveRiddle");
		Assert.True(Shows("Vincent: This looks like a riddle."));
	}
}
