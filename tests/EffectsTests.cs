using System.Collections;
using System.Reflection;
using UnityEngine;
using Xunit;

public class EffectsTests {
	static object Call(Component c, string method, params object[] args) {
		return c.GetType().GetMethod(method, System.Array.ConvertAll(args, a => a.GetType())).Invoke(c, args);
	}

	static object Field(object o, string name) {
		return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
	}

	static float Alpha(GameObject go) {
		return go.GetComponent<tk2dSprite>().color.a;
	}

	static Component Fader(GameObject go) {
		return go.GetComponent("Fader") ?? go.AddComponent("Fader");
	}

	[Fact]
	public void Fades() {
		Scene.Reset();
		GameObject faded = Scene.Make("faded", null, typeof(tk2dSprite));
		GameObject child = Scene.Make("child", faded.transform, typeof(tk2dSprite));
		tk2dTextMesh text = Scene.Make("text", faded.transform, typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>();
		GameObject fadeIn = Scene.Make("in", null, typeof(tk2dSprite));
		GameObject loop = Scene.Make("loop", null, typeof(tk2dSprite));
		FadeLoop fadeLoop = loop.AddComponent<FadeLoop>();
		fadeLoop.delay = 0;
		fadeLoop.time = 0.5f;
		GameObject line = Scene.Make("line", null, typeof(LineRenderer), typeof(FadeLineRenderer));
		GameObject alpha = Scene.Make("alpha", null, typeof(tk2dSprite), typeof(AlphaModifier));
		GameObject glow = Scene.Make("glow", null, typeof(GlowLight));
		GameObject light = Scene.Make("light", glow.transform, typeof(tk2dSprite));
		GameObject gold = Scene.Make("gold", null, typeof(GlowGold));
		Scene.Make("point1", gold.transform).transform.position = new Vector3(10, 20, 0);
		Scene.Wake(faded, fadeIn, loop, line, alpha, glow, gold);
		Fader(loop);
		Fader(light);
		Call(Fader(faded), "FadeOut", true);
		Call(Fader(fadeIn), "FadeIn", 0.5f);
		alpha.GetComponent<AlphaModifier>().FadeOut(1f);
		Assert.Equal(0f, Alpha(fadeIn));
		Engine.Run(0.5f);
		Assert.InRange(Alpha(faded), 0.4f, 0.6f);
		Assert.InRange(Alpha(child), 0.4f, 0.6f);
		Assert.InRange(text.color2.a, 0.4f, 0.6f);
		Assert.InRange(Alpha(alpha), 0.4f, 0.6f);
		Assert.InRange(Alpha(loop), 0.3f, 0.4f);
		Assert.InRange(((Color)Field(line.GetComponent<LineRenderer>(), "mStartColor")).a, 0.3f, 0.36f);
		Engine.Run(0.6f);
		Assert.True(faded == null);
		Assert.Equal(1f, Alpha(fadeIn));
		Assert.Equal(0f, Alpha(alpha));
		Assert.InRange(Alpha(loop), 0.7f, 0.95f);
		Engine.Run(0.5f);
		Assert.InRange(Alpha(light), 0.75f, 0.85f);
		GameObject flash = GameObject.Find("glow-gold(Clone)");
		Assert.Equal(new Vector3(10, 20, 0), flash.transform.position);
		Assert.InRange(flash.GetComponent<tk2dSprite>().scale.x, 0.9f, 1f);
		Assert.InRange(flash.transform.localEulerAngles.z, 60f, 80f);
		Engine.Run(0.7f);
		Assert.False(flash.active);
		Assert.Equal(0f, flash.GetComponent<tk2dSprite>().scale.x);
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Error: "));
	}

	class Receiver : MonoBehaviour {
		public object got;

		void OnMove_Complete(object props) { got = props; }
	}

	static GameObject Path<T>(string name, float x, params Vector3[] nodes) where T : Component {
		GameObject go = Scene.Make(name, null, typeof(T));
		go.transform.position = new Vector3(x, 0, 0);
		typeof(T).GetField("pathName").SetValue(go.GetComponent<T>(), name);
		typeof(T).GetField("nodes").SetValue(go.GetComponent<T>(), new System.Collections.Generic.List<Vector3>(nodes));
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
		GameObject camera = Scene.Make("camera", null, typeof(Camera));
		camera.tag = "MainCamera";
		GameObject scale = Scene.Make("scale", null, typeof(tk2dSprite), typeof(ScaleModifier), typeof(RandomRotate));
		GameObject bob = Scene.Make("bob", null, typeof(MoveModifier));
		bob.GetComponent<MoveModifier>().speed = 1.2f;
		GameObject spin = Scene.Make("spin", null, typeof(RotateModifier));
		spin.GetComponent<RotateModifier>().time = 2.4f;
		GameObject turn = Scene.Make("turn", null, typeof(Rotateable));
		GameObject swing = Scene.Make("swing", null, typeof(SwingingModifier));
		GameObject left = Scene.Make("left", null, typeof(HandLeft));
		GameObject right = Scene.Make("right", null, typeof(HandRight));
		GameObject move = Scene.Make("move", null, typeof(Moveable3));
		Receiver receiver = move.AddComponent<Receiver>();
		GameObject drag = Scene.Make("drag", null, typeof(BoxCollider), typeof(Dragable));
		drag.transform.position = new Vector3(100, 50, 0);
		GameObject other = Scene.Make("other", null, typeof(Dragable));
		GameObject byPath = Scene.Make("by-path", null, typeof(MoveByPath));
		byPath.GetComponent<MoveByPath>().pathList = new string[] { "a", "b" };
		byPath.GetComponent<MoveByPath>().time = 1;
		GameObject byChild = Scene.Make("by-child", null, typeof(MoveByPathChild));
		byChild.GetComponent<MoveByPathChild>().pathList = new string[] { "c" };
		byChild.GetComponent<MoveByPathChild>().time = 1;
		Scene.Wake(camera, scale, bob, spin, turn, swing, left, right, move, drag, other, byPath, byChild,
			Path<iTweenPath>("a", 0, Vector3.zero, new Vector3(10, 0, 0)), Path<iTweenPath>("b", 0, new Vector3(10, 0, 0), new Vector3(10, 10, 0)),
			Path<iTweenPathChild>("c", 100, Vector3.zero, new Vector3(0, 10, 0)));
		scale.GetComponent<ScaleModifier>().Scale(Vector3.zero, new Vector3(2, 2, 2), 1.2f);
		turn.GetComponent<Rotateable>().Rotate(2.4f, 1);
		Property props = new Property();
		move.GetComponent<Moveable3>().Move(0.5f, new Vector3(5, 5, 0), iTween.EaseType.linear, move, props);
		Input.AddTouch(new Touch(new Vector2(612, 434), TouchPhase.Began));
		Engine.Step(0.02f);
		Input.AddTouch(new Touch(new Vector2(622, 444), TouchPhase.Moved));
		Engine.Run(0.58f);
		Assert.InRange(scale.GetComponent<tk2dSprite>().scale.x, 0.95f, 1.05f);
		Assert.InRange(Z(scale), 0, 359);
		Assert.InRange(Mathf.Abs(bob.transform.position.y), 0.25f, 1);
		Assert.InRange(Z(spin), 85, 95);
		Assert.InRange(Z(turn), 265, 275);
		Near(new Vector3(0, 0.3f, 0), swing);
		Near(new Vector3(0, 0.3f, 0), left);
		Near(new Vector3(12.03644f, 2.985205f, -0.5f), right);
		Near(new Vector3(5, 5, 0), move);
		Assert.Same(props, receiver.got);
		Near(new Vector3(110, 60, 0), drag);
		Near(Vector3.zero, other);
		spin.GetComponent<RotateModifier>().Stop();
		turn.GetComponent<Rotateable>().Stop();
		Engine.Run(0.9f);
		Assert.InRange(Z(spin), 85, 95);
		Assert.InRange(Z(turn), 265, 275);
		Assert.InRange(swing.transform.position.y, 0.2f, 0.29f);
		Near(new Vector3(0, 0.15f, 0), left);
		Assert.InRange(byPath.transform.position.y, 4, 5);
		Assert.Equal(10f, byPath.transform.position.x);
		Assert.Equal(100f, byChild.transform.position.x);
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Error: "));
	}

	static string Shown(GameObject go) {
		return go.GetComponent<tk2dSprite>().GetCurrentSpriteDef().name;
	}

	[Fact]
	public void Animations() {
		Scene.Reset();
		GameObject camera = Scene.Make("camera", null, typeof(Camera));
		camera.tag = "MainCamera";
		GameObject[] anims = new GameObject[3];
		for(int i = 0; i < 3; i++) {
			anims[i] = Scene.Make("anim", null, typeof(tk2dSprite), typeof(tk2dSpriteAnimator), i == 0 ? typeof(RandomAnimation) : typeof(RandomAnimationWithSound));
			RandomAnimation anim = anims[i].GetComponent<RandomAnimation>();
			anim.animationNameList = new string[] { "a", "b" };
			anim.min = anim.max = 0.5f;
		}
		anims[1].GetComponent<RandomAnimationWithSound>().insideCameraView = true;
		anims[1].GetComponent<RandomAnimationWithSound>().soundId = "splash";
		anims[2].GetComponent<RandomAnimationWithSound>().insideCameraView = true;
		anims[2].GetComponent<RandomAnimationWithSound>().soundId = "kick-ball";
		anims[2].transform.position = new Vector3(5000, 0, 0);
		GameObject frame = Scene.Make("frame", null, typeof(tk2dSprite), typeof(tk2dAnimatedSprite), typeof(RandomFrameAnimation));
		GameObject coin = Scene.Make("coin", null, typeof(tk2dSprite), typeof(tk2dSpriteAnimator), typeof(Coin));
		GameObject bonus = Scene.Make("wood", null, typeof(tk2dSprite), typeof(tk2dSpriteAnimator), typeof(BonusAnimation));
		GameObject fbx = Scene.Make("fbx", null, typeof(Animation), typeof(FBX));
		Scene.Wake(camera, anims[0], anims[1], anims[2], frame, coin, bonus, fbx);
		Engine.Run(0.6f);
		Assert.Contains(Shown(anims[0]), new[] { "a", "b" });
		Assert.Contains(Shown(anims[2]), new[] { "a", "b" });
		Assert.NotNull(AM.Instance.transform.FindChild("splash"));
		Assert.Null(AM.Instance.transform.FindChild("kick-ball"));
		Assert.Equal("frame", Shown(frame));
		anims[0].GetComponent<tk2dSprite>().SetSprite("");
		Engine.Run(0.6f);
		Assert.Contains(Shown(anims[0]), new[] { "a", "b" });
		Engine.Run(6f);
		Assert.Equal("coin", Shown(coin));
		Assert.Equal("icon-wood", Shown(bonus));
		foreach(GameObject go in new GameObject[] { coin, fbx }) {
			go.SendMessage("OnBecameInvisible");
		}
		Assert.False(coin.GetComponent<tk2dSpriteAnimator>().enabled);
		foreach(GameObject go in new GameObject[] { coin, fbx }) {
			go.SendMessage("OnBecameVisible");
		}
		Assert.True(coin.GetComponent<tk2dSpriteAnimator>().enabled);
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Error: "));
	}

	[Fact]
	public void SpawnersAndSceneHelpers() {
		Scene.Reset();
		GameObject zone = Scene.Make("zone", null, typeof(BoxCollider), typeof(BubbleZone));
		zone.GetComponent<BoxCollider>().size = new Vector3(10, 2, 1);
		GameObject rain = Scene.Make("rain", null, typeof(Rain));
		Rain r = rain.GetComponent<Rain>();
		r.delayMin = r.delayMax = 0.1f;
		r.timeFallOneDropMin = r.timeFallOneDropMax = 0.5f;
		Scene.Make("point1", rain.transform).transform.position = new Vector3(10, 5, 0);
		Scene.Make("point2", rain.transform).transform.position = new Vector3(20, 5, 0);
		GameObject decorParent = Scene.Make("decor-before-ball", null);
		GameObject ground = Scene.Make("ground", null, typeof(DecorGenerator));
		ground.GetComponent<DecorGenerator>().spriteList = new System.Collections.Generic.List<string> { "stone" };
		for(int i = 0; i < 9; i++) {
			GameObject piece = Scene.Make("piece", ground.transform, typeof(tk2dSprite));
			piece.GetComponent<tk2dSprite>().scale = new Vector3(i == 8 ? 100 : 200, 10, 1);
			piece.transform.position = new Vector3(i * 200, 7, 3);
		}
		GameObject keep = Scene.Make("keep", null, typeof(Indestructible), typeof(Rigidbody), typeof(RigidbodySleep));
		GameObject child = Scene.Make("child", keep.transform);
		Scene.Wake(zone, rain, decorParent, ground, keep);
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
		Assert.InRange(decorParent.transform.childCount, 1, 8);
		foreach(Transform decor in decorParent.transform) {
			Assert.True(decor.position.x % 200 == 0 && decor.position.x < 1600 && decor.position.y == 7 && decor.position.z == 0);
			Assert.Equal("stone", Shown(decor.gameObject));
		}
		Assert.Equal(0.3f, keep.rigidbody.sleepVelocity);
		Assert.Equal(0.29f, keep.rigidbody.sleepAngularVelocity);
		Transform burst = null;
		for(int i = 0; i < 400 && burst == null; i++) {
			Engine.Step(0.02f);
			foreach(Transform bubble in zone.transform) {
				if(bubble.gameObject.active && Shown(bubble.FindChild("animation").gameObject) == "bubble-break") burst = bubble;
			}
		}
		Assert.Equal(1f, burst.position.y, 3);
		Assert.NotNull(AM.Instance.transform.FindChild("bubble-break"));
		Engine.Run(0.1f);
		Assert.False(burst.gameObject.active);
		Assert.Equal(Vector3.zero, burst.FindChild("animation").GetComponent<tk2dSprite>().scale);
		Application.LoadLevel("intro");
		Engine.Step(0.02f);
		Assert.True(zone == null);
		Assert.False(keep == null);
		Assert.False(child == null);
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Error: "));
	}
}
