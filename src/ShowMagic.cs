/*
 * Plays a transform effect at "magic-position". Its animation event spawns the "magic" object one
 * z unit behind it. When the clip ends, the effect is destroyed, "magic" bobs up and down, and the
 * action completes.
 */
using UnityEngine;

public class ShowMagic : CustomAction {
    private tk2dAnimatedSprite mTransform;
    private tk2dAnimatedSprite mMagic;
    private float mOldSpeed;

    void Start() {
        
        GameObject effect = (GameObject)Instantiate(Resources.Load("prefab/_ball/transform"), GameObject.Find("magic-position").transform.position, Quaternion.identity);
        effect.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
        mTransform = effect.GetComponent<tk2dAnimatedSprite>();
        mOldSpeed = 1f;
        mTransform.animationEventDelegate = OnEventAnimation;
        mTransform.animationCompleteDelegate = OnCompleteAnimation;

        mTransform.Play();
    }

    void OnCompleteAnimation(tk2dAnimatedSprite sprite, int clipId) {
        Destroy(mTransform.gameObject);
        // mMagic is set only in the animation event, so the clip must fire an event before it
        // ends; speed 11 makes each 10-unit leg last about 0.9 seconds.
        iTween.MoveTo(mMagic.gameObject, iTween.Hash("position", new Vector3(mMagic.transform.position.x, mMagic.transform.position.y + 10, mMagic.transform.position.z),
                "speed", 11f,
                "easetype", iTween.EaseType.easeInOutSine, "looptype", iTween.LoopType.pingPong));

        Complete();
    }

    void OnEventAnimation(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum) {
        GameObject magic = (GameObject)Instantiate(Resources.Load("prefab/magic"), new Vector3(mTransform.transform.position.x, mTransform.transform.position.y, mTransform.transform.position.z + 1), Quaternion.identity);
        // MagicAct3 finds the character by this name.
        magic.name = "magic";
        mMagic = magic.GetComponent<tk2dAnimatedSprite>();
    }
}
