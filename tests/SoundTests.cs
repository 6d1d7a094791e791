/*
 * Exercises the game's sound players: AM with its "_AM_" child sources, Audio on the main camera,
 * SoundManager with delays, repeats, pauses and fades, and the AudioPlayer components. Playing
 * sounds are found as children of "_AM_", named by clip or by id. The engine clock is run to check
 * when each sound starts and goes away.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

public class SoundTests {
	/// <summary>
	/// Returns null when "_AM_" has no child of that name, which these checks read as "not
	/// playing".
	/// </summary>
	static Transform Source(string name) {
		return GameObject.Find("_AM_").transform.FindChild(name);
	}

	/// <summary>
	/// Checks only line starts, unlike Scene.Logged.
	/// </summary>
	static void NoError() {
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Error: "));
	}

	[Fact]
	public void AmPlaysLoopsAndStopsById() {
		Scene.Reset();
		AudioSource kick = AM.Instance.Play("kick-ball");
		Assert.Equal("kick-ball", kick.name);
		Assert.True(kick.isPlaying);
		Assert.Equal(1f, kick.volume);
		// With an id the source is named "loop" rather than after the clip, and Volume and Stop
		// reach it by that id.
		AM.Instance.Play("kick-ball", new Property("loop", "true", "id", "loop"));
		AM.Instance.Volume("loop", 0.3f);
		Engine.Run(0.2f);
		// After 0.2 s the one-shot source is gone, while the looped one remains at the volume set
		// by id.
		Assert.Null(Source("kick-ball"));
		Assert.Equal(0.3f, Source("loop").audio.volume);
		AM.Instance.Stop("kick-ball", new Property("id", "loop"));
		Engine.Step(0.02f);
		Assert.Null(Source("loop"));
		NoError();
	}

	// The options of one play are not kept for the next play of that clip.
	[Fact]
	public void AmOptionsRules() {
		Scene.Reset();
		string blank = Path.Combine(Application.dataPath, "Resources/sound/blank.wav");
		// With blank.wav moved aside Play("splash") returns null, so that clip depends on the
		// file; finally puts the file back even if the assert fails.
		File.Move(blank, blank + ".off");
		try {
			Assert.Null(AM.Instance.Play("splash"));
		} finally {
			File.Move(blank + ".off", blank);
		}
		AudioSource music = AM.Instance.Play("splash", new Property("sound", false, "threeD", true, "maxDistance", 50f, "loop", "true", "id", "s"));
		Assert.Equal(0.5f, music.volume);
		Assert.Equal(AudioRolloffMode.Linear, music.rolloffMode);
		Assert.Equal(50f, music.maxDistance);
		// A second plain play gets volume 1 and no loop, so none of the options above carried
		// over.
		AudioSource splash = AM.Instance.Play("splash");
		Assert.Equal("splash", splash.name);
		Assert.Equal(1f, splash.volume);
		Assert.False(splash.loop);
		Assert.Null(AM.Instance.Play("no-such-sound"));
		AM.Instance.StopAll();
		Engine.Step(0.02f);
		Assert.Equal(0, AM.Instance.transform.childCount);
	}

	[Fact]
	public void AmExternalLoadsFromFileUrl() {
		Scene.Reset();
		string file = Path.Combine(Application.dataPath, "../sound/blank.wav");
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		File.Copy(Path.Combine(Application.dataPath, "Resources/sound/blank.wav"), file, true);
		// AM.external is static, so it is reset in finally to keep it from reaching other tests.
		AM.external = true;
		try {
			// With external on, Play returns null at once; the source appears, already playing,
			// one step later, and the clip is 0.1 s long.
			Assert.Null(AM.Instance.Play("rolling"));
			Engine.Step(0.02f);
			Assert.True(Source("rolling").audio.isPlaying);
			Assert.Equal(0.1f, Source("rolling").audio.clip.length, 3);
		} finally {
			AM.external = false;
			File.Delete(file);
		}
	}

	[Fact]
	public void AudioPlaysMutesAndStops() {
		Scene.Reset();
		GameObject camera = Scene.Make("camera", null, typeof(Camera), typeof(Audio));
		camera.tag = "MainCamera";
		Scene.Wake(camera);
		AudioClip clip = (AudioClip)Resources.Load("sound/blank");
		AudioSource once = Audio.Instance.Play(clip, new Property("sound", true));
		AudioSource loop = Audio.Instance.Play(clip, new Property("loop", true, "id", "l"));
		// Audio keeps its sources under "_audio_". A play without "sound" set to true, like this
		// loop, runs at 0.1 volume.
		Assert.Equal("_audio_", once.transform.parent.name);
		Assert.Equal(0.1f, loop.volume);
		// Allow false mutes live sources to 0 and refuses new plays; setting it back to true
		// restores volume 1.
		Audio.Instance.Allow = false;
		Assert.Equal(0f, once.volume);
		Assert.Null(Audio.Instance.Play(clip, new Property()));
		Audio.Instance.Allow = true;
		Assert.Equal(1f, once.volume);
		Engine.Run(0.2f);
		// Comparing with == uses Unity's null check, which is true once the component is
		// destroyed.
		Assert.True(once == null);
		Assert.True(loop.isPlaying);
		Audio.Instance.Stop("blank", new Property("id", "l"));
		Engine.Step(0.02f);
		Assert.True(loop == null);
	}

	// A clip of 1 s: the blank one at a tenth of its byte rate.
	static AudioClip Clip() {
		byte[] b = File.ReadAllBytes(Path.Combine(Application.dataPath, "Resources/sound/blank.wav"));
		b[28] = 0x20;
		b[29] = 3;
		string file = Path.GetTempFileName();
		File.WriteAllBytes(file, b);
		WWW www = new WWW("file://" + file);
		File.Delete(file);
		return www.audioClip;
	}

	[Fact]
	public void SoundManagerRepeats() {
		Scene.Reset();
		SoundManager sound = SoundManager.create(new GameObject("holder").transform, Clip());
		AudioSource a = sound.audio;
		int starts = 0, completes = 0;
		sound.play(new Hashtable { { "delay", 0.5f }, { "fadeTime", 0.2f }, { "repeat", 2 }, { "destroy", true },
			{ "onStart", (SoundManagerDelegate)(s => starts++) }, { "onComplete", (SoundManagerDelegate)(s => completes++) } });
		// In run time: no sound at 0.3 s because of the 0.5 s delay; started and faded up by 0.9
		// s; the first 1 s play is complete by 1.7 s; the second start comes by 2.3 s and the
		// second end by 3.3 s, after which destroy has removed the component.
		Engine.Run(0.3f);
		Assert.False(a.isPlaying);
		Engine.Run(0.6f);
		Assert.Equal(1, starts);
		Assert.True(a.isPlaying && a.volume > 0.99f);
		Engine.Run(0.8f);
		Assert.Equal(1, completes);
		Engine.Run(0.6f);
		Assert.Equal(2, starts);
		Engine.Run(1f);
		Assert.Equal(2, completes);
		Assert.True(sound == null);
	}

	// A pause without fadeTime sets the volume to 0; the later play is heard again.
	[Fact]
	public void SoundManagerPauseGoesOnAndStopFades() {
		Scene.Reset();
		SoundManager sound = SoundManager.create(new GameObject("holder").transform, Clip());
		AudioSource a = sound.audio;
		int completes = 0;
		Hashtable h = new Hashtable { { "onComplete", (SoundManagerDelegate)(s => completes++) } };
		sound.play(h);
		Engine.Run(0.4f);
		sound.pause();
		Engine.Run(0.5f);
		Assert.False(a.isPlaying);
		sound.play();
		Engine.Step(0.02f);
		// Play after pause resumes 0.4 s into the clip, at full volume.
		Assert.Equal(0.4f, a.time, 2);
		Assert.Equal(1f, a.volume);
		Engine.Run(0.3f);
		Assert.True(a.isPlaying);
		Engine.Run(0.4f);
		// 0.4 s before the pause plus 0.02 + 0.3 + 0.4 s after it passes the 1 s clip, so
		// onComplete has fired once.
		Assert.Equal(1, completes);
		// The same Hashtable is reused, so onComplete stays and fadeTime and destroy are added to
		// it.
		h["fadeTime"] = 0.2f;
		h["destroy"] = true;
		sound.play(h);
		Engine.Run(0.3f);
		sound.stop();
		Engine.Run(0.1f);
		// 0.1 s into the 0.2 s fade-out the volume is partway down. Stop also counts as a
		// completion.
		Assert.InRange(a.volume, 0.1f, 0.9f);
		Engine.Run(0.2f);
		Assert.Equal(2, completes);
		Assert.True(sound == null);
	}

	[Fact]
	public void PlayersPlayAgainAfterLengthAndPause() {
		Scene.Reset();
		AudioPlayer player = Scene.Make("player", null, typeof(AudioPlayer)).GetComponent<AudioPlayer>();
		player.soundNameList = new string[] { "splash" };
		// Equal min and max leave one fixed wait between plays, so the timings below are exact.
		player.min = player.max = 0.5f;
		AudioPlayerRandom random = Scene.Make("random", null, typeof(AudioPlayerRandom)).GetComponent<AudioPlayerRandom>();
		random.soundNameList = new string[] { "kick-ball" };
		random.min = random.max = 0.5f;
		Scene.Wake(player.gameObject, random.gameObject);
		Engine.Step(0.02f);
		Assert.NotNull(Source("kick-ball"));
		Engine.Run(0.54f);
		Assert.NotNull(Source("splash"));
		Assert.Null(Source("kick-ball"));
		Engine.Run(0.1f);
		Assert.NotNull(Source("kick-ball"));
		// After Reset the random player is expected to play nothing for the next 1.5 s, while
		// splash keeps repeating.
		random.Reset();
		Engine.Run(0.5f);
		Assert.NotNull(Source("splash"));
		Engine.Run(1f);
		Assert.Null(Source("kick-ball"));
	}

	[Fact]
	public void Players2DAnd3D() {
		Scene.Reset();
		GameObject once = Scene.Make("once", null, typeof(AudioPlayer2D));
		once.GetComponent<AudioPlayer2D>().soundName = "splash";
		once.GetComponent<AudioPlayer2D>().loop = false;
		GameObject none = Scene.Make("none", null, typeof(AudioPlayer2D));
		none.GetComponent<AudioPlayer2D>().soundName = "no-such-sound";
		none.GetComponent<AudioPlayer2D>().loop = false;
		GameObject loop = Scene.Make("loop", null, typeof(AudioPlayer2D));
		loop.GetComponent<AudioPlayer2D>().soundName = "kick-ball";
		GameObject ufo = Scene.Make("ufo", null, typeof(Ufo), typeof(AudioPlayer3D));
		ufo.GetComponent<AudioPlayer3D>().soundName = "wick";
		ufo.GetComponent<AudioPlayer3D>().maxDistance = 100;
		ufo.transform.position = new Vector3(5, 6, 7);
		Scene.Wake(once, none, loop, ufo);
		Engine.Run(0.5f);
		Assert.Null(Source("splash"));
		Assert.True(Source("kick-ball").audio.loop);
		AudioSource wick = Source("ufo").audio;
		Assert.True(wick.loop);
		Assert.Equal(100f, wick.maxDistance);
		// The 3D source takes the ufo's x and y and drops z: (5, 6, 7) becomes (5, 6, 0).
		Assert.Equal(new Vector3(5, 6, 0), wick.transform.position);
		NoError();
	}
}
