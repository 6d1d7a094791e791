/*
 * Checks water, thorns, bursts, webs, wind and gravitation against a ball in a live level. Lv
 * supplies the shared steps. Ball wakes a camera, a ball and the given level pieces. Send delivers
 * a trigger or collision message carrying the ball's collider. Form switches the ball's state and
 * lets a frame pass. Played and Shown read which sound exists and which sprite shows.
 */
using UnityEngine;
using Xunit;

// A level with the camera and the ball.
static class Lv {
	/// <summary>
	/// The camera and ball are woken before the level pieces, then one step lets everything start.
	/// </summary>
	public static GameObject Ball(params GameObject[] level) {
		GameObject camera = Scene.Camera(), ball = Scene.Ball();
		Scene.Wake(camera, ball);
		Scene.Wake(level);
		Engine.Step(0.02f);
		return ball;
	}

	// The loaded scene of that name, less its camera.
	public static void Cave(string name) {
		Application.LoadLevel(name);
		Engine.Step(0.02f);
		Object.DestroyImmediate(GameObject.Find("Main Camera"));
	}

	// The old form goes at the end of the frame.
	public static void Form(GameObject ball, string state) {
		ball.GetComponent<ManagerState>().ChangeState(state);
		Engine.Step(0.02f);
	}

	public static void Send(GameObject to, string message, GameObject ball) {
		// Collision messages get a Collision built from the ball's collider; trigger messages get
		// the collider itself.
		to.SendMessage(message, message.Contains("Collision") ? (object)new Collision(ball.collider) : ball.collider);
	}

	public static bool Played(string id) {
		// A sound id counts as played while "_AM_" has a child of that name.
		return GameObject.Find("_AM_/" + id) != null;
	}

	public static string Shown(GameObject go) {
		return go.GetComponent<tk2dSprite>().GetCurrentSpriteDef().name;
	}

	public static string Form(GameObject ball) {
		return ball.GetComponent<State>().GetNameState();
	}

	public static void Clean() {
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Error: "));
	}
}

public class WaterHazardTests {
	static GameObject Water() {
		GameObject water = Scene.Make("water", null, typeof(BoxCollider), typeof(Water), typeof(BuoyantForce));
		Scene.Make("box", water.transform, typeof(BoxCollider), typeof(WaterBoundingBox));
		return water;
	}

	[Fact]
	public void WaterDragsBuoysAndSplashes() {
		Scene.Reset();
		GameObject water = Water();
		GameObject zone = Scene.Make("zone", null, typeof(BoxCollider), typeof(WaterSplashZone));
		GameObject ball = Lv.Ball(water, zone);
		Rigidbody body = ball.rigidbody;
		Engine.Step(0.02f);
		ball.transform.position = new Vector3(10, 20, 0);
		Lv.Send(zone, "OnTriggerEnter", ball);
		GameObject splash = GameObject.Find("splash(Clone)");
		// The splash is placed 0.25 below the ball at (10, 20).
		Assert.Equal(new Vector3(10, 19.75f, 0), splash.transform.position);
		Assert.Equal("splash", Lv.Shown(splash));
		Assert.True(Lv.Played("splash"));
		Lv.Send(water, "OnTriggerEnter", ball);
		Lv.Send(water, "OnTriggerStay", ball);
		water.SendMessage("OnTriggerStay", zone.collider);
		Assert.Equal(1.05f, body.drag);
		Assert.Equal(0.2f, body.angularDrag);
		body.velocity = new Vector3(0, -1, 0);
		Engine.Step(0.02f);
		// One 0.02 s step from a y-velocity of -1: -1 + 22.85 × 0.02 / 4 = -0.88575.
		Assert.Equal(-1 + 22.85f * 0.02f / 4, body.velocity.y, 4);
		Engine.Run(0.1f);
		Assert.False(splash.active);
		Lv.Send(water, "OnTriggerExit", ball);
		Assert.Equal(0.15f, body.drag);
		Lv.Clean();
	}

	[Fact]
	public void WaterByFormAndBuoyancyWeakens() {
		Scene.Reset();
		GameObject water = Water();
		GameObject ball = Lv.Ball(water);
		Lv.Form(ball, "WoodState");
		Rigidbody body = ball.rigidbody;
		Lv.Send(water, "OnTriggerEnter", ball);
		Lv.Send(water, "OnTriggerStay", ball);
		Assert.Equal(1f, body.mass);
		Assert.Equal(0.05f, body.drag);
		Lv.Form(ball, "MetalState");
		Lv.Send(water, "OnTriggerEnter", ball);
		// In water, metal drag is 14 times the base 0.15, that is 2.1, and it drops back to 0.15
		// on exit.
		Assert.Equal(0.15f * 14, body.drag, 4);
		Lv.Send(water, "OnTriggerExit", ball);
		Assert.Equal(0.15f, body.drag, 4);
		for(int i = 0; i < 11; i++) {
			Lv.Send(water, "OnTriggerEnter", ball);
		}
		Lv.Send(water, "OnTriggerStay", ball);
		body.velocity = Vector3.zero;
		Engine.Step(0.02f);
		// After eleven entries, the rise over one step is (20 - 9 × 1.15) × 0.02 / 6 = (20 -
		// 10.35) × 0.02 / 6 ≈ 0.0322.
		Assert.Equal((20 - 9 * 1.15f) * 0.02f / 6, body.velocity.y, 4);
		Lv.Send(water.transform.Find("box").gameObject, "OnTriggerExit", ball);
		body.velocity = Vector3.zero;
		Engine.Step(0.02f);
		// Leaving the bounding box drops the 9 × 1.15 term: 20 × 0.02 / 6 ≈ 0.0667.
		Assert.Equal(20 * 0.02f / 6, body.velocity.y, 4);
		Lv.Form(ball, "FireState");
		Lv.Send(water, "OnTriggerEnter", ball);
		Engine.Run(0.2f);
		// A fire ball that enters water is back to "default" within 0.2 s.
		Assert.Equal("default", Lv.Form(ball));
		Lv.Clean();
	}

	[Fact]
	public void ThornsAndBurstsPopBubbles() {
		Scene.Reset();
		GameObject thorn = Scene.Make("thorn", null, typeof(BoxCollider), typeof(Thorn));
		GameObject burst = Scene.Make("burst", null, typeof(BoxCollider), typeof(BubbleBurst));
		GameObject ball = Lv.Ball(thorn, burst);
		Lv.Form(ball, "BubbleState");
		Lv.Send(thorn, "OnTriggerStay", ball);
		Engine.Run(0.2f);
		Assert.Equal("default", Lv.Form(ball));
		// A second bubble on the same thorn is expected to survive; the burst still pops it.
		Lv.Form(ball, "BubbleState");
		Lv.Send(thorn, "OnTriggerStay", ball);
		Engine.Run(0.2f);
		Assert.Equal("bubble", Lv.Form(ball));
		Lv.Send(burst, "OnTriggerEnter", ball);
		Engine.Run(0.2f);
		Assert.Equal("default", Lv.Form(ball));
		Lv.Clean();
	}

	[Fact]
	public void WebsHoldAndBurn() {
		Scene.Reset();
		GameObject web = Scene.Make("web", null, typeof(BoxCollider), typeof(tk2dSprite), typeof(tk2dSpriteAnimator), typeof(Web));
		GameObject ball = Lv.Ball(web);
		ball.rigidbody.velocity = Vector3.one;
		Lv.Send(web, "OnTriggerStay", ball);
		// A non-fire ball in the web is put to sleep.
		Assert.True(ball.rigidbody.IsSleeping());
		Lv.Form(ball, "FireState");
		Lv.Send(web, "OnTriggerStay", ball);
		// A fire ball stays awake and sets the web burning with the "web-inflame" sound, and the
		// web is off 0.1 s later.
		Assert.False(ball.rigidbody.IsSleeping());
		Assert.Equal("web", Lv.Shown(web));
		Assert.True(Lv.Played("web-inflame"));
		Engine.Run(0.1f);
		Assert.False(web.active);
		Lv.Clean();
	}

	[Fact]
	public void WindPushesAwakeBallsAndGravitationMetal() {
		Scene.Reset();
		GameObject wind = Scene.Make("wind", null, typeof(BoxCollider), typeof(Wind));
		GameObject pull = Scene.Make("pull", null, typeof(BoxCollider), typeof(Gravitation));
		// Gravitation is used as a Wind here, so both take the same direction and strength fields.
		foreach(Wind w in new Wind[] { wind.GetComponent<Wind>(), pull.GetComponent<Gravitation>() }) {
			w.direction = Vector3.right;
			w.strength = 40;
		}
		GameObject ball = Lv.Ball(wind, pull);
		Rigidbody body = ball.rigidbody;
		Lv.Send(wind, "OnTriggerStay", ball);
		Lv.Send(pull, "OnTriggerStay", ball);
		Engine.Step(0.02f);
		// Only one push of 40 shows: 40 × 0.02 / 4 = 0.2, not 0.4.
		Assert.Equal(40 * 0.02f / 4, body.velocity.x, 4);
		body.Sleep();
		Engine.Step(0.02f);
		Assert.True(body.IsSleeping());
		Lv.Send(wind, "OnTriggerExit", ball);
		Lv.Form(ball, "MetalState");
		Lv.Send(pull, "OnTriggerStay", ball);
		Engine.Step(0.02f);
		// With the metal ball in the pull alone: 40 × 0.02 / 6 ≈ 0.1333.
		Assert.Equal(40 * 0.02f / 6, body.velocity.x, 4);
		Lv.Form(ball, "WoodState");
		Lv.Send(pull, "OnTriggerStay", ball);
		body.velocity = Vector3.zero;
		Engine.Step(0.02f);
		// The wood ball gets no pull at all.
		Assert.Equal(0, body.velocity.x);
		Lv.Clean();
	}
}
