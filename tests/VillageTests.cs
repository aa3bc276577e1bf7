/*
 * Plays the village level through the host. It covers walking along node paths and changing rooms,
 * restoring the saved node and camera, the dialogue chains of the teacher, father, Anna, Theo and
 * the ending, picking up items, and hover highlights. Many tests set saved flags in DataBaseScript
 * before Start, so the level loads in a later story state. Clicks(n) advances n dialogue lines.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class VillageTests : Play
{
	private static PlayerScript Player
	{
		get { return Script<PlayerScript>("Player"); }
	}

	[Fact]
	public void ADoorWalksVincentTheShortestWayThenTheCameraFadesToTheNextRoom()
	{
		Start("asdf");
		Do("press VGH-VanGoghRoomToVGH-Entry1");
		// Pressing the door plans a three-node path from the start node, through the bed, to the
		// door.
		Assert.Equal(new[] { "StartNode", "VGH-VanGoghRoomBed", "VGH-VanGoghRoomDoor" }, Player.path.Select(n => n.name));
		Assert.Contains("To run", Engine.Log);
		// While Vincent walks, a button as wide as the screen with an empty style is drawn.
		Assert.Contains(GUI.Records, r => r.kind == "Button" && r.rect.width == Screen.width && r.style == "");
		Do("wait 1");
		Assert.NotEqual(At("StartNode"), At("Player"));
		Do("wait 1.5");
		// Timeline: walking by 1 s, black by 2.5 s, and the camera and player in the next room by
		// 4 s, with the animation ending back in idle.
		Assert.True(Shows("Black"));
		Do("wait 1.5");
		Assert.Equal(At("VGH-Entry1CamPos"), At("Main Camera"));
		Assert.Equal(At("VGH-Entry1ToRoom"), At("Player"));
		Assert.Equal("VGH-Entry1ToRoom", Player.CurrentNode.name);
		Assert.Equal("To idle", Engine.Log.Last(l => l.StartsWith("To ")));
	}

	[Fact]
	public void TheSavedNodeAndCameraPositionAreRestored()
	{
		DataBaseScript.SetNode("VGH-Garden3");
		DataBaseScript.SetCamPosName("VGH-Garden3CamPos");
		Start("asdf");
		Assert.Equal(At("VGH-Garden3"), At("Player"));
		Assert.Equal(At("VGH-Garden3CamPos"), At("Main Camera"));
		// Both the main camera and the perspective camera move to the saved camera position.
		Assert.Equal(At("VGH-Garden3CamPos"), At("Main PerspectiveCamera"));
	}

	[Fact]
	public void TheTeacherGradesTheAnswersThenOpensTheHallDoor()
	{
		Start("asdf");
		Do("press Teacher");
		Assert.True(Shows("Greetings, Vincent."));
		Clicks(2);
		Do("button Vincent Willem van Gogh");
		// Each answer is judged as correct or incorrect right away. With these three answers the
		// final grade is B.
		Assert.True(Shows("That is correct!"));
		Clicks(1);
		Do("button September 1862");
		Assert.True(Shows("That is incorrect..."));
		Clicks(1);
		Do("button 30th March 1853");
		Clicks(1);
		Assert.True(Shows("Your grade is: B"));
		Clicks(2);
		Do("wait 3");
		// After the grade the player is moved to the node leading further into the hall.
		Assert.Equal("VGH-Entry1ToEntry2", Player.CurrentNode.name);
		Assert.Equal(At("VGH-Entry1CamPos"), At("Main Camera"));
	}

	[Fact]
	public void TheFatherSendsVincentToClassThenHomeForTheBook()
	{
		Start("asdf");
		Do("press Father");
		Assert.True(Shows("Theodorus: Hello Vincent, don't you have class right now?"));
		Clicks(1);
		// Without the teacher flag the father says one line, and the next click closes the
		// dialogue.
		Assert.DoesNotContain(GUI.Records, r => r.style == "Label");

		DataBaseScript.SetHasSpokenWithTeacher(1);
		Do("press Father");
		Clicks(9);
		Assert.True(Shows("Vincent: I will return home at once to find it."));
		Clicks(1);
		// Pressing the father again repeats his last line until the book is held.
		Do("press Father");
		Assert.True(Shows("Vincent: I will return home at once to find it."));
		Clicks(1);

		// Picking up the book changes the father's opening question.
		Do("press Book", "click 5 5", "click 5 5", "press Father");
		Assert.True(Shows("Do you have the book?"));
	}

	[Fact]
	public void AtTheGraveTheFatherReadsThePassageNightFallsAndTheChurchMusicPlays()
	{
		DataBaseScript.SetHasSpokenWithTeacher(1);
		DataBaseScript.SetItems(1);
		Start("asdf");
		Do("press Father");
		Clicks(9);
		Do("button Yes");
		Clicks(1);
		// This choice gets the reread hint, but the scene still goes on to the grave.
		Do("button The mind and the heart restricted mankind to partake of divine reality.");
		Assert.True(Shows("Maybe you should read the book again, Vincent."));
		Clicks(1);
		Do("wait 3");
		Assert.Equal(At("VGC-GraveCamPos"), At("Main Camera"));
		Do("wait 3.1");
		Assert.True(Shows("Theodorus:\nThe mind and the heart enabled mankind to partake of divine reality; although your time with us was short we shall never forget you."));
		Clicks(1);
		Do("wait 0.1");
		Assert.Equal("NightSky", Script<Renderer>("Sky").material.mainTexture.name);
		Assert.True(Script<AudioSource>("ChurchMusic").isPlaying);
		// The church music has started exactly once. The next click saves the grave visit.
		Assert.Equal(1, Engine.Sounds.Count(s => s == "ChurchMusic"));
		Clicks(1);
		Assert.Equal(1, DataBaseScript.HasBeenToGrave());

		Do("press Father");
		Clicks(1);
		Assert.True(Shows("Theodorus: Yes, Vincent. I wanted to ask you if you still wanted to go bird watching with me later."));
		Clicks(4);
		// Once he has been to the grave, the father offers bird watching, and four clicks save
		// that talk.
		Assert.Equal(1, DataBaseScript.HasSpokenToFatherAfterGrave());
	}

	[Fact]
	public void AnnaTalksThenPlaysNoahsArkWithTheNodeAndCameraSaved()
	{
		Start("asdf");
		Do("press Anna");
		Clicks(8);
		Assert.True(Shows("Before you meet father, do you want a quick game of Noah's Ark?"));
		Do("button Yes");
		Assert.Equal("Memory", Application.loadedLevelName);
		// Going to Memory saves the current node and camera, for the return to the village.
		Assert.Equal("StartNode", DataBaseScript.LoadNode());
		Assert.Equal("VGH-Entry1CamPos", DataBaseScript.GetCamPosName());
	}

	[Fact]
	public void TheBookIsPickedUpAndTheInventoryButtonBlinks()
	{
		Start("asdf");
		Do("press Book", "click 5 5");
		Assert.Equal(1, Player.g_ItemState);
		Assert.Equal(1, DataBaseScript.LoadItems());
		Assert.Null(GameObject.Find("Book"));
		Assert.True(Shows("Perhaps I should read the book."));
		Do("wait 1");
		Assert.True(Shows("InventoryButtonHover"));
		Do("wait 1");
		Assert.True(Shows("InventoryButton"));
		Do("click 5 5", "wait 1");
		Assert.True(Shows("InventoryButton"));
	}

	[Fact]
	public void AfterTheGraveTheoPlaysMarblesAndTheFatherComesHome()
	{
		DataBaseScript.SetHasBeenToGrave(1);
		DataBaseScript.SetHasSpokenToFatherAfterGrave(1);
		Start("asdf");
		// The invisible father appears only after the talk with Theo and the marbles game.
		Assert.Null(GameObject.Find("InvisibleFatherMesh"));
		Do("press Theo");
		Assert.True(Shows("Theo: Hey Vincent, did you visit our brother's grave with Father?"));
		Clicks(3);
		Do("button Yes");
		Assert.Equal("Knikkeren", Application.loadedLevelName);
		Do("button ExitButton");
		Assert.Equal("asdf", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("InvisibleFatherMesh"));
	}

	[Fact]
	public void BeforeTheGraveTheoOnlyAsksToPlay()
	{
		Start("asdf");
		Do("press Theo");
		Assert.True(Shows("Hey Vincent, do you want to play Knikkeren?"));
		Do("button No");
		// Answering No does not count as having talked with Theo.
		Assert.Equal(0, DataBaseScript.HasInteractedWithTheo());
		Assert.Null(GameObject.Find("InvisibleFatherMesh"));
	}

	[Fact]
	public void TheEndingGoesBirdWatchingBackToTheBedroomAndToTheCredits()
	{
		Start("asdf");
		Do("press NPC_Stupid");
		// Early on, this character only sends Vincent home.
		Assert.True(Shows("Vincent: I'm late for class, I should go home."));
		Clicks(1);

		// With both flags set, the restarted level offers the final scene. It steps through the
		// final camera, the voice-over, the crows painting, the bedroom talk and the final
		// painting to the credits.
		DataBaseScript.SetHasSpokenToFatherAfterGrave(1);
		DataBaseScript.SetHasInteractedWithTheo(1);
		Start("asdf");
		Do("press InvisibleFatherMesh");
		Assert.True(Shows("Theodorus: Hello Vincent, are you ready to go bird watching?"));
		Clicks(2);
		Do("wait 3");
		Assert.Equal(At("FinalCamPos"), At("Main Camera"));
		Do("wait 3.1");
		Assert.Equal("VoiceOver2", Script<AudioSource>("VoiceOver").clip.name);
		Do("wait 3");
		Assert.True(Shows("CrowsPainting"));
		Do("wait 3.1");
		Assert.True(Shows("Theodorus: Come, Vincent, we should get back. It's getting late."));
		Clicks(1);
		Do("wait 6.1");
		Assert.Equal(At("VGH-VanGoghRoomFINALCamPos"), At("Main Camera"));
		Assert.True(Shows("Theo: So, Vincent, how was your day?"));
		Clicks(2);
		Do("wait 2");
		Assert.True(Shows("FinalPainting"));
		// The final Vincent is fully opaque by the time the final painting shows.
		Assert.Equal(1, Script<Renderer>("FinalVincent").material.color.a);
		Do("wait 2.1");
		Clicks(1);
		Do("wait 1.1");
		Assert.Equal("Credits", Application.loadedLevelName);
	}

	[Fact]
	public void TheGraveTheLithographsAndTheFlorinTutorialShowTheirLines()
	{
		Start("asdf");
		Do("press Grave");
		Assert.True(Shows("Here Lies\nVincent Van Gogh\n30th March 1852\nRest In Peace"));
		Clicks(1);
		Do("hover Lithograph5");
		// Hovering a lithograph enables its highlight renderer, and leaving disables it.
		Assert.True(Script<Renderer>("Lithograph5Highlight").enabled);
		Do("press Lithograph5");
		Assert.True(Shows("A picture of my mother, Anna."));
		Clicks(1);
		Do("leave");
		Assert.False(Script<Renderer>("Lithograph5Highlight").enabled);
		Do("press FlorinTutorial");
		Assert.True(Shows("Is that a florin on the floor? I better pick it up."));
		Clicks(1);
		// The tutorial line is gone after one click.
		Assert.False(Shows("Is that a florin on the floor? I better pick it up."));
	}

	[Fact]
	public void HoveringACharacterSwapsItsTexture()
	{
		Start("asdf");
		Do("hover Anna");
		Assert.Equal("AnnaHighlight", Script<Renderer>("Anna").material.mainTexture.name);
		Do("leave");
		Assert.Equal("AnnaNormal", Script<Renderer>("Anna").material.mainTexture.name);
	}

	[Fact]
	public void TheTestCharacterShowsItsLocalizedLinesAndButtons()
	{
		Start("asdf");
		Do("press NPC_Test");
		Clicks(1);
		// Language 1 from the constructor gives English-prefixed test strings.
		Assert.True(Shows("ENGLISH: TEST_STRING2"));
		Clicks(1);
		Do("button Go away!");
		// "Go away!" closes the menu without offering the games.
		Assert.False(Shows("Marbles"));
		Do("press NPC_Test");
		Clicks(2);
		Do("button Memory");
		Assert.Equal("Memory", Application.loadedLevelName);
	}
}
