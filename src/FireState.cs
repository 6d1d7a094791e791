/*
 * Fire state with mass 5. Awake creates a hidden flame frame, and Enter shows it, parents it to
 * the ball and starts a looping burn sound. Exit stops the sound, hides the frame and unparents
 * it. Water restores the default state and webs are ignored. LateUpdate keeps the frame at world
 * rotation zero while the ball spins.
 */
using UnityEngine;

public class FireState : State {
	private GameObject frame;
	private tk2dSpriteAnimator fireFrame;
	public static string[] animationList = {"fire-grin", "fire-steam", "fire-grin-twice", "fire-steam-twice"};

	public FireState() {
		mMass = 5f;
		mNameState = "fire";
		mNameMaterial = "fire";
		mAnimationList = animationList;
	}

	void Awake() {
		frame = (GameObject) Instantiate(Resources.Load("prefab/_ball/fire-frame"), transform.position, Quaternion.identity);
		fireFrame = frame.GetComponent<tk2dSpriteAnimator>();
		frame.active = false;
	}

	public override void Enter() {
		base.Enter();
		frame.active = true;
		fireFrame.Play();
		frame.transform.parent = transform;
		AM.Instance.Play("fire-burns", new Property("loop", "true"));
  	}

    public override void WaterIn() {
		Restore();
	}

    public override void WebIn() {
	}

	public override void Exit() {
		base.Exit();
		AM.Instance.Stop("fire-burns");
		frame.active = false;
		frame.transform.parent = null;
		fireFrame.Stop();
	}

	private void LateUpdate() {
		if (frame.active) {
			frame.transform.rotation = Quaternion.identity;
		}
	}
}
