/*
 * Next button: on the last level it opens the buy screen in the free version or the outro
 * otherwise, and on any other level it loads the next one.
 */
using UnityEngine;

public class BNext : Button {
	
	protected override void OnClick() {
		base.OnClick();
		collider.enabled = false;
		
		// The last level is pages times chests per page; for example, 3 pages of 5 chests makes
		// level 15 the last.
		if(PlayerPreference.currentLevel == PlayerPreference.numberOfPages * PlayerPreference.numberChestOnePage) {
			if (PlayerPreference.IsFreeVersion) {
				LevelLoader.Instance.BuyFullVersion();
			}
			else {
				LevelLoader.Instance.Outro();
			}
		}else {
			LevelLoader.Instance.NextLevel();
		}	
	}
}
