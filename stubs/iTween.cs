// Stands in for iTween (tweens over game time, one component on the tweened object each) and its path editor component iTweenPath.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeOutSine, easeInOutSine }
	public enum LoopType { none, loop, pingPong }

	private Hashtable mArgs;
	private string mType;
	// move: the polyline from the start; rotate: start and end angles
	private Vector3[] mPoints;
	private float mTime, mRun;
	private bool mLocal, mReverse, mDone;
	private EaseType mEase;
	private LoopType mLoop;

	public static Hashtable Hash(params object[] args) {
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash.Add(args[i], args[i + 1]);
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) {
		iTween tween = Launch(target, "move", args);
		List<Vector3> points = new List<Vector3>();
		points.Add(tween.mLocal ? target.transform.localPosition : target.transform.position);
		if (tween.mArgs.Contains("path"))
			points.AddRange((Vector3[])tween.mArgs["path"]);
		else
			points.Add((Vector3)tween.mArgs["position"]);
		tween.mPoints = points.ToArray();
		if (tween.mArgs.Contains("speed")) {
			float length = 0;
			for (int i = 1; i < points.Count; i++)
				length += Vector3.Distance(points[i - 1], points[i]);
			tween.mTime = length / (float)tween.mArgs["speed"];
		}
	}

	public static void ValueTo(GameObject target, Hashtable args) {
		Launch(target, "value", args);
	}

	public static void RotateTo(GameObject target, Hashtable args) {
		iTween tween = Launch(target, "rotate", args);
		Vector3 from = tween.mLocal ? target.transform.localEulerAngles : target.transform.eulerAngles;
		Vector3 to = (Vector3)tween.mArgs["rotation"];
		// the shortest way round on each axis
		tween.mPoints = new Vector3[] { from, new Vector3(Closest(from.x, to.x), Closest(from.y, to.y), Closest(from.z, to.z)) };
	}

	// amount is in full turns
	public static void RotateBy(GameObject target, Hashtable args) {
		iTween tween = Launch(target, "rotate", args);
		Vector3 from = tween.mLocal ? target.transform.localEulerAngles : target.transform.eulerAngles;
		tween.mPoints = new Vector3[] { from, from + (Vector3)tween.mArgs["amount"] * 360f };
	}

	public static void Pause(GameObject target) {
		foreach (iTween tween in target.GetComponents<iTween>())
			tween.enabled = false;
	}

	public static void Resume(GameObject target) {
		foreach (iTween tween in target.GetComponents<iTween>())
			tween.enabled = true;
	}

	public static void Stop(GameObject target) {
		foreach (iTween tween in target.GetComponents<iTween>())
			tween.Dispose();
	}

	public static void StopByName(GameObject target, string name) {
		foreach (iTween tween in target.GetComponents<iTween>())
			if (name.Equals(tween.mArgs["name"]))
				tween.Dispose();
	}

	// Keys are taken in lower case and numbers as floats, as iTween does. A new move or rotate
	// replaces the one of its kind running on the object; value tweens run side by side.
	private static iTween Launch(GameObject target, string type, Hashtable args) {
		Hashtable clean = new Hashtable();
		foreach (DictionaryEntry e in args)
			clean[e.Key.ToString().ToLower()] = e.Value is int || e.Value is double ? Convert.ToSingle(e.Value) : e.Value;
		if (type != "value")
			foreach (iTween other in target.GetComponents<iTween>())
				if (other.mType == type)
					other.Dispose();

		iTween tween = target.AddComponent<iTween>();
		tween.mArgs = clean;
		tween.mType = type;
		tween.mTime = clean.Contains("time") ? (float)clean["time"] : 1f;
		tween.mLocal = clean.Contains("islocal") && (bool)clean["islocal"];
		// With no easetype the tween stays linear, whereas real iTween defaults to easeOutExpo.
		object ease = clean["easetype"];
		if (ease is string)
			tween.mEase = (EaseType)Enum.Parse(typeof(EaseType), (string)ease, true);
		else if (ease != null)
			tween.mEase = (EaseType)ease;
		if (clean.Contains("looptype"))
			tween.mLoop = (LoopType)clean["looptype"];
		return tween;
	}

	internal static float Closest(float from, float to) {
		float d = (to - from) % 360f;
		if (d > 180f)
			d -= 360f;
		else if (d < -180f)
			d += 360f;
		return from + d;
	}

	private void Dispose() {
		mDone = true;
		Destroy(this);
	}

	void Update() {
		if (mDone)
			return;
		mRun += Time.deltaTime;
		if (mRun < mTime) {
			Apply(mReverse ? 1 - mRun / mTime : mRun / mTime);
			return;
		}
		Apply(mReverse ? 0 : 1);
		if (mLoop == LoopType.none)
			Dispose();
		mRun = 0;
		if (mLoop == LoopType.pingPong)
			mReverse = !mReverse;
		CallBack("oncomplete");
	}

	private void Apply(float p) {
		float e = p;
		if (mEase == EaseType.easeOutSine)
			e = (float)Math.Sin(p * Math.PI / 2);
		else if (mEase == EaseType.easeInOutSine)
			e = (float)(1 - Math.Cos(p * Math.PI)) / 2;

		Transform t = transform;
		if (mType == "value") {
			object from = mArgs["from"], to = mArgs["to"];
			if (from is Vector3) {
				mArgs["onupdateparams"] = (Vector3)from + ((Vector3)to - (Vector3)from) * e;
			} else if (from is Color) {
				Color a = (Color)from, b = (Color)to;
				mArgs["onupdateparams"] = new Color(a.r + (b.r - a.r) * e, a.g + (b.g - a.g) * e, a.b + (b.b - a.b) * e, a.a + (b.a - a.a) * e);
			} else {
				mArgs["onupdateparams"] = (float)from + ((float)to - (float)from) * e;
			}
		} else if (mType == "rotate") {
			Vector3 angles = mPoints[0] + (mPoints[1] - mPoints[0]) * e;
			if (mLocal)
				t.localEulerAngles = angles;
			else
				t.eulerAngles = angles;
		} else {
			// A move walks the points as straight segments at even speed, whereas real iTween runs
			// a path along a curved spline through its points.
			float length = 0;
			for (int i = 1; i < mPoints.Length; i++)
				length += Vector3.Distance(mPoints[i - 1], mPoints[i]);
			float left = length * e;
			Vector3 position = mPoints[mPoints.Length - 1];
			for (int i = 1; i < mPoints.Length; i++) {
				float d = Vector3.Distance(mPoints[i - 1], mPoints[i]);
				if (d > 0 && left <= d) {
					position = mPoints[i - 1] + (mPoints[i] - mPoints[i - 1]) * (left / d);
					break;
				}
				left -= d;
			}
			if (mLocal)
				t.localPosition = position;
			else
				t.position = position;
		}
		CallBack("onupdate");
	}

	// Sends the method named by key to key + "target" (default: this object) with key + "params".
	private void CallBack(string key) {
		string method = mArgs[key] as string;
		if (method == null)
			return;
		GameObject target = mArgs.Contains(key + "target") ? mArgs[key + "target"] as GameObject : gameObject;
		if (target != null)
			target.SendMessage(method, mArgs[key + "params"], SendMessageOptions.DontRequireReceiver);
	}
}

public class iTweenPath : MonoBehaviour {
	private static List<iTweenPath> mPaths = new List<iTweenPath>();

	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>();

	void OnEnable() {
		mPaths.Add(this);
	}

	void OnDisable() {
		mPaths.Remove(this);
	}

	// The nodes of the enabled path of that name (any case), or null.
	public static Vector3[] GetPath(string requestedName) {
		foreach (iTweenPath path in mPaths)
			if (string.Equals(path.pathName, requestedName, StringComparison.OrdinalIgnoreCase))
				return path.nodes.ToArray();
		Debug.Log("No path with that name exists! Are you sure you wrote it correctly?");
		return null;
	}
}
