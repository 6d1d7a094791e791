/*
 * Shows up to three collected diamonds. Start finds the "diamond" object under each of the
 * children "1", "2" and "3" and hides them. Each Activate call reveals the next one and starts a
 * scale pulse whose completion callback, ScaleDown, shrinks it back. mSize counts the diamonds
 * shown and picks the diamond that the scale callbacks act on.
 */
using UnityEngine;
using System.Collections;

public class DiamondContainer : MonoBehaviour {
	
	private int mSize;
	private GameObject[] mDiamondTake;
	private tk2dSprite[] mDiamondTakeSprite;
	/// <summary>
	/// The cap matches the three diamond slots found in Start.
	/// </summary>
	private int mMaxSize = 3;
	
	// Use this for initialization
	void Start () {
		mDiamondTake = new GameObject[] {transform.FindChild("1").FindChild("diamond").gameObject, 
										 transform.FindChild("2").FindChild("diamond").gameObject, 
										 transform.FindChild("3").FindChild("diamond").gameObject};
		mDiamondTake[0].active = false;
		mDiamondTake[1].active = false;
		mDiamondTake[2].active = false;
		
		mDiamondTakeSprite = new tk2dSprite[] { mDiamondTake[0].GetComponent<tk2dSprite>(),
												mDiamondTake[1].GetComponent<tk2dSprite>(),
												mDiamondTake[2].GetComponent<tk2dSprite>()};
	}

	public int GetSize () {
		return mSize;
	}
	
	/// <summary>
	/// Checks each direct child's "diamond" child and returns the active ones, so every child must
	/// have a "diamond" child.
	/// </summary>
	public System.Collections.ArrayList GetActive() {
		System.Collections.ArrayList list = new System.Collections.ArrayList();
		foreach (Transform transform in this.transform) {
			GameObject container = transform.FindChild("diamond").gameObject;
			if (container.active) {
				list.Add(container);
			}
		}
		return list;
	}
	
	public void Activate () {
		// Calls after the third diamond are ignored.
		if (mSize >= mMaxSize) {
			return;
		}
		// mSize is raised before indexing, so the first call takes it from 0 to 1 and shows
		// mDiamondTake[0].
		mSize++;
		mDiamondTake[mSize - 1].active = true;
		
		// Grows the diamond from 0.44 to 0.6 over 0.15 s, then calls ScaleDown on this object.
		mDiamondTake[mSize - 1].GetComponent<ScaleModifier>().Scale(new Vector3 (.44f, .44f, .44f), new Vector3(.6f, .6f, .6f), 0.15f, "onComplete", "ScaleDown", "onCompleteTarget", this.gameObject);
	}
	
	private void OnUpdateScale (Vector3 newScale) {
		// Applies the scale to the sprite of the most recently shown diamond, which needs mSize to
		// be at least 1.
		mDiamondTakeSprite[mSize - 1].scale = newScale;
	}
	
	private void ScaleDown () {
		// Uses mSize at the time of the callback to shrink the latest diamond from 0.6 back to
		// 0.44.
		mDiamondTake[mSize - 1].GetComponent<ScaleModifier>().Scale(new Vector3 (.6f, .6f, .6f), new Vector3(.44f, .44f, .44f), 0.15f);
	}
}
