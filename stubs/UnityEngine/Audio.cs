// Stand-in for the Unity engine: audio that plays for its clip's length (silent: the host makes clips of a given
// length), animations that play for their clip's length, and rigid bodies that move by their velocity (no
// collisions: the host delivers OnCollisionEnter where a level needs it).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force, Impulse }

	public class AudioClip : Object
	{
		public int samples { get; private set; }
		public int frequency { get; private set; }
		public float length { get { return (float)samples / frequency; } }

		/// <summary>
		/// Keeps only the name, sample count and frequency; channels and stream are ignored,
		/// whereas Unity keeps the channel count. length is samples / frequency, so 88200 samples
		/// at 44100 Hz give 2 s.
		/// </summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			clip.samples = lengthSamples;
			clip.frequency = frequency;
			return clip;
		}
	}

	public class AudioSource : Behaviour
	{
		private float mTime;
		public AudioClip clip;
		public float volume = 1.0f;

		public bool isPlaying { get; private set; }
		public int timeSamples { get { return clip == null ? 0 : (int)(mTime * clip.frequency); } }

		public void Play()
		{
			mTime = 0;
			isPlaying = clip != null;
			if (isPlaying) Engine.Sounds.Add(clip.name);
		}

		public void Stop()
		{
			mTime = 0;
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip oneShot)
		{
			Engine.Sounds.Add(oneShot == null ? "(no clip)" : oneShot.name);
		}

		internal void Advance(float deltaTime)
		{
			if (!isPlaying) return;
			mTime += deltaTime;
			if (mTime >= clip.length) Stop();
		}
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public string name;
		public float time;
		public float length;
	}

	public class Animation : Behaviour
	{
		private readonly Dictionary<string, AnimationState> mStates = new Dictionary<string, AnimationState>();
		private AnimationState mCurrent;
		public AnimationClip clip;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				return mStates.TryGetValue(name, out s) ? s : null;
			}
		}

		public bool isPlaying { get { return mCurrent != null && mCurrent.time < mCurrent.length; } }

		public void AddClip(AnimationClip c, string newName)
		{
			AnimationState s = new AnimationState();
			s.name = newName;
			s.length = c.length;
			mStates[newName] = s;
			if (clip == null) clip = c;
		}

		public bool Play() { return Play(clip.name); }

		public bool Play(string name)
		{
			AnimationState s = this[name];
			if (s == null) return false;
			mCurrent = s;
			s.time = 0;
			return true;
		}

		public void CrossFade(string name)
		{
			if (mCurrent == null || mCurrent.name != name) Play(name);
		}

		internal void Advance(float deltaTime)
		{
			if (mCurrent != null) mCurrent.time += deltaTime;
		}
	}

	public class Rigidbody : Component
	{
		private Vector3 mForce;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1.0f;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (mode == ForceMode.Impulse) velocity += force / mass;
			else mForce += force;
		}

		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }

		/// <summary>
		/// Moves only by velocity and the forces added since the last step; unlike Unity's
		/// Rigidbody, no gravity is applied and nothing collides.
		/// </summary>
		internal void Step(float deltaTime)
		{
			velocity += mForce / mass * deltaTime;
			mForce = Vector3.zero;
			transform.position += velocity * deltaTime;
		}
	}

	public class Collision
	{
		public Collision(GameObject other) { gameObject = other; }

		public GameObject gameObject { get; private set; }
	}
}
