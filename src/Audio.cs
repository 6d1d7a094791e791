/*
 * Loads audio clips into a keyed registry and plays each sound as a new child GameObject under one
 * shared "_audio_" container. Clips come either from Resources or from files next to the data
 * folder, read through WWW coroutines. Because every sound lives under that container, Stop can
 * find a sound by its object name and Allow can reset the volume of every live source. Instance
 * finds the component on the main camera and creates the container on first access; the
 * string-based Play overloads hand off to AM.Instance. Update plays queued requests once their
 * clip has loaded, and OnDestroy destroys the loaded clips.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Audio is player 2D/3D for multi sound and has sound 
/// channels, more useful for sound engines
/// </summary>
public class Audio : MonoBehaviour {

	public Loader loader;

	/// <summary>
	/// Static, so every caller shares one component and one container for the whole scene.
	/// </summary>
	private static Audio mInstance;
	/// <summary>
	/// Parent of every playing sound; it is created only inside Instance, so Play(AudioClip,
	/// Property) needs Instance to have been read first.
	/// </summary>
	private static GameObject mAudioObject;	
	
	/// <summary>
	/// Relative to Application.dataPath; LoadExternal picks this folder or the music one from the
	/// entry's "sound" flag.
	/// </summary>
	private string externalSoundDir	= "/../sound/";
	private string externalMusicDir = "/../music/";
	private string internalSoundDir	= "sound/";
	private string internalMusicDir = "music/";
	
	private bool mAllow = true;
	private float mVolumeSound = 1f;
	/// <summary>
	/// Music gets its own fixed volume, which Allow does not change.
	/// </summary>
	private float mVolumeMusic = 0.1f;
	
	public enum Loader { External, Internal };
	
	public Property mClips = new Property();
	public Property mLazyClips = new Property();
	
	private List<KeyValuePair<string, Property>> mNeedToPlayList = new List<KeyValuePair<string, Property>>();

	/// <summary>
	/// Setting true puts the sound volume back to 1 and false sets it to 0; either way every
	/// existing source is updated at once.
	/// </summary>
	public bool Allow {
		get { 
			return this.mAllow; 
		}
		set { 
			this.mAllow = value;

			if (this.mAllow) {
				mVolumeSound = 1f;
				SetVolumeExistedAudioSource();
				
			} else { 
				mVolumeSound = 0f;
				SetVolumeExistedAudioSource();
			}
			
		}
	}
	
	private void SetVolumeExistedAudioSource() 
	{
		if(mAudioObject != null) {
			foreach(Transform audio in mAudioObject.transform) {
				// Every child gets the sound volume, including sources that Play started at the
				// music volume.
				audio.GetComponent<AudioSource>().volume = this.mVolumeSound;
			}
		}
	}
	
	public static Audio Instance {
		get { 
						
			if(Audio.mInstance == null) { 
				Audio.mInstance = Camera.main.GetComponent<Audio>();
				Audio.mAudioObject = new GameObject("_audio_");				
			}
						
			return mInstance; 
		}
	}
	
	void Awake() {
	}
	
	/// <summary>
	/// Coroutine: it yields each frame until the clip is ready, then fetches it as 2D or 3D from
	/// the "threeD" flag. It names the clip after its key and stores the entry with its "clip"
	/// under that key in mClips.
	/// </summary>
	IEnumerator AddAudioClip(string key, Property property) {

		string fullPath = property.Get<string>("fullPath");
		
		WWW www = new WWW(fullPath); 
		AudioClip audioClip = www.audioClip;
		
		while(!audioClip.isReadyToPlay) {
			yield return www;
		}
		
		AudioClip clip = www.GetAudioClip(property.Get<bool>("threeD"));
		clip.name = key;
		
		property.Add("clip", clip);
		mClips.Add(key, property);
	}
	
	private void LoadInternal(Property property, string path)
	{
		foreach(DictionaryEntry audioClip in property.prop) {
			// The Resources path is the folder plus the key, for example "sound/" + "hit" gives
			// "sound/hit".
			AudioClip _audioClip = (AudioClip)Resources.Load(path + audioClip.Key);
			mClips.Add((string)audioClip.Key, _audioClip);
		}
	}

	private void LoadExternal(Property property)
	{
		foreach(DictionaryEntry audioClip in property.prop) {
			string fullPath;
			string appPath = "file://" + Application.dataPath;
			Property p = (Property)audioClip.Value;
			bool sound = p.Get<bool>("sound");
			string soundPath = sound ? externalSoundDir : externalMusicDir;
			fullPath = appPath + soundPath + p.Get<string>("value");
			p.Add("fullPath", fullPath);
			StartCoroutine(AddAudioClip((string)audioClip.Key, p));
		}
	}
	
	/// <summary>
	/// Returns null when sound is off or the clip is null. Otherwise it creates a child object
	/// named after the "id" property, or after the clip when no id is given, so Stop can find it
	/// later.
	/// </summary>
	public AudioSource Play(AudioClip clip, Property property) 
	{        
        // if sound is off
        if(!mAllow) return null;
		
		// if audioClip not found
		if(clip == null) {
			return null;
		}
		
		// property init:
		Vector3 position = property.Get<Vector3>("position");
		bool loop = property.Get<bool>("loop");
		
		string id = property.Get<string>("id");
		id = id == null ? string.Empty : id;
		
		string name = string.Empty.Equals(id) ? clip.name : id;
		
		GameObject audioClipObject = new GameObject(name);
		audioClipObject.transform.parent = mAudioObject.transform;
		audioClipObject.transform.position = position;
	
        // create audio	
	    AudioSource audioSource = audioClipObject.AddComponent<AudioSource>();

        // if this is 3D sound!
        bool bThreeD = property.Get<bool>("threeD");        
        // Only 3D sounds get a linear rolloff out to "maxDistance"; 2D ones keep the AudioSource
        // defaults.
        if(bThreeD) {
			audioSource.dopplerLevel 	= 0.02f;
			audioSource.rolloffMode		= AudioRolloffMode.Linear;
			audioSource.maxDistance 	= property.Get<float>("maxDistance");
		}
        
        
		audioSource.clip = clip;
		audioSource.loop = loop;
		audioSource.volume = mVolumeSound;
		audioSource.pitch = 1;
		
		// Entries whose "sound" flag is false are treated as music and use mVolumeMusic.
		if(!property.Get<bool>("sound"))
		audioSource.volume = mVolumeMusic;
				
		audioSource.Play();
		
		// A one-shot sound destroys its object after the clip length; a looping one stays until
		// Stop.
		if(!loop) {
			Destroy(audioClipObject, clip.length);
		}
		
		return audioSource;
	}

	public AudioSource Play(string audioClipId, Property property)
	{
		return AM.Instance.Play(audioClipId, property);
	}
	
	public AudioSource Play(string audioClipId)
	{
		return AM.Instance.Play(audioClipId);
	}
	
	public void Stop(string audioClipId)
	{
		Stop(audioClipId, new Property());
	}
	
	public void Stop(string audioClipId, Property property)
	{	
		if(mAudioObject == null)
			return;
		
		string id = property.Get<string>("id");
		id = id == null ? string.Empty : id;
		// A non-empty "id" replaces the clip id, matching the naming rule in Play.
		audioClipId = string.Empty.Equals(id) ? audioClipId : id;
		
		// FindChild returns the first direct child with that name, so only one of several
		// same-named sounds is removed per call.
		Transform t = mAudioObject.transform.FindChild(audioClipId);
		if(t != null) {
			Destroy(t.gameObject);
		}
	}
	
	void Update() {
		if(mNeedToPlayList.Count > 0) {
			foreach(KeyValuePair<string, Property> playList in mNeedToPlayList)
			{
				Property clips = mClips.Get<Property>(playList.Key);
				AudioClip clip = clips != null ? clips.Get<AudioClip>("clip") : null;
				if(clip != null) {
					Play(clip, playList.Value);					
					// The list is changed while it is being iterated, so the loop must break right
					// away; as a result at most one queued sound starts per frame.
					mNeedToPlayList.Remove(playList);
					break;
				}
				 
			}
		}
	}
	
	/// <summary>
	/// Destroys the clip assets held in the registry, then empties it.
	/// </summary>
	void OnDestroy() {
		foreach(DictionaryEntry audioClip in mClips.prop) {
			Property _p = (Property)audioClip.Value;
			AudioClip _audioClip = _p.Get<AudioClip>("clip");
			Destroy(_audioClip);
		}		
		mClips.prop.Clear();
	}
}
