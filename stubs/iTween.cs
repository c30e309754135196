// Stand-in for iTween, the third-party tween script, which is not here: a small working replacement
// written from its callers in src/. A tween is a component on its object that runs over frames; its
// onupdate and oncomplete go by SendMessage to oncompletetarget, else to the tweened object.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {

	public enum EaseType { linear, easeOutQuad }

	Vector3 mFrom, mTo;
	Action<Vector3> mApply;
	float mTime, mDelay, mElapsed;
	EaseType mEase;
	string mOnUpdate, mOnComplete;
	GameObject mTarget;

	/// <summary>Keys and values in turn.</summary>
	public static Hashtable Hash(params object[] args) {
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) {
		Vector3 now = position(target, args);
		launch(target, args, now, axes(args, now), mover(target, args));
	}

	/// <summary>Puts the object at the given place now and moves it back to where it was.</summary>
	public static void MoveFrom(GameObject target, Hashtable args) {
		Vector3 now = position(target, args);
		Vector3 from = axes(args, now);
		Action<Vector3> move = mover(target, args);
		move(from);
		launch(target, args, from, now, move);
	}

	public static void MoveBy(GameObject target, Hashtable args) {
		Vector3 now = position(target, args);
		launch(target, args, now, now + axes(args, Vector3.zero), mover(target, args));
	}

	public static void RotateTo(GameObject target, Hashtable args) {
		Vector3 now = target.transform.eulerAngles;
		launch(target, args, now, axes(args, now), v => target.transform.eulerAngles = v);
	}

	public static void RotateAdd(GameObject target, Hashtable args) {
		Vector3 now = target.transform.eulerAngles;
		launch(target, args, now, now + axes(args, Vector3.zero), v => target.transform.eulerAngles = v);
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time) {
		launch(target, Hash("time", time), target.transform.localScale, scale, v => target.transform.localScale = v);
	}

	/// <summary>Fades the object's SpriteRenderer colour to the alpha.</summary>
	public static void FadeTo(GameObject target, float alpha, float time) {
		SpriteRenderer sr = target.GetComponent<SpriteRenderer>();
		if (sr == null) return;
		launch(target, Hash("time", time), new Vector3(sr.color.a, 0), new Vector3(alpha, 0), fader(sr));
	}

	/// <summary>Sets the alpha now and fades back to the alpha the sprite had.</summary>
	public static void FadeFrom(GameObject target, float alpha, float time) {
		SpriteRenderer sr = target.GetComponent<SpriteRenderer>();
		if (sr == null) return;
		Vector3 now = new Vector3(sr.color.a, 0);
		fader(sr)(new Vector3(alpha, 0));
		launch(target, Hash("time", time), new Vector3(alpha, 0), now, fader(sr));
	}

	/// <summary>Sends onupdate each frame with the value between from and to.</summary>
	public static void ValueTo(GameObject target, Hashtable args) {
		launch(target, args, new Vector3(number(args, "from", 0), 0), new Vector3(number(args, "to", 0), 0), null);
	}

	public static void Stop(GameObject target) {
		foreach (iTween tween in target.GetComponents<iTween>()) {
			tween.enabled = false;
			Destroy(tween);
		}
	}

	static float number(Hashtable args, string key, float otherwise) {
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	static Vector3 axes(Hashtable args, Vector3 otherwise) {
		return new Vector3(number(args, "x", otherwise.x), number(args, "y", otherwise.y), number(args, "z", otherwise.z));
	}

	static bool isLocal(Hashtable args) { return args.ContainsKey("islocal") && (bool)args["islocal"]; }

	static Vector3 position(GameObject target, Hashtable args) {
		return isLocal(args) ? target.transform.localPosition : target.transform.position;
	}

	static Action<Vector3> mover(GameObject target, Hashtable args) {
		if (isLocal(args)) return v => target.transform.localPosition = v;
		return v => target.transform.position = v;
	}

	static Action<Vector3> fader(SpriteRenderer sr) {
		return v => sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, v.x);
	}

	static void launch(GameObject target, Hashtable args, Vector3 from, Vector3 to, Action<Vector3> apply) {
		iTween tween = target.AddComponent<iTween>();
		tween.mFrom = from;
		tween.mTo = to;
		tween.mApply = apply;
		tween.mTime = number(args, "time", 1);
		tween.mDelay = number(args, "delay", 0);
		tween.mEase = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutQuad;
		tween.mOnUpdate = args["onupdate"] as string;
		tween.mOnComplete = args["oncomplete"] as string;
		tween.mTarget = args["oncompletetarget"] as GameObject ?? target;
	}

	void Update() {
		mElapsed += Time.deltaTime;
		if (mElapsed < mDelay) return;
		float p = mTime > 0 ? Math.Min(1, (mElapsed - mDelay) / mTime) : 1;
		Vector3 value = mFrom + (mTo - mFrom) * (mEase == EaseType.linear ? p : p * (2 - p));
		if (mApply != null) mApply(value);
		if (mOnUpdate != null) mTarget.SendMessage(mOnUpdate, value.x);
		if (p < 1) return;
		enabled = false;
		Destroy(this);
		if (mOnComplete != null) mTarget.SendMessage(mOnComplete);
	}
}
