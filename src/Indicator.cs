/*
 * Page-dot indicator: Initialize rebuilds a "list" child with one dot per page, named "1" to "N"
 * and centred on the list, then lights the current page. Next, Previous and SwitchTo move the lit
 * dot by switching sprites between "indicator-on" and "indicator-off". mCurrent holds the 1-based
 * page that is lit.
 */
using UnityEngine;

public class Indicator : MonoBehaviour {
	
	private const string KEY_LIST = "list";
	private const string KEY_SPRITE = "indicator-";
	private const string VALUE_ON = "on";
	private const string VALUE_OFF = "off";
	
	private int mCurrent;
	private int mNumberPage;
	private float mWidthIndicator = 1.5f;
	private float mBetween = 1.0f;
	
	public void Initialize(int currentPage, int numberPage) {
		// Stored one lower because Initialize(int) raises it again: page 2 becomes 1 here and 2
		// there; with one page or fewer, no dots are built.
		mCurrent = currentPage - 1;
		
		if (numberPage > 1) {
			Initialize(numberPage);
		}
	}
	
	public void Initialize(int numberPage) {
		mNumberPage = numberPage;
		
		GameObject parentObj = CreateParentObject();
		
		// The row starts half its length left of the list's x: 3 pages with a 2.5 step give -3.75,
		// so the dots sit at -3.75, -1.25 and 1.25.
		float x = parentObj.transform.localPosition.x - numberPage * (mWidthIndicator + mBetween) / 2.0f;
		for (int i = 1; i <= numberPage; i++) {
			CreateIndicator(i.ToString(), parentObj.transform, new Vector3(x, 0.0f, 0.0f));
			x += mWidthIndicator + mBetween;
		}
		
		// Raises mCurrent, so a fresh component called directly lights dot "1".
		mCurrent++;
		Switch(VALUE_ON);
	}
	
	private GameObject CreateParentObject() {
		Transform obj = transform.FindChild(KEY_LIST);
		
		if (obj != null) {
			// DestroyImmediate removes the old list at once, so Switch's FindChild in the same
			// frame finds the new list.
			DestroyImmediate(obj.gameObject);
		}
		
		GameObject parentObj = new GameObject(KEY_LIST);
		parentObj.transform.parent = transform;
		parentObj.transform.localPosition = Vector3.zero;
		return parentObj;
	}
	
	private void CreateIndicator(string name, Transform parent, Vector3 position) {
		GameObject dot = (GameObject) Instantiate(Resources.Load("prefab/_menu/indicator"));
		dot.transform.parent = parent;
		dot.transform.localPosition = position;
		dot.name = name;
	}
    
	private void Switch(string value) {
		// Needs a dot whose name equals mCurrent.
		tk2dSprite sprite = transform.FindChild(KEY_LIST).FindChild(mCurrent.ToString()).GetComponent<tk2dSprite>();
		sprite.spriteId = sprite.GetSpriteIdByName(KEY_SPRITE + value);
	}
	
	/// <summary>
	/// Lights the dot named page and turns all others off; an unknown page leaves every dot off but
	/// still sets mCurrent.
	/// </summary>
	public void SwitchTo(int page) {
		foreach(Transform transform in transform.FindChild(KEY_LIST)) {
			tk2dSprite sprite = transform.GetComponent<tk2dSprite>();
			if (transform.name.Equals(page.ToString())) {
				sprite.spriteId = sprite.GetSpriteIdByName(KEY_SPRITE + VALUE_ON);
			}
			else {
				sprite.spriteId = sprite.GetSpriteIdByName(KEY_SPRITE + VALUE_OFF);
			}
		}
		mCurrent = page;
	}
	
	public void Next() {
		// Stops at the last page, just as Previous stops at page 1.
		if (mCurrent >= mNumberPage) {
			return;
		}
		Switch(VALUE_OFF);
		mCurrent++;
		Switch(VALUE_ON);
	}
	
	public void Previous() {
		if (mCurrent <= 1) {
			return;
		}
		Switch(VALUE_OFF);
		mCurrent--;
		Switch(VALUE_ON);
	}
}
