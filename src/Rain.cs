/*
 * Rains a single reused drop over and over at random intervals. Start loads a hidden drop and
 * schedules CreateDrop. CreateDrop places the drop at y 32 above a random point child and tweens
 * it down to that point's height. On arrival, OnMove_Complete plays the splash clip and a 3D
 * sound. When the clip ends, the drop is reset to frame 0 and hidden, and the next fall is
 * scheduled.
 */
using UnityEngine;

public class Rain : MonoBehaviour {

	private GameObject drop;
	private tk2dSpriteAnimator dropAnimator;
	
	public int numberOfDrops = 1;
	public float delayMin = 1f;
	public float delayMax = 2f;
	public float timeFallOneDropMin = 1f;
	public float timeFallOneDropMax = 2f;
	
	// Use this for initialization
	void Start () {
		drop = Instantiate(Resources.Load("prefab/_menu/drop")) as GameObject;
		drop.active = false;
		
		dropAnimator = drop.GetComponent<tk2dSpriteAnimator>();
		
		Invoke("CreateDrop", Random.Range(delayMin, delayMax));
	}
	
	private void CreateDrop() {
		Vector3 position = new Vector3(0, 32, 0);
		
		// The integer Random.Range excludes childCount, so with four children only point1 to
		// point3 can be picked.
		Vector3 positionSpawn = transform.FindChild("point" + Random.Range(1, transform.childCount)).position;
		position.z = positionSpawn.z;
		position.x = positionSpawn.x;
		
		drop.transform.position = position;
		drop.active = true;
		
		drop.transform.parent = transform;
		
		LeanTween.moveLocalY(drop, positionSpawn.y - transform.position.y, Random.Range(timeFallOneDropMin, timeFallOneDropMax), 
			new object[] { 
				"onComplete", "OnMove_Complete", 
				"onCompleteTarget", gameObject, 
				"onCompleteParam", new Property(new object[]{ "drop", drop}) 
		});
	}
	
	private void OnMove_Complete(Property prop) {
		LeanTween.cancel(drop);	
		
		dropAnimator.AnimationCompleted = OnComplete_Animation;
		dropAnimator.Play("drop");
		AM.Instance.Play("drop-break", new Property(new object[]{ "threeD", true, "position", new Vector3(25.5f, 0, -25), "maxDistance", 21f}));
	}
	
	private void OnComplete_Animation(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clipId) {
		dropAnimator.SetFrame(0);
		drop.active = false;
		
		Invoke("CreateDrop", Random.Range(delayMin, delayMax));
	}
}
