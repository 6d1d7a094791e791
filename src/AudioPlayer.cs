/*
 * Plays a random sound name from the list after a random delay between min and max. After each
 * clip finishes it schedules the next delay, and the cycle continues as long as AM returns a
 * source.
 */
using UnityEngine;

public class AudioPlayer : MonoBehaviour {

	public string[] soundNameList = new string[]{};
	
	public float min = 1f;
	public float max = 2f;
	
	void Start()
	{
		OnComplete_Play();
	}
		
	void OnComplete_Play()
	{
		Invoke("Play", Random.Range(min, max));
	}

	protected void Play() 
	{
		if(soundNameList.Length == 0)
			return; 
		
		// The integer overload excludes the upper bound, so the index is always valid.
		int index = Random.Range(0, soundNameList.Length);
		
		AudioSource audioSource = AM.Instance.Play(soundNameList[index]);
		if(audioSource != null) {
			Invoke("OnComplete_Play", audioSource.clip.length);
		}
	}
	
}
