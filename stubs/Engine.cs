// Stand-in for the Unity engine (UnityEngine.dll), which is not here: the frame loop that the host
// drives, scene loading, resources, time, input, logs and saved values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// The host's side of the stand-in: scenes and resources by name, the mouse, and one frame step.
	/// </summary>
	public static class Engine {
		/// <summary>Scene builders by the names that Application.LoadLevel takes.</summary>
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		/// <summary>What Resources.Load gives for a path: a Prefab or a Sprite.</summary>
		public static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();

		internal static readonly List<GameObject> sObjects = new List<GameObject>();
		internal static string sLoad;
		static readonly List<Component> sPending = new List<Component>();
		static readonly List<Object> sDestroy = new List<Object>();
		static readonly List<Timed> sTimed = new List<Timed>();
		static readonly Dictionary<string, MethodInfo> sMethods = new Dictionary<string, MethodInfo>();
		static HashSet<(BoxCollider, BoxCollider)> sContacts = new HashSet<(BoxCollider, BoxCollider)>();
		static int sBuilding;
		static int sFrame;

		class Timed {
			public Object owner;
			public float at;
			public int frame;
			public Action run;
		}

		/// <summary>Every object that is not destroyed, top-level or not.</summary>
		public static GameObject[] objects { get { return sObjects.ToArray(); } }

		/// <summary>
		/// Presses the left button at a screen point for the next step.
		/// </summary>
		public static void Press(Vector3 screenPoint) {
			Input.mousePosition = screenPoint;
			Input.sDown = Input.sHeld = true;
		}

		/// <summary>
		/// Releases the left button at a screen point in the next step.
		/// </summary>
		public static void Release(Vector3 screenPoint) {
			Input.mousePosition = screenPoint;
			Input.sHeld = false;
			Input.sUp = true;
		}

		/// <summary>
		/// One frame: Start before a behaviour's first Update, Update, due coroutines and Invokes,
		/// collisions, then destroys and a pending scene load.
		/// </summary>
		public static void Step(float deltaTime) {
			sFrame++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			List<Behaviour> live = new List<Behaviour>();
			foreach (GameObject go in sObjects.ToArray()) {
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.mComponents) {
					if (c is Behaviour b && b.enabled && b.mAwoken) live.Add(b);
				}
			}
			foreach (Behaviour b in live) {
				if (!b.mStarted && Running(b)) {
					b.mStarted = true;
					Send(b, "Start", 0, null);
				}
			}
			foreach (Behaviour b in live) {
				if (Running(b)) Send(b, "Update", 0, null);
			}
			foreach (Timed t in sTimed.ToArray()) {
				if (t.frame >= sFrame || Time.time < t.at) continue;
				sTimed.Remove(t);
				if (t.owner != null) t.run();
			}
			Collide();
			while (sDestroy.Count > 0) {
				Object o = sDestroy[0];
				sDestroy.RemoveAt(0);
				Kill(o);
			}
			if (sLoad != null) LoadNow();
			Input.sDown = Input.sUp = false;
		}

		/// <summary>
		/// Destroys every object, kept ones too, and clears time, timers and input.
		/// </summary>
		public static void Reset() {
			foreach (GameObject go in sObjects.ToArray()) Kill(go);
			sTimed.Clear();
			sDestroy.Clear();
			sContacts.Clear();
			sLoad = null;
			Time.time = 0;
			Input.sDown = Input.sUp = Input.sHeld = false;
		}

		/// <summary>
		/// Runs a builder with Awake held back, so that fields set by the builder are in place when
		/// Awake runs.
		/// </summary>
		public static void Build(Action build) {
			sBuilding++;
			try {
				build();
			} finally {
				sBuilding--;
			}
			if (sBuilding > 0) return;
			Component[] pending = sPending.ToArray();
			sPending.Clear();
			foreach (Component c in pending) {
				if (!c.mDestroyed && !c.mAwoken && c.gameObject.activeInHierarchy) Awaken(c);
			}
		}

		static bool Running(Behaviour b) { return !b.mDestroyed && b.enabled && b.gameObject.activeInHierarchy; }

		static void LoadNow() {
			string name = sLoad;
			sLoad = null;
			foreach (GameObject go in sObjects.ToArray()) {
				if ((object)go.transform.parent == null && !go.mKeep) Kill(go);
			}
			if (!scenes.TryGetValue(name, out Action build)) {
				Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not registered");
				return;
			}
			Application.loadedLevelName = name;
			Build(build);
		}

		internal static void Added(Component c) {
			if (sBuilding > 0) sPending.Add(c);
			else if (c.gameObject.activeInHierarchy) Awaken(c);
		}

		internal static void Activate(GameObject go) {
			if (sBuilding > 0 || !go.activeInHierarchy) return;
			foreach (Component c in go.mComponents.ToArray()) {
				if (!c.mAwoken) Awaken(c);
				else if (c is Behaviour b && b.enabled) Send(b, "OnEnable", 0, null);
			}
			foreach (Transform child in go.transform) Activate(child.gameObject);
		}

		static void Awaken(Component c) {
			c.mAwoken = true;
			Send(c, "Awake", 0, null);
			if (c is Behaviour b && b.enabled) Send(b, "OnEnable", 0, null);
		}

		/// <summary>
		/// A method of the component's class or a base class, whatever its visibility, with that many
		/// parameters (-1: none or one).
		/// </summary>
		internal static MethodInfo FindMethod(Type type, string name, int args) {
			string key = type.FullName + "." + name + "/" + args;
			if (sMethods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; found == null && t != typeof(Object); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					int n = m.GetParameters().Length;
					if (m.Name == name && (args < 0 ? n <= 1 : n == args)) {
						found = m;
						break;
					}
				}
			}
			return sMethods[key] = found;
		}

		/// <summary>
		/// Calls a method on a component, logging what it throws as the engine does.
		/// </summary>
		internal static bool Send(Component c, string name, int args, object value) {
			MethodInfo m = FindMethod(c.GetType(), name, args);
			if (m == null) return false;
			try {
				m.Invoke(c, m.GetParameters().Length == 1 ? new[] { value } : null);
			} catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException);
			}
			return true;
		}

		internal static void Schedule(Object owner, float delay, Action run) {
			sTimed.Add(new Timed { owner = owner, at = Time.time + delay, frame = sFrame, run = run });
		}

		/// <summary>
		/// Runs to the first yield now; null resumes next frame, WaitForSeconds once its time has
		/// passed. Stops with its object.
		/// </summary>
		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			bool more;
			try {
				more = routine.MoveNext();
			} catch (Exception e) {
				Debug.LogError(e);
				return;
			}
			if (!more) return;
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			Schedule(owner, wait == null ? 0 : wait.seconds, () => {
				if (owner.gameObject.activeInHierarchy) StartCoroutine(owner, routine);
			});
		}

		internal static void Destroy(Object obj, float delay) {
			if (delay > 0) Schedule(obj, delay, () => sDestroy.Add(obj));
			else sDestroy.Add(obj);
		}

		static void Kill(Object o) {
			if (o.mDestroyed) return;
			if (o is Component c) {
				c.mDestroyed = true;
				c.gameObject.mComponents.Remove(c);
				return;
			}
			GameObject go = (GameObject)o;
			foreach (Transform child in go.transform) Kill(child.gameObject);
			go.transform.parent = null;
			foreach (Component part in go.mComponents) part.mDestroyed = true;
			go.mDestroyed = true;
			sObjects.Remove(go);
		}

		/// <summary>Enabled box colliders of active objects.</summary>
		internal static List<BoxCollider> Colliders() {
			List<BoxCollider> found = new List<BoxCollider>();
			foreach (GameObject go in sObjects) {
				BoxCollider c = go.GetComponent<BoxCollider>();
				if (c != null && c.enabled && go.activeInHierarchy) found.Add(c);
			}
			return found;
		}

		/// <summary>
		/// OnCollisionEnter on both objects when two colliders of different top-level objects start
		/// to overlap.
		/// </summary>
		static void Collide() {
			List<BoxCollider> all = Colliders();
			HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
			for (int i = 0; i < all.Count; i++) {
				for (int j = i + 1; j < all.Count; j++) {
					BoxCollider a = all[i], b = all[j];
					if (a.transform.root == b.transform.root || !a.Overlaps(b)) continue;
					now.Add((a, b));
					if (sContacts.Contains((a, b))) continue;
					Touch(a.gameObject, b.gameObject);
					Touch(b.gameObject, a.gameObject);
				}
			}
			sContacts = now;
		}

		static void Touch(GameObject go, GameObject other) {
			foreach (Component c in go.mComponents.ToArray()) {
				Send(c, "OnCollisionEnter", 1, new Collision { gameObject = other });
			}
		}
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; }

		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void LoadLevel(string name) { Engine.sLoad = name; }
	}

	public static class Resources {
		public static Object Load(string path) {
			Engine.resources.TryGetValue(path, out Object found);
			return found;
		}

		public static Object Load(string path, Type systemTypeInstance) {
			Object found = Load(path);
			return systemTypeInstance.IsInstanceOfType(found) ? found : null;
		}
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Screen {
		public const int width = 640;
		public const int height = 1136;
	}

	public static class Input {
		public static Vector3 mousePosition;
		internal static bool sDown, sHeld, sUp;

		public static bool GetMouseButtonDown(int button) { return button == 0 && sDown; }
		public static bool GetMouseButton(int button) { return button == 0 && sHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && sUp; }
	}

	public enum iPhoneTouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct iPhoneTouch {
		public iPhoneTouchPhase phase;
		public Vector2 position;
	}

	/// <summary>
	/// No touches unless the host sets some.
	/// </summary>
	public static class iPhoneInput {
		public static iPhoneTouch[] touches = new iPhoneTouch[0];
		public static int touchCount { get { return touches.Length; } }
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	/// <summary>
	/// Kept in memory for the run.
	/// </summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, int> sInts = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0) {
			return sInts.TryGetValue(key, out int value) ? value : defaultValue;
		}
		public static void SetInt(string key, int value) { sInts[key] = value; }
		public static void Save() { }
		public static void DeleteAll() { sInts.Clear(); }
	}

	/// <summary>
	/// There is no Java here: it logs the static method it would call.
	/// </summary>
	public class AndroidJavaClass : System.IDisposable {
		readonly string mClassName;

		public AndroidJavaClass(string className) { mClassName = className; }

		public void Dispose() { }

		public void CallStatic(string methodName, params object[] args) {
			Debug.Log("AndroidJavaClass: " + mClassName + "." + methodName + " (no Java here, nothing called)");
		}
	}
}
