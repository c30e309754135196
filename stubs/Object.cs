// Stand-in for the Unity engine (UnityEngine.dll), which is not here: objects, game objects,
// components and transforms, with only the members that the game's scripts and the host call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {
		string mName;
		internal bool mDestroyed;

		public virtual string name { get { return mName; } set { mName = value; } }

		/// <summary>
		/// As in the engine, a destroyed object equals null.
		/// </summary>
		public static bool operator ==(Object a, Object b) {
			bool aNull = (object)a == null || a.mDestroyed;
			bool bNull = (object)b == null || b.mDestroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		/// <summary>
		/// Only a Prefab can be copied here, and any other object fails the cast, whereas Unity
		/// clones any object.
		/// </summary>
		public static Object Instantiate(Object original) { return ((Prefab)original).Make(null); }
		/// <summary>
		/// The rotation is ignored here, unlike Unity, which gives the copy that rotation.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return ((Prefab)original).Make(position); }
		public static void Destroy(Object obj, float t = 0f) { Engine.Destroy(obj, t); }
		/// <summary>
		/// This stub takes only a GameObject, and a component fails the cast, whereas Unity also
		/// accepts a component and keeps its object.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { ((GameObject)target).mKeep = true; }
	}

	/// <summary>
	/// What Resources.Load gives for a prefab: each Instantiate builds a fresh copy with the host's
	/// builder, its position set before Awake runs.
	/// </summary>
	public class Prefab : Object {
		readonly Func<GameObject> mBuild;

		public Prefab(string name, Func<GameObject> build) { this.name = name; mBuild = build; }

		internal GameObject Make(Vector3? position) {
			GameObject go = null;
			Engine.Build(() => {
				go = mBuild();
				go.name = name + "(Clone)";
				if (position.HasValue) go.transform.position = position.Value;
			});
			return go;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> mComponents = new List<Component>();
		internal bool mKeep;
		bool mActive = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this, mAwoken = true };
			mComponents.Add(transform);
			Engine.sObjects.Add(this);
		}

		public Camera camera { get { return GetComponent<Camera>(); } }
		public bool activeSelf { get { return mActive; } }
		public bool activeInHierarchy {
			get { return mActive && ((object)transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			if (mActive == value) return;
			mActive = value;
			// Turning an object off sends nothing here, whereas Unity calls OnDisable on its
			// enabled behaviours.
			if (value) Engine.Activate(this);
		}

		/// <summary>
		/// Active objects only.
		/// </summary>
		public static GameObject Find(string name) {
			foreach (GameObject go in Engine.sObjects) {
				if (go.name == name && go.activeInHierarchy) return go;
			}
			return null;
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component c in mComponents) {
				if (c is T t) return t;
			}
			return null;
		}

		public T[] GetComponents<T>() where T : Component {
			List<T> found = new List<T>();
			foreach (Component c in mComponents) {
				if (c is T t) found.Add(t);
			}
			return found.ToArray();
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			mComponents.Add(c);
			Engine.Added(c);
			return c;
		}

		/// <summary>
		/// Calls the method of that name on each component, public or not: with the value when it
		/// takes one parameter, without it when it takes none.
		/// </summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			bool found = false;
			foreach (Component c in mComponents.ToArray()) {
				found |= Engine.Send(c, methodName, -1, value);
			}
			if (!found && options == SendMessageOptions.RequireReceiver) {
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
			}
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Component : Object {
		internal bool mAwoken, mStarted;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		public T[] GetComponentsInChildren<T>() where T : Component {
			List<T> found = new List<T>(gameObject.GetComponents<T>());
			// Inactive children are searched too, unlike Unity, whose default leaves them out.
			foreach (Transform child in transform) {
				found.AddRange(child.GetComponentsInChildren<T>());
			}
			return found.ToArray();
		}
	}

	public class Behaviour : Component {
		bool mEnabled = true;

		/// <summary>
		/// Turning it on runs OnEnable once the object is awake and active.
		/// </summary>
		public bool enabled {
			get { return mEnabled; }
			set {
				if (mEnabled == value) return;
				mEnabled = value;
				// Unity also calls OnDisable when this is set to false, but this stub does not.
				if (value && mAwoken && gameObject.activeInHierarchy) Engine.Send(this, "OnEnable", 0, null);
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }

		public void StartCoroutine(string methodName) {
			StartCoroutine((IEnumerator)Engine.FindMethod(GetType(), methodName, 0).Invoke(this, null));
		}

		public void Invoke(string methodName, float time) {
			Engine.Schedule(this, time, () => Engine.Send(this, methodName, 0, null));
		}
	}

	/// <summary>
	/// Rotation and the parents' scale are left out: a child sits at its parent's position plus its
	/// local position, and eulerAngles only records the turns.
	/// </summary>
	public class Transform : Component, IEnumerable {
		Transform mParent;
		internal readonly List<Transform> mChildren = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 eulerAngles;

		public Transform parent {
			get { return mParent; }
			set {
				if ((object)mParent != null) mParent.mChildren.Remove(this);
				mParent = value;
				if ((object)value != null) value.mChildren.Add(this);
			}
		}

		internal Transform root { get { return (object)mParent == null ? this : mParent.root; } }

		public Vector3 position {
			get { return (object)mParent == null ? localPosition : mParent.position + localPosition; }
			set { localPosition = (object)mParent == null ? value : value - mParent.position; }
		}

		public int childCount { get { return mChildren.Count; } }

		public Transform FindChild(string name) {
			foreach (Transform child in mChildren) {
				if (child.name == name) return child;
			}
			return null;
		}

		public void Translate(Vector3 translation) { localPosition += translation; }
		public void Rotate(Vector3 eulers) { eulerAngles += eulers; }

		public void RotateAround(Vector3 point, Vector3 axis, float angle) {
			Vector3 k = axis.normalized;
			Vector3 v = position - point;
			float a = angle * Mathf.Deg2Rad;
			float cos = (float)Math.Cos(a);
			float sin = (float)Math.Sin(a);
			position = point + v * cos + Vector3.Cross(k, v) * sin + k * (Vector3.Dot(k, v) * (1 - cos));
			eulerAngles += k * angle;
		}

		public IEnumerator GetEnumerator() { return mChildren.ToArray().GetEnumerator(); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		/// <summary>
		/// The type is ignored and nothing is added, whereas Unity adds the named component along
		/// with this class.
		/// </summary>
		public RequireComponent(Type type) { }
	}
}
