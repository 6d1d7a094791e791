/*
 * Counts the bonuses left in one slot and shows the count in a child text mesh, playing a sound on
 * each Take or Put. Start also builds a grey icon from a prefab, using a sprite named after this
 * object plus "-gray", and places it 0.04 along z from the container. Pause and resume toggle the
 * colliders of the bonus sprites inside.
 */
using UnityEngine;

public class BonusContainer : MonoBehaviour { 
	public int count;
	private float mZ;
	private float mZIncrement = 0.01f;
	private GameObject mDragIcon;
	private Vector3 mDownPosition;
	private GameObject mGreyIcon;
	private Transform mTransformGrey;
	private tk2dTextMesh mText;

	void Start() {
		mText = transform.FindChild("count").GetComponent<tk2dTextMesh>();
		updateCount();
		CreateGrayIcon();
	}
	
	void updateCount () {
		mText.text = count.ToString();
		mText.Commit();
	}

	public void Take() {
		count--;
		updateCount();
		AM.Instance.Play("take-item");
	}

	public void Put() {
		count++;
		updateCount();
		AM.Instance.Play("put-item");
	}

	private void CreateGrayIcon() {
		if (mGreyIcon == null) {
			mGreyIcon = (GameObject) Instantiate(Resources.Load("prefab/_bonus/gray"), Vector3.zero, Quaternion.identity);
			mGreyIcon.GetComponent<tk2dSprite>().SetSprite(name + "-gray");
			mTransformGrey = mGreyIcon.transform;
			mTransformGrey.parent = transform;
			mTransformGrey.position = new Vector3(transform.position.x, 
												transform.position.y,  
												transform.position.z + 0.04f);		
		}
	}

	public void ActivateBonus() {
		// Only active children named exactly like the container, which are its bonus sprites, are
		// toggled.
		foreach (Transform child in transform) {
			if (child.name.Equals(name) && child.gameObject.active) {
				child.collider.enabled = true;
			}
		}
	}

	public void DeActivateBonus() {
		foreach (Transform child in transform) {
			if (child.name.Equals(name) && child.gameObject.active) {
				child.collider.enabled = false;
			}
		}
	}

	private void OnPauseGame() {
		DeActivateBonus();
	}

	private void OnResumeGame() {
		ActivateBonus();
	}
}
