/*
 * Plays the Memory level through the host. It checks pair matching and stacking, where each side's
 * stack lies, the random layout, the computer's memory of revealed cards, and the exits. Stacked
 * asks the named card's script whether that card has been moved to a stack.
 */
using UnityEngine;
using Xunit;

public class MiniGameTests : Play
{
	private static bool Stacked(string card)
	{
		return Script<MemoryCardScript>(card).IsStacked();
	}

	private static void StartMemory()
	{
		Start("Memory");
		// StartMemory requires this exact intro text before it presses the start button.
		Assert.True(Shows("You are about to play a game of Arc van Noah against your sister Anna.\nClick on cards with the left mouse button to flip them.\nMatch the animals on the cards to win that pair.\nThe player with the most pairs wins."));
		Do("button StartMenuButton");
	}

	[Fact]
	public void APairGoesToThePlayersStackAndScores()
	{
		StartMemory();
		Do("press Lion 1", "press Lion 2", "wait 2");
		Assert.True(Stacked("Lion 1"));
		Assert.True(Stacked("Lion 2"));
		// The player's stack lies left of x = -10 and the computer's lies right of x = 10.
		Assert.True(At("Lion 1").x < -10);
		Assert.Contains(GUI.Records, r => r.style == "ScorePoints" && r.texture == "Score1");
		Assert.True(Shows("ScoreActive"));
	}

	[Fact]
	public void TheCardsArePlacedAtRandom()
	{
		Start("Memory");
		Vector3 lion = At("Lion 1");
		// The base constructor seeds with 1, so seed 2 must give a different layout.
		UnityEngine.Random.seed = 2;
		Start("Memory");
		Assert.NotEqual(lion, At("Lion 1"));
		// The predicate passes if any of seeds 1, 2 or 3 moves Dove 2 off (-7.5, 2, 0). The card
		// therefore has no fixed slot.
		Assert.Contains(new[] { 1, 2, 3 }, seed =>
		{
			UnityEngine.Random.seed = seed;
			Start("Memory");
			return At("Dove 2") != new Vector3(-7.5f, 2, 0);
		});
	}

	[Fact]
	public void AMismatchPassesTheTurnAndTheComputerTakesAPairItRemembers()
	{
		StartMemory();
		Do("press Lion 1", "press Zebra 1", "wait 0.7");
		Assert.True(Shows("ScoreActive2"));
		// After 2.3 s in total the mismatched cards are turned back, not stacked.
		Do("wait 1.6");
		Assert.False(Stacked("Lion 1"));
		Do("wait 5");
		Assert.True(Shows("ScoreActive"));
		// The player's second mismatch reveals Lion 2. Within 8 s the computer takes the Lion
		// pair, because it has seen both cards.
		Do("press Lion 2", "press Dove 1", "wait 8");
		Assert.True(Stacked("Lion 1"));
		Assert.True(Stacked("Lion 2"));
		Assert.True(At("Lion 1").x > 10);
		Assert.Contains(GUI.Records, r => r.style == "ScorePoints2" && r.texture != "Score0");
	}

	[Fact]
	public void WhenAllCardsAreStackedTheWinnerIsShownAndBackGoesToTheVillage()
	{
		StartMemory();
		// Six matched pairs stack every card, which ends the game.
		foreach (string animal in new[] { "Lion", "Elephant", "Giraffe", "Zebra", "Camel", "Dove" })
		{
			Do("press " + animal + " 1", "press " + animal + " 2", "wait 2");
		}
		Assert.True(Shows("You won!"));
		Do("button StartMenuButton");
		Assert.Equal("asdf", Application.loadedLevelName);
	}

	[Fact]
	public void ExitLeavesNoahsArkForTheVillage()
	{
		StartMemory();
		Do("button ExitButton");
		Assert.Equal("asdf", Application.loadedLevelName);
	}
}
