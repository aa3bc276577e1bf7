// The example host's levels: the objects that Unity's scenes would hold, built in code, with the fields the
// Inspector would set. Textures are blank placeholders and clips are silent, of a given length.
using System.Linq;
using UnityEngine;

public static partial class Levels
{
	/// <summary>
	/// Maps a level name to the code that builds it; the village is named "asdf". An unknown name
	/// only logs and builds nothing.
	/// </summary>
	public static void Build(string level)
	{
		switch (level)
		{
			case "MainMenu": MainMenu(); break;
			case "Credits": Credits(); break;
			case "asdf": Village(); break;
			case "Memory": Memory(); break;
			case "Knikkeren": Knikkeren(); break;
			case "CycleThrower": CycleThrower(); break;
			case "Form": Form(); break;
			default: Debug.Log("Level '" + level + "' is not known"); break;
		}
	}

	/// <summary>
	/// The position is set in world space before the parent is attached.
	/// </summary>
	public static GameObject Make(string name, float x, float y, float z, GameObject parent = null)
	{
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y, z);
		if (parent != null) o.transform.parent = parent.transform;
		return o;
	}

	public static Texture2D Tex(string name)
	{
		// A blank 4x4 texture without mipmaps; only its name matters, since the host prints it.
		Texture2D t = new Texture2D(4, 4, TextureFormat.RGB24, false);
		t.name = name;
		return t;
	}

	public static Texture2D[] Textures(string name, int count)
	{
		// Textures("Score", 3) gives Score0, Score1 and Score2.
		return Enumerable.Range(0, count).Select(i => Tex(name + i)).ToArray();
	}

	public static AudioClip Clip(string name, float seconds)
	{
		// Mono at 44100 Hz, so the sample count is seconds × 44100, truncated: 0.2 s gives 8820
		// samples.
		return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
	}

	public static GUIStyle Style(string name, Texture2D background = null)
	{
		GUIStyle s = new GUIStyle();
		// The style's name is what Host prints in brackets and what its button command can match.
		s.name = name;
		s.normal.background = background;
		return s;
	}

	public static AudioSource Source(GameObject o, AudioClip clip)
	{
		AudioSource a = o.AddComponent<AudioSource>();
		a.clip = clip;
		return a;
	}

	public static Animation Anim(GameObject o, string clip, float seconds)
	{
		// An existing Animation is reused, so several calls put their clips on one component.
		Animation a = o.GetComponent<Animation>() ?? o.AddComponent<Animation>();
		AnimationClip c = new AnimationClip();
		c.name = clip;
		c.length = seconds;
		a.AddClip(c, clip);
		return a;
	}

	public static Camera MainCamera(float x, float y, float z, float pitch)
	{
		GameObject o = Make("Main Camera", x, y, z);
		// The MainCamera tag is what Camera.main looks for.
		o.tag = "MainCamera";
		// Pitch turns about x; 90 looks straight down, as in the marble and circle levels.
		o.transform.rotation = Quaternion.Euler(pitch, 0, 0);
		// This AudioSource is the one CameraScript's PlayFlorinPickupSound plays through audio.
		o.AddComponent<AudioSource>();
		return o.AddComponent<Camera>();
	}

	static void MainMenu()
	{
		MainCamera(0, 1, -10, 0).gameObject.AddComponent<CameraScript>().FadeTexture = Tex("Black");
		AudioSource music = Source(Make("Music", 0, 0, 0), Clip("MenuMusic", 120));
		// The menu music starts as the level is built and runs 120 s.
		music.Play();

		GameObject menu = Make("Menu", 0, 0, 0);
		menu.AddComponent<GUITexture>().texture = Tex("MenuBackground");
		Game_Main_menu_Script m = menu.AddComponent<Game_Main_menu_Script>();
		m.g_Play_Button = Style("Play");
		m.g_Quit_Button = Style("Quit");
		m.g_Credit_Button = Style("Credits");
		m.g_Skip_Button = Style("Skip");
		m.ButtonSize = new Vector2(200, 60);
		m.ButtonOffset = new Vector2(0, 20);
		m.CreditsButtonSize = new Vector2(160, 50);
		m.CreditsButtonPos = new Vector2(0, 250);
		m.SkipsButtonSize = new Vector2(100, 50);
		m.SkipButtonPos = new Vector2(900, 700);
		m.g_IntroMaxCounter = 3;
		m.g_IntroMaxFadeCounter = 1;
		m.m_VoiceSound = Clip("VoiceOver1", 5);
		m.m_SecondAudioSource = music;
		m.g_StartButtonScript = MenuButton("StartButton", 2, -3, LanguageScript.eStrings.MENU_START);
		m.g_CreditsButtonScript = MenuButton("CreditsButton", 1, 0, LanguageScript.eStrings.NO_STRING);
		m.g_QuitButtonScript = MenuButton("QuitButton", 0, 3, LanguageScript.eStrings.MENU_EXIT);
	}

	/// <summary>
	/// A clickable menu entry with a renderer, the scene number it goes to and its click sound; a
	/// TextMesh and SetTextScript are added only for a label other than NO_STRING, so the credits
	/// button shows no text.
	/// </summary>
	static MainMenuButtonScript MenuButton(string name, int scene, float x, LanguageScript.eStrings label)
	{
		GameObject o = Make(name, x, 0, 0);
		o.AddComponent<MeshRenderer>();
		MainMenuButtonScript b = o.AddComponent<MainMenuButtonScript>();
		b.mGotoScene = scene;
		b.ClickSound = Source(o, Clip("Click", 0.2f));
		if (label != LanguageScript.eStrings.NO_STRING)
		{
			o.AddComponent<TextMesh>();
			o.AddComponent<SetTextScript>().Text = label;
		}
		return b;
	}

	static void Credits()
	{
		MainCamera(0, 0, -10, 0);
		// The credits start at y -6, and CreditScreenScript is given 6 as the y to stop at.
		GameObject credits = Make("Credits", 0, -6, 0);
		credits.AddComponent<TextMesh>().text = "Vincent: a game about the young Vincent van Gogh. Thanks for playing!";
		credits.AddComponent<MeshRenderer>();
		CreditScreenScript c = credits.AddComponent<CreditScreenScript>();
		c.YValueToStop = 6;
		c.EndSound = Clip("CreditsEnd", 2);
		// A source with no clip; the credit script is handed EndSound separately.
		c.AudioSource = Source(credits, null);
	}

	static void Memory()
	{
		MainCamera(0, 0, -20, 0);
		// Registered so that a Resources lookup of this name finds the clip.
		Resources.Register("Sounds_cardflip_01", Clip("Sounds_cardflip_01", 0.3f));
		GameObject cards = Make("Cards", 0, 0, 0);
		string[] animals = { "Lion", "Elephant", "Giraffe", "Zebra", "Camel", "Dove" };
		// Twelve cards, two per animal: i / 2 picks the animal and i % 2 + 1 numbers the copy. i =
		// 7 gives "Zebra 2" at x = -7.5 + 3 × 1 = -4.5 and y -2, since i is 6 or more.
		for (int i = 0; i < animals.Length * 2; i++)
		{
			GameObject card = Make(animals[i / 2] + " " + (i % 2 + 1), -7.5f + 3 * (i % 6), i < 6 ? 2 : -2, 0, cards);
			card.AddComponent<MeshRenderer>().material.mainTexture = Tex(animals[i / 2]);
			// Both cards of a pair carry the same Type, i / 2.
			card.AddComponent<MemoryCardScript>().Type = i / 2;
		}

		MemoryScript m = Make("Memory", 0, 0, 0).AddComponent<MemoryScript>();
		m.AllCards = cards;
		// Two stacks, at x -12 and 12, in the order player then computer.
		m.PlayerStacks = new[] { Make("PlayerStack", -12, -4, 0).transform, Make("ComputerStack", 12, -4, 0).transform };
		ScoreBoxes(m);
		// Score0 to Score10, eleven textures.
		m.ScoreTexture = Textures("Score", 11);
	}

	/// <summary>The score boxes, the Exit button and the start menu, which Noah's Ark and marbles name alike.</summary>
	static void ScoreBoxes(MonoBehaviour game)
	{
		// Fields are set by name through reflection, so the game class needs all nine as public
		// fields, and ExitButtonPos below; a missing one makes GetField return null and SetValue
		// throw. Each style is named after its field without "custom": customScore2 gives Score2.
		foreach (string field in new[] { "customScore", "customScorePoints", "customScoreActive", "customScore2", "customScorePoints2", "customScoreActive2", "ExitButton", "StartMenu", "StartMenuButton" })
		{
			game.GetType().GetField(field).SetValue(game, Style(field.Replace("custom", "")));
		}
		game.GetType().GetField("ExitButtonPos").SetValue(game, new Vector3(10, 700, 0));
	}

	static void Knikkeren()
	{
		// From y 40 the camera looks straight down.
		MainCamera(0, 40, 0, 90);
		GameObject game = Make("KnikkerGame", 0, 0, 0);
		game.AddComponent<AudioSource>();
		KnikkerGameScript k = game.AddComponent<KnikkerGameScript>();
		k.ArrowProjectionTex1 = Tex("ArrowPlayer");
		k.ArrowProjectionTex2 = Tex("ArrowTheo");
		k.m_ArrowProjector = Make("ArrowProjector", 0, 5, 0).AddComponent<Projector>();
		k.Hand = Make("Hand", 0, 0, 0);
		Anim(k.Hand, "push", 0.5f);
		k.HandMesh = Make("HandMesh", 0, 0, 0, k.Hand);
		k.HandMesh.AddComponent<SkinnedMeshRenderer>();
		k.HandArrowRotator = Make("HandArrowRotator", 0, 0, 0, k.Hand);
		k.HandArrowTop = Make("HandArrowTop", 0, 0, 1, k.HandArrowRotator);
		k.HandArrow = Make("HandArrow", 0, 1, 0, k.Hand);
		k.HandArrow.AddComponent<Projector>();
		k.SpawnCube = Make("SpawnCube", 0, 0, 0);
		// The spawn area is 6 by 6 and flat.
		k.SpawnCube.transform.localScale = new Vector3(6, 0, 6);
		k.KnikkerPotje = Make("Pot", -10, 0, 0);
		k.KnikkerPotje.AddComponent<MeshRenderer>();
		k.playerBall = Make("Marble", 0, 0, 0);
		k.playerBall.AddComponent<MeshRenderer>();
		k.playerBall.AddComponent<Rigidbody>();
		k.g_KnikkerOnGroundScript = k.playerBall.AddComponent<CheckKnikkerOnGround>();
		k.DampingFactor = 8;
		k.g_HitPower = 20;
		k.MaxBallVelocityCap = 30;
		k.AIPowerTweakValue = 22;
		k.g_Gravity = 0;
		k.HitMarbleSound = Clip("HitMarble", 0.3f);
		ScoreBoxes(k);
		k.MenuText = Style("MenuText");
		// Six score textures, Score0 to Score5.
		k.ScoreTexture = Textures("Score", 6);

		GameObject ground = Make("Ground", 0, -0.5f, 0);
		ground.layer = 8;
		// Rigid bodies never collide here, so the marble is told once, at build time, that it
		// touched the ground, an object on layer 8.
		k.playerBall.SendMessage("OnCollisionEnter", new Collision(ground));
		GameObject shadow = Make("MarbleShadow", 0, 0, 0);
		shadow.AddComponent<MeshRenderer>();
		KnikkerShadowScript s = shadow.AddComponent<KnikkerShadowScript>();
		s.Knikker = k.playerBall;
		s.offset = new Vector3(0.2f, -0.4f, 0.2f);
	}

	static void CycleThrower()
	{
		MainCamera(0, 20, 0, 90);
		GameObject thrower = Make("CircleThrower", 0, 0, 0);
		thrower.transform.localScale = new Vector3(5, 1, 5);
		CreateCircleScript c = thrower.AddComponent<CreateCircleScript>();
		c.g_Player1Ground = Shown("Player1Ground", 0, 0, 0);
		// The two player grounds also get a MeshFilter, whose vertex count Look prints.
		c.g_Player1Ground.AddComponent<MeshFilter>();
		c.g_Player2Ground = Shown("Player2Ground", 0, 0, 0);
		c.g_Player2Ground.AddComponent<MeshFilter>();
		c.g_GroundBorder1 = Shown("GroundBorder", 0, 0, 0);
		c.g_UVScrollingBorder = Shown("AngleSlider", 0, 0, 0);
		c.g_BackgroundGround = Shown("Ground", 0, 0, 0);
		c.g_mouseThingy = Shown("Aim", 0, 0, 0);
		c.g_HorBackgroundSlider = Shown("HorizontalSlider", 0, 1, -6);
		c.g_VerBackgroundSlider = Shown("VerticalSlider", 6, 1, 0);
		c.g_HorFrontSlider = Shown("HorizontalSliderKnob", 0, 1, -6);
		c.g_VerFrontSlider = Shown("VerticalSliderKnob", 6, 1, 0);
		c.g_Knife = Shown("Knife", 0, 8, 0);
		c.g_Angle = 120;
	}

	/// <summary>
	/// An object with a MeshRenderer, so Look counts it as shown.
	/// </summary>
	static GameObject Shown(string name, float x, float y, float z)
	{
		GameObject o = Make(name, x, y, z);
		o.AddComponent<MeshRenderer>();
		return o;
	}

	static void Form()
	{
		MainCamera(0, 0, -10, 0);
		// The skin is empty apart from its name.
		GUISkin skin = new GUISkin();
		skin.name = "FormSkin";
		Make("Form", 0, 0, 0).AddComponent<FormScript>().customSkin = skin;
	}
}
