/*
 * Boots the first scene as the player would. A fresh start must reach the intro and save that it
 * was shown. A start with a saved game must reach the main menu with that save loaded.
 */
using UnityEngine;
using Xunit;

public class StartupTests {
	// The first scene of the build as the Unity player starts it.
	static void Boot() {
		// gameDto is cleared so that the state must come from storage. The initializer gets its
		// components while inactive, then is turned on and given focus.
		PlayerPreference.gameDto = null;
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		GameObject loader = new GameObject("initializer");
		loader.active = false;
		loader.AddComponent<Initializer>();
		loader.AddComponent<IntroLoader>();
		loader.active = true;
		loader.SendMessage("OnApplicationFocus", true);
	}

	[Fact]
	public void FirstStartGoesToIntro() {
		// Scene.Reset is not called here, so no game state is set up or saved before the boot.
		Engine.Reset();
		Boot();

		Engine.Run(0.26f);
		GameObject square = GameObject.Find("/_level_loader_/_square");
		// At 0.26 s the loader's square is partway through its fade; it is off once the intro has
		// loaded.
		Assert.InRange(square.GetComponent<tk2dSprite>().color.a, 0.4f, 0.6f);
		Engine.Run(3f);

		Assert.Equal("intro", Application.loadedLevelName);
		Assert.Equal(79, PlayerPrefs.GetInt("version"));
		Assert.False(square.active);
		GameDto saved = PlayerPreference.Load<GameDto>(PlayerPreference.KEY);
		Assert.False(saved.showIntro);
		Assert.Equal("chest-unlock", ((GameDto.InfoLevel)saved.cave["cave-1"]).spriteChest);
		Assert.True(Scene.Logged("Flurry onStartSession FLURRY_API_KEY_FREE"));
		Assert.False(Scene.Logged("Error: "));
	}

	[Fact]
	public void NextStartLoadsTheSaveAndGoesToMainMenu() {
		Scene.Reset();
		PlayerPreference.gameDto.showIntro = false;
		PlayerPreference.CompleteLevel(new GameDto.InfoLevel("cave-2", "chest-unlock", 0));
		PlayerPreference.Save();
		Boot();

		Engine.Run(3f);

		Assert.Equal("mainmenu-free", Application.loadedLevelName);
		Assert.True(PlayerPreference.gameDto.cave.ContainsKey("cave-2"));
		Assert.False(Scene.Logged("Error: "));
	}
}
