// Stand-in for the Unity engine: the scene and its frame. The host calls Frame() once a frame: each enabled
// behaviour of an active object gets Start once, physics, audio and animation move on, then Update, then OnGUI
// in the order the behaviours were made, then OnPostRender for the behaviours on camera objects. A mouse press
// that no GUI control takes goes to the object under the mouse (OnMouseDown). Script messages are found by name,
// private ones too; an exception in a script is logged and the frame goes on, as in Unity's console.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly List<GameObject> Objects = new List<GameObject>();
		public static readonly List<Component> Components = new List<Component>();
		public static readonly List<string> Log = new List<string>();
		public static readonly List<string> Sounds = new List<string>();
		public static readonly List<string> OpenedURLs = new List<string>();
		public static bool QuitRequested;
		public static string LevelRequested;
		/// <summary>Builds the named level's objects: the host's part.</summary>
		public static Action<string> LevelBuilder;

		private static readonly Dictionary<string, MethodInfo> sMethods = new Dictionary<string, MethodInfo>();
		private static GameObject sMouseOver;

		/// <summary>The scene object under the mouse: it gets OnMouseEnter, OnMouseOver each frame, OnMouseExit.</summary>
		public static GameObject MouseOver
		{
			get { return sMouseOver; }
			set
			{
				if (sMouseOver == value) return;
				if (sMouseOver != null) Send(sMouseOver, "OnMouseExit", null);
				sMouseOver = value;
				if (value != null) Send(value, "OnMouseEnter", null);
			}
		}

		public static void LoadLevel(string level)
		{
			Objects.Clear();
			Components.Clear();
			sMouseOver = null;
			GUI.Reset();
			Application.loadedLevelName = level;
			LevelBuilder(level);
		}

		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			List<MonoBehaviour> behaviours = Components.OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour b in behaviours)
			{
				if (IsLive(b) && !b.started)
				{
					b.started = true;
					Call(b, "Start", null);
				}
			}
			foreach (Component c in Components.ToList())
			{
				if (!c.gameObject.activeInHierarchy) continue;
				if (c is Rigidbody) ((Rigidbody)c).Step(deltaTime);
				if (c is AudioSource) ((AudioSource)c).Advance(deltaTime);
				if (c is Animation) ((Animation)c).Advance(deltaTime);
			}
			if (sMouseOver != null && sMouseOver.activeInHierarchy) Send(sMouseOver, "OnMouseOver", null);
			foreach (MonoBehaviour b in behaviours)
			{
				if (IsLive(b) && b.started) Call(b, "Update", null);
			}
			GUI.BeginFrame();
			foreach (MonoBehaviour b in behaviours)
			{
				// OnGUI runs once a frame here; Unity calls it at least twice a frame, for layout
				// and repaint, and again for each input event.
				if (IsLive(b)) Call(b, "OnGUI", null);
			}
			GUI.EndFrame();
			if (Input.GetMouseButtonDown(0) && GUIUtility.hotControl == 0 && sMouseOver != null && sMouseOver.activeInHierarchy)
			{
				Send(sMouseOver, "OnMouseDown", null);
			}
			foreach (MonoBehaviour b in behaviours)
			{
				if (IsLive(b) && b.camera != null) Call(b, "OnPostRender", null);
			}
			Input.EndFrame();
			if (LevelRequested != null)
			{
				string level = LevelRequested;
				LevelRequested = null;
				LoadLevel(level);
			}
		}

		private static bool IsLive(MonoBehaviour b)
		{
			return b.enabled && b.gameObject.activeInHierarchy;
		}

		/// <summary>Calls the method on every script of the object that has it; false where none has.</summary>
		internal static bool Send(GameObject o, string method, object value)
		{
			bool received = false;
			foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
			{
				received |= Call(b, method, value);
			}
			return received;
		}

		private static bool Call(Component c, string method, object value)
		{
			MethodInfo m = FindMethod(c.GetType(), method);
			if (m == null) return false;
			try
			{
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
			catch (TargetInvocationException e)
			{
				Debug.Log("Exception in " + c.GetType().Name + "." + method + ": " + e.InnerException);
			}
			return true;
		}

		public static MethodInfo FindMethod(Type type, string method)
		{
			string key = type.FullName + "." + method;
			MethodInfo m;
			if (!sMethods.TryGetValue(key, out m))
			{
				for (Type t = type; t != null && m == null; t = t.BaseType)
				{
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
				}
				sMethods[key] = m;
			}
			return m;
		}
	}
}
