using UnityEngine;

public class MenuFinish : MonoBehaviour {

	public void DeActivate() {
		gameObject.SetActiveRecursively(false);
	}

	/// <summary>
	/// Shows the menu with its buttons and lowers it from above the view to the camera's centre,
	/// at the tooltip depth.
	/// </summary>
	public void Move() {
		gameObject.SetActiveRecursively(true);
		Vector3 position = Camera.main.transform.position;
		transform.position = new Vector3(position.x, position.y + Const.HEIGHT_GRAPHIC, Const.Z_TOOL_TIP);
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(position.x, position.y, Const.Z_TOOL_TIP), "time", 0.5f, "easetype", iTween.EaseType.easeOutSine));
	}
}
