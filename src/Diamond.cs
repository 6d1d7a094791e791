/*
 * Runs a collectible diamond that bobs up and down in a ping-pong tween until the player enters
 * it. On the first entry it cancels the bob and activates the DiamondContainer under the main
 * camera's upper-left anchor. It then plays a sound and jumps 3.5 units up. When the jump ends,
 * LeanTween calls CompleteJumpUp, which plays the destroy clip, and the end of that clip hides the
 * object. mTouch stops a second entry from collecting it again.
 */
using UnityEngine;

public class Diamond : MonoBehaviour {

	private tk2dSpriteAnimator mAnimationDestroy;
	private bool mTouch;
	private Transform mTransformThis;
	
	private DiamondContainer mDiamondContainer;
	
	private void Start () {
		Transform diamond = Camera.main.transform.Find("Anchor (UpperLeft)/diamond");
		mDiamondContainer = diamond.GetComponent<DiamondContainer>();
		mTransformThis = transform;
		
		mAnimationDestroy = GetComponent<tk2dSpriteAnimator>();
		mAnimationDestroy.AnimationCompleted = CompleteAnimationDestroy;
		
		Move();
	}
	
	private void Move() {
		// Random.Range(0,6) gives 0 to 5, and only 4 or 5 means down, so the first swing goes down
		// 2 times in 6.
		int direction = Random.Range(0, 6) > 3 ? -1 : 1;
		Vector3 positionDest = new Vector3(mTransformThis.localPosition.x, mTransformThis.localPosition.y + Random.Range(0.5f, 0.8f) * direction, mTransformThis.localPosition.z);
		LeanTween.moveLocal(gameObject, positionDest, Random.Range(1.3f, 1.6f), new object[]{"ease", LeanTweenType.easeInOutSine, "repeat", 0, "loopType", LeanTweenType.pingPong});
	}
	
	private void OnTriggerEnter(Collider other) {
		if(other.name == Const.PLAYER_NAME && !mTouch) {
			LeanTween.cancel(gameObject);
			mTouch = true;
			mDiamondContainer.Activate();
			
			AM.Instance.Play("diamond-take");
			LeanTween.moveLocal(gameObject, new Vector3(mTransformThis.localPosition.x, mTransformThis.localPosition.y + 3.5f, mTransformThis.localPosition.z), 0.5f, new object[]{"ease", LeanTweenType.easeOutQuad, "onComplete", "CompleteJumpUp"});
		}
	}
	
	private void CompleteJumpUp() {
		AM.Instance.Play("diamond-explosion");
		mAnimationDestroy.Play();
		LeanTween.cancel(gameObject);
	}
	
	private void CompleteAnimationDestroy(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clipId) {
		gameObject.active = false;
	}
}
