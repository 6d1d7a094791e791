/*
 * Opens a two-board gate when a TriggerOn message arrives. Awake caches the two board colliders.
 * The wheels get Rotateable components that spin in opposite directions. Over one second each
 * board slides 3.9 units outward, and a looping gate sound starts. Only the left tween has a
 * completion callback. Because both tweens last 1 s, OnComplete_Move ends both: it stops the
 * wheels, cancels the two tweens, disables both board colliders to open the way, and stops the
 * sound.
 */
using UnityEngine;

public class Gate : MonoBehaviour {

	public GameObject boardLeft;
	public GameObject boardRight;
	
	public GameObject wheelLeft;
	public GameObject wheelRight;
	
	private Rotateable wheelLeftScript;
	private Rotateable wheelRightScript;
	
	private int moveLeftId;
	private int moveRightId;
	
	private Collider boardLeftCollider;
	private Collider boardRightCollider;
	
	private void Awake() {
		boardLeftCollider = transform.Find("board-left/collider").collider;
		boardRightCollider = transform.Find("board-right/collider").collider;	
	}
	
	private void TriggerOn() {
		wheelLeftScript = wheelLeft.AddComponent<Rotateable>();
		wheelLeftScript.Rotate(3f, 1f);
		
		wheelRightScript = wheelRight.AddComponent<Rotateable>();
		wheelRightScript.Rotate(3f, -1f);
		
		moveLeftId = LeanTween.moveLocalX(boardLeft, boardLeft.transform.localPosition.x - 3.9f, 1f, new object[]{ "ease", LeanTweenType.linear, "onComplete", "OnComplete_Move", "onCompleteTarget", gameObject});
		moveRightId = LeanTween.moveLocalX(boardRight, boardRight.transform.localPosition.x + 3.9f, 1f, new object[]{ "ease", LeanTweenType.linear});
		
		AM.Instance.Play("gate-open", new Property(new object[]{ "loop", "true"}));
	}
	
	private void OnComplete_Move() {
		wheelLeftScript.Stop();
		wheelRightScript.Stop();
		
		LeanTween.cancel(gameObject, moveLeftId);
		LeanTween.cancel(gameObject, moveRightId);
		
		boardLeftCollider.enabled = false;
		boardRightCollider.enabled = false;
		
		AM.Instance.Stop("gate-open");
	}
}
