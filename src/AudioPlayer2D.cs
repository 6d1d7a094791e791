/*
 * Plays soundName once on Start through AM, passing the loop flag as the string "true" or "false".
 * For a non-looping sound it schedules OnComplete_Play for when the clip ends.
 */
using UnityEngine;

public class AudioPlayer2D : MonoBehaviour {
	
	public string soundName;
	public bool loop = true;
	
	void Start()
	{
		Play();
	}
	
	protected void Play()
	{
		AudioSource audioSource = AM.Instance.Play(soundName, new Property("loop", loop ? "true" : "false"));
		if(!loop && audioSource != null) {
			Invoke("OnComplete_Play", audioSource.clip.length);
		}
	}

	void OnComplete_Play()
	{
	}

}
