/*
 * Checks LevelLoader. Loading a named scene shows a loading screen with the audio muted, then
 * restores the volume and camera state. The second test walks through each navigation method and
 * the scene it reaches. Probe records in a static flag whether the loading screen and silence were
 * ever seen together, so the flag must be cleared before each use. Enter is internal so other
 * tests can reach a level the same way.
 */
using System;
using UnityEngine;
using Xunit;

public class LevelLoaderTests {
	// Notes whether, late in a frame, the loading screen shows while the sound is silent.
	class Probe : MonoBehaviour {
		public static bool seen;
		void LateUpdate() {
			seen |= GameObject.Find("loading(Clone)") != null && AudioListener.volume == 0;
		}
	}

	// From the loader scene into a scene through LevelLoader, as a level button goes.
	internal static void Enter(string scene) {
		Scene.Wake(Scene.Camera());
		// A run of 1.1 s is enough for the transition to finish, and the tests below use the same
		// span.
		LevelLoader.Instance.Load(scene);
		Engine.Run(1.1f);
	}

	[Fact]
	public void LoadFadesIntoTheScene() {
		Scene.Reset();
		GameObject camera = Scene.Camera();
		camera.transform.position = new Vector3(100, 50, 0);
		Scene.Wake(camera);
		camera.AddComponent<Probe>();
		Probe.seen = false;
		// An object kept across loads under this name is expected to be gone after the load.
		UnityEngine.Object.DontDestroyOnLoad(new GameObject("_indestructible_object_list_"));

		LevelLoader.Instance.Load("cave-4");
		FollowCamera follow = camera.GetComponent<FollowCamera>();
		// Starting a load switches off every camera panning and following flag at once.
		Assert.False(follow.allowPanning || follow.allowFollow || follow.allowUserPannig);
		Engine.Run(0.6f);

		Assert.True(Probe.seen);
		Assert.Equal("cave-4", Application.loadedLevelName);
		Assert.Equal(1f, AudioListener.volume);
		Assert.Null(GameObject.Find("_indestructible_object_list_"));
		// In the new scene, _square is checked to be at a fixed position.
		Assert.Equal(new Vector3(-8, 0, -24.6f), GameObject.Find("_square").transform.position);
		Assert.False(Scene.Logged("Error: "));
	}

	[Fact]
	public void EachChangeGoesToItsScene() {
		Scene.Reset();
		Enter("cave-14");
		// Setting the level after entering makes NextLevel work from 14. It gives cave-15, then
		// Replay stays on cave-15, then the second NextLevel gives mainmenu. CurrentLevel ends at
		// 16.
		PlayerPreference.CurrentLevel = 14;
		LevelLoader loader = LevelLoader.Instance;
		Action[] changes = { loader.NextLevel, loader.Replay, loader.NextLevel, loader.MainMenu, loader.Intro,
			loader.Outro, loader.BuyFullVersion, loader.Vote, () => loader.Load("cave-3") };
		string[] scenes = { "cave-15", "cave-15", "mainmenu", "mainmenu-free", "intro",
			"outro", "buy-full-version", "mainmenu-free", "cave-3" };
		for(int i = 0; i < changes.Length; i++) {
			changes[i]();
			Engine.Run(1.1f);
			Assert.Equal(scenes[i], Application.loadedLevelName);
		}
		Assert.Equal(16, PlayerPreference.CurrentLevel);

		// With sound off, the volume stays 0 after a load instead of being restored to 1.
		PlayerPreference.soundOn = false;
		loader.Load("vote");
		Engine.Run(1.1f);
		Assert.Equal(0f, AudioListener.volume);

		// Loading "exit" with "1.0" requests a quit between 0.9 and 1.1 s and does not change the
		// scene.
		loader.Load("exit", "1.0");
		Engine.Run(0.9f);
		Assert.False(Engine.QuitRequested);
		Engine.Run(0.2f);
		Assert.True(Engine.QuitRequested);
		Assert.Equal("vote", Application.loadedLevelName);
		Assert.False(Scene.Logged("Error: "));
	}
}
