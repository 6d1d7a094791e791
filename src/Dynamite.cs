/*
 * Runs a stick of dynamite that a player in the fire state lights and that a burning wick sets
 * off. Start creates a hidden fire sprite as a child and reads the wick's endpoints from the
 * "point-from" and "point-to" children. kindleWick shows the fire at pointFrom, tweens it to
 * pointTo over `time` seconds and loops a wick sound. DynamiteCord calls Detonate when the fire
 * touches it. Detonate plays the blast, pushes each rigidbody within explosionRadius, swaps the
 * sounds and hides the whole object when the clip ends.
 */
using UnityEngine;

public class Dynamite : MonoBehaviour {
	
	public float explosionRadius = 5.0f;
	public float explosionForce = 10.0f;
	public float time = 1;
	
	public string namePath = string.Empty;
	
	private GameObject fire;
	private Vector3 pointFrom;
	private Vector3 pointTo;
	
	private tk2dSpriteAnimator animation;
	private tk2dSpriteAnimator fireAnimation;
	
	private Collider childCollider;
	
	private void Start () {
		fire = Instantiate(Resources.Load("prefab/_gameobject/dynamite-fire")) as GameObject;
		fire.transform.parent = transform;
		fire.active = false;
		
		fireAnimation = fire.GetComponent<tk2dSpriteAnimator>();
		
		pointFrom = transform.FindChild("point-from").localPosition;
		pointTo = transform.FindChild("point-to").localPosition;
		
		animation = GetComponent<tk2dSpriteAnimator>();
		
		childCollider = transform.FindChild("collider").collider;
	}
	
	public void Detonate() {
		animation.AnimationCompleted = Animation_Complete;
		animation.Play("dynamite-explosion");
		
		Collider[] objectsCollider = Physics.OverlapSphere(transform.position, explosionRadius);
        
		foreach (Collider objectCollider in objectsCollider) {
            if (!objectCollider) { continue; }

            if(objectCollider.rigidbody) {
                // An upwards modifier of 0.1 adds a slight lift, and Impulse mode applies the
                // whole force at once.
                objectCollider.rigidbody.AddExplosionForce(explosionForce, transform.position, explosionRadius, 0.1f, ForceMode.Impulse);
            }
        }
		
		AM.Instance.Stop("wick");
		AM.Instance.Play("dynamite-explosion", new Property(new object[]{ "threeD", true, "position", transform.position, "maxDistance", 950f}));
		childCollider.enabled = false;
		
		// Stops the fire's tween so the flame no longer travels along the wick after the blast.
		LeanTween.cancel(fire);
	}
	
	private void Animation_Complete(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clipId) {
		gameObject.SetActiveRecursively(false);
	}
	
	void OnDrawGizmosSelected() {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, explosionRadius);
    }
	
	private void OnTriggerStay(Collider other) {
		if (other.name.Equals(Const.PLAYER_NAME)) {
			var state = other.GetComponent<State>();
			
			if (state.IsFire()) {
				kindleWick();	
				collider.enabled = false;
			}
		}
	}
	
	private void kindleWick() {
		fire.name = "dynamite-fire";
		
		fire.transform.localPosition = pointFrom;
		fire.active = true;
		fireAnimation.Play();
		LeanTween.moveLocal(fire, pointTo, time);
		AM.Instance.Play("wick", new Property(new object[]{ "position", transform.position, "maxDistance", 100f, "loop", "true" }));
	}
}
