using UnityEngine;

/// <summary>
/// Shows its children one at a time, in order, every delay seconds, stopping at the last.
/// </summary>
public class PictureChanger : MonoBehaviour {

	public float delay;

	private int mIndex;

	public void Reset() {
		mIndex = 0;
		Show();
		CancelInvoke("Next");
		InvokeRepeating("Next", delay, delay);
	}

	public void Next() {
		if(mIndex < transform.childCount - 1) {
			mIndex++;
			Show();
		}
		if(mIndex >= transform.childCount - 1) {
			CancelInvoke("Next");
		}
	}

	private void Show() {
		int i = 0;
		foreach(Transform picture in transform) {
			picture.gameObject.active = (i == mIndex);
			i++;
		}
	}
}
