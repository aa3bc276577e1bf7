// The example host: does Unity's part as a console program. It builds each level in code (Levels), runs frames at
// a fixed step, turns typed commands into mouse, key and text input, and after each command prints what a player
// would see: the GUI drawn in the last frame, new log lines (repeats folded), sounds, a level loaded, a quit or a
// URL opened.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// All state is static and shared by Start, Execute and Show: the writer and how far the engine's
/// log, sound and URL lists have been printed. Start resets it and has to run before Execute.
/// </summary>
public static class Host
{
	/// <summary>
	/// One frame is 1/60 s, so "wait 0.5" runs Math.Round(0.5 / Step) = 30 frames.
	/// </summary>
	public const float Step = 1.0f / 60;

	private static TextWriter sOut = TextWriter.Null;
	/// <summary>
	/// Counts of Engine.Log, Engine.Sounds and Engine.OpenedURLs already printed; Show prints only
	/// the entries past them.
	/// </summary>
	private static int sLogShown, sSoundsShown, sURLsShown;
	private static string sLevelShown;

	public static void Run(string level, TextReader input, TextWriter output)
	{
		Start(level, output);
		string line;
		// Ends on a quit, or when ReadLine gives null at the end of input; each command is echoed
		// before it runs.
		while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
		{
			sOut.WriteLine("> " + line);
			Execute(line);
		}
	}

	/// <summary>Builds the level and runs its first frame.</summary>
	public static void Start(string level, TextWriter output = null)
	{
		sOut = output ?? TextWriter.Null;
		// Invariant culture makes float.Parse and the printed numbers use a '.' whatever the
		// machine's settings.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.LevelBuilder = Levels.Build;
		Engine.QuitRequested = false;
		Engine.Log.Clear();
		Engine.Sounds.Clear();
		Engine.OpenedURLs.Clear();
		sLogShown = sSoundsShown = sURLsShown = 0;
		// Set to the level so that Show doesn't print the level line written below a second time.
		sLevelShown = level;
		Input.SetButton(false);
		Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		Engine.LoadLevel(level);
		sOut.WriteLine("level: " + level);
		// One frame so that the GUI records and the log exist before Show prints them.
		Frames(1);
		Show();
	}

	public static void Execute(string line)
	{
		// At most two parts, the command and the rest of the line, so "type a b" keeps its space.
		string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		string arg = words.Length > 1 ? words[1] : "";
		switch (words[0])
		{
			case "wait":
				Frames((int)Math.Round(float.Parse(arg) / Step));
				break;
			case "mouse":
				MoveMouse(arg);
				Frames(1);
				break;
			case "hold":
				Input.SetButton(true);
				Frames(1);
				break;
			case "release":
				Input.SetButton(false);
				Frames(2);
				break;
			case "click":
				MoveMouse(arg);
				Click();
				break;
			case "button":
				// Matches the first button drawn in the last frame, by its text or by its style's
				// name.
				GUI.Record b = GUI.Records.FirstOrDefault(r => r.kind == "Button" && (r.text == arg || r.style == arg));
				if (b == null)
				{
					sOut.WriteLine("no button " + arg);
					return;
				}
				// The rect's centre is in GUI coordinates, which is what MoveMouse expects.
				MoveMouse(b.rect.center.x + " " + b.rect.center.y);
				Click();
				break;
			case "press":
			case "hover":
				GameObject o = GameObject.Find(arg);
				if (o == null)
				{
					sOut.WriteLine("no object " + arg);
					return;
				}
				// The object is put under the mouse directly; the mouse position is left as it
				// was.
				Engine.MouseOver = o;
				if (words[0] == "press") Click();
				else Frames(1);
				break;
			case "leave":
				Engine.MouseOver = null;
				Frames(1);
				break;
			case "type":
				// One character per frame through inputString, then one more frame after the last.
				foreach (char c in arg)
				{
					Input.inputString = c.ToString();
					Frames(1);
				}
				Frames(1);
				break;
			case "key":
				// Key names match case-insensitively; an unknown name throws from Enum.Parse.
				Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
				Frames(2);
				break;
			case "language":
				LanguageScript.GetSingleton().SetLanguage(int.Parse(arg));
				Frames(1);
				break;
			case "look":
				Look();
				// look and unknown commands return before Show, so nothing else is printed for
				// them.
				return;
			default:
				sOut.WriteLine("commands: wait S, mouse X Y, hold, release, click X Y, button NAME, press OBJECT, hover OBJECT, leave, type TEXT, key KEY, language N, look");
				return;
		}
		Show();
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count && !Engine.QuitRequested; i++)
		{
			Engine.Frame(Step);
		}
	}

	/// <summary>
	/// A click is one frame with the button down, then two with it up.
	/// </summary>
	private static void Click()
	{
		Input.SetButton(true);
		Frames(1);
		Input.SetButton(false);
		Frames(2);
	}

	/// <summary>GUI coordinates, from the top left; moving the mouse leaves the object under it.</summary>
	private static void MoveMouse(string xy)
	{
		string[] p = xy.Split(' ');
		Engine.MouseOver = null;
		// GUI y counts from the top, mouse y from the bottom: with a screen 600 high, GUI y 100
		// becomes 500.
		Input.mousePosition = new Vector3(float.Parse(p[0]), Screen.height - float.Parse(p[1]), 0);
	}

	private static void Show()
	{
		if (Application.loadedLevelName != sLevelShown)
		{
			sLevelShown = Application.loadedLevelName;
			sOut.WriteLine("level: " + sLevelShown);
		}
		foreach (GUI.Record r in GUI.Records)
		{
			string text = r.text.Length > 0 ? " \"" + r.text.Replace("\n", " / ") + "\"" : "";
			string style = r.style.Length > 0 ? " [" + r.style + "]" : "";
			string texture = r.texture.Length > 0 ? " <" + r.texture + ">" : "";
			// Only buttons and text fields print their rect.
			string at = r.kind == "Button" || r.kind == "TextField" ? " at " + r.rect : "";
			string alpha = r.color.a < 1 ? string.Format(" alpha {0:F2}", r.color.a) : "";
			sOut.WriteLine("  " + r.kind + text + style + texture + at + alpha);
		}
		// New lines are grouped by Shape, also when not adjacent: "speed 1", "speed 2", "speed 3"
		// print once as "log: speed 3 (x3)".
		foreach (IGrouping<string, string> lines in Engine.Log.Skip(sLogShown).GroupBy(Shape))
		{
			sOut.WriteLine("log: " + lines.Last() + (lines.Count() > 1 ? " (x" + lines.Count() + ")" : ""));
		}
		sLogShown = Engine.Log.Count;
		foreach (string s in Engine.Sounds.Skip(sSoundsShown)) sOut.WriteLine("sound: " + s);
		sSoundsShown = Engine.Sounds.Count;
		foreach (string url in Engine.OpenedURLs.Skip(sURLsShown)) sOut.WriteLine("URL opened: " + url);
		sURLsShown = Engine.OpenedURLs.Count;
		if (Engine.QuitRequested) sOut.WriteLine("quit");
	}

	private static string Shape(string line)
	{
		// Runs of digits, '-', '.' and 'E' become "#", so "speed 2.5" and "speed -1" both give
		// "speed #".
		return Regex.Replace(line, "[-0-9.E]+", "#");
	}

	/// <summary>The active objects that take mouse clicks or are shown, where they are and what they show.</summary>
	private static void Look()
	{
		foreach (GameObject o in Engine.Objects.Where(x => x.activeInHierarchy))
		{
			// Clickable means some MonoBehaviour on the object has an OnMouseDown method that
			// Engine.FindMethod finds.
			bool clicks = o.GetComponents(typeof(MonoBehaviour)).Any(c => Engine.FindMethod(c.GetType(), "OnMouseDown") != null);
			Renderer r = o.renderer;
			// Skipped unless clickable, drawn by an enabled renderer or holding an AudioSource.
			if (!clicks && (r == null || !r.enabled) && o.audio == null) continue;
			string line = "  " + o.name + (clicks ? " (click)" : "") + " at " + o.transform.position;
			TextMesh t = o.GetComponent<TextMesh>();
			if (t != null) line += " \"" + t.text + "\"";
			if (r != null && r.enabled)
			{
				Color c = r.material.color;
				// The colour is printed only where it isn't plain opaque white.
				if (c.r != 1 || c.g != 1 || c.b != 1 || c.a != 1) line += " " + c;
				if (r.material.mainTexture != null) line += " <" + r.material.mainTexture.name + ">";
			}
			AudioSource a = o.audio;
			if (a != null && a.isPlaying) line += " playing " + a.clip.name + string.Format(" at volume {0:F2}", a.volume);
			MeshFilter m = o.GetComponent<MeshFilter>();
			if (m != null && m.mesh != null) line += " mesh of " + m.mesh.vertices.Length + " vertices";
			sOut.WriteLine(line);
		}
	}
}
