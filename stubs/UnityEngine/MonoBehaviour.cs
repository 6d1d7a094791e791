// Stands in for UnityEngine's MonoBehaviour, Coroutine, WaitForSeconds, WaitForFixedUpdate and AsyncOperation.
using System;
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool mAwoken;
		// OnEnable was called and OnDisable not yet: enabled, awake and its object running.
		internal bool mEnableCalled;
		internal bool mStarted;

		internal void Wake() {
			if (!mAwoken) {
				mAwoken = true;
				Engine.Call(this, "Awake");
			}
			if (mEnabled && !mEnableCalled && !mDestroyed && mGameObject.mRunning) {
				mEnableCalled = true;
				Engine.Call(this, "OnEnable");
			}
		}

		internal void Sleep() {
			if (mEnableCalled) {
				mEnableCalled = false;
				Engine.Call(this, "OnDisable");
			}
		}

		// These keep running while the behaviour is disabled, until it is destroyed.
		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.mInvokes.Add(new Engine.Timed(this, Time.time + time, methodName, repeatRate));
		}

		public void CancelInvoke() { Engine.mInvokes.RemoveAll(t => t.mObject == this); }

		public void CancelInvoke(string methodName) { Engine.mInvokes.RemoveAll(t => t.mObject == this && t.mName == methodName); }

		public bool IsInvoking(string methodName) { return Engine.mInvokes.Exists(t => t.mObject == this && t.mName == methodName); }

		// Runs to the first yield at once.
		public Coroutine StartCoroutine(IEnumerator routine) {
			if (!mGameObject.mRunning) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.mOwner = this;
			co.mRoutine = routine;
			co.Next();
			if (!co.mDone) Engine.mCoroutines.Add(co);
			return co;
		}

		public void StopCoroutine(IEnumerator routine) {
			foreach (Coroutine co in Engine.mCoroutines) {
				if (co.mOwner == this && co.mRoutine == routine) co.mDone = true;
			}
			Engine.mCoroutines.RemoveAll(co => co.mDone);
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour mOwner;
		internal IEnumerator mRoutine;
		internal bool mDone;
		// What it yielded, in which frame, and for WaitForSeconds until when.
		private object mWait;
		private int mFrame;
		private float mUntil;

		internal Coroutine() {
		}

		internal void Next() {
			try {
				if (!mRoutine.MoveNext()) {
					mDone = true;
					return;
				}
			} catch (Exception e) {
				Debug.LogError(e.ToString());
				mDone = true;
				return;
			}
			mWait = mRoutine.Current;
			mFrame = Engine.mFrame;
			WaitForSeconds wait = mWait as WaitForSeconds;
			if (wait != null) mUntil = Time.time + wait.mSeconds;
		}

		internal bool Ready(bool fixedStep) {
			if (mWait is WaitForFixedUpdate) return fixedStep && Engine.mFrame > mFrame;
			if (fixedStep) return false;
			if (mWait is WaitForSeconds) return Time.time >= mUntil;
			if (mWait is Coroutine) return ((Coroutine)mWait).mDone;
			if (mWait is AsyncOperation) return ((AsyncOperation)mWait).isDone;
			if (mWait is WWW) return ((WWW)mWait).isDone;
			return Engine.mFrame > mFrame;
		}
	}

	public sealed class WaitForSeconds
	{
		internal float mSeconds;

		public WaitForSeconds(float seconds) { mSeconds = seconds; }
	}

	public sealed class WaitForFixedUpdate
	{
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }

		internal AsyncOperation() {
		}
	}
}
