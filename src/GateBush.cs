/*
 * Runs a bush gate that can either turn aside or burn. TriggerOn, or a direct call to Rotate,
 * turns the object to angleTo degrees around z over `time` seconds with a looping sound, which
 * OnComplete_Rotate stops. Inflame plays the burn clip on each bush in brushWood, and each bush
 * hides itself when its own clip finishes.
 */
using UnityEngine;
using System.Collections.Generic;

public class GateBush : MonoBehaviour {
	
	public List<GameObject> brushWood;
	public float angleTo = 270f;
	public float time = 1f;
	
	private void TriggerOn() {
		Rotate();
	}
	
	public void Inflame() {
		AM.Instance.Play("inflame");
		
		var totalBushes = brushWood.Count;
		for(var i = 0; i < totalBushes;i++) {
			GameObject bush = brushWood[i];
			
			tk2dSpriteAnimator animator = bush.GetComponent<tk2dSpriteAnimator>();
			animator.AnimationCompleted = OnComplete_Animation;
			animator.Play("bush-gate");
		}
	}
	
	private void OnComplete_Animation(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip) {
		sprite.gameObject.active = false;
	}
	
	public void Rotate() {
		AM.Instance.Play("rotate-gate", new Property(new object[]{ "loop", "true"}));
		
		LeanTween.rotate(gameObject, new Vector3(0f, 0f, angleTo), time, new object[]{ "ease", LeanTweenType.linear, "onComplete", "OnComplete_Rotate" });
	}
	
	private void OnComplete_Rotate() {
		AM.Instance.Stop("rotate-gate");
		LeanTween.cancel(gameObject);
	}
}
