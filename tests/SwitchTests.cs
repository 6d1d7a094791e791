/*
 * Checks level switches against a live camera and ball set up by Lv.Ball. A button opens a gate. A
 * lever turns only from one side and frees a hammer from its magnet. A ufo, stones, a spring and a
 * bridge react to triggers. Messages are sent by hand, then the engine clock is run to see the
 * results.
 */
using UnityEngine;
using Xunit;

public class SwitchTests {
	[Fact]
	public void ButtonOpensGate() {
		Scene.Reset();
		GameObject gate = Scene.Make("gate", null, typeof(Gate));
		Gate g = gate.GetComponent<Gate>();
		g.boardLeft = Scene.Make("board-left", gate.transform);
		g.boardRight = Scene.Make("board-right", gate.transform);
		Scene.Make("collider", g.boardLeft.transform, typeof(BoxCollider));
		Scene.Make("collider", g.boardRight.transform, typeof(BoxCollider));
		g.wheelLeft = Scene.Make("wheel-left", gate.transform);
		g.wheelRight = Scene.Make("wheel-right", gate.transform);
		GameObject button = Scene.Make("button", null, typeof(tk2dSprite), typeof(BoxCollider), typeof(GateButton));
		// The gate is the button's receiver, so pressing the button reaches it.
		button.GetComponent<GateButton>().receives = new System.Collections.Generic.List<GameObject> { gate };
		GameObject ball = Lv.Ball(gate, button);
		Lv.Send(button, "OnTriggerEnter", ball);
		Assert.Equal("button-on", Lv.Shown(button));
		Assert.True(Lv.Played("button-push"));
		Engine.Run(0.5f);
		// Half a second in, the button's collider is removed and the right board is halfway, at
		// 1.95 of its final 3.9.
		Assert.Null(button.collider);
		Assert.Equal(1.95f, gate.transform.Find("board-right").localPosition.x, 1);
		Transform wheel = gate.transform.Find("wheel-right");
		Assert.NotEqual(0, wheel.eulerAngles.z);
		Assert.True(Lv.Played("gate-open"));
		Engine.Run(0.6f);
		Assert.Equal(3.9f, gate.transform.Find("board-right").localPosition.x, 3);
		// At 1.1 s the left board's collider is off and the opening sound has ended.
		Assert.False(gate.transform.Find("board-left/collider").collider.enabled);
		Assert.False(Lv.Played("gate-open"));
		float angle = wheel.eulerAngles.z;
		Engine.Run(0.1f);
		// The wheel stops turning once the gate is open.
		Assert.Equal(angle, wheel.eulerAngles.z);
		Lv.Clean();
	}

	[Fact]
	public void LeverTurnsFromItsSideAndLetsHammerGo() {
		Scene.Reset();
		GameObject hammer = Scene.Make("hammer", null, typeof(Rigidbody), typeof(SpringJoint), typeof(SpringJoint), typeof(Hammer));
		GameObject magnet = Scene.Make("magnet", null, typeof(Rigidbody), typeof(tk2dSprite), typeof(tk2dSpriteAnimator));
		// The first joint ties the hammer to the rope and the second ties it to the magnet.
		SpringJoint[] joints = hammer.GetComponents<SpringJoint>();
		joints[0].connectedBody = Scene.Make("rope", null, typeof(Rigidbody)).rigidbody;
		joints[1].connectedBody = magnet.rigidbody;
		hammer.GetComponent<Hammer>().magnet = magnet;
		GameObject lever = Scene.Make("lever", Scene.Make("base", null).transform, typeof(BoxCollider), typeof(Lever));
		lever.transform.localEulerAngles = new Vector3(0, 0, 30);
		lever.GetComponent<Lever>().directionTurn = Vector3.right;
		lever.GetComponent<Lever>().receiver = hammer;
		GameObject ball = Lv.Ball(hammer, magnet, lever.transform.parent.gameObject);
		ball.transform.position = new Vector3(5, 1, 0);
		// A ball at x = 5 leaves the lever at 30°; the ball at x = -5 below turns it to 330°,
		// which is -30°.
		Lv.Send(lever, "OnTriggerEnter", ball);
		Engine.Run(1);
		Assert.Equal(30, lever.transform.localEulerAngles.z, 1);
		ball.transform.position = new Vector3(-5, 1, 0);
		Lv.Send(lever, "OnTriggerEnter", ball);
		Assert.True(Lv.Played("lever-turn"));
		Engine.Run(0.8f);
		Assert.Equal(330, lever.transform.localEulerAngles.z, 1);
		// Only the rope joint is left, so the hammer hangs free of the magnet.
		Assert.Equal(new SpringJoint[] { joints[0] }, hammer.GetComponents<SpringJoint>());
		Assert.Equal("magnet-idle", Lv.Shown(magnet));
		tk2dSprite on = GameObject.Find("level-on").GetComponent<tk2dSprite>();
		Engine.Run(0.5f);
		// The "level-on" sprite's alpha is expected above 0.7 and then, half a second later, below
		// 0.3.
		Assert.True(on.color.a > 0.7f);
		Engine.Run(0.5f);
		Assert.True(on.color.a < 0.3f);
		Lv.Clean();
	}

	[Fact]
	public void UfoStonesSpringAndBridge() {
		Scene.Reset();
		GameObject ufo = Scene.Make("ufo", null, typeof(tk2dSprite), typeof(SpringJoint), typeof(Joint), typeof(AudioSource), typeof(Ufo));
		Scene.Make("gravity", ufo.transform);
		GameObject stones = Scene.Make("stones", null, typeof(Stones));
		Rigidbody stone = Scene.Make("1", stones.transform, typeof(Rigidbody)).rigidbody;
		stone.isKinematic = true;
		stone.useGravity = false;
		GameObject spring = Scene.Make("spring", null, typeof(Spring));
		GameObject bridge = Scene.Make("bridge", null, typeof(tk2dSprite), typeof(tk2dAnimatedSprite), typeof(Bridge));
		GameObject ball = Lv.Ball(ufo, stones, spring, bridge);
		ufo.SendMessage("TriggerOn");
		stones.SendMessage("TriggerOn");
		Lv.Send(spring, "OnCollisionEnter", ball);
		ball.transform.position = new Vector3(0, 1, 0);
		Lv.Send(bridge, "OnTriggerEnter", ball);
		Assert.Equal("bend", Lv.Shown(bridge));
		Engine.Run(0.5f);
		Assert.Equal("ufo-off", Lv.Shown(ufo));
		// SpringJoint derives from Joint, so no Joint left means that both joints are gone.
		Assert.Null(ufo.GetComponent<Joint>());
		Assert.Null(ufo.audio);
		Assert.Null(ufo.transform.Find("gravity"));
		// Triggered stones stop being kinematic and take gravity, so they fall.
		Assert.False(stone.isKinematic);
		Assert.True(stone.useGravity);
		Assert.Equal(90, spring.transform.eulerAngles.z, 1);
		Lv.Send(bridge, "OnTriggerExit", ball);
		Assert.Equal("unbend", Lv.Shown(bridge));
		// Entering from below, at y = -1 instead of 1, does not bend the bridge.
		ball.transform.position = new Vector3(0, -1, 0);
		Lv.Send(bridge, "OnTriggerEnter", ball);
		Assert.Equal("unbend", Lv.Shown(bridge));
		Lv.Clean();
	}
}
