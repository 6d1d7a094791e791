using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Game time spent in each level, by level name.
/// </summary>
public class Timer {

	private static Dictionary<string, float> mElapsed = new Dictionary<string, float>();
	private static Dictionary<string, float> mRunningSince = new Dictionary<string, float>();

	public static void Start(string level) {
		mElapsed[level] = 0;
		mRunningSince[level] = Time.time;
	}

	public static void Stop(string level) {
		if(mRunningSince.ContainsKey(level)) {
			mElapsed[level] = GetElapsed(level);
			mRunningSince.Remove(level);
		}
	}

	/// <summary>
	/// Goes on only for a level started and stopped before.
	/// </summary>
	public static void Resume(string level) {
		if(mElapsed.ContainsKey(level) && !mRunningSince.ContainsKey(level)) {
			mRunningSince[level] = Time.time;
		}
	}

	public static string GetElapsedMinutes(string level) {
		return ((int)(GetElapsed(level) / 60)).ToString();
	}

	private static float GetElapsed(string level) {
		float elapsed = mElapsed.ContainsKey(level) ? mElapsed[level] : 0;
		if(mRunningSince.ContainsKey(level)) {
			elapsed += Time.time - mRunningSince[level];
		}
		return elapsed;
	}
}
