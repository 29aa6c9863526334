// Stand-in for the Unity engine (not Unity's code): the frame loop, messages, coroutines, triggers,
// Time, Resources, Application and the host's entry (EngineHost) used by the example and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		public static float time;
		public static float timeScale = 1f;
		public static float realtimeSinceStartup;
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> routines = new Stack<IEnumerator>();
		internal float resumeAt;
		internal Coroutine waitingFor;
		internal bool done;
	}

	public enum RuntimePlatform
	{
		OSXEditor,
		OSXPlayer,
		WindowsPlayer,
		WindowsEditor,
		IPhonePlayer,
		Android
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			Object asset;
			return Engine.resources.TryGetValue(path, out asset) ? asset : null;
		}
	}

	public static class Application
	{
		public static RuntimePlatform platform
		{
			// This stub always reports Android, whatever machine runs it, while Unity reports the
			// platform it is actually running on.
			get { return RuntimePlatform.Android; }
		}

		public static int loadedLevel
		{
			get { return Engine.loadedLevel; }
		}

		public static void LoadLevel(int index)
		{
			Engine.levelToLoad = index;
		}

		public static void OpenURL(string url)
		{
			// This stub only prints the URL, while Unity opens it with the system's browser or
			// handler.
			Console.WriteLine("[url] " + url);
		}

		public static void Quit()
		{
			// Nothing exits in this stub: it prints and raises QuitRequested, which stops
			// EngineHost.Run, while Unity closes the player.
			Console.WriteLine("[quit]");
			EngineHost.QuitRequested = true;
		}
	}

	// The host's side: what Unity does around the game's scripts, for the example and the tests.
	public static class EngineHost
	{
		public static float FrameLength = 1f / 30f;
		public static bool QuitRequested;
		public static readonly List<string> Errors = new List<string>();

		public static void RegisterLevel(int level, Action build)
		{
			Engine.levels[level] = build;
		}

		public static void RegisterResource(string path, Object asset)
		{
			Engine.resources[path] = asset;
		}

		public static GameObject NewPrefab(string name)
		{
			GameObject go = new GameObject(name);
			go.isAsset = true;
			return go;
		}

		public static void Start(int level)
		{
			Engine.DestroyScene(false);
			Engine.Clear();
			Time.time = 0f;
			Time.deltaTime = 0f;
			Time.timeScale = 1f;
			Time.realtimeSinceStartup = 0f;
			// Each start plays the same random sequence, so a run can be repeated.
			Random.seed = 0;
			Input.Reset();
			AndroidJavaObject.Calls.Clear();
			AndroidJavaObject.Answers.Clear();
			Errors.Clear();
			QuitRequested = false;
			Engine.Load(level);
		}

		public static void Reset()
		{
			Engine.DestroyScene(false);
			foreach (GameObject go in Engine.objects)
			{
				go.destroyed = true;
			}
			Engine.objects.Clear();
			Engine.Clear();
			Engine.levels.Clear();
			Engine.resources.Clear();
		}

		public static void Step()
		{
			Engine.Frame();
		}

		public static void Run(float seconds)
		{
			for (float t = 0f; t < seconds - FrameLength / 2f && !QuitRequested; t += FrameLength)
			{
				Engine.Frame();
			}
		}

		public static void Tap(float x, float y)
		{
			Input.HostTap(new Vector2(x, y));
		}

		public static void Swipe(float x0, float y0, float x1, float y1)
		{
			Input.HostSwipe(new Vector2(x0, y0), new Vector2(x1, y1));
		}

		public static void Key(KeyCode key)
		{
			Input.HostKey(key);
		}

		public static void Tilt(float x)
		{
			Input.HostTilt(x);
		}

		public static List<ScreenItem> Screen
		{
			get { return GUI.Drawn; }
		}

		static string prefsPath = "playerprefs.txt";

		public static string PrefsPath
		{
			get { return prefsPath; }
			set
			{
				prefsPath = value;
				PlayerPrefs.UseFile(value);
			}
		}

		public static GameObject FindAny(string nameOrPath)
		{
			return Engine.Find(nameOrPath, false);
		}
	}

	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();
		static readonly HashSet<long> touching = new HashSet<long>();
		static readonly Dictionary<Collider, int> colliderIds = new Dictionary<Collider, int>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static List<Component> pendingAwake;
		internal static int loadedLevel;
		internal static int levelToLoad = -1;

		internal static void Clear()
		{
			objects.RemoveAll(delegate(GameObject go) { return go.destroyed; });
			behaviours.Clear();
			coroutines.Clear();
			toDestroy.Clear();
			touching.Clear();
			colliderIds.Clear();
			levelToLoad = -1;
		}

		internal static void Register(GameObject go)
		{
			objects.Add(go);
		}

		internal static IEnumerable<GameObject> SceneObjects()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.InScene)
				{
					yield return go;
				}
			}
		}

		internal static GameObject Find(string path, bool activeOnly)
		{
			string[] parts = path.TrimStart('/').Split('/');
			foreach (GameObject go in SceneObjects())
			{
				if (go.name != parts[0] || (path.StartsWith("/") && go.transform.parent != null))
				{
					continue;
				}
				Transform t = parts.Length == 1 ? go.transform : go.transform.Find(path.TrimStart('/').Substring(parts[0].Length + 1));
				if (t != null && (!activeOnly || t.gameObject.activeInHierarchy))
				{
					return t.gameObject;
				}
			}
			return null;
		}

		// A component added to the scene: Awake and OnEnable now, or when the level's build ends.
		internal static void Added(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null)
			{
				behaviours.Add(b);
			}
			if (pendingAwake != null)
			{
				pendingAwake.Add(c);
			}
			else if (c.gameObject.InScene && c.gameObject.activeInHierarchy)
			{
				Awaken(c);
			}
		}

		static void Awaken(Component c)
		{
			if (c.awoken || c.destroyed)
			{
				return;
			}
			c.awoken = true;
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null)
			{
				Call(b, "Awake", null, false);
				if (b.enabled && b.gameObject.activeInHierarchy)
				{
					Call(b, "OnEnable", null, false);
				}
			}
		}

		// An instantiated copy comes alive: its behaviours join the loop and wake.
		internal static void Wake(GameObject root)
		{
			List<Component> all = new List<Component>(root.GetComponentsInChildren<Component>(true));
			foreach (Component c in all)
			{
				if (c is MonoBehaviour)
				{
					behaviours.Add((MonoBehaviour)c);
				}
			}
			foreach (Component c in all)
			{
				if (c.gameObject.activeInHierarchy)
				{
					Awaken(c);
				}
			}
		}

		internal static void ActiveChanged(GameObject go, bool active)
		{
			if (!go.InScene || pendingAwake != null)
			{
				return;
			}
			foreach (Component c in go.GetComponentsInChildren<Component>(true))
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (!c.gameObject.activeInHierarchy && active)
				{
					continue;
				}
				if (active && !c.awoken)
				{
					Awaken(c);
				}
				else if (b != null && b.enabled && c.awoken)
				{
					Call(b, active ? "OnEnable" : "OnDisable", null, false);
				}
			}
		}

		internal static void Load(int level)
		{
			Action build;
			if (!levels.TryGetValue(level, out build))
			{
				Debug.LogError("Level " + level + " couldn't be loaded");
				return;
			}
			loadedLevel = level;
			pendingAwake = new List<Component>();
			List<Component> woken;
			try
			{
				build();
			}
			finally
			{
				woken = pendingAwake;
				pendingAwake = null;
			}
			foreach (Component c in woken)
			{
				if (c.gameObject.InScene && c.gameObject.activeInHierarchy)
				{
					Awaken(c);
				}
			}
		}

		internal static void Frame()
		{
			// Each frame lasts FrameLength scaled by timeScale here, and realtimeSinceStartup
			// grows by FrameLength, while Unity measures both from the real clock.
			Time.deltaTime = EngineHost.FrameLength * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += EngineHost.FrameLength;
			Input.NextFrame();
			// Behaviours added after this point start next frame, and the passes below skip all not started.
			MonoBehaviour[] live = Live();
			foreach (MonoBehaviour b in live)
			{
				if (!b.started && Runs(b))
				{
					b.started = true;
					Call(b, "Start", null, false);
				}
			}
			Send(live, "Update");
			RunCoroutines();
			// Triggers are checked after Update and coroutines here, while Unity sends trigger
			// messages from its physics step before Update.
			Triggers();
			Send(live, "LateUpdate");
			GUI.BeginPass();
			foreach (MonoBehaviour b in live)
			{
				if (b.started && Runs(b) && FindMethod(b.GetType(), "OnGUI") != null)
				{
					GUI.BeginScript();
					Call(b, "OnGUI", null, false);
				}
			}
			GUI.EndPass();
			DestroyQueued();
			if (levelToLoad >= 0)
			{
				int level = levelToLoad;
				levelToLoad = -1;
				DestroyScene(true);
				Load(level);
			}
		}

		// Every root object of the scene ends, with OnDestroy; a level load keeps those kept by DontDestroyOnLoad.
		internal static void DestroyScene(bool levelLoad)
		{
			foreach (GameObject go in SceneObjects())
			{
				if (go.transform.parent == null && !(levelLoad && go.keepOnLoad))
				{
					DestroyNow(go);
				}
			}
		}

		static MonoBehaviour[] Live()
		{
			behaviours.RemoveAll(delegate(MonoBehaviour b) { return b.destroyed; });
			return behaviours.ToArray();
		}

		static bool Runs(MonoBehaviour b)
		{
			return !b.destroyed && b.awoken && b.enabled && b.gameObject.InScene && b.gameObject.activeInHierarchy;
		}

		static void Send(MonoBehaviour[] live, string message)
		{
			foreach (MonoBehaviour b in live)
			{
				if (b.started && Runs(b))
				{
					Call(b, message, null, false);
				}
			}
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo found;
			if (!methods.TryGetValue(key, out found))
			{
				for (Type t = type; t != null && found == null; t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name == name && m.GetParameters().Length <= 1)
						{
							found = m;
							break;
						}
					}
				}
				methods[key] = found;
			}
			return found;
		}

		// Calls a message by name; an exception in the game's script is printed and the frame goes on.
		internal static bool Call(MonoBehaviour b, string name, object arg, bool convert)
		{
			MethodInfo m = FindMethod(b.GetType(), name);
			if (m == null)
			{
				return false;
			}
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new object[] { convert && arg != null && !ps[0].ParameterType.IsInstanceOfType(arg) ? Convert.ChangeType(arg, ps[0].ParameterType) : arg };
			try
			{
				object result = m.Invoke(b, args);
				if (result is IEnumerator)
				{
					StartCoroutine(b, (IEnumerator)result);
				}
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
			}
			return true;
		}

		static void Report(Exception e)
		{
			string where = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
			string line = e.GetType().Name + ": " + e.Message + " " + where;
			EngineHost.Errors.Add(line);
			Console.WriteLine("[exception] " + line);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine();
			c.owner = owner;
			c.routines.Push(routine);
			Advance(c);
			if (!c.done)
			{
				coroutines.Add(c);
			}
			return c;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || !c.owner || !c.owner.gameObject.activeInHierarchy)
				{
					c.done = true;
				}
				else if (Time.time >= c.resumeAt && (c.waitingFor == null || c.waitingFor.done))
				{
					Advance(c);
				}
			}
			coroutines.RemoveAll(delegate(Coroutine c) { return c.done; });
		}

		static void Advance(Coroutine c)
		{
			c.waitingFor = null;
			while (c.routines.Count > 0)
			{
				IEnumerator top = c.routines.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Report(e);
					more = false;
				}
				if (!more)
				{
					c.routines.Pop();
					continue;
				}
				object y = top.Current;
				if (y is WaitForSeconds)
				{
					c.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
				}
				else if (y is Coroutine)
				{
					c.waitingFor = (Coroutine)y;
				}
				else if (y is IEnumerator)
				{
					c.routines.Push((IEnumerator)y);
					continue;
				}
				return;
			}
			c.done = true;
		}

		static bool Live(Collider c)
		{
			return c && c.enabled && c.gameObject.InScene && c.gameObject.activeInHierarchy;
		}

		static bool HasBody(Transform t)
		{
			for (; t != null; t = t.parent)
			{
				if (t.gameObject.GetComponent<Rigidbody>() != null)
				{
					return true;
				}
			}
			return false;
		}

		static int Id(Collider c)
		{
			int id;
			if (!colliderIds.TryGetValue(c, out id))
			{
				id = colliderIds.Count;
				colliderIds[c] = id;
			}
			return id;
		}

		// Boxes in world space (position + center, size times scale, rotation ignored).
		static void Box(Collider c, out Vector3 min, out Vector3 max)
		{
			BoxCollider box = c as BoxCollider;
			Vector3 scale = c.transform.lossyScale;
			Vector3 center = c.transform.position + (box != null ? Vector3.Scale(box.center, scale) : Vector3.zero);
			Vector3 size = box != null ? Vector3.Scale(box.size, scale) : scale;
			Vector3 half = new Vector3(Mathf.Abs(size.x), Mathf.Abs(size.y), Mathf.Abs(size.z)) * 0.5f;
			min = center - half;
			max = center + half;
		}

		/// <summary>
		/// Only OnTriggerEnter is ever sent here, from overlapping axis-aligned boxes, while Unity
		/// also sends OnTriggerStay and OnTriggerExit and tests the colliders' real shapes and
		/// rotations.
		/// </summary>
		static void Triggers()
		{
			List<Collider> all = new List<Collider>();
			HashSet<Collider> bodies = new HashSet<Collider>();
			foreach (GameObject go in objects.ToArray())
			{
				foreach (Component comp in go.components)
				{
					Collider c = comp as Collider;
					if (c != null && Live(c))
					{
						all.Add(c);
						if (HasBody(c.transform))
						{
							bodies.Add(c);
						}
					}
				}
			}
			HashSet<long> now = new HashSet<long>();
			foreach (Collider a in bodies)
			{
				Vector3 amin, amax;
				Box(a, out amin, out amax);
				foreach (Collider b in all)
				{
					if (a == b || a.gameObject == b.gameObject || (!a.isTrigger && !b.isTrigger) || (bodies.Contains(b) && Id(b) < Id(a)))
					{
						continue;
					}
					Vector3 bmin, bmax;
					Box(b, out bmin, out bmax);
					if (amin.x > bmax.x || bmin.x > amax.x || amin.y > bmax.y || bmin.y > amax.y || amin.z > bmax.z || bmin.z > amax.z)
					{
						continue;
					}
					long key = ((long)Math.Min(Id(a), Id(b)) << 32) | (uint)Math.Max(Id(a), Id(b));
					now.Add(key);
					if (!touching.Contains(key))
					{
						Enter(a, b);
						Enter(b, a);
					}
				}
			}
			touching.Clear();
			touching.UnionWith(now);
		}

		static void Enter(Collider self, Collider other)
		{
			if (!Live(self) || !Live(other))
			{
				return;
			}
			foreach (Component c in self.gameObject.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				// Disabled behaviours get no OnTriggerEnter in this stub, while Unity sends
				// trigger messages to disabled MonoBehaviours too.
				if (b != null && b.enabled)
				{
					Call(b, "OnTriggerEnter", other, false);
				}
			}
		}

		internal static void QueueDestroy(Object obj, float at)
		{
			toDestroy.Add(new KeyValuePair<Object, float>(obj, at));
		}

		static void DestroyQueued()
		{
			foreach (KeyValuePair<Object, float> pair in toDestroy.ToArray())
			{
				if (pair.Value <= Time.time)
				{
					toDestroy.Remove(pair);
					DestroyNow(pair.Key);
				}
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (!obj)
			{
				return;
			}
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = obj as Component;
				if (c != null && !(c is Transform))
				{
					// Only OnDestroy is called here, while Unity first calls OnDisable on a
					// behaviour that is enabled on an active object.
					if (c is MonoBehaviour && c.awoken)
					{
						Call((MonoBehaviour)c, "OnDestroy", null, false);
					}
					c.gameObject.components.Remove(c);
				}
				obj.destroyed = true;
				return;
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				DestroyNow(child.gameObject);
			}
			foreach (Component c in go.components.ToArray())
			{
				// No OnDisable comes before OnDestroy in this stub, while Unity calls it first on
				// enabled behaviours of an active object.
				if (c is MonoBehaviour && c.awoken)
				{
					Call((MonoBehaviour)c, "OnDestroy", null, false);
				}
				c.destroyed = true;
			}
			go.transform.AttachTo(null);
			go.destroyed = true;
			objects.Remove(go);
		}
	}
}
