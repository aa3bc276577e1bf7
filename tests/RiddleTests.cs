/*
 * Plays the village riddles through the host. It checks answering, reward and saving, wrong
 * answers and retries, submitting with Return, and buying letters with florins. Florins reads the
 * camera's UI script, so each read sees the current count.
 */
using UnityEngine;
using Xunit;

public class RiddleTests : Play
{
	private static int Florins
	{
		get { return Script<GameUIScript>("Main Camera").NumFlorins; }
	}

	[Fact]
	public void TheTypedAnswerEarnsASavedFlorinAndSolvesTheRiddleForGood()
	{
		Start("asdf");
		Do("press Riddle1", "button Yes", "type florin");
		// The typed answer is drawn with a space after each letter.
		Assert.True(Shows("f l o r i n "));
		Do("button Submit");
		Assert.True(Shows("Well done, Vincent. I've been stuck on that one all morning."));
		// Play starts with 2 florins; a right answer adds one, both on screen and in the saved
		// money.
		Assert.Equal(3, Florins);
		Assert.Equal(3, DataBaseScript.LoadMoney());
		Clicks(1);
		Do("press Riddle1");
		Assert.True(Shows("Thanks again, Vincent. Isn't there somewhere you should be?"));
		// A restarted level keeps the reward and does not pay again.
		Start("asdf");
		Assert.Equal(3, Florins);
	}

	[Fact]
	public void AWrongAnswerEarnsNothingAndCanBeTriedLater()
	{
		Start("asdf");
		Do("press Riddle2", "button Yes", "type forgivenest", "button Submit");
		Assert.True(Shows("Was that too difficult for you, Vincent? Maybe you should think about it and try again later."));
		Assert.Equal(2, Florins);
		Clicks(1);
		// The same riddle can be answered again after a wrong try, and a capitalised answer is
		// accepted.
		Do("press Riddle2", "button Yes", "type Forgiveness", "button Submit");
		Assert.Equal(3, Florins);
	}

	[Fact]
	public void ReturnSubmitsTheAnswer()
	{
		Start("asdf");
		Do("press Riddle3", "button Yes", "type Riddle", "key Return");
		Assert.True(Shows("Well done, Vincent. I've been stuck on that one all morning."));
	}

	[Fact]
	public void BuyingALetterRevealsItForAFlorinWhileFlorinsLast()
	{
		Start("asdf");
		// Each purchase costs one florin. With 2 florins the first buy reveals G, and the second
		// reveals e at both of its places. A third buy at 0 florins changes nothing.
		Do("press GraveRiddle", "click 5 5", "button Buy letter for 1 florin");
		Assert.True(Shows("G _ _ _ _ _ _ _ _ _ "));
		Assert.Equal(1, Florins);
		Do("button Buy letter for 1 florin");
		Assert.True(Shows("G _ _ _ e _ _ _ _ e "));
		Assert.Equal(0, Florins);
		Do("button Buy letter for 1 florin");
		Assert.True(Shows("G _ _ _ e _ _ _ _ e "));
		Assert.Equal(0, Florins);
	}

	[Fact]
	public void TheCaretSkipsBoughtLettersInTheStarsRiddle()
	{
		Start("asdf");
		// One purchase reveals the letter at both of its places, and the word typed afterwards is
		// still accepted.
		Do("press Riddle5", "button Yes", "button Buy letter for 1 florin");
		Assert.True(Shows("S _ _ _ s "));
		Do("type Star", "button Submit");
		Assert.True(Shows("Well done, Vincent. I've been stuck on that one all morning."));
	}

	[Fact]
	public void TheGraveRiddlePaysAFlorinWithItsSound()
	{
		Start("asdf");
		Do("press GraveRiddle", "click 5 5", "type Gravestone", "button Submit");
		Assert.True(Shows("That was correct!\nYou found a florin!"));
		// The grave riddle plays its pickup sound and saves the florin.
		Assert.Contains("FlorinPickup", Engine.Sounds);
		Assert.Equal(3, DataBaseScript.LoadMoney());
	}
}
