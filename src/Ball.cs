/*
 * Controls the player ball. Start caches the child objects "strength", "dragable" and "line", the
 * camera's bonus zone, and the sleep thresholds, and turns off collisions between several layer
 * pairs. OnDragEnd launches the ball: it sets a horizontal force from the strength percent,
 * detaches and hides the helper children, makes the camera follow the ball, and disables the
 * platform colliders. It then sets dragEnd, which BallHitSound checks. Escape returns to the main
 * menu.
 */
using UnityEngine;

public class Ball : MonoBehaviour 
{
	public bool dragEnd = false;
	
	public int FORCE_KICK_BALL = 5000;	
		
	private BonusZone 		mBonusZone;
	private tk2dTextMesh 	mTextMesh;
	private BallHitSound 	mBallHitSound;
	private GameObject 		mDragableObject;
	private Transform		mTransform;
	private BallStrength	mBallStrength;
	private GameObject 		mStrengthObject;
	private FollowCamera	mFollowCamera;
	private Transform		mTransformLine;
	
	void Awake() { 
		LeanTween.init(400);
	}
	
	void Start()
	{
		this.rigidbody.sleepVelocity = 1;
		this.rigidbody.sleepAngularVelocity = 1;
		
		mTransform = transform;
		mStrengthObject = mTransform.FindChild("strength").gameObject;
		if(mStrengthObject != null) {
			mTextMesh = mStrengthObject.GetComponent<tk2dTextMesh>();
		}
		
		mBallHitSound = GetComponent<BallHitSound>();
		mDragableObject = transform.FindChild("dragable").gameObject; 
		
		mBallStrength = mStrengthObject.GetComponent<BallStrength>();
		mFollowCamera = Camera.main.GetComponent<FollowCamera>();
		
		mTransformLine = mTransform.FindChild("line");
		
		Transform bonusZone = Camera.main.transform.Find("Anchor (LowerLeft)/bonus-zone");
		if(bonusZone != null) {
			mBonusZone = bonusZone.gameObject.GetComponent<BonusZone>();
		}
		
		// Ignore Collisions Between Layers
		Physics.IgnoreLayerCollision(0, 0, true);
		// These calls change the global physics settings, not just this ball; OnDragEnd turns the
		// 0–10 pair back on at launch.
		Physics.IgnoreLayerCollision(0, 8, true);
		Physics.IgnoreLayerCollision(0, 11, true);
		Physics.IgnoreLayerCollision(0, 12, true);
		Physics.IgnoreLayerCollision(0, 10, true);
		Physics.IgnoreLayerCollision(0, 13, true);
		Physics.IgnoreLayerCollision(12, 13, true);
		
	}
	
	void OnDragEnd()
	{	
		AM.Instance.Stop("drag-ball-start");
		AM.Instance.Play("kick-ball");
		
		Physics.IgnoreLayerCollision(0, 10, false);
		
		Vector3 forceDistance = mDragableObject.transform.position - mTransform.position;
		
		// normalize
		Vector3 normal = forceDistance.normalized;
		
		// Only the sign of x counts: a handle to the right pushes right, and x of exactly 0 pushes
		// left.
		int dir = normal.x > 0 ? 1 : -1;
		
		// Keeps the ball in its plane, spinning only about z.
		this.rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
       	// Integer math, multiplying before dividing: a percent of 60 gives 1 * 60 * 5000 / 100 =
       	// 3000.
       	int force = dir * mBallStrength.percent * FORCE_KICK_BALL / 100;
		this.rigidbody.AddForce(force, 0, 0);

		if(mTransformLine != null) {
			mTransformLine.gameObject.active = false;
			// Detaching stops these helpers from moving with the ball once it is launched.
			mTransformLine.parent = null;

			iTween.Pause(mTransformLine.gameObject);
		}
		
		mStrengthObject.active = false;
		mStrengthObject.transform.parent = null;
		
		mFollowCamera.Target = mTransform;
		
		mDragableObject.active = false;
		mDragableObject.transform.parent = null;
		
		if(mBonusZone != null)
			mBonusZone.DeActivate();
				
		GameObject platformObject = GameObject.Find(Const.GAMEOBJECT_INDESTRUCTIBLE_OBJECT_LIST);
		if(platformObject != null) {
			if(platformObject.transform.childCount > 0) {
				foreach(Transform platform in platformObject.transform) {
					// Every child of that container loses its collider after launch.
					platform.collider.enabled = false;
				}
			}
		}
		
		dragEnd = true;
	}
	
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape)) {
			PlayerPreference.fromLevel = true;
			LevelLoader.Instance.MainMenu();
		}
	}
	
	public void OnPauseGame()
	{
		Transform dragable = transform.FindChild("dragable");
		if(dragable != null) {
			dragable.gameObject.active = false;
		}
	}

	public void OnResumeGame()
	{
		Transform dragable = transform.FindChild("dragable");
		if(dragable != null) {
			dragable.gameObject.active = true;
		}
	}
}
