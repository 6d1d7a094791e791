/*
 * Runs a stone that breaks after two hits from a player in the metal state. When the stone starts
 * IDLE, Start spawns dust and piece sprites at the "dust" and "pieces" child markers, with their
 * tweens paused and the sprites hidden. The first metal hit on an IDLE stone cracks it and
 * releases those sprites. A later hit disables the collider, marks the stone DESTROYED and hides
 * it when the break clip ends. mTouchMetal is set on a hit and cleared on exit, so the player must
 * leave and come back between hits.
 */
using UnityEngine;

public class BreakableStone : MonoBehaviour {

	public enum StateStone {
		IDLE, CRACKED, DESTROYED
	}
	
	public StateStone state;
	
	private GameObject[] dusts;
	private GameObject[] pieces;
	private Collider collider;
	private tk2dSpriteAnimator animation;
	/// <summary>
	/// Set on a metal hit and cleared only in OnTriggerExit, so one continuous stay counts as a
	/// single hit.
	/// </summary>
	private bool mTouchMetal;
	private Collider ballCollider;
	
	private void Start () {
		// A stone placed as CRACKED gets no dust or pieces; ShowPieces and ShowDust are reached
		// only from IDLE.
		if (state.Equals(StateStone.IDLE)) {
			CreateDust();
			CreatePieces();
		} 
		
		collider = transform.FindChild("collider").collider;
		animation = GetComponent<tk2dSpriteAnimator>();
		ballCollider = GameObject.Find("ball").collider;
	}
	
	/// <summary>
	/// BreakableStoneTrigger can forward this same message from a child object.
	/// </summary>
	private void OnTriggerStay(Collider other) {
		if (!other.name.Equals(Const.PLAYER_NAME)) { return; }
		
		// This local shadows the state field, so the stone's own state is written as this.state
		// below.
		var state = other.GetComponent<State>();
		if (state.IsMetal() && !mTouchMetal) { 
			mTouchMetal = true;
			
			// The state only moves forward, IDLE to CRACKED to DESTROYED; a hit on a DESTROYED
			// stone does nothing.
			if (this.state.Equals(StateStone.IDLE)) {
				this.state = StateStone.CRACKED;
				animation.Play("breakable-stone-1");
				ShowPieces();
				ShowDust();
				
				AM.Instance.Play("board-cracked");
			} else if (this.state.Equals(StateStone.CRACKED)) {
				collider.enabled = false;
				this.state = StateStone.DESTROYED;
				
				// The handler is attached only here, so only the break clip's end can hide the
				// object.
				animation.AnimationCompleted = Animation_Complete;
				animation.Play("breakable-stone");
				AM.Instance.Play("board-crash");
			}
		}
	}
	
	private void OnTriggerExit(Collider other) {
		if (!other.name.Equals(Const.PLAYER_NAME)) { return; }
		
		// A player exit re-arms the stone for the next hit.
		mTouchMetal = false;
	}
	
	private void Animation_Complete(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clipId) {
		if (state.Equals(StateStone.DESTROYED)) {
			gameObject.active = false;
			
		}
	}
	
	private void OnComplete_FadeOut(GameObject go) {
		go.active = false;
	}
	
	private void ShowPieces() {
		for(var i = 0; i < pieces.Length; i++) {
			pieces[i].active = true;
			// Resuming the tweens paused in CreatePieces starts each piece falling and spinning at
			// the moment of the hit.
			pieces[i].AddComponent<FadeSprite>().Start(0.7f);
			iTween.Resume(pieces[i]);
		}
	}
	
	private void ShowDust() {
		for(var i = 0; i < dusts.Length; i++) {
			dusts[i].active = true;
			dusts[i].AddComponent<FadeSprite>().Start(0.7f);
			iTween.Resume(dusts[i]);
		}
	}
	
	private void CreateDust() {
		Transform transformDusts = transform.FindChild("dust");
		
		dusts = new GameObject[transformDusts.childCount];
		
		var i = 0;
		foreach (Transform dustTransform in transformDusts) {
			GameObject dust = Instantiate(Resources.Load("prefab/_gameobject/piece"), dustTransform.position, Quaternion.identity) as GameObject;
			dust.transform.parent = transform;
			dust.transform.localEulerAngles = new Vector3(0, 0, Random.Range(0f,359f));
			tk2dSprite dustSprite = dust.GetComponent<tk2dSprite>();
			dustSprite.spriteId = dustSprite.GetSpriteIdByName("bs-dust");
			
			var timeTranslate = Random.Range(1.5f, 3f);

			// The dust drifts 2 to 5 units up over 1.5 to 3 s and is paused at once, so it waits
			// for ShowDust.
			iTween.MoveTo(dust, iTween.Hash("position", new Vector3(dust.transform.localPosition.x, dust.transform.localPosition.y + Random.Range(2f, 5f), dust.transform.localPosition.z), "time", timeTranslate, "easetype", iTween.EaseType.linear, "islocal", true));
			iTween.Pause(dust);
			
			dust.active = false;
			
			dusts[i] = dust;
			
			i++;
		}
	}
	
	private void CreatePieces() {
		Transform transformPieces = transform.FindChild("pieces");
		
		pieces = new GameObject[transformPieces.childCount];
		
		var i = 0;
		foreach(Transform pieceTransform in transformPieces) {
			GameObject piece = Instantiate(Resources.Load("prefab/_gameobject/piece"), pieceTransform.position, Quaternion.identity) as GameObject;
			piece.transform.parent = transform;
			tk2dSprite pieceSprite = piece.GetComponent<tk2dSprite>();
			// The integer Random.Range excludes its upper bound, so the names run from bs-piece1
			// to bs-piece5.
			pieceSprite.spriteId = pieceSprite.GetSpriteIdByName ("bs-piece" + Random.Range (1, 6));
			
			var timeTranslate = Random.Range(1f, 2f);
			
			// Random.Range(0,2) yields 0 or 1, which picks the spin direction; iTween's RotateBy
			// amount counts whole turns, so each piece turns once every 0.75 s in a loop.
			iTween.RotateBy(piece, iTween.Hash("amount", new Vector3(0, 0, Random.Range(0,2) == 0 ? -1f : 1f), "time", 0.75f, "easeType", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));
			// The piece falls 3 to 5 units in local space over 1 to 2 s.
			iTween.MoveTo(piece, iTween.Hash("position", new Vector3(piece.transform.localPosition.x, piece.transform.localPosition.y - Random.Range(3f, 5f), piece.transform.localPosition.z), "time", timeTranslate, "easetype", iTween.EaseType.linear, "islocal", true));
			iTween.Pause(piece);
			
			piece.active = false;
			
			pieces[i] = piece;
			
			i++;
		}
	}
}
