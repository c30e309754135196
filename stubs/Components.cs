// Stand-in for the Unity engine (UnityEngine.dll), which is not here: camera, physics, renderers,
// animations, sound and particles, each only as far as the scripts use it. Nothing is drawn or heard.
using System;

namespace UnityEngine {

	/// <summary>
	/// A perspective camera looking along +z, unrotated, on a fixed portrait screen.
	/// </summary>
	public class Camera : Behaviour {
		public float fieldOfView = 60f;

		public static Camera main {
			get {
				foreach (GameObject go in Engine.sObjects) {
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled && go.activeInHierarchy) return c;
				}
				return null;
			}
		}

		float halfHeightAtOne { get { return (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }
		float aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>z is the distance in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) {
			float hh = position.z * halfHeightAtOne;
			return transform.position + new Vector3((position.x / Screen.width * 2 - 1) * hh * aspect, (position.y / Screen.height * 2 - 1) * hh, position.z);
		}

		public Ray ScreenPointToRay(Vector3 position) {
			return new Ray(transform.position, ScreenToWorldPoint(new Vector3(position.x, position.y, 1)) - transform.position);
		}

		public Vector3 WorldToViewportPoint(Vector3 position) {
			Vector3 d = position - transform.position;
			float hh = d.z * halfHeightAtOne;
			return new Vector3((d.x / (hh * aspect) + 1) / 2, (d.y / hh + 1) / 2, d.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
	}

	public class Collider : Behaviour { }

	/// <summary>
	/// Its box is centred on the object's position, size times the object's scale; rotation is
	/// ignored.
	/// </summary>
	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;

		Vector3 min { get { return transform.position - half; } }
		Vector3 max { get { return transform.position + half; } }
		Vector3 half { get { Vector3 s = Vector3.Scale(size, transform.localScale) / 2; return new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)); } }

		internal bool Overlaps(BoxCollider other) {
			Vector3 lo = min, hi = max, otherLo = other.min, otherHi = other.max;
			for (int i = 0; i < 3; i++) {
				if (hi[i] < otherLo[i] || otherHi[i] < lo[i]) return false;
			}
			return true;
		}

		/// <summary>The distance along the ray to the box, when the ray meets it.</summary>
		internal bool Intersect(Ray ray, out float distance) {
			Vector3 lo = min, hi = max;
			float near = 0, far = float.PositiveInfinity;
			distance = 0;
			for (int i = 0; i < 3; i++) {
				float o = ray.origin[i], d = ray.direction[i];
				if (Mathf.Abs(d) < 1e-9f) {
					if (o < lo[i] || o > hi[i]) return false;
					continue;
				}
				float t1 = (lo[i] - o) / d, t2 = (hi[i] - o) / d;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
				if (near > far) return false;
			}
			distance = near;
			return true;
		}
	}

	public class Collision {
		public GameObject gameObject { get; internal set; }
	}

	public static class Physics {
		/// <summary>
		/// The nearest enabled box collider of an active object along the ray.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity) {
			hitInfo = new RaycastHit();
			foreach (BoxCollider c in Engine.Colliders()) {
				if (c.Intersect(ray, out float d) && d <= maxDistance) {
					maxDistance = d;
					hitInfo.collider = c;
				}
			}
			return (object)hitInfo.collider != null;
		}
	}

	public class Renderer : Behaviour { }

	public class SpriteRenderer : Renderer {
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class MeshRenderer : Renderer { }

	public class TextMesh : Component {
		public string text = "";
	}

	/// <summary>A blank named placeholder for an image.</summary>
	public class Sprite : Object {
		public Sprite(string name) { this.name = name; }
	}

	/// <summary>
	/// A stand-in clip is a length and the method that the clip's event calls at its end through
	/// SendMessage.
	/// </summary>
	public class ClipPlayer : Behaviour {
		public float clipLength;
		public string clipEvent;
		protected bool mPlaying;
		protected float mElapsed;

		void Update() {
			if (!mPlaying) return;
			mElapsed += Time.deltaTime;
			if (mElapsed < clipLength) return;
			mPlaying = false;
			if (clipEvent != null) gameObject.SendMessage(clipEvent);
		}
	}

	public class Animation : ClipPlayer {
		public void Play() {
			mPlaying = true;
			mElapsed = 0;
		}
	}

	/// <summary>
	/// Plays its clip once each time it is enabled.
	/// </summary>
	public class Animator : ClipPlayer {
		void OnEnable() {
			mPlaying = true;
			mElapsed = 0;
		}
	}

	/// <summary>A blank named placeholder for a sound: a name and a length.</summary>
	public class AudioClip : Object {
		public readonly float length;

		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		float mEnd = -1;

		/// <summary>From Play until Stop or the clip's length has passed.</summary>
		public bool isPlaying { get { return Time.time < mEnd; } }

		public void Play() { mEnd = Time.time + (clip == null ? 0 : clip.length); }
		public void Stop() { mEnd = -1; }
	}

	/// <summary>
	/// Alive until its duration has passed since Play.
	/// </summary>
	public class ParticleSystem : Behaviour {
		public float duration = 1f;
		public bool enableEmission = true;
		float mEnd = -1;

		ParticleSystem[] systems(bool withChildren) {
			return withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this };
		}

		public void Play(bool withChildren = true) {
			foreach (ParticleSystem ps in systems(withChildren)) ps.mEnd = Time.time + ps.duration;
		}

		public bool IsAlive(bool withChildren = true) {
			foreach (ParticleSystem ps in systems(withChildren)) {
				if (Time.time < ps.mEnd) return true;
			}
			return false;
		}
	}
}
