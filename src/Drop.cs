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
	/// A new drop grows from zero scale, then OnComplete_ScaleIn lets it fall.
	/// </summary>
	private void CreateDrop() {
		GameObject drop = Instantiate(Resources.Load("prefab/_gameobject/drop"), mStartDropPosition, Quaternion.identity) as GameObject;
		drop.name = "drop";
		drop.transform.parent = transform;
		drop.GetComponent<ScaleModifier>().Scale(Vector3.zero, Vector3.one, 0.5f, "onComplete", "OnComplete_ScaleIn", "onCompleteTarget", gameObject, "onCompleteParam", drop);
	}
	
	private void OnComplete_ScaleIn(GameObject drop) {
		// Moves the drop, then OnMove_Complete removes it and schedules the next one.
		iTween.MoveTo(drop, iTween.Hash("position", mDestDropPosition, "time", 1.5f, "easetype", iTween.EaseType.linear, "oncomplete", "OnMove_Complete", "oncompletetarget", gameObject));
	}
	
	private void OnMove_Complete() {
		Destroy(transform.FindChild("drop").gameObject);
		
		// A random 0.5 to 1.5 second gap keeps repeated drops from falling in a fixed rhythm.
		Invoke("CreateDrop", Random.Range(0.5f, 1.5f));
	}
}
