// Stands in for 2D Toolkit, a renderer: sprites, text meshes, sprite animation and UI items, with no art.
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteCollectionData {
}

public class tk2dSpriteDefinition {
	public string name;
}

public class tk2dBaseSprite : MonoBehaviour {
	// Sprite names get their ids in the order first asked for, the same for every sprite of the
	// game; id 0, where a sprite starts, is the blank "".
	private static List<string> mNames = new List<string> { "" };

	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
	public int spriteId;

	public int GetSpriteIdByName(string name) {
		int id = mNames.IndexOf(name);
		if (id < 0) {
			mNames.Add(name);
			id = mNames.Count - 1;
		}
		return id;
	}

	public void SetSprite(string name) {
		spriteId = GetSpriteIdByName(name);
	}

	public tk2dSpriteDefinition GetCurrentSpriteDef() {
		tk2dSpriteDefinition def = new tk2dSpriteDefinition();
		def.name = mNames[spriteId];
		return def;
	}

	// A 1x1 placeholder in local space, times scale.
	public Bounds GetBounds() {
		return new Bounds(Vector3.zero, new Vector3(scale.x, scale.y, 0));
	}
}

public class tk2dSprite : tk2dBaseSprite {
}

public class tk2dSlicedSprite : tk2dBaseSprite {
	public Vector2 dimensions;
}

public class tk2dTextMesh : MonoBehaviour {
	public string text = "";
	public Color color = Color.white;
	public Color color2 = Color.white;

	// There is no mesh to rebuild: text and colours are read as set.
	public void Commit() {
	}
}

public class tk2dSpriteAnimationFrame {
	public bool triggerEvent;
}

public class tk2dSpriteAnimationClip {
	public string name;
	public float fps = 30;
	public tk2dSpriteAnimationFrame[] frames;
}

public class tk2dSpriteAnimation {
	public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];

	// Clips are blank placeholders: a name not asked for before becomes a new clip of one frame
	// that raises the frame event.
	public int GetClipIdByName(string name) {
		for (int i = 0; i < clips.Length; i++) {
			if (clips[i].name == name)
				return i;
		}
		tk2dSpriteAnimationClip clip = new tk2dSpriteAnimationClip();
		clip.name = name;
		clip.frames = new tk2dSpriteAnimationFrame[] { new tk2dSpriteAnimationFrame() };
		clip.frames[0].triggerEvent = true;
		Array.Resize(ref clips, clips.Length + 1);
		clips[clips.Length - 1] = clip;
		return clips.Length - 1;
	}
}

public class tk2dSpriteAnimator : MonoBehaviour {
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;
	public int DefaultClipId;

	private tk2dSpriteAnimation mLibrary;
	private tk2dSpriteAnimationClip mClip;
	private int mFrame;
	private float mTime;
	private bool mPlaying;
	private bool mEventPending;

	// Made on first use; its first clip, the default, is named after this object.
	public tk2dSpriteAnimation Library {
		get {
			if (mLibrary == null) {
				mLibrary = new tk2dSpriteAnimation();
				mLibrary.GetClipIdByName(name);
			}
			return mLibrary;
		}
	}

	public int GetClipIdByName(string name) {
		return Library.GetClipIdByName(name);
	}

	public void Play() {
		Play(Library.clips[DefaultClipId]);
	}

	public void Play(string name) {
		int id = GetClipIdByName(name);
		Play(Library.clips[id]);
	}

	// Plays the current clip (the default one before any) from that frame.
	public void PlayFromFrame(int frame) {
		SetFrame(frame);
		mPlaying = true;
		mEventPending = true;
	}

	public void Stop() {
		mPlaying = false;
	}

	public void SetFrame(int frame) {
		if (mClip == null)
			mClip = Library.clips[DefaultClipId];
		ShowFrame(frame);
	}

	private void Play(tk2dSpriteAnimationClip clip) {
		mClip = clip;
		PlayFromFrame(0);
	}

	private void ShowFrame(int frame) {
		mFrame = frame % mClip.frames.Length;
		mTime = 0;
		// A clip's frame shows the sprite of the clip's name.
		tk2dBaseSprite sprite = GetComponent<tk2dBaseSprite>();
		if (sprite != null)
			sprite.SetSprite(mClip.name);
	}

	// The frame's event comes in the first Update after Play, and the clip ends when its one
	// frame has been shown for 1 / fps seconds after that.
	private void Update() {
		if (!mPlaying)
			return;
		if (mEventPending) {
			mEventPending = false;
			if (mClip.frames[mFrame].triggerEvent)
				OnAnimationEvent(mClip, mFrame);
			return;
		}
		mTime += Time.deltaTime;
		if (mTime >= 1 / mClip.fps) {
			mPlaying = false;
			OnAnimationCompleted(mClip);
		}
	}

	protected virtual void OnAnimationEvent(tk2dSpriteAnimationClip clip, int frame) {
		if (AnimationEventTriggered != null)
			AnimationEventTriggered(this, clip, frame);
	}

	protected virtual void OnAnimationCompleted(tk2dSpriteAnimationClip clip) {
		if (AnimationCompleted != null)
			AnimationCompleted(this, clip);
	}
}

// The older animator API, over the same behaviour.
public class tk2dAnimatedSprite : tk2dSpriteAnimator {
	public delegate void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId);
	public delegate void AnimationEventDelegate(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum);

	public AnimationCompleteDelegate animationCompleteDelegate;
	public AnimationEventDelegate animationEventDelegate;

	protected override void OnAnimationEvent(tk2dSpriteAnimationClip clip, int frame) {
		base.OnAnimationEvent(clip, frame);
		if (animationEventDelegate != null)
			animationEventDelegate(this, clip, clip.frames[frame], frame);
	}

	protected override void OnAnimationCompleted(tk2dSpriteAnimationClip clip) {
		base.OnAnimationCompleted(clip);
		if (animationCompleteDelegate != null)
			animationCompleteDelegate(this, Array.IndexOf(Library.clips, clip));
	}
}

public class tk2dUIItem : MonoBehaviour {
	public event Action OnClick;
	public GameObject sendMessageTarget;
	public string SendMessageOnClickMethodName = "";

	// Host call: a tap on the item. As with a real tap, it reaches only an enabled item on an
	// active object whose collider, if it has one, is on.
	public void Click() {
		if (!enabled || !gameObject.active || (collider != null && !collider.enabled))
			return;
		// A toggle flips before the click's other handlers run, so they read its new state.
		tk2dUIToggleButton toggle = GetComponent<tk2dUIToggleButton>();
		if (toggle != null)
			toggle.IsOn = !toggle.IsOn;
		if (OnClick != null)
			OnClick();
		if (sendMessageTarget != null && SendMessageOnClickMethodName != "")
			sendMessageTarget.SendMessage(SendMessageOnClickMethodName, this, SendMessageOptions.RequireReceiver);
	}
}

public class tk2dUIToggleButton : MonoBehaviour {
	public bool IsOn = true;
}
