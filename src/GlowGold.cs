/*
 * Makes a periodic gold glint. Start creates one hidden glow flash from a prefab and schedules
 * Flash to repeat after 1 s. Each Flash moves the glint to a random child point, scales it from 0
 * to 1 over 0.6 s and rotates it toward 180 degrees over 1.5 s. The completion callbacks then
 * scale it back to 0, hide it, reset its rotation and stop its iTween.
 */
using UnityEngine;

public class GlowGold : MonoBehaviour {

	private GameObject flash;
	private ScaleModifier scaleModifier;
	
	// Use this for initialization
	void Start () {
		flash = (GameObject) Instantiate(Resources.Load("prefab/_menu/glow-gold"));
		flash.active = false;
		
		scaleModifier = flash.GetComponent<ScaleModifier>();

		// The repeat interval is picked once here, between 1.5 and 3 s, not again for each flash.
		InvokeRepeating("Flash", 1.0f, Random.Range(1.5f, 3.0f));
	}
	
	private void Flash() {
		// Cancels LeanTween tweens on this object before the next scale starts.
		LeanTween.cancel(gameObject);
		
		flash.active = true;
		// The integer Random.Range excludes its maximum, so with 3 children it picks "point1" to
		// "point3"; the children must be named that way.
		Vector3 p = transform.FindChild("point" + Random.Range(1, transform.childCount + 1)).position;
		flash.transform.position = p;
		
		scaleModifier.Scale(Vector3.zero, Vector3.one, 0.6f, "ease", LeanTweenType.linear,"onComplete", "OnComplete_ScaleUp", "onCompleteTarget", gameObject, "onCompleteParam", flash);
		
		iTween.RotateTo(flash, iTween.Hash(
			"time", 1.5f,
			"rotation", new Vector3(0, 0, 180.0f), 
			"easeType", iTween.EaseType.linear,
			"islocal", true));
	}
	
	private void OnComplete_ScaleUp(GameObject flash) {
		LeanTween.cancel(gameObject);

		// The same flash is passed on, so OnComplete_ScaleDown receives it.
		scaleModifier.Scale(Vector3.one, Vector3.zero, 0.6f, "ease", LeanTweenType.linear, "onComplete", "OnComplete_ScaleDown", "onCompleteTarget", gameObject, "onCompleteParam", flash);
    }
    
	/// <summary>
	/// Hides the flash and clears its rotation, so the next Flash starts from a clean state.
	/// </summary>
	private void OnComplete_ScaleDown(GameObject flash) {
		flash.active = false;
		flash.transform.eulerAngles = Vector3.zero;
    	iTween.Stop(flash);
	}
}
