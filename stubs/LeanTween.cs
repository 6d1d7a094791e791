// Stands in for LeanTween (tweens over game time, one component on the tweened object each, so a tween dies with its object).
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Only these five values exist here, and Apply eases with just three of them, so everything else
/// runs linear; LeanTween's own LeanTweenType has many more eases and loop types.
/// </summary>
public enum LeanTweenType { linear, easeOutSine, easeInOutSine, easeOutQuad, pingPong }

public class LeanTween : MonoBehaviour {
	private static int mLastId;

	private int mId;
	// mKind: the property tweened; a value tween sends mMethod with each value
	private string mKind, mMethod;
	private Vector3 mFrom, mTo;
	private float mTime, mRun;
	private Hashtable mOptions = new Hashtable();
	// mRepeat: legs left when looping, 0 for no end
	private int mRepeat;
	private bool mLoops, mBack, mDone;

	// Tweens are components here, so there is no pool to size.
	public static void init(int maxSimultaneousTweens) {
	}

	public static int move(GameObject gameObject, Vector3 to, float time, params object[] options) {
		return Launch(gameObject, "move", gameObject.transform.position, to, time, options).mId;
	}

	public static int moveLocal(GameObject gameObject, Vector3 to, float time, params object[] options) {
		return Launch(gameObject, "moveLocal", gameObject.transform.localPosition, to, time, options).mId;
	}

	public static int moveLocalX(GameObject gameObject, float to, float time, params object[] options) {
		return Launch(gameObject, "moveLocalX", new Vector3(gameObject.transform.localPosition.x, 0, 0), new Vector3(to, 0, 0), time, options).mId;
	}

	public static int moveLocalY(GameObject gameObject, float to, float time, params object[] options) {
		return Launch(gameObject, "moveLocalY", new Vector3(gameObject.transform.localPosition.y, 0, 0), new Vector3(to, 0, 0), time, options).mId;
	}

	// Turns each axis the shortest way round to the given angles.
	public static int rotate(GameObject gameObject, Vector3 to, float time, params object[] options) {
		Vector3 from = gameObject.transform.eulerAngles;
		return Launch(gameObject, "rotate", from, new Vector3(iTween.Closest(from.x, to.x), iTween.Closest(from.y, to.y), iTween.Closest(from.z, to.z)), time, options).mId;
	}

	// Sends callOnUpdate with each value to the tweened object.
	public static int value(GameObject gameObject, string callOnUpdate, float from, float to, float time, params object[] options) {
		LeanTween tween = Launch(gameObject, "value", new Vector3(from, 0, 0), new Vector3(to, 0, 0), time, options);
		tween.mMethod = callOnUpdate;
		return tween.mId;
	}

	public static int value(GameObject gameObject, string callOnUpdate, Vector3 from, Vector3 to, float time, params object[] options) {
		LeanTween tween = Launch(gameObject, "value3", from, to, time, options);
		tween.mMethod = callOnUpdate;
		return tween.mId;
	}

	public static void cancel(GameObject gameObject) {
		foreach (LeanTween tween in gameObject.GetComponents<LeanTween>())
			tween.Dispose();
	}

	// Cancels the tween of that id if it runs on this object.
	public static void cancel(GameObject gameObject, int id) {
		foreach (LeanTween tween in gameObject.GetComponents<LeanTween>())
			if (tween.mId == id)
				tween.Dispose();
	}

	private static LeanTween Launch(GameObject gameObject, string kind, Vector3 from, Vector3 to, float time, object[] options) {
		LeanTween tween = gameObject.AddComponent<LeanTween>();
		tween.mId = ++mLastId;
		tween.mKind = kind;
		tween.mFrom = from;
		tween.mTo = to;
		tween.mTime = time;
		for (int i = 0; i + 1 < options.Length; i += 2)
			tween.mOptions[options[i]] = options[i + 1];
		if (tween.mOptions.Contains("repeat"))
			tween.mRepeat = (int)tween.mOptions["repeat"];
		tween.mLoops = tween.mOptions.Contains("repeat") || LeanTweenType.pingPong.Equals(tween.mOptions["loopType"]);
		return tween;
	}

	private void Dispose() {
		mDone = true;
		Destroy(this);
	}

	void Update() {
		if (mDone)
			return;
		mRun += Time.deltaTime;
		float p = mRun < mTime ? mRun / mTime : 1f;
		Apply(mBack ? 1 - p : p);
		if (p < 1)
			return;
		if (!mLoops || mRepeat == 1) {
			Dispose();
			string method = mOptions["onComplete"] as string;
			GameObject target = mOptions.Contains("onCompleteTarget") ? mOptions["onCompleteTarget"] as GameObject : gameObject;
			if (method != null && target != null)
				target.SendMessage(method, mOptions["onCompleteParam"]);
			return;
		}
		if (mRepeat > 1)
			mRepeat--;
		mRun = 0;
		if (LeanTweenType.pingPong.Equals(mOptions["loopType"]))
			mBack = !mBack;
	}

	private void Apply(float p) {
		object ease = mOptions["ease"];
		float e = p;
		if (LeanTweenType.easeOutSine.Equals(ease))
			e = (float)Math.Sin(p * Math.PI / 2);
		else if (LeanTweenType.easeInOutSine.Equals(ease))
			e = (float)(1 - Math.Cos(p * Math.PI)) / 2;
		else if (LeanTweenType.easeOutQuad.Equals(ease))
			e = p * (2 - p);

		Vector3 v = mFrom + (mTo - mFrom) * e;
		Transform t = transform;
		Vector3 local = t.localPosition;
		if (mKind == "move")
			t.position = v;
		else if (mKind == "moveLocal")
			t.localPosition = v;
		else if (mKind == "moveLocalX")
			t.localPosition = new Vector3(v.x, local.y, local.z);
		else if (mKind == "moveLocalY")
			t.localPosition = new Vector3(local.x, v.x, local.z);
		else if (mKind == "rotate")
			t.eulerAngles = v;
		else if (mKind == "value3")
			gameObject.SendMessage(mMethod, v);
		else
			gameObject.SendMessage(mMethod, v.x);
	}
}
