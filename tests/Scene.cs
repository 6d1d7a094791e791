/*
 * Rebuilds game state and scene objects for the tests. Reset clears the engine and the player
 * preferences, Make creates objects, and Camera, Ball and Bonus put together the pieces that
 * levels use. Objects stay inactive until Wake turns them on, so callers can set fields and
 * parents first.
 */
using System.Collections.Generic;
using UnityEngine;

// Builds what a scene would hold, as the Unity player would load it: objects made inactive, then woken.
public static class Scene {
	/// <summary>
	/// Gives every test the same start: gameDto is cleared so that Initialize builds it anew, then
	/// level 1, no replays, sound on and not coming from a level.
	/// </summary>
	public static void Reset() {
		Engine.Reset();
		PlayerPreference.gameDto = null;
		PlayerPreference.Initialize();
		PlayerPreference.CurrentLevel = 1;
		PlayerPreference.ReplayCounter = 0;
		PlayerPreference.soundOn = true;
		PlayerPreference.fromLevel = false;
	}

	public static GameObject Make(string name, Transform parent, params System.Type[] components) {
		GameObject go = new GameObject(name);
		// The object starts inactive so that its components do not wake before the caller has set
		// their fields.
		go.active = false;
		if(parent != null) {
			go.transform.parent = parent;
		}
		foreach(System.Type type in components) {
			// Components are added by type name, after the parent has been set.
			go.AddComponent(type.Name);
		}
		return go;
	}

	/// <summary>
	/// Turns each root on before its children, depth first and in argument order; each child is
	/// switched on itself, because Make turned every object off one by one.
	/// </summary>
	public static void Wake(params GameObject[] roots) {
		foreach(GameObject root in roots) {
			root.active = true;
			foreach(Transform child in root.transform) {
				Wake(child.gameObject);
			}
		}
	}

	// The main camera "camera" (FollowCamera) with "Anchor (LowerLeft)/bonus-zone" and "Anchor (UpperLeft)/diamond".
	public static GameObject Camera(params BonusZone.BonusInfo[] bonuses) {
		GameObject camera = Make("camera", null, typeof(Camera), typeof(FollowCamera));
		camera.tag = "MainCamera";
		GameObject zone = Make("bonus-zone", Make("Anchor (LowerLeft)", camera.transform).transform, typeof(BoxCollider), typeof(BonusZone));
		// The params array is copied into a new list, so a call with no bonuses leaves an empty
		// panel.
		zone.GetComponent<BonusZone>().bonusInfo = new List<BonusZone.BonusInfo>(bonuses);
		// A box of ±10000 on both axes keeps every position used here inside the camera's bounds.
		FollowCamera.Rec box = new FollowCamera.Rec(true);
		box.left = box.down = -10000;
		box.right = box.up = 10000;
		camera.GetComponent<FollowCamera>().boundingBox = box;
		GameObject diamond = Make("diamond", Make("Anchor (UpperLeft)", camera.transform).transform, typeof(DiamondContainer));
		// Three numbered slots, "1" to "3", each hold a "diamond" sprite under the container.
		for(int i = 1; i <= 3; i++) {
			Make("diamond", Make(i.ToString(), diamond.transform).transform, typeof(tk2dSprite), typeof(ScaleModifier));
		}
		return camera;
	}

	public static BonusZone.BonusInfo Bonus(string name, int count) {
		BonusZone.BonusInfo info = new BonusZone.BonusInfo();
		info.name = name;
		info.count = count;
		return info;
	}

	// The ball as a level scene holds it.
	public static GameObject Ball() {
		GameObject ball = Make("ball", null, typeof(Rigidbody), typeof(BoxCollider), typeof(TransformStateModifier),
			typeof(BallHitSound), typeof(RollingSound), typeof(Ball), typeof(ManagerState));
		Make("animation", ball.transform, typeof(tk2dSprite), typeof(tk2dSpriteAnimator), typeof(BallAnimation));
		GameObject dragable = Make("dragable", ball.transform, typeof(BallDragable), typeof(BoxCollider));
		dragable.tag = "dragable";
		GameObject strength = Make("strength", ball.transform, typeof(tk2dTextMesh), typeof(BallStrength));
		// The strength label is linked to the dragable child made just above.
		strength.GetComponent<BallStrength>().dragable = dragable.transform;
		Make("line", ball.transform);
		return ball;
	}

	/// <summary>
	/// Matches the text anywhere in a line, not only at its start.
	/// </summary>
	public static bool Logged(string text) {
		return Engine.Log.Exists(line => line.Contains(text));
	}
}
