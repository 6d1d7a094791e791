/*
 * Plays a random sound from the list right away on Start. After each clip it waits a random time
 * between min and max before the next one.
 */
using UnityEngine;

public class AudioPlayerRandom : MonoBehaviour {
	
	public string[] soundNameList = new string[]{};
	
	public float min = 1f;
	public float max = 2f;
	
	void Start()
	{
		Play();
	}
		
	void OnComplete_Play()
	{
		Invoke("Play", Random.Range(min, max));
	}
	
	public void Reset(){
		// This cancels only the pending OnComplete_Play; a Play that has already been scheduled
		// still runs.
		CancelInvoke("OnComplete_Play");
	}

	protected void Play() 
	{
		if(soundNameList.Length == 0)
			return; 
		
		int index = Random.Range(0, soundNameList.Length);
		
		AudioSource audioSource = AM.Instance.Play(soundNameList[index]);
		if(audioSource != null) {
			Invoke("OnComplete_Play", audioSource.clip.length);
		}
	}
	
}
