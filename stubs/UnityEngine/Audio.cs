// Stands in for UnityEngine's AudioSource, AudioClip, AudioListener and AudioRolloffMode; no sound is heard.
using System;
using System.Text;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }

		// Clips are read whole when made.
		public bool isReadyToPlay { get { return true; } }

		internal AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}

		// A clip of a file's bytes: a WAV's length is its data bytes over its byte rate; what is no
		// WAV has length 0.
		internal static AudioClip FromFile(string name, byte[] b)
		{
			float length = 0;
			int byteRate = 0;
			// After the RIFF header come chunks: a four-letter id, a size, the data.
			if(b.Length >= 12 && Encoding.ASCII.GetString(b, 0, 4) == "RIFF" && Encoding.ASCII.GetString(b, 8, 4) == "WAVE") {
				for(int i = 12; i + 8 <= b.Length; ) {
					string id = Encoding.ASCII.GetString(b, i, 4);
					int size = BitConverter.ToInt32(b, i + 4);
					if(id == "fmt " && i + 20 <= b.Length) byteRate = BitConverter.ToInt32(b, i + 16);
					if(id == "data") {
						if(byteRate > 0) length = (float)size / byteRate;
						break;
					}
					if(size < 0 || size > b.Length) break;
					i += 8 + size + (size & 1);
				}
			}
			return new AudioClip(name, length);
		}
	}

	public enum AudioRolloffMode { Logarithmic, Linear }

	// Plays in game time: a clip that does not loop ends once its length (at pitch) has passed.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool loop;
		public bool playOnAwake = true;
		public float dopplerLevel = 1;
		public AudioRolloffMode rolloffMode;
		public float maxDistance = 500;

		private bool mPlaying;
		// Time.time at which the clip's start was (or would have been) played.
		private float mStart;
		// The position while not playing.
		private float mTime;

		public bool isPlaying { get { return mPlaying && Position() >= 0; } }

		public float time
		{
			get { return mPlaying ? Math.Max(Position(), 0) : mTime; }
			set {
				mTime = value;
				mStart = Time.time - value / pitch;
			}
		}

		// Plays from the start, or from where it was paused or its time was set.
		public void Play()
		{
			mStart = Time.time - (mPlaying ? 0 : mTime) / pitch;
			mPlaying = true;
		}

		public void Pause()
		{
			mTime = time;
			mPlaying = false;
		}

		public void Stop()
		{
			mTime = 0;
			mPlaying = false;
		}

		// The position in the clip, or -1 once a clip that does not loop has ended.
		private float Position()
		{
			float t = (Time.time - mStart) * pitch;
			float length = clip != null ? clip.length : 0;
			if(loop) return length > 0 ? t % length : 0;
			return t < length ? t : -1;
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}
}
