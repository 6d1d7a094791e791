using System.Collections;
using UnityEngine;

/// <summary>
/// Shows the tooltip of "textId": it moves from "initialPosition" to "targetPosition", then each
/// page ("textId" alone for a "size" of 1 or none, else textId + 1 ... textId + "size") is typed a
/// letter at a time and turned by a tap. The listeners under the ToolTip_ keys get each step with a
/// Property of "id" = textId.
/// </summary>
public class CreateToolTip : CustomAction {

	private bool mMoved;
	private bool mTapped;

	void OnEnable() {
		FingerGestures.OnFingerTap += OnFingerTap;
	}

	void OnDisable() {
		FingerGestures.OnFingerTap -= OnFingerTap;
	}

	void Start() {
		mProperty = property;
		StartCoroutine(Show());
	}

	IEnumerator Show() {
		string textId = property.Get<string>("textId");
		Property args = new Property("id", textId);
		GameObject toolTip = (GameObject)Instantiate(Resources.Load("prefab/_tutorial/tooltip"), property.Get<Vector3>("initialPosition"), Quaternion.identity);
		tk2dTextMesh textMesh = toolTip.GetComponent<tk2dTextMesh>();
		textMesh.text = string.Empty;
		textMesh.Commit();
		iTween.MoveTo(toolTip, iTween.Hash("position", property.Get<Vector3>("targetPosition"), "time", 0.3f, "easetype", iTween.EaseType.linear, "oncomplete", "OnMoveToolTip_Complete", "oncompletetarget", gameObject));
		while(!mMoved) {
			yield return null;
		}
		RiseOtherObjects("ToolTip_OnShow_Complete", args);

		int size = property.Get<int>("size");
		if(size < 2) {
			size = 0;
		}
		for(int page = (size > 0) ? 1 : 0; page <= size; page++) {
			string text = L10n.Get((size > 0) ? textId + page : textId);
			RiseOtherObjects("ToolTip_OnType_Start", args);
			for(int i = 1; i <= text.Length; i++) {
				yield return new WaitForSeconds(0.03f);
				textMesh.text = text.Substring(0, i);
				textMesh.Commit();
			}
			RiseOtherObjects("ToolTip_OnType_Complete", args);
			mTapped = false;
			while(!mTapped) {
				yield return null;
			}
		}

		Destroy(toolTip);
		RiseOtherObjects("ToolTip_OnClose_Complete", args);
		Complete();
	}

	void OnMoveToolTip_Complete() {
		mMoved = true;
	}

	void OnFingerTap(int fingerIndex, Vector2 fingerPos, int tapCount) {
		mTapped = true;
	}
}
