/*
 * Checks single behaviours in several levels. These are the knife thrower, localized text meshes,
 * the hover glow, river scrolling, flower colour and the cow's random start, the windmill fade,
 * screen capture onto a plane, and a text form.
 */
using UnityEngine;
using Xunit;

public class OtherTests : Play
{
	[Fact]
	public void TheKnifeFallsToTheAimedPointAndComesBack()
	{
		Start("CycleThrower");
		Vector3 knife = At("Knife");
		Assert.False(Script<Renderer>("Knife").enabled);
		// Three clicks in a row: the first shows the horizontal slider, the second the vertical
		// one, and the third throws.
		Do("click 700 300", "wait 0.3");
		Assert.True(Script<Renderer>("HorizontalSlider").enabled);
		Do("click 700 300", "wait 0.2");
		Assert.True(Script<Renderer>("VerticalSlider").enabled);
		Do("click 700 300", "wait 2.8");
		Vector3 fallen = At("Knife");
		Do("wait 0.1");
		// The knife is at rest 3.3 s after the throw, at ground height to two decimals and within
		// 0.05 of the aim.
		Assert.True((At("Knife") - fallen).magnitude < 0.01f);
		Assert.Equal(At("Ground").y, fallen.y, 2);
		Assert.True((fallen - At("Aim")).magnitude < 0.05f);
		Do("wait 0.2");
		// The knife is back at its start 0.2 s after landing.
		Assert.Equal(knife, At("Knife"));
		Assert.Equal(123, Script<MeshFilter>("Player1Ground").mesh.vertices.Length);
		Assert.Equal(243, Script<MeshFilter>("Player2Ground").mesh.vertices.Length);
		Mesh ground = Script<MeshFilter>("Player1Ground").mesh;
		Do("wait 0.1");
		// A destroyed Unity object converts to false, so the ground mesh is gone 0.1 s later.
		Assert.False((bool)ground);
	}

	[Fact]
	public void TextMeshesFollowTheLanguageWithAMarkedFallback()
	{
		Start("MainMenu");
		Assert.Equal("Start", Script<TextMesh>("StartButton").text);
		// The constructor chose language 1; language 0 swaps the menu texts.
		Do("language 0");
		Assert.Equal("Begin", Script<TextMesh>("StartButton").text);
		Assert.Equal("Stop", Script<TextMesh>("QuitButton").text);
		// A string with no Dutch entry falls back to its key with a language prefix.
		Assert.Equal("DUTCH: NO_STRING", LanguageScript.GetSingleton().GetLocalizedString(LanguageScript.eStrings.NO_STRING));
	}

	[Fact]
	public void TheGlowPulsesWhileHoveredAndResetsOnExit()
	{
		Start("asdf");
		Do("hover ChurchWindow");
		Color first = Script<Renderer>("ChurchWindow").material.color;
		Do("wait 0.2");
		Color later = Script<Renderer>("ChurchWindow").material.color;
		// While hovered the red channel goes above 1 and the colour keeps changing. Leaving resets
		// it to plain white.
		Assert.True(first.r > 1);
		Assert.NotEqual(first, later);
		Do("leave");
		Assert.Equal(Color.white, Script<Renderer>("ChurchWindow").material.color);
	}

	[Fact]
	public void TheRiverScrollsTheFlowersAreColouredAndTheCowStartsAtRandom()
	{
		Start("asdf");
		float offset = Script<Renderer>("River").material.GetTextureOffset("_MainTex").y;
		Do("wait 0.25");
		// The river offset falls one unit per second, wrapped into [0, 1). For example, 0.1
		// becomes Repeat(-0.15, 1) = 0.85.
		Assert.Equal(Mathf.Repeat(offset - 0.25f, 1), Script<Renderer>("River").material.GetTextureOffset("_MainTex").y, 2);
		Assert.Equal(new Color(1, 0.9f, 0.2f), Script<Renderer>("Flowers").material.color);
		float cow = Script<Animation>("Cow")["idle"].time;
		UnityEngine.Random.seed = 2;
		Start("asdf");
		// A different seed must start the cow's idle animation at a different time.
		Assert.NotEqual(cow, Script<Animation>("Cow")["idle"].time, 2);
	}

	[Fact]
	public void TheWindmillSoundFadesOutAfterAClick()
	{
		Start("asdf");
		Do("wait 0.5");
		Assert.Equal(1, Script<AudioSource>("Windmill").volume);
		Do("press Windmill", "wait 0.5");
		// Half a second after the press, the volume has fallen from 1 to between 0.4 and 0.5.
		Assert.InRange(Script<AudioSource>("Windmill").volume, 0.4f, 0.5f);
	}

	[Fact]
	public void TheScreenIsCapturedOntoThePlaneAfterEachRender()
	{
		Start("asdf");
		Texture first = Script<Renderer>("CapturePlane").material.mainTexture;
		Assert.Equal(Screen.width, first.width);
		// The captured texture is screen-wide and applied, and each later render puts a new
		// texture object on the plane.
		Assert.True(((Texture2D)first).applied);
		Do("wait 0.1");
		Assert.NotSame(first, Script<Renderer>("CapturePlane").material.mainTexture);
	}

	[Fact]
	public void TheFormTakesTypedTextAndSubmitOpensTheURL()
	{
		Start("Form");
		// Each click focuses a field before its text is typed.
		Do("click 500 100", "type Vincent", "click 500 160", "type Zundert", "button Submit");
		Assert.Equal("Vincent", Script<FormScript>("Form").Name);
		Assert.Equal("Zundert", Script<FormScript>("Form").Address);
		Assert.Contains("submit!", Engine.Log);
		Assert.Contains("http://unity3d.com/", Engine.OpenedURLs);
	}
}
