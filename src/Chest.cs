/*
 * Creates a hidden finish menu at start. When the player touches the chest, by trigger or
 * collision, it restores the default state and disables its collider so this runs once. It then
 * plays the open sound and clip, moves the menu and saves progress.
 */
using UnityEngine;
using System;

public class Chest : MonoBehaviour 
{
	private MenuFinish mMenuFinish;

	void Start () {
		GameObject prefab = (GameObject) Instantiate(Resources.Load("prefab/_menu/menu-finish-level"));
		prefab.name = "menu-finish-level";
		mMenuFinish = prefab.GetComponent<MenuFinish>();
		mMenuFinish.DeActivate();
	}

	void OnTriggerEnter (Collider other) 
	{
        if(!other.name.Equals(Const.PLAYER_NAME)) {
			return;
		}

        State powerChanger = other.gameObject.GetComponent<State>();
        if (!powerChanger.IsDefault()) {
			powerChanger.Restore();
		}
        // This sets State's stored field, which reaches the rigidbody only when that state's Exit
        // runs.
        powerChanger.angularDrag = 2f;

		collider.enabled = false;
		AM.Instance.Play("chest-open");
		GetComponent<tk2dSpriteAnimator>().Play("chest");
        mMenuFinish.Move();
		LevelLoader.Instance.SaveCurrentState();
	}

	void OnCollisionEnter(Collision other) {
		OnTriggerEnter(other.collider);
	}
}
