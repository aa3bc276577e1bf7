// Stand-in for the Unity engine: input, time, screen, application, log and random numbers. The host sets the
// mouse, the left button, keys and typed characters before a frame; they hold for that frame as in Unity.
using System;

namespace UnityEngine
{
	public enum KeyCode { None = 0, Return = 13, Escape = 27 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum RuntimePlatform { LinuxPlayer, Android }
	public enum EventType { Repaint }

	public struct Touch
	{
		public TouchPhase phase;
	}

	public class Event
	{
		public static readonly Event current = new Event();
		public KeyCode keyCode;

		/// <summary>OnGUI runs once a frame here, the pass that draws: Unity's Repaint.</summary>
		public EventType type { get { return EventType.Repaint; } }
	}

	public static class Input
	{
		private static bool sHeld, sDown, sUp;
		private static KeyCode sKey;

		/// <summary>Pixels from the bottom left of the screen, as in Unity.</summary>
		public static Vector3 mousePosition;
		public static string inputString = "";
		public static int touchCount { get { return 0; } }

		public static Touch GetTouch(int index) { throw new ArgumentOutOfRangeException("index", "no touches"); }
		public static bool GetMouseButton(int button) { return button == 0 && sHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && sDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && sUp; }
		/// <summary>
		/// A key pressed here counts only for that frame, as EndFrame clears it; Unity's GetKey
		/// stays true while the key is held.
		/// </summary>
		public static bool GetKey(KeyCode key) { return key != KeyCode.None && key == sKey; }

		/// <summary>The host holds or lets go of the left button before a frame.</summary>
		public static void SetButton(bool held)
		{
			sDown = held && !sHeld;
			sUp = !held && sHeld;
			sHeld = held;
		}

		/// <summary>The host presses a key for one frame.</summary>
		public static void PressKey(KeyCode key)
		{
			sKey = key;
			Event.current.keyCode = key;
		}

		internal static void EndFrame()
		{
			sDown = sUp = false;
			sKey = KeyCode.None;
			Event.current.keyCode = KeyCode.None;
			inputString = "";
		}
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
	}

	public static class Application
	{
		public static string loadedLevelName = "";
		/// <summary>
		/// A fixed value here; Unity reports the platform the game actually runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		/// <summary>The level loads when the frame ends, as in Unity.</summary>
		public static void LoadLevel(string name) { Engine.LevelRequested = name; }
		public static void Quit() { Engine.QuitRequested = true; }
		public static void OpenURL(string url) { Engine.OpenedURLs.Add(url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log.Add(message == null ? "Null" : message.ToString()); }
	}

	public static class Random
	{
		private static System.Random sRandom = new System.Random();

		public static int seed { set { sRandom = new System.Random(value); } }
		public static float value { get { return (float)sRandom.NextDouble(); } }
		public static int Range(int min, int max) { return max <= min ? min : sRandom.Next(min, max); }
		public static float Range(float min, float max) { return min + (max - min) * value; }
	}
}
