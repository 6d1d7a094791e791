/*
 * Plays audio clips by id, each on its own child object under the object named "_AM_" that
 * Instance creates. Awake loads the clip descriptions into mLazyClips. On a clip's first play, the
 * clip is loaded in one of two ways. Normally Resources.Load loads it at once, it is cached in
 * mClips, and Play calls itself. When external is set, a WWW request is queued in mLoadingClips,
 * and Update caches and plays the clip once it is ready. Stop and Volume find a playing source by
 * its child's name, which CreateAudioSource takes from the "id" property, else from the clip id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AM : MonoBehaviour
{
    private static AM mInstance;
    private float mVolumeSound = 1.0f;
    private float mVolumeMusic = 0.5f;
    private Property mClips = new Property();
    private Property mLazyClips = new Property();
    private List<KeyValuePair<string, Property>> mLoadingClips = new List<KeyValuePair<string, Property>>();

    public static bool external = false;

    public static AM Instance
    {
        get
        {
            if (mInstance == null)
            {
                // Volume, StopAll, Stop and CreateAudioSource look this object up by the name
                // "_AM_" with GameObject.Find.
                mInstance = new GameObject("_AM_").AddComponent<AM>();
            }
            return mInstance;
        }
    }

    void Awake()
    {
        // Replaces the empty Property set by the field initializer.
        mLazyClips = Utils.LoadFileAMLazy("xml/ogg");
    }

    public AudioSource Play(string audioClipId)
    {
        return Play(audioClipId, new Property());
    }

    public void Volume(string audioClipId, float newVolume)
    {
        // A source started with an "id" property is named by that id, not by the clip id; when no
        // child has the name, nothing changes.
        Transform ac = GameObject.Find("_AM_").transform.FindChild(audioClipId);
        if (ac != null)
        {
            ac.GetComponent<AudioSource>().volume = newVolume;
        }
    }

    public void StopAll()
    {
        Transform acComponents = GameObject.Find("_AM_").transform;
        // Destroy in Unity takes effect after the current frame, so the loop still sees every
        // child.
        foreach (Transform ac in acComponents)
        {
            Destroy(ac.gameObject);
        }
    }

    public AudioSource Play(string audioClipId, Property additionalProp)
    {
        Property acProp = mClips.Get<Property>(audioClipId);
        AudioClip ac = acProp != null ? acProp.Get<AudioClip>("clip") : null;
        if (ac != null)
        {
            ac.name = audioClipId;
            Property prop = new Property();
            // Both sets are merged into a new Property, which leaves the cached acProp unchanged
            // by per-call values.
            prop.AddAll(acProp);
            prop.AddAll(additionalProp);
            AudioSource audioSource = CreateAudioSource(ac, prop);
            audioSource.Play();
            return audioSource;
        }
        else
        {
            // An id with no lazy description returns null.
            Property result = mLazyClips.Get<Property>(audioClipId);
            if (result == null) return null;
            string fullpath = result.Get<string>("fullPath");

            if (external)
            {
                // Here the per-call values are merged into the stored description itself, so
                // Update's later Play(key) still uses them; this call returns null because the
                // clip is not loaded yet.
                result.AddAll(additionalProp);
                WWW _www = new WWW(fullpath);
                result.Add("www", _www);
                string id = result.Get<string>("id");
                id = (id == null) ? string.Empty : id;
                // Key example: with no "id", the clip "rain" is queued as "rain"; with id "bg", it
                // is queued, cached and played as "bg".
                mLoadingClips.Add(new KeyValuePair<string, Property>(String.Empty.Equals(id) ? audioClipId : id, result));
            }
            else
            {
                AudioClip _ac = (AudioClip)Resources.Load(fullpath);
                if (_ac == null) return null;
                result.Add("clip", _ac);
                // After caching, the recursive call takes the first branch and plays the clip.
                mClips.Add(audioClipId, result);
                return Play(audioClipId, additionalProp);
            }
        }
        // Reached only on the external path.
        return null;
    }

    public void Stop(string audioClipId)
    {
        Stop(audioClipId, new Property());
    }

    public void Stop(string audioClipId, Property property)
    {
        string id = property.Get<string>("id");
        id = (id == null) ? string.Empty : id;
        // Resolves the name as CreateAudioSource does, so a clip played with an "id" must be
        // stopped with that same id.
        audioClipId = String.Empty.Equals(id) ? audioClipId : id;
        Transform comp = GameObject.Find("_AM_").transform.FindChild(audioClipId);
        if (comp != null)
        {
            Destroy(comp.gameObject);
        }
    }

    AudioSource CreateAudioSource(AudioClip ac, Property acProp)
    {
        string id = acProp.Get<string>("id");
        id = (id == null) ? string.Empty : id;
        ac.name = (String.Empty.Equals(id)) ? ac.name : id;
        GameObject go = new GameObject(ac.name);
        go.transform.parent = GameObject.Find("_AM_").transform;
        Vector3 position = acProp.Get<Vector3>("position");
        go.transform.position = position;
        AudioSource audioSource = go.AddComponent<AudioSource>();
        // 3D sources fade linearly out to the given maxDistance.
        if (acProp.Get<bool>("threeD"))
        {
            audioSource.dopplerLevel = 0.02f;
            audioSource.rolloffMode = AudioRolloffMode.Linear;
            audioSource.maxDistance = acProp.Get<float>("maxDistance");
        }
        audioSource.clip = ac;
        float volume = acProp.Get<float>("volume");
        // Starts at the sound volume (1.0); a source whose "sound" flag is false is set to the
        // music volume (0.5) below.
        audioSource.volume = mVolumeSound;
        audioSource.pitch = 1.0f;
        // Loops only for the exact string "true"; any other source is destroyed after one clip
        // length.
        if ("true".Equals(acProp.Get<string>("loop")))
        {
            audioSource.loop = true;
        }
        else
        {
            Destroy(go, ac.length);
        }
        if (!acProp.Get<bool>("sound"))
        {
            audioSource.volume = mVolumeMusic;
        }
        return audioSource;
    }

    void OnDestroy()
    {
    }

    void Update()
    {
        if (mLoadingClips.Count > 0)
        {
            foreach (KeyValuePair<string, Property> pair in mLoadingClips)
            {
                Property value = pair.Value;
                WWW _www = pair.Value.Get<WWW>("www");
                if (_www == null)
                {
                    // Removing an item during foreach breaks the enumerator, so the loop stops
                    // right after; at most one entry is handled per frame.
                    mLoadingClips.Remove(pair);
                    break;
                }
                if (_www.audioClip.isReadyToPlay)
                {
                    value.Add("clip", _www.GetAudioClip(value.Get<bool>("threeD")));
                    mClips.Add(pair.Key, value);
                    // Plays from the cache under the queue key.
                    Play(pair.Key);
                    mLoadingClips.Remove(pair);
                    break;
                }
            }
        }
    }
}
