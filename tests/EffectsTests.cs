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
}
