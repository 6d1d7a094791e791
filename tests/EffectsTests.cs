/*
 * Checks effect components: fades, motion modifiers, random animations, spawners and scene
 * helpers. Each test builds objects on a fresh scene, wakes them and runs set spans of time. It
 * then checks values within ranges rather than exactly. Members that are not public are reached
 * through reflection: Fader by type name, LineRenderer's private start colour, and the path
 * components' pathName and nodes fields. Each test ends by asserting that no log line starts with
 * "Error: ".
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class EffectsTests {
	static GameObject Make(string name, params System.Type[] types) {
		return Scene.Make(name, null, types);
	}

	/// <summary>
	/// Tagging the camera MainCamera lets Camera.main find it. Waking it runs its start-up code
	/// before the effects need it.
	/// </summary>
	static void Camera() {
		GameObject camera = Make("camera", typeof(Camera));
		camera.tag = "MainCamera";
		Scene.Wake(camera);
	}

	static void NoError() {
		// Engine.Log collects the simulated engine's log lines, and any error line fails the test.
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Error: "));
	}

	static Vector3 V(float x, float y) {
		return new Vector3(x, y, 0);
	}

	static float Alpha(GameObject go) {
		return go.GetComponent<tk2dSprite>().color.a;
	}

	// Fader is internal: added by name, called by reflection.
	static Component Fader(GameObject go) {
		// An existing Fader is reused, so repeated calls on one object act on the same component.
		return go.GetComponent("Fader") ?? go.AddComponent("Fader");
	}

	static void Call(Component c, string method, object arg) {
		// The overload is chosen by the argument's runtime type. A bool picks the FadeOut(bool)
		// form, and a boxed float picks FadeIn(float).
		c.GetType().GetMethod(method, new System.Type[] { arg.GetType() }).Invoke(c, new object[] { arg });
	}

	[Fact]
	public void Fades() {
		Scene.Reset();
		GameObject faded = Make("faded", typeof(tk2dSprite));
		GameObject child = Scene.Make("child", faded.transform, typeof(tk2dSprite));
		tk2dTextMesh text = Scene.Make("text", faded.transform, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
		GameObject fadeIn = Make("in", typeof(tk2dSprite));
		GameObject loop = Make("loop", typeof(tk2dSprite), typeof(FadeLoop));
		loop.GetComponent<FadeLoop>().delay = 0;
		loop.GetComponent<FadeLoop>().time = 0.5f;
		GameObject line = Make("line", typeof(LineRenderer), typeof(FadeLineRenderer));
		GameObject alpha = Make("alpha", typeof(tk2dSprite), typeof(AlphaModifier));
		GameObject glow = Make("glow", typeof(GlowLight));
		GameObject light = Scene.Make("light", glow.transform, typeof(tk2dSprite));
		GameObject gold = Make("gold", typeof(GlowGold));
		Scene.Make("point1", gold.transform).transform.position = V(10, 20);
		Scene.Wake(faded, fadeIn, loop, line, alpha, glow, gold);
		// loop and light only get a Fader attached, with no method called on it.
		Fader(loop);
		Fader(light);
		Call(Fader(faded), "FadeOut", true);
		Call(Fader(fadeIn), "FadeIn", 0.5f);
		alpha.GetComponent<AlphaModifier>().FadeOut(1f);
		// FadeIn sets the alpha to 0 at once, before any time passes.
		Assert.Equal(0f, Alpha(fadeIn));
		Engine.Run(0.5f);
		// At 0.5 s the faded parent, its child sprite, the text's color2 and the 1 s AlphaModifier
		// fade are all near half alpha.
		foreach(float a in new float[] { Alpha(faded), Alpha(child), text.color2.a, Alpha(alpha) }) {
			Assert.InRange(a, 0.4f, 0.6f);
		}
		Assert.InRange(Alpha(loop), 0.3f, 0.4f);
		Color lineColor = (Color)typeof(LineRenderer).GetField("mStartColor", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(line.GetComponent<LineRenderer>());
		Assert.InRange(lineColor.a, 0.3f, 0.36f);
		Engine.Run(0.6f);
		// The object faded with true compares equal to null afterwards, as a destroyed Unity
		// object does.
		Assert.True(faded == null);
		Assert.Equal(1f, Alpha(fadeIn));
		Assert.Equal(0f, Alpha(alpha));
		// The looping fade has come back up to between 0.7 and 0.95 by 1.1 s.
		Assert.InRange(Alpha(loop), 0.7f, 0.95f);
		Engine.Run(0.5f);
		Assert.InRange(Alpha(light), 0.75f, 0.85f);
		// GlowGold spawns glow-gold(Clone) at point1 (10, 20). It is checked for scale and z
		// rotation at 1.6 s and is inactive after another 0.7 s.
		GameObject flash = GameObject.Find("glow-gold(Clone)");
		Assert.Equal(V(10, 20), flash.transform.position);
		Assert.InRange(flash.GetComponent<tk2dSprite>().scale.x, 0.9f, 1f);
		Assert.InRange(flash.transform.localEulerAngles.z, 60f, 80f);
		Engine.Run(0.7f);
		Assert.False(flash.active);
		NoError();
	}

	class Receiver : MonoBehaviour {
		public object got;

		void OnMove_Complete(object props) { got = props; }
	}

	/// <summary>
	/// Builds a path object at the given x and writes its pathName and nodes fields by name, so one
	/// helper serves both iTweenPath and iTweenPathChild.
	/// </summary>
	static GameObject Path<T>(string name, float x, params Vector3[] nodes) where T : Component {
		GameObject go = Make(name, typeof(T));
		go.transform.position = V(x, 0);
		typeof(T).GetField("pathName").SetValue(go.GetComponent<T>(), name);
		typeof(T).GetField("nodes").SetValue(go.GetComponent<T>(), new List<Vector3>(nodes));
		return go;
	}

	static void Near(Vector3 want, GameObject go) {
		Assert.InRange(Vector3.Distance(want, go.transform.position), 0, 0.05f);
	}

	static float Z(GameObject go) {
		return go.transform.eulerAngles.z;
	}

	[Fact]
	public void Motion() {
		Scene.Reset();
		Camera();
		GameObject scale = Make("scale", typeof(tk2dSprite), typeof(ScaleModifier), typeof(RandomRotate));
		GameObject bob = Make("bob", typeof(MoveModifier));
		bob.GetComponent<MoveModifier>().speed = 1.2f;
		GameObject spin = Make("spin", typeof(RotateModifier));
		spin.GetComponent<RotateModifier>().time = 2.4f;
		GameObject turn = Make("turn", typeof(Rotateable));
		GameObject swing = Make("swing", typeof(SwingingModifier));
		GameObject left = Make("left", typeof(HandLeft));
		GameObject right = Make("right", typeof(HandRight));
		GameObject move = Make("move", typeof(Moveable3));
		Receiver receiver = move.AddComponent<Receiver>();
		GameObject drag = Make("drag", typeof(BoxCollider), typeof(Dragable));
		drag.transform.position = V(100, 50);
		GameObject other = Make("other", typeof(Dragable));
		MoveByPath byPath = Make("by-path", typeof(MoveByPath)).GetComponent<MoveByPath>();
		byPath.pathList = new string[] { "a", "b" };
		byPath.time = 1;
		MoveByPath byChild = Make("by-child", typeof(MoveByPathChild)).GetComponent<MoveByPath>();
		byChild.pathList = new string[] { "c" };
		byChild.time = 1;
		Scene.Wake(scale, bob, spin, turn, swing, left, right, move, drag, other, byPath.gameObject, byChild.gameObject,
			Path<iTweenPath>("a", 0, Vector3.zero, V(10, 0)), Path<iTweenPath>("b", 0, V(10, 0), V(10, 10)),
			Path<iTweenPathChild>("c", 100, Vector3.zero, V(0, 10)));
		// The scale goes from 0 to 2 over 1.2 s. At 0.6 s it should be halfway, about 1, checked
		// between 0.95 and 1.05.
		scale.GetComponent<ScaleModifier>().Scale(Vector3.zero, new Vector3(2, 2, 2), 1.2f);
		turn.GetComponent<Rotateable>().Rotate(2.4f, 1);
		Property props = new Property();
		move.GetComponent<Moveable3>().Move(0.5f, V(5, 5), iTween.EaseType.linear, move, props);
		// A touch begins at (612, 434) and moves by (10, 10). The collidered drag object at (100,
		// 50) is expected to follow to (110, 60). The other Dragable, which has no collider, stays
		// at the origin.
		Input.AddTouch(new Touch(new Vector2(612, 434), TouchPhase.Began));
		Engine.Step(0.02f);
		Input.AddTouch(new Touch(new Vector2(622, 444), TouchPhase.Moved));
		// The 0.02 s step plus the 0.58 s run make 0.6 s in all, the time the checks below assume.
		Engine.Run(0.58f);
		Assert.InRange(scale.GetComponent<tk2dSprite>().scale.x, 0.95f, 1.05f);
		Assert.NotEqual(0, Z(scale));
		Assert.InRange(Mathf.Abs(bob.transform.position.y), 0.2f, 1);
		Near(V(0, 0.3f), swing);
		Near(V(0, 0.3f), left);
		Near(new Vector3(12.03644f, 2.985205f, -0.5f), right);
		Near(V(5, 5), move);
		// Moveable3 reports completion through OnMove_Complete on the target, passing back the
		// same Property instance.
		Assert.Same(props, receiver.got);
		Near(V(110, 60), drag);
		Near(Vector3.zero, other);
		spin.GetComponent<RotateModifier>().Stop();
		turn.GetComponent<Rotateable>().Stop();
		Engine.Run(0.9f);
		// After the Stop calls and 1.5 s in all, spin sits near 90 and turn near 270.
		Assert.InRange(Z(spin), 85, 95);
		Assert.InRange(Z(turn), 265, 275);
		Assert.InRange(swing.transform.position.y, 0.2f, 0.29f);
		Near(V(0, 0.15f), left);
		// by-path runs path a and then path b, each with time 1. At 1.5 s it is partway up b,
		// between y 4 and 5.
		Assert.InRange(byPath.transform.position.y, 4, 5);
		// by-child ends at exactly x 100, the x of path c's object, even though both of c's nodes
		// have x 0.
		Assert.Equal(100f, byChild.transform.position.x);
		NoError();
	}

	static string Shown(GameObject go) {
		return go.GetComponent<tk2dSprite>().GetCurrentSpriteDef().name;
	}

	static GameObject Animated(string name, System.Type type) {
		// RandomFrameAnimation is given the older tk2dAnimatedSprite. Every other type is given
		// tk2dSpriteAnimator.
		return Make(name, typeof(tk2dSprite), type == typeof(RandomFrameAnimation) ? typeof(tk2dAnimatedSprite) : typeof(tk2dSpriteAnimator), type);
	}

	[Fact]
	public void Animations() {
		Scene.Reset();
		Camera();
		GameObject[] anims = { Animated("a", typeof(RandomAnimation)), Animated("b", typeof(RandomAnimationWithSound)), Animated("c", typeof(RandomAnimationWithSound)) };
		foreach(GameObject go in anims) {
			RandomAnimation anim = go.GetComponent<RandomAnimation>();
			anim.animationNameList = new string[] { "a", "b" };
			// Setting min and max to 0.5 fixes the random wait, so a clip has started by 0.6 s.
			anim.min = anim.max = 0.5f;
			(anim as RandomAnimationWithSound)?.insideCameraView = true;
		}
		anims[1].GetComponent<RandomAnimationWithSound>().soundId = "splash";
		anims[2].GetComponent<RandomAnimationWithSound>().soundId = "kick-ball";
		// anims[2] sits at x 5000. Its clip still plays, but its kick-ball sound object is not
		// created under AM, while anims[1]'s splash sound is.
		anims[2].transform.position = V(5000, 0);
		GameObject frame = Animated("frame", typeof(RandomFrameAnimation));
		GameObject coin = Animated("coin", typeof(Coin));
		GameObject bonus = Animated("wood", typeof(BonusAnimation));
		GameObject fbx = Make("fbx", typeof(Animation), typeof(FBX));
		Scene.Wake(anims[0], anims[1], anims[2], frame, coin, bonus, fbx);
		Engine.Run(0.6f);
		Assert.Contains(Shown(anims[2]), new[] { "a", "b" });
		Assert.NotNull(AM.Instance.transform.FindChild("splash"));
		Assert.Null(AM.Instance.transform.FindChild("kick-ball"));
		Assert.Equal("frame", Shown(frame));
		// The sprite is cleared and checked again after another 0.6 s, which shows that anims[0]
		// keeps picking clips.
		anims[0].GetComponent<tk2dSprite>().SetSprite("");
		Engine.Run(0.6f);
		Assert.Contains(Shown(anims[0]), new[] { "a", "b" });
		Engine.Run(6f);
		Assert.Equal("coin", Shown(coin));
		Assert.Equal("icon-wood", Shown(bonus));
		coin.SendMessage("OnBecameInvisible");
		fbx.SendMessage("OnBecameInvisible");
		// Becoming invisible disables the coin's animator, and becoming visible enables it again.
		// fbx is only required to log no error.
		Assert.False(coin.GetComponent<tk2dSpriteAnimator>().enabled);
		coin.SendMessage("OnBecameVisible");
		fbx.SendMessage("OnBecameVisible");
		Assert.True(coin.GetComponent<tk2dSpriteAnimator>().enabled);
		NoError();
	}

	[Fact]
	public void SpawnersAndSceneHelpers() {
		Scene.Reset();
		GameObject zone = Make("zone", typeof(BoxCollider), typeof(BubbleZone));
		zone.GetComponent<BoxCollider>().size = new Vector3(10, 2, 1);
		Rain rain = Make("rain", typeof(Rain)).GetComponent<Rain>();
		// Fixing the delay at 0.1 s and the fall time at 0.5 s makes the drop timings below
		// predictable.
		rain.delayMin = rain.delayMax = 0.1f;
		rain.timeFallOneDropMin = rain.timeFallOneDropMax = 0.5f;
		// The spawned drop is checked at x 10, the x of point1.
		Scene.Make("point1", rain.transform).transform.position = V(10, 5);
		Scene.Make("point2", rain.transform).transform.position = V(20, 5);
		GameObject decors = Make("decor-before-ball");
		GameObject ground = Make("ground", typeof(DecorGenerator));
		ground.GetComponent<DecorGenerator>().spriteList = new List<string> { "stone" };
		// There are nine ground pieces 200 wide at x 0 to 1600, with the last only 100 wide. Decor
		// is expected only at multiples of 200 below 1600, at y 7, with z moved from 3 to 0.
		for(int i = 0; i < 9; i++) {
			GameObject piece = Scene.Make("piece", ground.transform, typeof(tk2dSprite));
			piece.GetComponent<tk2dSprite>().scale = new Vector3(i == 8 ? 100 : 200, 10, 1);
			piece.transform.position = new Vector3(i * 200, 7, 3);
		}
		GameObject keep = Make("keep", typeof(Indestructible), typeof(Rigidbody), typeof(RigidbodySleep));
		GameObject child = Scene.Make("child", keep.transform);
		Scene.Wake(zone, rain.gameObject, decors, ground, keep);
		Engine.Run(0.32f);
		Transform drop = rain.transform.FindChild("drop(Clone)");
		Assert.InRange(drop.position.y, 5.5f, 31);
		Assert.Equal(10f, drop.position.x);
		Engine.Run(0.34f);
		Assert.Equal(21f, AM.Instance.transform.FindChild("drop-break").audio.maxDistance);
		Engine.Run(0.1f);
		Assert.False(drop.gameObject.active);
		Engine.Run(0.14f);
		Assert.True(drop.gameObject.active);
		Assert.InRange(decors.transform.childCount, 1, 8);
		foreach(Transform decor in decors.transform) {
			Assert.True(decor.position.x % 200 == 0 && decor.position.x < 1600 && decor.position.y == 7 && decor.position.z == 0);
			Assert.Equal("stone", Shown(decor.gameObject));
		}
		// RigidbodySleep sets the rigidbody's sleep thresholds when it wakes.
		Assert.Equal(0.3f, keep.rigidbody.sleepVelocity);
		Assert.Equal(0.29f, keep.rigidbody.sleepAngularVelocity);
		Transform burst = null;
		// The loop steps up to 400 frames of 0.02 s (8 s) until an active bubble's animation shows
		// bubble-break. The zone box is 2 high around y 0, so the burst is expected at its top, y
		// 1.
		for(int i = 0; i < 400 && burst == null; i++) {
			Engine.Step(0.02f);
			foreach(Transform bubble in zone.transform) {
				if(bubble.gameObject.active && Shown(bubble.FindChild("animation").gameObject) == "bubble-break") burst = bubble;
			}
		}
		Assert.Equal(1f, burst.position.y, 3);
		Assert.NotNull(AM.Instance.transform.FindChild("bubble-break"));
		// Cancelling the zone's invokes stops new bubbles. After 0.1 s the burst bubble is hidden
		// and its animation scale is reset to zero.
		zone.GetComponent<BubbleZone>().CancelInvoke();
		Engine.Run(0.1f);
		Assert.False(burst.gameObject.active);
		Assert.Equal(Vector3.zero, burst.FindChild("animation").GetComponent<tk2dSprite>().scale);
		// Loading another scene destroys the zone. The Indestructible object and its child
		// survive.
		Application.LoadLevel("intro");
		Engine.Step(0.02f);
		Assert.True(zone == null);
		Assert.False(keep == null || child == null);
		NoError();
	}
}
