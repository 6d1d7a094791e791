using UnityEngine;

/// <summary>
/// Fades the sprite of its object to transparent, then sends OnComplete_FadeOut(gameObject) to
/// its parent and removes itself.
/// </summary>
public class FadeSprite : MonoBehaviour {

	private tk2dSprite mSprite;
	private float mAlpha;
	private float mTime;
	private float mElapsed;

	/// <summary>
	/// Called by hand: a Start with a parameter is no Unity message.
	/// </summary>
	public void Start(float time) {
		mSprite = GetComponent<tk2dSprite>();
		mAlpha = mSprite.color.a;
		mTime = time;
		mElapsed = 0;
	}

	void Update() {
		if(mSprite == null) {
			return;
		}
		mElapsed += Time.deltaTime;
		Color color = mSprite.color;
		color.a = mElapsed < mTime ? mAlpha * (1 - mElapsed / mTime) : 0;
		mSprite.color = color;
		if(mElapsed >= mTime) {
			mSprite = null;
			transform.parent.gameObject.SendMessage("OnComplete_FadeOut", gameObject, SendMessageOptions.DontRequireReceiver);
			Destroy(this);
		}
	}
}
