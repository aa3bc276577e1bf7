// Stand-in for the Unity engine: immediate-mode GUI. Box, Label, Button, TextField and DrawTexture record what
// they draw (GUI.Records) for the host to show; nothing is rendered. A control is known by where it is called,
// so it keeps its id from frame to frame. A press goes to the first Button or TextField drawn that holds the
// mouse (the hot control); releasing the button over that control clicks it. A clicked TextField takes the
// keyboard focus; the focused field's TextEditor holds its caret, and typed characters go in at the caret.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>
	/// Records immediate-mode controls into GUI.Records between the host's BeginFrame and EndFrame
	/// calls, with GUIUtility holding the hot and keyboard control; ScaleMode here has only
	/// StretchToFill, while Unity also has ScaleAndCrop and ScaleToFit.
	/// </summary>
	public enum ScaleMode { StretchToFill }

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public string name = "";
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
	}

	/// <summary>
	/// GUISkin here is empty, unlike Unity's, which holds the styles for each control type.
	/// </summary>
	public class GUISkin : Object
	{
	}

	public class TextEditor
	{
		public int pos;
		public int selectPos;
	}

	public static class GUIUtility
	{
		private static readonly Dictionary<string, object> sStates = new Dictionary<string, object>();

		public static int hotControl;
		public static int keyboardControl;

		public static object GetStateObject(Type t, int controlID)
		{
			string key = t.FullName + "#" + controlID;
			object state;
			if (!sStates.TryGetValue(key, out state))
			{
				state = Activator.CreateInstance(t);
				sStates[key] = state;
			}
			return state;
		}
	}

	public static class GUI
	{
		/// <summary>One control as drawn: what the host shows.</summary>
		public class Record
		{
			public string kind, text, style, texture;
			public Rect rect;
			public Color color;
		}

		public static readonly List<Record> Records = new List<Record>();
		public static Color color = Color.white;
		public static GUISkin skin;

		private static readonly Dictionary<string, int> sIds = new Dictionary<string, int>();
		private static readonly Dictionary<string, int> sCalls = new Dictionary<string, int>();
		private static readonly Dictionary<int, string> sNames = new Dictionary<int, string>();
		private static string sNextName;

		internal static void Reset()
		{
			GUIUtility.hotControl = 0;
			GUIUtility.keyboardControl = 0;
		}

		internal static void BeginFrame()
		{
			Records.Clear();
			sCalls.Clear();
			sNames.Clear();
			color = Color.white;
		}

		internal static void EndFrame()
		{
			if (!sNames.ContainsKey(GUIUtility.keyboardControl)) GUIUtility.keyboardControl = 0;
			if (Input.GetMouseButtonUp(0)) GUIUtility.hotControl = 0;
		}

		public static void Box(Rect position, string text) { Draw("Box", position, text, null, null); }
		public static void Box(Rect position, string text, GUIStyle style) { Draw("Box", position, text, style, null); }
		public static void Label(Rect position, string text) { Draw("Label", position, text, null, null); }
		public static void Label(Rect position, string text, GUIStyle style) { Draw("Label", position, text, style, null); }
		public static void DrawTexture(Rect position, Texture image) { Draw("Texture", position, "", null, image); }
		/// <summary>
		/// This stub ignores scaleMode, alphaBlend and imageAspect; Unity uses them to fit and
		/// blend the image.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { Draw("Texture", position, "", null, image); }

		public static bool Button(Rect position, string text, [CallerFilePath] string file = "", [CallerLineNumber] int line = 0)
		{
			return Button(position, text, null, file, line);
		}

		public static bool Button(Rect position, string text, GUIStyle style, [CallerFilePath] string file = "", [CallerLineNumber] int line = 0)
		{
			int id = Control("Button", position, text, style, file, line);
			return Input.GetMouseButtonUp(0) && GUIUtility.hotControl == id && position.Contains(Mouse());
		}

		public static string TextField(Rect position, string text, int maxLength, [CallerFilePath] string file = "", [CallerLineNumber] int line = 0)
		{
			return TextField(position, text, maxLength, null, file, line);
		}

		public static string TextField(Rect position, string text, GUIStyle style, [CallerFilePath] string file = "", [CallerLineNumber] int line = 0)
		{
			return TextField(position, text, int.MaxValue, style, file, line);
		}

		private static string TextField(Rect position, string text, int maxLength, GUIStyle style, string file, int line)
		{
			int id = Control("TextField", position, text, style, file, line);
			TextEditor editor = (TextEditor)GUIUtility.GetStateObject(typeof(TextEditor), id);
			// A click puts the caret at the end of the text here, where Unity places it at the
			// clicked character.
			if (Input.GetMouseButtonUp(0) && GUIUtility.hotControl == id && position.Contains(Mouse()))
			{
				Focus(id);
				editor.pos = editor.selectPos = text.Length;
			}
			if (GUIUtility.keyboardControl == id)
			{
				// Only typed characters are inserted; unlike Unity's text field, no key deletes
				// text or moves the caret.
				foreach (char c in Input.inputString)
				{
					if (text.Length < maxLength)
					{
						int at = Math.Min(Math.Max(editor.pos, 0), text.Length);
						text = text.Insert(at, c.ToString());
						editor.pos = editor.selectPos = at + 1;
					}
				}
			}
			return text;
		}

		public static void SetNextControlName(string name) { sNextName = name; }

		public static void FocusControl(string name)
		{
			foreach (KeyValuePair<int, string> n in sNames)
			{
				if (n.Value == name) Focus(n.Key);
			}
		}

		public static string GetNameOfFocusedControl()
		{
			string name;
			return sNames.TryGetValue(GUIUtility.keyboardControl, out name) ? name : "";
		}

		private static void Focus(int id)
		{
			if (GUIUtility.keyboardControl == id) return;
			GUIUtility.keyboardControl = id;
			TextEditor editor = (TextEditor)GUIUtility.GetStateObject(typeof(TextEditor), id);
			editor.pos = editor.selectPos = 0;
		}

		private static Vector2 Mouse() { return new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y); }

		private static int Control(string kind, Rect position, string text, GUIStyle style, string file, int line)
		{
			string site = file + ":" + line;
			int call;
			sCalls.TryGetValue(site, out call);
			sCalls[site] = call + 1;
			site += "#" + call;
			int id;
			if (!sIds.TryGetValue(site, out id))
			{
				id = sIds.Count + 1;
				sIds[site] = id;
			}
			sNames[id] = sNextName ?? "";
			sNextName = null;
			Draw(kind, position, text, style, null);
			if (Input.GetMouseButtonDown(0) && GUIUtility.hotControl == 0 && position.Contains(Mouse())) GUIUtility.hotControl = id;
			return id;
		}

		private static void Draw(string kind, Rect position, string text, GUIStyle style, Texture image)
		{
			Record r = new Record();
			r.kind = kind;
			r.rect = position;
			r.text = text ?? "";
			r.style = style == null ? "" : style.name;
			Texture t = image ?? (style == null ? null : style.normal.background);
			r.texture = t == null ? "" : t.name;
			r.color = color;
			Records.Add(r);
		}
	}
}
