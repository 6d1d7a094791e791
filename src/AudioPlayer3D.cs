/*
 * Starts soundName looping on Start at this object's x and y with z forced to 0, with a
 * maxDistance. When nameObjectAsSoundId is set, the object's name is passed as the sound id;
 * otherwise an empty id is sent. Stop passes only the sound name.
 */
using UnityEngine;

public class AudioPlayer3D : MonoBehaviour {
	
	public string soundName;
	public bool nameObjectAsSoundId = false;
	public float maxDistance = 500;
	
	void Start()
	{
		Play();
	}
	
	protected void Play()
	{	
		string id = nameObjectAsSoundId ? this.gameObject.name : string.Empty;
		AudioSource audioSource = AM.Instance.Play(soundName, new Property(
			"loop", "true", 
			"position", new Vector3(this.transform.position.x, this.transform.position.y, 0), 
			"maxDistance", maxDistance,
			"id", id));
	}
	
	public void Stop()
	{
		AM.Instance.Stop(soundName);
	}
}
