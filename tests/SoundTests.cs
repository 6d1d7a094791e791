using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

public class SoundTests {
	static Transform Source(string name) {
		return GameObject.Find("_AM_").transform.FindChild(name);
	}

	[Fact]
	public void AmPlaysLoopsAndStopsById() {
		Scene.Reset();
		AudioSource kick = AM.Instance.Play("kick-ball");
		Assert.Equal("kick-ball", kick.name);
		Assert.True(kick.isPlaying);
		Assert.Equal(1f, kick.volume);
		AM.Instance.Play("kick-ball", new Property("loop", "true", "id", "loop"));
		AM.Instance.Volume("loop", 0.3f);
		Engine.Run(0.2f);
		Assert.Null(Source("kick-ball"));
		Assert.Equal(0.3f, Source("loop").audio.volume);
		AM.Instance.Stop("kick-ball", new Property("id", "loop"));
		Engine.Step(0.02f);
		Assert.Null(Source("loop"));
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Error: "));
	}

	// Options of one play are not kept for the next play of that clip.
	[Fact]
	public void AmOptionsRules() {
		Scene.Reset();
		AudioSource music = AM.Instance.Play("splash", new Property("sound", false, "threeD", true, "maxDistance", 50f, "loop", "true", "id", "s"));
		Assert.Equal(0.5f, music.volume);
		Assert.Equal(AudioRolloffMode.Linear, music.rolloffMode);
		Assert.Equal(50f, music.maxDistance);
		AudioSource splash = AM.Instance.Play("splash");
		Assert.Equal("splash", splash.name);
		Assert.Equal(1f, splash.volume);
		Assert.False(splash.loop);
		Assert.Equal(AudioRolloffMode.Logarithmic, splash.rolloffMode);
		Assert.Null(AM.Instance.Play("no-such-sound"));
		AM.Instance.StopAll();
		Engine.Step(0.02f);
		Assert.Equal(0, GameObject.Find("_AM_").transform.childCount);
	}

	[Fact]
	public void AmExternalLoadsFromFileUrl() {
		Scene.Reset();
		string dir = Path.Combine(Application.dataPath, "..", "sound");
		Directory.CreateDirectory(dir);
		File.Copy(Path.Combine(Application.dataPath, "Resources", "sound", "blank.wav"), Path.Combine(dir, "blank.wav"), true);
		AM.external = true;
		try {
			Assert.Null(AM.Instance.Play("rolling"));
			Engine.Step(0.02f);
			Transform rolling = Source("rolling");
			Assert.True(rolling.audio.isPlaying);
			Assert.Equal(0.1f, rolling.audio.clip.length, 3);
		} finally {
			AM.external = false;
			File.Delete(Path.Combine(dir, "blank.wav"));
		}
	}
}
