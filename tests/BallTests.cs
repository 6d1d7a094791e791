using UnityEngine;
using Xunit;

public class BallTests {
	/// <summary>
	/// Static and shared by every test, which only works because the assembly turns parallel test
	/// runs off.
	/// </summary>
	static GameObject mCamera, mBall;

	/// <summary>
	/// Both objects are woken together and then one 0.02 s step is run, so every test starts after
	/// one frame.
	/// </summary>
	static void Level() {
		mCamera = Scene.Camera();
		mBall = Scene.Ball();
		Scene.Wake(mCamera, mBall);
		Engine.Step(0.02f);
	}

	static GameObject Child(string name) { return mBall.transform.Find(name).gameObject; }
	static bool Plays(string id) { return GameObject.Find("_AM_/" + id) != null; }
	static string Shown(GameObject go) { return go.GetComponent<tk2dBaseSprite>().GetCurrentSpriteDef().name; }
	static State Form() { return mBall.GetComponent<State>(); }

	/// <summary>
	/// Puts the handle at x and the mouse at the matching screen point, 512 + x across and 384 up.
	/// It messages the handle before the strength label, so the label text that Pull returns is
	/// read after the move.
	/// </summary>
	static string Pull(float x) {
		GameObject strength = Child("strength");
		Child("dragable").transform.position = new Vector3(x, 0, 0);
		Input.mousePosition = new Vector3(512 + x, 384, 0);
		Child("dragable").SendMessage("OnDragMove");
		strength.SendMessage("OnDragMove");
		return strength.GetComponent<tk2dTextMesh>().text;
	}

	[Fact]
	public void LaunchKicksBallTowardHandle() {
		Scene.Reset();
		Level();
		GameObject handle = Child("dragable"), strength = Child("strength"), line = Child("line");
		// Strength is 50 at 175 units and 100 at 500, and the handle stops at -350, so the test
		// expects 100 per 350 units, capped along with the handle.
		Assert.Equal("50", Pull(-175));
		Assert.Equal("100", Pull(-500));
		Assert.Equal(-350, handle.transform.position.x);
		// Pausing hides the handle and resuming shows it again.
		mBall.SendMessage("OnPauseGame");
		Assert.False(handle.active);
		mBall.SendMessage("OnResumeGame");
		Assert.True(handle.active);

		mBall.SendMessage("OnDragEnd");
		Assert.True(Plays("kick-ball"));
		// 100 % of 5000 over one physics step of a 4 kg ball.
		Assert.Equal(new Vector3(-25, 0, 0), mBall.rigidbody.velocity);
		// Only z position and x and y rotation are frozen, so the ball stays in its plane and can
		// still spin about z.
		Assert.Equal(RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY, mBall.rigidbody.constraints);
		// After launch the handle, the strength label and the line are all off and detached from
		// the ball.
		foreach (GameObject left in new GameObject[] { handle, strength, line }) {
			Assert.False(left.active);
			Assert.Null(left.transform.parent);
		}
		Assert.True(mBall.GetComponent<Ball>().dragEnd);
		// One step is enough for the camera to land on the moved ball.
		mBall.transform.position = new Vector3(300, 40, 0);
		Engine.Step(0.02f);
		Assert.Equal(new Vector3(300, 40, 0), mCamera.transform.position);
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Error: "));
	}

	[Fact]
	public void HandleRightPushesRightWithItsStrength() {
		Scene.Reset();
		Level();
		Pull(175);
		mBall.SendMessage("OnDragEnd");
		// A pull of 175 gives 50 strength, so 0.5 × 5000 × 0.02 / 4 = 12.5, pointing right toward
		// the handle.
		Assert.Equal(12.5f, mBall.rigidbody.velocity.x);
	}

	[Fact]
	public void CameraPansFromEmptySpaceOnly() {
		Scene.Reset();
		Level();
		GameObject bg = Scene.Make("bg", null, typeof(FollowBackground));
		bg.GetComponent<FollowBackground>().camera = mCamera.transform;
		Scene.Wake(bg);
		Child("dragable").transform.position = new Vector3(-175, 0, 0);
		// 337 is 512 - 175, the screen point Pull gives to a handle at -175, so this drag starts
		// on the handle and the camera must not pan.
		FingerGestures.Drag(new Vector2(337, 384), new Vector2(437, 384));
		Engine.Run(2);
		Assert.Equal(0, mCamera.transform.position.x);

		// A 100-pixel drag from empty space, run for 2 s, moves the camera 10 units left and the
		// background half as far.
		FingerGestures.Drag(new Vector2(100, 100), new Vector2(200, 100));
		Engine.Run(2);
		Assert.Equal(-10, mCamera.transform.position.x, 2);
		Assert.Equal(-5, bg.transform.position.x, 2);

		// With the left bound at -15, a further drag that would reach -20 stops at the bound.
		mCamera.GetComponent<FollowCamera>().boundingBox.left = -15;
		FingerGestures.Drag(new Vector2(100, 100), new Vector2(200, 100));
		Engine.Run(2);
		Assert.Equal(-15, mCamera.transform.position.x, 2);

		mBall.SendMessage("OnDragEnd");
		mBall.transform.position = new Vector3(300, 40, 0);
		Engine.Step(0.02f);
		// 285 is the ball's 300 plus the -15 pan, so following keeps the pan offset, and setting
		// Target again keeps it too.
		Assert.Equal(285, mCamera.transform.position.x, 2);
		Assert.Equal(40, mCamera.transform.position.y, 2);
		mCamera.GetComponent<FollowCamera>().Target = mBall.transform;
		Engine.Step(0.02f);
		Assert.Equal(285, mCamera.transform.position.x, 2);
	}

	[Fact]
	public void FormChangesThroughTransformation() {
		Scene.Reset();
		Level();
		GameObject anim = Child("animation");
		Assert.IsType<DefaultState>(Form());
		Assert.Equal(4, mBall.rigidbody.mass);
		Assert.Equal("default", mBall.collider.material.name);
		Assert.Equal("default-idle", Shown(anim));

		// StartChangeState plays the transformation sound and shows the overlay. The new form is
		// in place one step later, with only one State component left.
		mBall.GetComponent<ManagerState>().StartChangeState("WoodState");
		Renderer overlay = mBall.transform.Find("transform(Clone)").renderer;
		Assert.True(Plays("transformation"));
		Assert.True(overlay.enabled);
		Engine.Step(0.02f);
		Assert.IsType<WoodState>(Form());
		Assert.Single(mBall.GetComponents<State>());
		Assert.Equal(2, mBall.rigidbody.mass);
		Assert.Equal("wood", mBall.collider.material.name);
		Assert.Equal("wood-idle", Shown(anim));
		// The overlay goes off again within 0.1 s.
		Engine.Run(0.1f);
		Assert.False(overlay.enabled);

		Form().Restore();
		Engine.Run(0.1f);
		Assert.IsType<DefaultState>(Form());
		Assert.Equal(4, mBall.rigidbody.mass);

		// ChangeState takes effect within a single step. The masses pair with the forms in order,
		// and each collider material is named by the form's GetNameState.
		string[] forms = { "MetalState", "FireState", "BubbleState", "GumState" };
		float[] masses = { 6, 5, 1, 3 };
		for (int i = 0; i < forms.Length; i++) {
			mBall.GetComponent<ManagerState>().ChangeState(forms[i]);
			Engine.Step(0.02f);
			Assert.Equal(forms[i], Form().GetType().Name);
			Assert.Equal(masses[i], mBall.rigidbody.mass);
			Assert.Equal(Form().GetNameState(), mBall.collider.material.name);
		}
		// Exit from the gum form is expected to leave a mass of 1, not the default 4.
		Form().Exit();
		Assert.Equal(1, mBall.rigidbody.mass);
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Error: "));
	}

	[Fact]
	public void HelperTurnsBallOnce() {
		Scene.Reset();
		Level();
		GameObject helper = Scene.Make("helper", null, typeof(BoxCollider), typeof(ManagerStateHelper));
		helper.GetComponent<ManagerStateHelper>().changeStateTo = "MetalState";
		Scene.Wake(helper);
		// A trigger from the handle's collider leaves the form alone. The ball's own collider
		// turns the ball to metal and destroys the helper, which then compares equal to null as
		// destroyed Unity objects do.
		helper.SendMessage("OnTriggerEnter", Child("dragable").collider);
		Engine.Run(0.1f);
		Assert.IsType<DefaultState>(Form());
		helper.SendMessage("OnTriggerEnter", mBall.collider);
		Engine.Run(0.1f);
		Assert.IsType<MetalState>(Form());
		Assert.True(helper == null);
	}

	[Fact]
	public void BallAnimatesNowAndThenWithSound() {
		Scene.Reset();
		Level();
		GameObject anim = Child("animation");
		int plays = 0;
		string last = Shown(anim);
		// 1000 steps of 0.02 s make 20 s, and the form turns to gum at 10 s. Every change to a
		// sprite that is not idle counts as a play and must have its sound and the current form's
		// prefix. Such a sprite may only change back to an idle one. 20 / 3.5 ≈ 5.7 and 20 / 1.5 ≈
		// 13.3 give the bounds.
		for (int i = 0; i < 1000; i++) {
			if (i == 500)
				mBall.GetComponent<ManagerState>().ChangeState("GumState");
			Engine.Step(0.02f);
			string shown = Shown(anim);
			if (shown != last && !shown.EndsWith("-idle")) {
				plays++;
				Assert.True(Plays(shown));
				Assert.StartsWith(i < 500 ? "default-" : "gum-", shown);
			}
			if (shown != last && !last.EndsWith("-idle"))
				Assert.EndsWith("-idle", shown);
			last = shown;
		}
		// One every 1.5 to 3.5 s over 20 s, each back to its idle.
		Assert.InRange(plays, 6, 13);
	}

	[Fact]
	public void HitSoundOnlyAfterLaunchAndLongFlight() {
		Scene.Reset();
		Level();
		mBall.GetComponent<ManagerState>().ChangeState("WoodState");
		Collision ground = new Collision(mBall.collider);
		// Only the third flight comes both after launch and long enough. The first lasts 0.5 s but
		// is before launch, and the second is only 0.2 s, so the hit sound needs both.
		float[] flights = { 0.5f, 0.2f, 0.5f };
		for (int i = 0; i < 3; i++) {
			if (i == 1)
				mBall.SendMessage("OnDragEnd");
			mBall.SendMessage("OnCollisionExit", ground);
			Engine.Run(flights[i]);
			mBall.SendMessage("OnCollisionEnter", ground);
			Assert.Equal(i == 2, Plays("hit-wood"));
		}
	}

	[Fact]
	public void RollingSoundFollowsSpeedAndContact() {
		Scene.Reset();
		Level();
		Collision ground = new Collision(mBall.collider);
		// A speed of 12 while touching gives no rolling sound. About 16.73 gives it, looped at
		// half volume, and dropping to 12 stops it on the next step without any new contact
		// message.
		mBall.rigidbody.velocity = new Vector3(0, 12, 0);
		mBall.SendMessage("OnCollisionStay", ground);
		Engine.Step(0.02f);
		Assert.False(Plays("rolling"));

		mBall.rigidbody.velocity = new Vector3(16.7332f, 0, 0);
		mBall.SendMessage("OnCollisionStay", ground);
		Engine.Step(0.02f);
		AudioSource rolling = GameObject.Find("_AM_/rolling").audio;
		Assert.True(rolling.loop);
		Assert.Equal(0.5f, rolling.volume, 3);
		mBall.rigidbody.velocity = new Vector3(12, 0, 0);
		Engine.Step(0.02f);
		Assert.False(Plays("rolling"));

		mBall.rigidbody.velocity = new Vector3(16.7332f, 0, 0);
		mBall.SendMessage("OnCollisionStay", ground);
		// After contact ends, the sound still plays 0.1 s later but is gone by 0.2 s.
		mBall.SendMessage("OnCollisionExit", ground);
		Engine.Run(0.1f);
		Assert.True(Plays("rolling"));
		Engine.Run(0.1f);
		Assert.False(Plays("rolling"));
	}
}
