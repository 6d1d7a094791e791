/*
 * Checks the finger tutorials and the magic acts against scenes built by hand. Tutorial places
 * marker objects and a bonus panel; Magic sets up the main camera, markers and a ball. Each test
 * advances the engine clock and checks where the thumb, icons and tooltips are, and whether the
 * ball's dragable child is enabled.
 */
using UnityEngine;
using Xunit;

public class TutorialTests {
	/// <summary>
	/// Places a marker at a world position; like every Make result, it stays inactive until woken.
	/// </summary>
	static GameObject At(string name, Transform parent, float x, float y) {
		GameObject go = Scene.Make(name, parent);
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}

	// "_sequence_action_" with SequenceAction and the tutorial, "/positions/..." and the panel holding the bonus.
	static GameObject Tutorial(System.Type tutorial, string bonus) {
		Scene.Reset();
		GameObject zone = Scene.Make("bonus-zone", null, typeof(BoxCollider), typeof(BonusZone));
		zone.GetComponent<BonusZone>().bonusInfo.Add(Scene.Bonus(bonus, 1));
		GameObject positions = Scene.Make("positions", null);
		At("finger", positions.transform, 10, 10);
		At("put-icon", positions.transform, 100, 0);
		At("ball", positions.transform, 200, 0);
		At("drag-ball", positions.transform, 150, 0);
		GameObject seq = Scene.Make("_sequence_action_", null, typeof(SequenceAction), tutorial);
		// TutorialFree gets no bonusZone; the other types have that public field set by reflection
		// to the panel.
		if (tutorial != typeof(TutorialFree)) tutorial.GetField("bonusZone").SetValue(seq.GetComponent(tutorial.Name), zone);
		// The sequence is woken last, so the panel and the markers are active when it starts.
		Scene.Wake(zone, positions, seq);
		return seq;
	}

	static Transform Thumb(GameObject seq) {
		return seq.transform.FindChild("thumb");
	}

	static string Sprite(Transform t) {
		return t.GetComponent<tk2dSprite>().GetCurrentSpriteDef().name;
	}

	[Fact]
	public void TutorialCarriesBubbleThenPlayerAndHides() {
		GameObject seq = Tutorial(typeof(Tutorial), "bubble");
		// Run-time checkpoints: no thumb at 0.9 s; at the finger marker and fading in by 1.2 s;
		// pressing the bubble icon at 4.5 s; icon dropped at put-icon by 6.6 s; at the ball with a
		// player by 9.1 s; at drag-ball by 10.6 s; player gone by 11.2 s; sequence off by 12.6 s.
		Engine.Run(0.9f);
		Assert.Null(Thumb(seq));
		Engine.Run(0.3f);
		Transform thumb = Thumb(seq);
		Assert.Equal(new Vector3(10, 10, 0), thumb.position);
		Assert.InRange(thumb.GetComponent<tk2dSprite>().color.a, 0.01f, 0.9f);
		Engine.Run(3.3f);
		Assert.Equal(GameObject.Find("bonus-zone/bubble/bubble").transform.position, thumb.position);
		Assert.Equal("finger-press", Sprite(thumb));
		Assert.Equal(0.7f, thumb.FindChild("icon").GetComponent<tk2dSprite>().color.a, 3);
		Assert.Single(seq.GetComponents<CustomAction>());
		Engine.Run(2.1f);
		// The dropped icon sits at put-icon (100, 0), raised to z = 0.1.
		Assert.Equal(new Vector3(100, 0, 0.1f), seq.transform.FindChild("icon").position);
		Assert.Equal("finger", Sprite(thumb));
		Engine.Run(2.5f);
		Assert.Equal(new Vector3(200, 0, 0), thumb.position);
		Assert.NotNull(thumb.FindChild("player"));
		Engine.Run(1.5f);
		Assert.Equal(new Vector3(150, 0, 0), thumb.position);
		Engine.Run(0.6f);
		Assert.Null(thumb.FindChild("player"));
		Assert.True(seq.active);
		Engine.Run(1.4f);
		Assert.False(seq.active);
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Error: "));
	}

	[Fact]
	public void FreeTutorialsSkipBubbleOrTakeWood() {
		GameObject seq = Tutorial(typeof(TutorialFree), "wood");
		// TutorialFree reaches the ball at 4.4 s, skipping the carry step that Tutorial needs 9.1
		// s for, and leaves no icon behind.
		Engine.Run(4.4f);
		Assert.Equal(new Vector3(200, 0, 0), Thumb(seq).position);
		Assert.NotNull(Thumb(seq).FindChild("player"));
		Engine.Run(6f);
		Assert.False(seq.active);
		Assert.Null(seq.transform.FindChild("icon"));

		seq = Tutorial(typeof(TutorialFree2), "wood");
		Engine.Run(4.5f);
		Assert.Equal(GameObject.Find("bonus-zone/wood/wood").transform.position, Thumb(seq).position);
		Assert.NotNull(Thumb(seq).FindChild("icon"));
		Engine.Run(9f);
		Assert.False(seq.active);
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Error: "));

		seq = Tutorial(typeof(Tutorial), "wood");
		Engine.Run(3f);
		// Plain Tutorial with only wood shows no thumb after 3 s, whereas with a bubble the thumb
		// is up at 1.2 s.
		Assert.Null(Thumb(seq));
	}

	[Fact]
	public void DragOrPlacedPowerUpStopsTutorial() {
		GameObject seq;
		foreach (System.Type type in new[] { typeof(Tutorial), typeof(TutorialFree), typeof(TutorialFree2) }) {
			seq = Tutorial(type, type == typeof(Tutorial) ? "bubble" : "wood");
			Engine.Run(3f);
			// A drag ends each of the three tutorials and hides the thumb.
			FingerGestures.Drag(Vector2.zero, new Vector2(5, 0));
			Assert.False(seq.active);
			Assert.False(Thumb(seq).gameObject.active);
		}

		seq = Tutorial(typeof(Tutorial), "bubble");
		Engine.Step(0.02f);
		// A "wood" under "_indestructible_object_list_" counts as a placed power-up and stops the
		// tutorial within 2 s.
		Scene.Make("wood", GameObject.Find("_indestructible_object_list_").transform);
		Engine.Run(2f);
		Assert.False(seq.active);
		// GameObject.Find skips inactive objects, so this passes whether the thumb is hidden or
		// was never made.
		Assert.Null(GameObject.Find("thumb"));
	}

	// The Main Camera (SequenceAction, "bonus-zone/wood"), "magic-position", "ball/dragable" and the act.
	static GameObject Magic(System.Type act) {
		Scene.Reset();
		GameObject camera = Scene.Make("Main Camera", null, typeof(Camera), typeof(SequenceAction));
		camera.tag = "MainCamera";
		At("wood", Scene.Make("bonus-zone", camera.transform).transform, 100, 200);
		GameObject ball = Scene.Make("ball", null);
		GameObject dragable = Scene.Make("dragable", ball.transform);
		Scene.Wake(camera, At("magic-position", null, -100, 50), ball, Scene.Make("act", null, act));
		Engine.Step(0.02f);
		return dragable;
	}

	static tk2dTextMesh Tip() {
		return GameObject.Find("tooltip(Clone)").GetComponent<tk2dTextMesh>();
	}

	static string MagicSprite() {
		return Sprite(GameObject.Find("magic").transform);
	}

	[Fact]
	public void MagicAct1ShowsMagicAndThreePages() {
		GameObject dragable = Magic(typeof(MagicAct1));
		// The act disables the ball's dragable at once and enables it again only after the last
		// page.
		Assert.False(dragable.active);
		// The effect appears between 1.0 and 1.06 s at magic-position; the magic itself arrives
		// one step later, at z = 1.
		Engine.Run(0.98f);
		Assert.Null(GameObject.Find("transform(Clone)"));
		Engine.Run(0.06f);
		Transform effect = GameObject.Find("transform(Clone)").transform;
		Assert.Equal(new Vector3(-100, 50, 0), effect.position);
		Assert.Null(GameObject.Find("magic"));
		Engine.Step(0.02f);
		Transform magic = GameObject.Find("magic").transform;
		Assert.Equal(new Vector3(-100, 50, 1), magic.position);
		float top = 0;
		// Over 100 steps, 2 s, the magic rises by 10 to a top of 60 and settles back between 50
		// and 51.
		for (int i = 0; i < 100; i++) {
			Engine.Step(0.02f);
			top = System.Math.Max(top, magic.position.y);
		}
		Assert.Null(GameObject.Find("transform(Clone)"));
		Assert.Equal(60, top, 1);
		Assert.InRange(magic.position.y, 50f, 51f);
		// The tooltip sits 60 right of and 60 above the magic: (-100 + 60, 50 + 60).
		Assert.Equal(new Vector3(-40, 110, Const.Z_TOOL_TIP), Tip().transform.position);
		for (int page = 1; page <= 3; page++) {
			string text = L10n.Get("magic-1-" + page);
			if (page > 1) {
				FingerGestures.Tap(Vector2.zero);
				Engine.Run(0.1f);
				// 0.1 s after a tap the text is still typing out: a proper prefix of the page,
				// shown with the talking sprite.
				Assert.StartsWith(Tip().text, text);
				Assert.NotEqual(text, Tip().text);
				Assert.Equal("magic-talk", MagicSprite());
			}
			Engine.Run(3f);
			Assert.Equal(text, Tip().text);
			Assert.Equal("magic-idle", MagicSprite());
			Assert.False(dragable.active);
		}
		FingerGestures.Tap(Vector2.zero);
		Engine.Step(0.02f);
		Assert.Null(GameObject.Find("tooltip(Clone)"));
		Assert.True(dragable.active);
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Error: "));
	}

	[Fact]
	public void MagicAct3HandleOnlyAfterPutSwitcher() {
		GameObject dragable = Magic(typeof(MagicAct3));
		Engine.Run(4f);
		Assert.Equal(L10n.Get("try-to-get-shore"), Tip().text);
		FingerGestures.Tap(Vector2.zero);
		Engine.Run(0.5f);
		Assert.False(dragable.active);
		// This tooltip is 60 right of and 60 above the wood icon: (100 + 60, 200 + 60).
		Assert.Equal(new Vector3(160, 260, Const.Z_TOOL_TIP), Tip().transform.position);
		Engine.Run(3f);
		Assert.Equal(L10n.Get("put-switcher"), Tip().text);
		FingerGestures.Tap(Vector2.zero);
		Engine.Step(0.02f);
		Assert.True(dragable.active);
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Error: "));
	}

	[Fact]
	public void MagicAct2AndHelperQueueTooltips() {
		GameObject dragable = Magic(typeof(MagicAct2));
		GameObject.Destroy(Camera.main.GetComponent<SequenceAction>());
		Engine.Step(0.02f);
		SequenceActionHelper.CreateToolTip(new Property("textId", "magic-barrel-bad", "initialPosition", Vector3.zero, "targetPosition", Vector3.one));
		Engine.Run(2f);
		Assert.Equal(L10n.Get("magic-barrel-bad"), Tip().text);
		FingerGestures.Tap(Vector2.zero);
		// Queued while the act's own tooltip is up, it shows only after that one is tapped away.
		SequenceActionHelper.CreateToolTipForMagic("magic-barrel-excellent");
		Engine.Run(3f);
		Assert.Equal(L10n.Get("magic-try-barrel-bang"), Tip().text);
		FingerGestures.Tap(Vector2.zero);
		Engine.Step(0.02f);
		Assert.True(dragable.active);
		Engine.Run(3f);
		Assert.Equal(L10n.Get("magic-barrel-excellent"), Tip().text);
		FingerGestures.Tap(Vector2.zero);
		// A key prefix with a count gives the pages "magic-1-1" to "magic-1-3", shown in order.
		SequenceActionHelper.CreateToolTipForMagic("magic-1-", 3);
		for (int page = 1; page <= 3; page++) {
			Engine.Run(3f);
			Assert.Equal(L10n.Get("magic-1-" + page), Tip().text);
			FingerGestures.Tap(Vector2.zero);
		}
		Engine.Step(0.02f);
		Assert.Null(GameObject.Find("tooltip(Clone)"));
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Error: "));
	}
}
