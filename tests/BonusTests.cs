/*
 * Checks the bonus panel in the camera's lower-left anchor. It covers stacks built from the
 * level's bonus list, dragging icons out onto the level and back, placed bonuses turning the
 * launched ball, and placed bonuses kept over a replay. Level builds the camera with the bonus
 * list, gives its zone a sliced background sprite before waking, and runs 0.04 s. A finger is
 * imitated by sending OnDragBegin, optionally a trigger message, and then OnFingerUp.
 */
using UnityEngine;
using Xunit;

public class BonusTests {
	/// <summary>
	/// Static, so ReplayKeepsPlacedBonuses can call Level a second time and overwrite them.
	/// </summary>
	static GameObject mBall;
	static Transform mZone;

	static void Level(params BonusZone.BonusInfo[] bonuses) {
		GameObject camera = Scene.Camera(bonuses);
		mZone = camera.transform.Find("Anchor (LowerLeft)/bonus-zone");
		Scene.Make("background", mZone, typeof(tk2dSlicedSprite));
		mBall = Scene.Ball();
		Scene.Wake(camera, mBall);
		Engine.Run(0.04f);
	}

	static Transform Stack(string name) { return mZone.Find(name); }
	/// <summary>
	/// Reads the text of the stack's count child.
	/// </summary>
	static string Count(string name) { return Stack(name).Find("count").GetComponent<tk2dTextMesh>().text; }
	static bool Plays(string id) { return GameObject.Find("_AM_/" + id) != null; }

	// The top icon of a stack, as a finger picks it.
	static Transform Top(string name) {
		// Gives the first active icon named after its stack, or null when none is active.
		foreach (Transform icon in Stack(name)) {
			if (icon.name == name && icon.gameObject.active)
				return icon;
		}
		return null;
	}

	// Dragged out of its stack and released over the level.
	static GameObject Place(string name) {
		// No trigger message comes between the two, so the bonus is released over the level rather
		// than over the zone.
		GameObject bonus = Top(name).Find("collider").gameObject;
		bonus.SendMessage("OnDragBegin");
		bonus.SendMessage("OnFingerUp");
		return bonus;
	}

	[Fact]
	public void PanelShowsSortedStacks() {
		Scene.Reset();
		Level(Scene.Bonus("wood", 2), Scene.Bonus("fire", 1));
		// Sorted: fire first, then wood.
		Assert.Equal(3.3f, Stack("fire").localPosition.x, 4);
		Assert.Equal(6.2f, Stack("wood").position.x - Stack("fire").position.x, 4);
		Assert.Equal("1", Count("fire"));
		Assert.Equal("2", Count("wood"));
		foreach (string name in new string[] { "fire", "wood" }) {
			int shown = 0;
			// Each stack shows just one active icon, with its gray copy 0.04 further back in z.
			foreach (Transform icon in Stack(name)) {
				if (icon.name == name && icon.gameObject.active)
					shown++;
			}
			Assert.Equal(1, shown);
			Transform gray = Stack(name).Find("gray(Clone)");
			Assert.Equal(name + "-gray", gray.GetComponent<tk2dSprite>().GetCurrentSpriteDef().name);
			Assert.Equal(0.04f, gray.position.z - Stack(name).position.z, 4);
		}
		// A top icon switched to its gray sprite is back to icon-fire within 7.2 s, twice running.
		Transform top = Top("fire");
		for (int i = 0; i < 2; i++) {
			top.GetComponent<tk2dSprite>().SetSprite("fire-gray");
			Engine.Run(7.2f);
			Assert.Equal("icon-fire", top.GetComponent<tk2dSprite>().GetCurrentSpriteDef().name);
		}
		Assert.Equal(265, mZone.Find("background").GetComponent<tk2dSlicedSprite>().dimensions.x);
		// The zone's box spans both stacks: size 12.4 = 2 × 6.2, centred at 6.2.
		BoxCollider box = (BoxCollider)mZone.collider;
		Assert.Equal(12.4f, box.size.x, 4);
		Assert.Equal(6.2f, box.center.x, 4);
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Error: "));
	}

	[Fact]
	public void IconDragsOutAndBack() {
		Scene.Reset();
		Level(Scene.Bonus("wood", 2));
		Transform icon = Top("wood");
		GameObject bonus = Place("wood");
		// Placing moves the icon under the object list at the rest depth, takes one off the count
		// and plays take-item, with another icon left on top.
		Assert.Equal("_indestructible_object_list_", icon.parent.name);
		Assert.Equal(Const.Z_BONUS_REST, icon.position.z);
		Assert.Equal("1", Count("wood"));
		Assert.True(Plays("take-item"));
		Assert.NotNull(Top("wood"));

		// Entering the zone's collider before release sends the icon back to its stack, on top,
		// and restores the count.
		bonus.SendMessage("OnDragBegin");
		bonus.SendMessage("OnTriggerEnter", mZone.collider);
		bonus.SendMessage("OnFingerUp");
		Assert.Equal(Stack("wood"), icon.parent);
		Assert.Equal(icon, Top("wood"));
		Assert.Equal("2", Count("wood"));
		Assert.True(Plays("put-item"));
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Error: "));
	}

	[Fact]
	public void PlacedBonusTurnsLaunchedBall() {
		Scene.Reset();
		string[] kinds = { "bubble", "fire", "gum", "metal", "wood" };
		BonusZone.BonusInfo[] infos = new BonusZone.BonusInfo[5];
		for (int i = 0; i < 5; i++)
			infos[i] = Scene.Bonus(kinds[i], 2);
		Level(infos);
		GameObject[] placed = new GameObject[5];
		for (int i = 0; i < 5; i++)
			placed[i] = Place(kinds[i]);
		// Before launch, a ball touching a placed bonus leaves that bonus in place.
		placed[4].SendMessage("OnTriggerStay", mBall.collider);
		Assert.True(placed[4].active);

		mBall.SendMessage("OnDragEnd");
		// After launch, neither the stack icons nor the placed bonuses take touches. Each placed
		// bonus the ball then touches is hidden and gives the ball its form, in kind order.
		Assert.False(Top("wood").collider.enabled);
		for (int i = 0; i < 5; i++) {
			Assert.False(placed[i].transform.parent.collider.enabled);
			placed[i].SendMessage("OnTriggerStay", mBall.collider);
			Engine.Run(0.1f);
			Assert.False(placed[i].transform.parent.gameObject.active);
			Assert.Equal(kinds[i], mBall.GetComponent<State>().GetNameState());
		}
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Error: "));
	}

	[Fact]
	public void ReplayKeepsPlacedBonuses() {
		Scene.Reset();
		Level(Scene.Bonus("wood", 3), Scene.Bonus("gum", 1));
		Place("wood");
		Place("wood");
		mBall.SendMessage("OnDragEnd");
		GameObject replay = Scene.Make("replay", null, typeof(BoxCollider), typeof(BReplay));
		Scene.Wake(replay);
		replay.SendMessage("OnClick");
		Engine.Step(0.02f);
		// The level is built again with the same list after the old camera is removed. The two
		// placed wood bonuses stay under the object list with their colliders back on, so wood
		// counts 3 - 2 = 1.
		Object.DestroyImmediate(GameObject.Find("Main Camera"));
		Level(Scene.Bonus("wood", 3), Scene.Bonus("gum", 1));
		Assert.Equal("1", Count("wood"));
		Assert.Equal("1", Count("gum"));
		Transform list = GameObject.Find("_indestructible_object_list_").transform;
		Assert.Equal(2, list.childCount);
		foreach (Transform held in list)
			Assert.True(held.collider.enabled);
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Error: "));
	}

	[Fact]
	public void BonusWithContainerDropsIntoZone() {
		Scene.Reset();
		Level(Scene.Bonus("wood", 2));
		Transform icon = Place("wood").transform.parent;
		// With BonusWithBonuscontainer on the icon, the messages go to the icon itself rather than
		// its collider child, and it still drops back into its stack.
		icon.gameObject.AddComponent<BonusWithBonuscontainer>();
		icon.SendMessage("OnDragBegin");
		icon.SendMessage("OnTriggerEnter", mZone.collider);
		icon.SendMessage("OnFingerUp");
		Assert.Equal(Stack("wood"), icon.parent);
		Assert.Equal("2", Count("wood"));
	}
}
