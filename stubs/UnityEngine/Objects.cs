// Stand-in for the Unity engine: objects, components and transforms. Every GameObject made is in the scene
// (Engine.Objects); components are found by type, by Type and by type name, on the object and its children.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		private string mName = "";
		private bool mDestroyed;

		public virtual string name { get { return mName; } set { mName = value; } }

		public static implicit operator bool(Object o) { return (object)o != null && !o.mDestroyed; }

		/// <summary>From then on the object tests false, as in Unity. The scripts destroy only meshes, which nothing else holds.</summary>
		public static void Destroy(Object obj)
		{
			// Unlike Unity, which destroys at the end of the frame and removes a destroyed
			// GameObject from the scene, this stub only sets the flag at once, so the object stays
			// in Engine.Objects.
			if ((object)obj != null) obj.mDestroyed = true;
		}
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public readonly Type requiredType;
		public RequireComponent(Type requiredComponent) { requiredType = requiredComponent; }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		private bool mActive = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.Objects.Add(this);
		}

		public Transform transform { get; private set; }
		public bool active { get { return mActive; } set { mActive = value; } }
		public bool activeInHierarchy { get { return mActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActiveRecursively(bool state)
		{
			mActive = state;
			foreach (Transform child in transform.children)
			{
				child.gameObject.SetActiveRecursively(state);
			}
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(r.requiredType) == null)
				{
					AddComponent(r.requiredType);
				}
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			Engine.Components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
		public Component[] GetComponents(Type type) { return components.Where(type.IsInstanceOfType).ToArray(); }
		public T GetComponentInChildren<T>() where T : Component { return GetComponentsInChildren<T>().FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = components.OfType<T>().ToList();
			foreach (Transform child in transform.children)
			{
				found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			}
			return found.ToArray();
		}

		public void SendMessage(string methodName, object value = null)
		{
			if (!Engine.Send(this, methodName, value))
			{
				Debug.Log("SendMessage " + methodName + " has no receiver!");
			}
		}

		public void SampleAnimation(AnimationClip clip, float time)
		{
			// Unity applies the clip's values to the object at that time. This stub only sets the
			// time of the Animation state named after the clip, which needs an Animation component
			// that holds that clip.
			animation[clip.name].time = time;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		public static GameObject Find(string name)
		{
			return Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }

		public Renderer renderer { get { return gameObject.renderer; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Camera camera { get { return gameObject.camera; } }
		public Animation animation { get { return gameObject.animation; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here: unlike Unity's enabled property, changing it sends no OnEnable or
		/// OnDisable.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component
	{
		private Transform mParent;
		internal readonly List<Transform> children = new List<Transform>();
		private Quaternion mLocalRotation = Quaternion.identity;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return mParent; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (mParent != null) mParent.children.Remove(this);
				mParent = value;
				if (mParent != null) mParent.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		private Vector3 lossyScale { get { return mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale); } }

		public Vector3 position
		{
			get { return mParent == null ? localPosition : mParent.position + mParent.rotation * Vector3.Scale(mParent.lossyScale, localPosition); }
			set
			{
				if (mParent == null)
				{
					localPosition = value;
					return;
				}
				Vector3 s = mParent.lossyScale;
				Vector3 p = Quaternion.Inverse(mParent.rotation) * (value - mParent.position);
				localPosition = new Vector3(p.x / s.x, p.y / s.y, p.z / s.z);
			}
		}

		public Quaternion localRotation { get { return mLocalRotation; } set { mLocalRotation = value.Normalized(); } }
		public Quaternion rotation
		{
			get { return mParent == null ? mLocalRotation : mParent.rotation * mLocalRotation; }
			set { localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 right { get { return rotation * new Vector3(1, 0, 0); } }
		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }

		public void Rotate(Vector3 eulerAngles) { localRotation = localRotation * Quaternion.Euler(eulerAngles); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 f = worldPosition - position;
			if (f.sqrMagnitude > 1E-10f)
			{
				rotation = Quaternion.LookRotation(f, Vector3.up);
			}
		}
	}

	/// <summary>The assets that Resources.Load finds: the host registers them by name.</summary>
	public static class Resources
	{
		private static readonly Dictionary<string, Object> sAssets = new Dictionary<string, Object>();

		public static void Register(string path, Object asset) { sAssets[path] = asset; }

		public static Object Load(string path)
		{
			Object asset;
			return sAssets.TryGetValue(path, out asset) ? asset : null;
		}
	}
}
