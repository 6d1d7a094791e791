using UnityEngine;

public class Drop : MonoBehaviour {
	
	private Vector3 mStartDropPosition = Vector3.zero;
	private Vector3 mDestDropPosition = Vector3.zero;

	// Use this for initialization
	void Start () {
		mStartDropPosition = transform.FindChild("start-position").position;
		mDestDropPosition = transform.FindChild("dest-position").position;
		
		CreateDrop();
	}
	
	/// <summary>
	/// New drop starts at zero scale; the grow and fall are driven by callbacks elsewhere.
	/// </summary>
	private void CreateDrop() {
		GameObject drop = Instantiate(Resources.Load("prefab/_gameobject/drop"), mStartDropPosition, Quaternion.identity) as GameObject;
		drop.name = "drop";
		drop.transform.parent = transform;
		drop.transform.localScale = Vector3.zero;
	}
	
	private void OnComplete_ScaleIn(GameObject drop) {
		// Moves this holder, not the drop, then OnMove_Complete removes the child and schedules
		// the next one.
		iTween.MoveTo(gameObject, iTween.Hash("position", mDestDropPosition, "time", 1.5f, "easetype", iTween.EaseType.linear, "oncomplete", "OnMove_Complete", "oncompletetarget", gameObject));
	}
	
	private void OnMove_Complete() {
		Destroy(transform.FindChild("drop").gameObject);
		
		// A random 0.5 to 1.5 second gap keeps repeated drops from falling in a fixed rhythm.
		Invoke("CreateDrop", Random.Range(0.5f, 1.5f));
	}
}
