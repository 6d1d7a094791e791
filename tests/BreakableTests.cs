/*
 * Checks the breakable level objects: a stone, a dynamite stick with a wick, a bush gate and a
 * barrel. Each test resets the scene and builds the named children the component expects. It then
 * puts the ball into a form and sends trigger messages by hand. It runs the simulated clock for
 * fixed spans and checks the shown sprite, the played sounds, active flags and positions. Each
 * test ends with Lv.Clean.
 */
using UnityEngine;
using Xunit;

public class BreakableTests {
	/// <summary>
	/// Gives the object a sprite, an animator and a box collider, then adds each extra component by
	/// its type name.
	/// </summary>
	static GameObject Animated(string name, Transform parent, params System.Type[] more) {
		GameObject go = Scene.Make(name, parent, typeof(tk2dSprite), typeof(tk2dSpriteAnimator), typeof(BoxCollider));
		foreach(System.Type type in more) {
			go.AddComponent(type.Name);
		}
		return go;
	}

	[Fact]
	public void MetalCracksThenBreaksStone() {
		// A ball in its default form does nothing to the stone. In MetalState one stay cracks it
		// to frame breakable-stone-1, and a later exit and stay breaks it.
		Scene.Reset();
		GameObject stone = Animated("stone", null, typeof(BreakableStone));
		Scene.Make("collider", stone.transform, typeof(BoxCollider));
		GameObject trigger = Scene.Make("trigger", stone.transform, typeof(BoxCollider), typeof(BreakableStoneTrigger));
		Scene.Make("1", Scene.Make("dust", stone.transform).transform);
		// The piece starts 10 units up, so the check below (y under 9.5 after 0.5 s) measures a
		// fall from a known height.
		Scene.Make("1", Scene.Make("pieces", stone.transform).transform).transform.localPosition = new Vector3(0, 10, 0);
		GameObject ball = Lv.Ball(stone);
		Lv.Send(trigger, "OnTriggerStay", ball);
		Assert.Equal("", Lv.Shown(stone));
		Lv.Form(ball, "MetalState");
		Lv.Send(trigger, "OnTriggerStay", ball);
		Lv.Send(stone, "OnTriggerStay", ball);
		Assert.Equal("breakable-stone-1", Lv.Shown(stone));
		Assert.True(Lv.Played("board-cracked"));
		// piece(Clone) is the copy spawned under the stone when it cracks. By 0.5 s it has dropped
		// and faded below half alpha, and by 0.8 s it is inactive.
		GameObject piece = stone.transform.FindChild("piece(Clone)").gameObject;
		Assert.True(piece.active);
		Engine.Run(0.5f);
		Assert.True(piece.transform.position.y < 9.5f);
		Assert.True(piece.GetComponent<tk2dSprite>().color.a < 0.5f);
		Engine.Run(0.3f);
		Assert.False(piece.active);
		// Leaving the trigger and touching it again counts as a second hit. The solid "collider"
		// child is switched off, the crash sound plays, and 0.1 s later the whole stone is
		// inactive.
		Lv.Send(trigger, "OnTriggerExit", ball);
		Lv.Send(trigger, "OnTriggerStay", ball);
		Assert.Equal("breakable-stone", Lv.Shown(stone));
		Assert.False(stone.transform.FindChild("collider").collider.enabled);
		Assert.True(Lv.Played("board-crash"));
		Engine.Run(0.1f);
		Assert.False(stone.active);
		Lv.Clean();
	}

	[Fact]
	public void FireLightsWickThatBlowsDynamite() {
		Scene.Reset();
		GameObject dynamite = Animated("dynamite", null, typeof(Dynamite));
		// point-from sits 4 units left of point-to at the origin. The fire is checked at x about
		// -2 after 0.5 s, which is the midpoint of that span.
		Scene.Make("point-from", dynamite.transform).transform.localPosition = new Vector3(-4, 0, 0);
		Scene.Make("point-to", dynamite.transform);
		Scene.Make("collider", dynamite.transform, typeof(BoxCollider));
		GameObject trigger = Scene.Make("trigger", dynamite.transform, typeof(BoxCollider), typeof(DynamiteTrigger));
		GameObject cord = Scene.Make("cord", dynamite.transform);
		GameObject piece = Scene.Make("1", cord.transform, typeof(BoxCollider), typeof(DynamiteCord));
		GameObject end = Scene.Make("2", cord.transform, typeof(BoxCollider), typeof(DynamiteCord));
		// Only cord piece "2" detonates. Piece "1" is only switched off when the fire enters it.
		end.GetComponent<DynamiteCord>().detonate = true;
		GameObject ball = Lv.Ball(dynamite);
		// The ball sits to the right of the dynamite at x 3, and the explosion is checked to push
		// it toward positive x.
		ball.transform.position = new Vector3(3, 0, 0);
		Lv.Send(trigger, "OnTriggerStay", ball);
		// Until the ball is in FireState, a stay on the trigger creates no dynamite-fire object.
		Assert.Null(GameObject.Find("dynamite-fire"));
		Lv.Form(ball, "FireState");
		Lv.Send(trigger, "OnTriggerStay", ball);
		GameObject fire = GameObject.Find("dynamite-fire");
		Assert.True(Lv.Played("wick"));
		// The trigger collider goes off once the wick is lit, so a second stay cannot light it
		// again.
		Assert.False(trigger.collider.enabled);
		Engine.Run(0.5f);
		Assert.Equal(-2, fire.transform.position.x, 1);
		Lv.Send(piece, "OnTriggerEnter", fire);
		Assert.False(piece.active);
		Engine.Run(0.5f);
		Lv.Send(end, "OnTriggerEnter", fire);
		Assert.Equal("dynamite-explosion", Lv.Shown(dynamite));
		Assert.True(ball.rigidbody.velocity.x > 0);
		Assert.True(Lv.Played("dynamite-explosion"));
		Assert.False(fire.active);
		Assert.False(dynamite.transform.FindChild("collider").collider.enabled);
		Engine.Run(0.1f);
		// After the explosion the wick sound has stopped, and 0.1 s later the dynamite itself is
		// inactive.
		Assert.False(Lv.Played("wick"));
		Assert.False(dynamite.active);
		Lv.Clean();
	}

	[Fact]
	public void FireBurnsBushesAndGateTurns() {
		Scene.Reset();
		GameObject gate = Scene.Make("gate", null, typeof(BoxCollider), typeof(GateBush));
		GameObject bush = Animated("bush", gate.transform);
		// brushWood lists the bushes that burn. Here there is one bush, parented under the gate.
		gate.GetComponent<GateBush>().brushWood = new System.Collections.Generic.List<GameObject> { bush };
		GameObject trigger = Scene.Make("trigger", null, typeof(BoxCollider), typeof(GateBushTrigger));
		// The trigger is a separate root object, tied to the gate only through its parent field.
		trigger.GetComponent<GateBushTrigger>().parent = gate;
		GameObject ball = Lv.Ball(gate, trigger);
		Lv.Form(ball, "FireState");
		Lv.Send(trigger, "OnTriggerStay", ball);
		// Burning turns the gate's collider into a trigger and disables the fire trigger. The bush
		// shows bush-gate and is inactive 0.1 s later.
		Assert.True(gate.collider.isTrigger);
		Assert.False(trigger.collider.enabled);
		Assert.True(Lv.Played("inflame"));
		Assert.Equal("bush-gate", Lv.Shown(bush));
		Engine.Run(0.1f);
		Assert.False(bush.active);
		// TriggerOn starts the rotation sound. After 1.1 s the gate is at z 270 and the sound has
		// stopped.
		gate.SendMessage("TriggerOn");
		Assert.True(Lv.Played("rotate-gate"));
		Engine.Run(1.1f);
		Assert.Equal(270, gate.transform.eulerAngles.z, 1);
		Assert.False(Lv.Played("rotate-gate"));
		Lv.Clean();
	}

	[Fact]
	public void FastBallBreaksBarrelSlowOneReplays() {
		// The same scene runs twice, once with a fast ball (500) and once with a slow one (300).
		foreach(int speed in new int[] { 500, 300 }) {
			Scene.Reset();
			Lv.Cave("cave-2");
			GameObject barrel = Scene.Make("barrel", null, typeof(tk2dSprite), typeof(tk2dAnimatedSprite), typeof(Rigidbody), typeof(BoxCollider), typeof(Barrel));
			GameObject trigger = Scene.Make("trigger", barrel.transform, typeof(BoxCollider), typeof(BarrelTrigger));
			GameObject ball = Lv.Ball(barrel, Scene.Make("magic-position", null));
			Camera.main.gameObject.AddComponent<SequenceAction>();
			Object.Instantiate(Resources.Load("prefab/magic")).name = "magic";
			ball.rigidbody.velocity = new Vector3(speed, 0, 0);
			// The loop starts at speed / 250. At 500 that is 2, giving one enter message. At 300
			// it is 1, giving two enter messages.
			for(int i = speed / 250; i < 3; i++) {
				Lv.Send(trigger, "OnTriggerEnter", ball);
			}
			Engine.Run(2);
			// The tooltip shows the localized excellent text above speed 400 and the bad text
			// otherwise.
			Assert.Equal(L10n.Get(speed > 400 ? "magic-barrel-excellent" : "magic-barrel-bad"), GameObject.Find("tooltip(Clone)").GetComponent<tk2dTextMesh>().text);
			Assert.Equal(speed > 400 ? "barrel" : "", Lv.Shown(barrel));
			// Only the fast ball's hit removes the barrel's collider and keeps the barrel sprite
			// showing.
			Assert.Equal(speed < 400, barrel.collider != null);
			// A tap dismisses the tooltip. Two seconds later the fast run has moved on to cave-3,
			// while the slow run is back in cave-2.
			FingerGestures.Tap(Vector2.zero);
			Engine.Run(0.1f);
			Assert.Null(GameObject.Find("tooltip(Clone)"));
			Engine.Run(2);
			Assert.Equal(speed > 400 ? "cave-3" : "cave-2", Application.loadedLevelName);
			Lv.Clean();
		}
	}
}
