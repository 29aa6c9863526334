// Stand-in for the Unity engine (not Unity's code): components the game uses (animation, audio, renderers, lights, text, particles, camera, rigidbodies and colliders).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Clamp = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8
	}

	/// <summary>A named clip with a length in seconds: new AnimationClip { name = "idle", length = 1f, wrapMode = WrapMode.Loop }.</summary>
	public class AnimationClip : Object
	{
		public float length = 1f;
		public WrapMode wrapMode;
	}

	/// <summary>One clip's play state in an Animation; its time is reckoned from Time.time when asked.</summary>
	public class AnimationState
	{
		internal Animation owner;
		internal bool playing;
		internal float from;
		internal float start;
		public string name;
		public AnimationClip clip;
		public float speed = 1f;
		public WrapMode wrapMode;

		internal AnimationState(Animation owner, AnimationClip clip, string name)
		{
			this.owner = owner;
			this.clip = clip;
			this.name = name;
			wrapMode = clip.wrapMode;
		}

		public float length
		{
			get { return clip.length; }
		}

		/// <summary>Setting it restarts the reckoning from that time.</summary>
		public float time
		{
			get
			{
				owner.Advance();
				return playing ? from + (Time.time - start) * speed : from;
			}
			set
			{
				owner.Advance();
				from = value;
				start = Time.time;
			}
		}

		internal bool Loops
		{
			get { return wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || wrapMode == WrapMode.ClampForever; }
		}

		internal void Begin(float now)
		{
			playing = true;
			start = now;
		}

		internal void End()
		{
			playing = false;
			from = 0f;
		}
	}

	/// <summary>
	/// Named clips, one playing at a time; a clip that does not loop ends after its length and the
	/// queued clips then follow in order. The host adds clips with AddClip.
	/// </summary>
	public class Animation : Behaviour
	{
		List<AnimationState> states = new List<AnimationState>();
		List<string> queue = new List<string>();

		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState old = Find(newName);
			if (old != null)
			{
				states.Remove(old);
			}
			states.Add(new AnimationState(this, clip, newName));
		}

		public AnimationState this[string name]
		{
			get
			{
				Advance();
				return Find(name);
			}
		}

		public bool isPlaying
		{
			get
			{
				Advance();
				return Current() != null;
			}
		}

		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && s.playing;
		}

		/// <summary>Stops the others and clears the queue; a clip already playing goes on from where it is.</summary>
		public bool Play(string name)
		{
			AnimationState s = Known(name);
			if (s == null)
			{
				return false;
			}
			foreach (AnimationState other in states)
			{
				if (other != s && other.playing)
				{
					other.End();
				}
			}
			queue.Clear();
			if (!s.playing)
			{
				s.Begin(Time.time);
			}
			return true;
		}

		public void CrossFade(string name)
		{
			Play(name);
		}

		public void CrossFade(string name, float fadeLength)
		{
			Play(name);
		}

		/// <summary>Starts the clip when the ones playing and queued before it have ended (at once if nothing plays).</summary>
		public AnimationState PlayQueued(string name)
		{
			AnimationState s = Known(name);
			if (s != null)
			{
				queue.Add(name);
				Advance();
			}
			return s;
		}

		public AnimationState CrossFadeQueued(string name)
		{
			return PlayQueued(name);
		}

		public AnimationState CrossFadeQueued(string name, float fadeLength)
		{
			return PlayQueued(name);
		}

		public void Stop()
		{
			Advance();
			foreach (AnimationState s in states)
			{
				s.End();
			}
			queue.Clear();
		}

		public void Stop(string name)
		{
			AnimationState s = this[name];
			if (s != null)
			{
				s.End();
				queue.RemoveAll(delegate(string q) { return q == name; });
				Advance();
			}
		}

		public void Sample()
		{
			Advance();
		}

		AnimationState Find(string name)
		{
			foreach (AnimationState s in states)
			{
				if (s.name == name)
				{
					return s;
				}
			}
			return null;
		}

		AnimationState Known(string name)
		{
			AnimationState s = this[name];
			if (s == null)
			{
				Debug.Log("Animation: no clip named '" + name + "' on " + gameObject.name);
			}
			return s;
		}

		AnimationState Current()
		{
			foreach (AnimationState s in states)
			{
				if (s.playing)
				{
					return s;
				}
			}
			return null;
		}

		// Brings the play state up to Time.time: ends a finished clip and starts the queued ones in turn.
		internal void Advance()
		{
			float now = Time.time;
			while (true)
			{
				AnimationState s = Current();
				if (s != null)
				{
					if (s.Loops || s.speed <= 0f)
					{
						return;
					}
					float end = s.start + (s.length - s.from) / s.speed;
					if (end > Time.time)
					{
						return;
					}
					s.End();
					now = end;
				}
				if (queue.Count == 0)
				{
					return;
				}
				AnimationState next = Find(queue[0]);
				queue.RemoveAt(0);
				if (next != null)
				{
					next.Begin(now);
				}
			}
		}
	}

	/// <summary>A named sound with a length in seconds: new AudioClip("Coins", 0.5f).</summary>
	public class AudioClip : Object
	{
		public float length;

		public AudioClip()
		{
		}

		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	/// <summary>Plays nothing aloud: it plays until the clip's length has passed in game time, or until stopped when it loops.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		bool played;
		float start;

		public bool isPlaying
		{
			get { return played && clip != null && (loop || Time.time - start < clip.length); }
		}

		public void Play()
		{
			played = true;
			start = Time.time;
		}

		public void Stop()
		{
			played = false;
		}
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
		internal Renderer owner;

		public Material()
		{
		}

		public Material(Material source)
		{
			name = source.name;
			mainTexture = source.mainTexture;
			color = source.color;
		}
	}

	/// <summary>material gives this renderer its own copy of a material it shares (as Unity does).</summary>
	public class Renderer : Component
	{
		public bool enabled = true;
		Material shared;

		public Material material
		{
			get
			{
				if (shared == null || !ReferenceEquals(shared.owner, this))
				{
					shared = shared == null ? new Material() : new Material(shared);
					shared.owner = this;
				}
				return shared;
			}
			set { shared = value; }
		}

	}

	public class Light : Behaviour
	{
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	/// <summary>Plays from Play until Stop (with its child systems); alive while playing.</summary>
	public class ParticleSystem : Component
	{
		bool playing;

		public bool isPlaying
		{
			get { return playing; }
		}

		public void Play()
		{
			foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>())
			{
				p.playing = true;
			}
		}

		public void Stop()
		{
			foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>())
			{
				p.playing = false;
			}
		}

		public bool IsAlive(bool withChildren)
		{
			if (!withChildren)
			{
				return playing;
			}
			foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>())
			{
				if (p.playing)
				{
					return true;
				}
			}
			return false;
		}
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		/// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled)
					{
						return c;
					}
				}
				return null;
			}
		}

		public static Camera mainCamera
		{
			get { return main; }
		}
	}

	/// <summary>Flags only: the stand-in applies no forces and no gravity.</summary>
	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}
}
