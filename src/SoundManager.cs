/*
 * Drives one AudioSource on its own GameObject, with playback options and event callbacks kept in
 * a Hashtable. play starts the wait coroutine, which delays, starts the source, optionally fades
 * in and calls stop once the play time runs out. stop fades the volume down and then calls
 * complete, which destroys, replays or idles. pause saves the remaining time so the next play
 * resumes for just that long.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour {
	public bool playing = false;
	public bool waiting = false;
	public bool pausing = false;
	bool stopped = false;
	
	public Hashtable hash = new Hashtable();
	
	float length = -1;
	float volume0 = -1;
	float pauseTime = -1;
	IEnumerator mWait;
	
	public static SoundManager create (Transform t, AudioClip c = null, object p = null) {
		// When given, p must be a boxed Vector3; null puts the sound at the parent's origin.
		if (p == null) p = Vector3.zero;
		GameObject g = new GameObject("_sound_manager_"); g.transform.parent = t; g.transform.localPosition = (Vector3)p;
		SoundManager x = g.AddComponent<SoundManager>();
		AudioSource a = g.AddComponent<AudioSource>();
		a.playOnAwake = false;
		if (c != null) a.clip = c;
		return x;
	}
	
	public void play (Hashtable h = null) {
		if (playing) return;
		float delay = 0;
		float time = -1;
		if (h != null) {
			hash = h;
			audio.clip = (AudioClip)(hash["clip"] ?? audio.clip);
			audio.loop = (bool)(hash["loop"] ?? audio.loop);
			audio.volume = (float)(hash["volume"] ?? audio.volume);
			audio.pitch = (float)(hash["pitch"] ?? audio.pitch);
			
			// On resume the start, time and delay options are skipped so the source continues
			// where it paused.
			if (!pausing) {
				audio.time = (float)(hash["start"] ?? audio.time);
				time = (float)(hash["time"] ?? time);
				delay = (float)(hash["delay"] ?? delay);
			}
		}
		
		if (audio.clip == null) {
			Debug.LogError("Can not play audio. audio.clip == null");
			return;
		}
		
		// Cached once per component; a 4 second clip at pitch 2 gives a length of 2.
		if (length == -1) length = audio.clip.length/audio.pitch;
		if (volume0 == -1) volume0 = (float)(hash["volume"] ?? audio.volume);
		
		if (pausing) {
			time = pauseTime;
			pausing = false;
		} else if (time == -1) {
			time = length;
		}
		
		// Restores the target volume, because pause and stop fade the volume to 0.
		hash["volume"] = volume0;
		audio.volume = volume0;
		
		mWait = wait(delay, time);
		StartCoroutine(mWait);
	}
	
	public void pause () {
		if (pausing) return;
		StopCoroutine(mWait);
		if (hash["onPause"] != null) ((SoundManagerDelegate)hash["onPause"])(this);
		// Remaining time is play time plus start offset minus clip position: time 10, start 2,
		// position 5 leaves 7 seconds.
		pauseTime = (float)(hash["time"] ?? length);
		pauseTime += (float)(hash["start"] ?? 0f);
		pauseTime -= audio.time;
		pausing = true;
		playing = false;
		
		// volume returns the fade length, so the source pauses only after the fade to 0 ends.
		timeout(volume(0f, -1), delegate (SoundManager sound) {
			sound.audio.Pause();
		});
	}
	
	public void stop (bool b = true, bool f = true) {
		if (!playing) return;
		StopCoroutine(mWait);
		// stopped marks an explicit stop, which keeps complete from replaying; wait passes false
		// so a natural end may loop.
		stopped = b;
		waiting = false;
		if (hash["onStop"] != null) ((SoundManagerDelegate)hash["onStop"])(this);
		
		timeout(volume(0f, -1), delegate (SoundManager sound) {
			sound.complete();
		});
	}
	
	public void destroy () {
		if (hash["onDestroy"] != null) ((SoundManagerDelegate)hash["onDestroy"])(this);
		Destroy(this.gameObject);
	}
	
	public float volume (float v, float t = -1) {
		if (t == -1) t = (float)(hash["fadeTime"] ?? 0f);
		
		float volume0 = (float)hash["volume"];
		bool on = v > volume0;
		
		hash["volume"] = v;
		
		if (t > 0) {
			StartCoroutine(fade(on, t, on ? volume0 : v));
		} else {
			audio.volume = v;
		}
		return t;
	}
	
	public void complete () {
		if (hash["onComplete"] != null) ((SoundManagerDelegate)hash["onComplete"])(this);
		pausing = false;
		playing = false;
		audio.Stop();
		bool d = (bool)(hash["destroy"] ?? false);
		bool b = !audio.loop;
		if (hash["repeat"] != null) {
			// When not stopped, repeat 3 counts down 2, 1, 0, giving three plays in all whatever
			// the loop flag says.
			int i = (int)hash["repeat"] - 1;
			hash["repeat"] = i;
			b = i <= 0;
		}
		// Destroys when the destroy option is set and playback is finished or explicitly stopped;
		// replays when neither finished nor stopped.
		if ((d && b) || (d && stopped)) {
			destroy();
		} else if (!b && !stopped) {
			play(hash);
		}
		
		stopped = false;
	}
	
	public void timeout (float time, SoundManagerDelegate function) {
		StartCoroutine(timer(time, function));
	}
	
	IEnumerator timer (float time, SoundManagerDelegate function) {
		yield return new WaitForSeconds(time);
		function(this);
	}
	
	IEnumerator fade (bool on, float time, float f = 0) {
		float volume = (float)hash["volume"];
		
		if (on) {
			audio.volume = f;
			while (audio.volume < volume) {
				// Steps one volume unit per time seconds, so a full 0-to-1 fade takes about time
				// seconds.
				audio.volume += Time.deltaTime / time;
				
				yield return new WaitForFixedUpdate();
			}
		} else {
			while (audio.volume > f) {
				audio.volume -= Time.deltaTime / time;
				
				yield return new WaitForFixedUpdate();
			}
		}
	}

	IEnumerator wait (float delay, float time) {
		if (hash["onWait"] != null) ((SoundManagerDelegate)hash["onWait"])(this);
		float fadeTime = (float)(hash["fadeTime"] ?? 0f);
		int fadeType = (int)(hash["fadeType"] ?? 0);
		// fadeType 0 fades both ways, positive only out, negative only in; a fade-out shortens the
		// play time so stop's fade ends near the planned end.
		if (fadeType >= 0) time -= fadeTime;
		waiting = true;
		yield return new WaitForSeconds(delay);
		waiting = false;
		if (hash["onStart"] != null) ((SoundManagerDelegate)hash["onStart"])(this);
		if (fadeTime > 0 && fadeType <= 0) StartCoroutine(fade(true, fadeTime, 0f));
		playing = true;
		audio.Play();
		yield return new WaitForSeconds(time);
		stop(false, true);
	}
}
