/*
 * Checks that progress survives a save: one test finishes cave 7 with two diamonds, saves, reloads
 * and checks the stored caves. The other plays cave 1, leaves for the main menu and checks the
 * summary that is logged for the visit. Both start from Scene.Reset and end by checking that no
 * log line holds "Error: ".
 */
using UnityEngine;
using Xunit;

public class ProgressTests {
	/// <summary>
	/// Reads a cave's saved entry as "sprite count", such as "chest-open 2", so one string compare
	/// checks both fields.
	/// </summary>
	static string Cave(string level) {
		GameDto.InfoLevel info = (GameDto.InfoLevel)PlayerPreference.gameDto.cave[level];
		return info.spriteChest + " " + info.countCrystal;
	}

	[Fact]
	public void ChestSavesTheCaveAndUnlocksTheNext() {
		Scene.Reset();
		LevelLoaderTests.Enter("cave-7");
		PlayerPreference.CurrentLevel = 7;
		GameObject camera = Scene.Camera();
		Scene.Wake(camera);
		Engine.Step(0.02f);
		GameObject diamond = GameObject.Find("/camera/Anchor (UpperLeft)/diamond");
		diamond.SendMessage("Activate");
		diamond.SendMessage("Activate");

		// Saving cave 7 is expected to unlock cave 8, with no crystals yet.
		LevelLoader.Instance.SaveCurrentState();
		Assert.Equal("chest-unlock 0", Cave("cave-8"));
		// The reload below still expects 2 crystals for cave-7, so passing 1 here does not lower
		// the count that SaveCurrentState recorded.
		PlayerPreference.CompleteLevel(new GameDto.InfoLevel("cave-7", "chest-open", 1));
		PlayerPreference.CompleteLevel(new GameDto.InfoLevel("cave-8", "chest-open", 0));
		PlayerPreference.Save();
		// gameDto is cleared so that Initialize rebuilds it, and the asserts read what Save stored
		// rather than the live object.
		PlayerPreference.gameDto = null;
		PlayerPreference.Initialize();

		Assert.Equal("chest-open 2", Cave("cave-7"));
		Assert.Equal("chest-open 0", Cave("cave-8"));
		Assert.Equal("chest-unlock 0", Cave("cave-1"));
		// Setting the level also moves the page: level 16 is expected on page 2.
		PlayerPreference.CurrentLevel = 16;
		Assert.Equal(2, PlayerPreference.currentPage);
		Assert.False(Scene.Logged("Error: "));
	}

	[Fact]
	public void LeavingACaveLogsIt() {
		Scene.Reset();
		LevelLoaderTests.Enter("cave-1");
		GameObject camera = Scene.Camera(Scene.Bonus("wood", 2));
		GameObject initializer = Scene.Make("initializer", null, typeof(Initializer));
		GameObject chest = Scene.Make("chest", Scene.Make("active", null).transform, typeof(tk2dSprite));
		Scene.Wake(camera, Scene.Ball(), initializer, chest.transform.parent.gameObject);
		chest.GetComponent<tk2dSprite>().SetSprite("chest-01");
		Engine.Run(0.04f);
		// Two wood power-ups dragged out of the panel.
		for(int i = 0; i < 2; i++) {
			foreach(Transform icon in GameObject.Find("bonus-zone/wood").transform) {
				if(icon.gameObject.active && icon.name == "wood") {
					icon.FindChild("collider").gameObject.SendMessage("OnDragBegin");
					break;
				}
			}
		}
		PlayerPreference.ReplayCounter = 2;
		// Focused play is 0.04 + 30 + 31 + 0.02, about 61 s, while 100 s pass unfocused; the
		// expected duration_in_minutes=1 shows that the unfocused span is left out.
		Engine.Step(30f);
		initializer.SendMessage("OnApplicationFocus", false);
		Engine.Step(100f);
		initializer.SendMessage("OnApplicationFocus", true);
		Engine.Step(31f);
		Input.SetKeyDown(KeyCode.Home);
		chest.GetComponent<tk2dSprite>().SetSprite("chest");
		Engine.Step(0.02f);

		LevelLoader.Instance.MainMenu();
		Engine.Run(1.1f);

		Assert.Equal("mainmenu-free", Application.loadedLevelName);
		Assert.True(Scene.Logged("Flurry logEvent Home_Pressed"));
		Assert.Matches(@"^Flurry logEvent cave-1 collected_diamonds=0 replay_count=2 complete=True duration_in_minutes=1 wood=\([^)]+\) \([^)]+\)$",
			Engine.Log.Find(line => line.StartsWith("Flurry logEvent cave-1")));
		// Returning to the menu after logging resets the replay counter.
		Assert.Equal(0, PlayerPreference.ReplayCounter);
		Assert.False(Scene.Logged("Error: "));
	}
}
