/*
 * Checks menu buttons and their navigation: level select, main menu, next, replay, exit, sound
 * toggle, history pictures, store links, camera moves with Escape, and page indicator dots.
 * Buttons get a BoxCollider and a tk2dUIItem and are clicked directly or sent OnClick or Clicked.
 * A scene change is checked by its name after a 2 s run. Finish loads a cave and raises the finish
 * menu prefab the way the chest does.
 */
using UnityEngine;
using Xunit;

public class MenuTests {
	static GameObject Cam() {
		GameObject cam = Scene.Make("Main Camera", null, typeof(Camera));
		cam.tag = "MainCamera";
		Scene.Wake(cam);
		return cam;
	}

	static GameObject Btn(string name, Transform parent, params System.Type[] types) {
		GameObject b = Scene.Make(name, parent, types);
		b.AddComponent<BoxCollider>();
		b.AddComponent<tk2dUIItem>();
		// Root buttons are woken here. Child buttons wait for their parent to be woken.
		if(parent == null) Scene.Wake(b);
		return b;
	}

	static void NoErrors() {
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Error: "));
	}

	static void Load(string scene) {
		Application.LoadLevel(scene);
		Engine.Step(0.02f);
	}

	[Fact]
	public void LevelSelectLoadsCave() {
		Scene.Reset();
		Cam();
		GameObject levels = Scene.Make("levels", null);
		foreach(string n in new[] { "1", "3", "40" }) Btn(n, levels.transform, typeof(BPlay));
		Scene.Wake(levels);
		Engine.Step(0.02f);
		// Clicking "40" leaves the scene at loader and keeps the other buttons enabled. Clicking
		// "3" plays the click sound, disables the other buttons, sets CurrentLevel to 3 and loads
		// cave-3.
		levels.transform.Find("40").GetComponent<tk2dUIItem>().Click();
		Engine.Run(2f);
		Assert.Equal("loader", Application.loadedLevelName);
		Assert.True(levels.transform.Find("1").collider.enabled);
		levels.transform.Find("3").GetComponent<tk2dUIItem>().Click();
		Assert.NotNull(GameObject.Find("_AM_/button-click-play"));
		Assert.False(levels.transform.Find("1").collider.enabled);
		Assert.Equal(3, PlayerPreference.CurrentLevel);
		Engine.Run(2f);
		Assert.Equal("cave-3", Application.loadedLevelName);
		NoErrors();
	}

	// A level scene with its finish menu shown, as Chest and MenuFinish show it.
	static Transform Finish(string cave) {
		Load(cave);
		// The scene's own camera is destroyed at once, so the new one from Scene.Camera is the
		// only main camera.
		Object.DestroyImmediate(GameObject.Find("Main Camera"));
		Scene.Wake(Scene.Camera());
		GameObject menu = (GameObject) Object.Instantiate(Resources.Load("prefab/_menu/menu-finish-level"));
		menu.GetComponent<MenuFinish>().DeActivate();
		menu.GetComponent<MenuFinish>().Move();
		Engine.Step(0.02f);
		return menu.transform;
	}

	/// <summary>
	/// Each button is clicked twice, so the checks show that a repeat click changes nothing more.
	/// </summary>
	static void Tap2(Transform menu, string button) {
		menu.Find(button).GetComponent<tk2dUIItem>().Click();
		menu.Find(button).GetComponent<tk2dUIItem>().Click();
	}

	[Fact]
	public void MenuButtonsGoToMainMenu() {
		Scene.Reset();
		Cam();
		Btn("menu", null, typeof(BMenu)).SendMessage("OnClick");
		Assert.True(PlayerPreference.fromLevel);
		Engine.Run(2f);
		Assert.Equal("mainmenu-free", Application.loadedLevelName);
		PlayerPreference.fromLevel = false;
		Tap2(Finish("cave-2"), "menu");
		Assert.True(PlayerPreference.fromLevel);
		// Only one sound object sits under _AM_ despite the two clicks.
		Assert.Equal(1, GameObject.Find("_AM_").transform.childCount);
		Engine.Run(2f);
		Assert.Equal("mainmenu-free", Application.loadedLevelName);
		NoErrors();
	}

	[Fact]
	public void NextGoesToNextCaveOrStore() {
		Scene.Reset();
		PlayerPreference.CurrentLevel = 3;
		Tap2(Finish("cave-3"), "next");
		Engine.Run(2f);
		Assert.Equal("cave-4", Application.loadedLevelName);
		Assert.Equal(4, PlayerPreference.CurrentLevel);
		// Clearing gameDto and calling Initialize reloads the saved data, which shows that the
		// chest states written by "next" were stored.
		PlayerPreference.gameDto = null;
		PlayerPreference.Initialize();
		Assert.Equal("chest-open", ((GameDto.InfoLevel) PlayerPreference.gameDto.cave["cave-3"]).spriteChest);
		Assert.Equal("chest-unlock", ((GameDto.InfoLevel) PlayerPreference.gameDto.cave["cave-4"]).spriteChest);
		// At level 15 the free version goes to buy-full-version and the full version goes to
		// outro. The finally block restores the free flag for later tests.
		PlayerPreference.CurrentLevel = 15;
		Btn("next", null, typeof(BNext)).SendMessage("OnClick");
		Engine.Run(2f);
		Assert.Equal("buy-full-version", Application.loadedLevelName);
		try {
			PlayerPreference.IsFreeVersion = false;
			Btn("next", null, typeof(BNext)).SendMessage("OnClick");
			Engine.Run(2f);
			Assert.Equal("outro", Application.loadedLevelName);
		} finally {
			PlayerPreference.IsFreeVersion = true;
		}
		NoErrors();
	}

	[Fact]
	public void ReplayReloadsScene() {
		Scene.Reset();
		Load("cave-2");
		Btn("replay", null, typeof(BReplay)).SendMessage("OnClick");
		Engine.Step(0.02f);
		// A replay raises ReplayCounter by one and records the scene it left. Because the scene
		// reloads, the replay button no longer exists.
		Assert.Equal(1, PlayerPreference.ReplayCounter);
		Assert.Equal("cave-2", PlayerPreference.previousScene);
		Assert.Null(GameObject.Find("replay"));
		Tap2(Finish("cave-5"), "replay");
		Engine.Step(0.02f);
		Assert.Equal(2, PlayerPreference.ReplayCounter);
		Assert.Equal("cave-5", PlayerPreference.previousScene);
		Assert.Null(GameObject.Find("menu-finish-level"));
		NoErrors();
	}

	[Fact]
	public void ExitQuitsAfterFade() {
		Scene.Reset();
		Cam();
		Btn("exit", null, typeof(BExit)).SendMessage("OnClick");
		// Exit logs the session end at once and requests a quit between 0.9 and 1.1 s.
		Assert.True(Scene.Logged("Flurry onEndSession"));
		Engine.Run(0.9f);
		Assert.False(Engine.QuitRequested);
		Engine.Run(0.2f);
		Assert.True(Engine.QuitRequested);
		NoErrors();
	}

	[Fact]
	public void TapOnEmptySpaceGoesToMenu() {
		Scene.Reset();
		Cam();
		Scene.Wake(Scene.Make("free", null, typeof(BToMainMenuFree)));
		GameObject box = Scene.Make("box", null, typeof(BoxCollider));
		Scene.Wake(box);
		// A tap at (512, 384) leaves the scene at loader, and a tap at (100, 100) goes to
		// mainmenu-free. The box collider is the only other object in the scene.
		FingerGestures.Tap(new Vector2(512, 384));
		Engine.Run(2f);
		Assert.Equal("loader", Application.loadedLevelName);
		FingerGestures.Tap(new Vector2(100, 100));
		Engine.Run(2f);
		Assert.Equal("mainmenu-free", Application.loadedLevelName);
		NoErrors();
	}

	[Fact]
	public void EscapeOnBallGoesToMenu() {
		Scene.Reset();
		Load("cave-1");
		Object.DestroyImmediate(GameObject.Find("Main Camera"));
		Scene.Wake(Scene.Camera(), Scene.Ball());
		Engine.Step(0.02f);
		// Escape in a level with the ball present sets fromLevel and goes to mainmenu-free.
		Input.SetKeyDown(KeyCode.Escape);
		Engine.Run(2f);
		Assert.True(PlayerPreference.fromLevel);
		Assert.Equal("mainmenu-free", Application.loadedLevelName);
		NoErrors();
	}

	[Fact]
	public void SoundToggle() {
		Scene.Reset();
		PlayerPreference.soundOn = false;
		GameObject s = Btn("sound", null, typeof(tk2dUIToggleButton), typeof(BSound));
		Engine.Step(0.02f);
		tk2dUIToggleButton t = s.GetComponent<tk2dUIToggleButton>();
		// The toggle starts off to match soundOn being false. Each click flips both soundOn and
		// the listener volume.
		Assert.False(t.IsOn);
		s.GetComponent<tk2dUIItem>().Click();
		Assert.True(PlayerPreference.soundOn);
		Assert.Equal(1f, AudioListener.volume);
		s.GetComponent<tk2dUIItem>().Click();
		Assert.False(t.IsOn);
		Assert.False(PlayerPreference.soundOn);
		Assert.Equal(0f, AudioListener.volume);
		Assert.True(Scene.Logged("Flurry logEvent Sound_Off_Pressed"));
		Cam();
		// The volume stays at 0 across a LevelLoader scene change.
		LevelLoader.Instance.MainMenu();
		Engine.Run(2f);
		Assert.Equal(0f, AudioListener.volume);
		NoErrors();
	}

	[Fact]
	public void HistoryShowsPictures() {
		Scene.Reset();
		GameObject menu = Scene.Make("history", null);
		GameObject pics = Scene.Make("history-picture", menu.transform, typeof(PictureChanger));
		pics.GetComponent<PictureChanger>().delay = 1f;
		// The picture changer gets three pictures and a 1 s delay. p0 shows on opening and p1
		// shows after 1.1 s. After "back", p1 is still the one shown 2 s later.
		for(int i = 0; i < 3; i++) Scene.Make("p" + i, pics.transform);
		GameObject open = Scene.Make("b", menu.transform, typeof(BHistory));
		GameObject back = Scene.Make("back", menu.transform, typeof(BBackFromHistory));
		Scene.Wake(menu);
		Engine.Step(0.02f);
		open.SendMessage("Clicked");
		Assert.True(Scene.Logged("Flurry logEvent About_Views"));
		Assert.True(pics.transform.Find("p0").gameObject.active);
		Assert.False(pics.transform.Find("p1").gameObject.active);
		Engine.Run(1.1f);
		Assert.True(pics.transform.Find("p1").gameObject.active);
		Assert.False(pics.transform.Find("p0").gameObject.active);
		back.SendMessage("Clicked");
		Engine.Run(2f);
		Assert.True(pics.transform.Find("p1").gameObject.active);
		NoErrors();
	}

	[Fact]
	public void StoreLinks() {
		Scene.Reset();
		Scene.Wake(Scene.Make("full", null, typeof(GetTheFullVersion)), Scene.Make("vote", null, typeof(Vote)));
		GameObject.Find("full").SendMessage("Clicked");
		GameObject.Find("vote").SendMessage("Clicked");
		// Both buttons open the same store link for the full bundle, so that line appears twice in
		// the log.
		Assert.Equal(2, Engine.Log.FindAll(l => l == "OpenURL market://details?id=" + PlayerPreference.bundleIdentifierFull).Count);
		Assert.True(Scene.Logged("Flurry logEvent Get_Full_Version_Pressed"));
		Assert.True(Scene.Logged("Flurry logEvent Vote_Pressed"));
	}

	[Fact]
	public void CameraMovesAndEscape() {
		Scene.Reset();
		GameObject cam = Cam();
		GameObject up = Scene.Make("up", null, typeof(CameraMovement));
		up.GetComponent<CameraMovement>().destinationPosition = new Vector3(0, 0, -10);
		GameObject esc = Scene.Make("esc", null, typeof(ESCHandler));
		esc.GetComponent<ESCHandler>().upToMenu = up;
		// The camera starts 100 below its destination at y 0. It is checked between y -90 and -1
		// at 0.5 s and at 0 by 1.02 s.
		cam.transform.position = new Vector3(0, -100, -10);
		Scene.Wake(up, esc);
		Engine.Step(0.02f);
		up.SendMessage("Clicked");
		Engine.Run(0.5f);
		Assert.InRange(cam.transform.position.y, -90f, -1f);
		Engine.Run(0.52f);
		Assert.Equal(0f, cam.transform.position.y, 3);
		// Escape from y -21 brings the camera back to 0 without quitting. A second Escape at the
		// top requests a quit.
		cam.transform.position = new Vector3(0, -21, -10);
		Input.SetKeyDown(KeyCode.Escape);
		Engine.Run(1.1f);
		Assert.Equal(0f, cam.transform.position.y, 3);
		Assert.False(Engine.QuitRequested);
		Input.SetKeyDown(KeyCode.Escape);
		Engine.Step(0.02f);
		Assert.True(Engine.QuitRequested);
		NoErrors();
	}

	static string[] Dots(Indicator ind) {
		Transform list = ind.transform.Find("list");
		string[] s = new string[list.childCount];
		int i = 0;
		// Each entry is a dot's name followed by its sprite name, so a dot never set shows as its
		// name alone, such as "1".
		foreach(Transform d in list) s[i++] = d.name + d.GetComponent<tk2dSprite>().GetCurrentSpriteDef().name;
		return s;
	}

	[Fact]
	public void IndicatorDots() {
		Scene.Reset();
		GameObject go = Scene.Make("ind", null, typeof(Indicator));
		Scene.Wake(go);
		Indicator ind = go.GetComponent<Indicator>();
		// Initialize(2, 4) lights dot 2 and leaves the others unset. Three Next calls go 2 to 3 to
		// 4 and then stay on 4, turning earlier dots off. Previous at dot 1 stays on 1.
		ind.Initialize(2, 4);
		Assert.Equal(new[] { "1", "2indicator-on", "3", "4" }, Dots(ind));
		ind.Next(); ind.Next(); ind.Next();
		Assert.Equal(new[] { "1", "2indicator-off", "3indicator-off", "4indicator-on" }, Dots(ind));
		ind.SwitchTo(1);
		ind.Previous();
		Assert.Equal(new[] { "1indicator-on", "2indicator-off", "3indicator-off", "4indicator-off" }, Dots(ind));
		ind.SwitchTo(4);
		Assert.Equal(new[] { "1indicator-off", "2indicator-off", "3indicator-off", "4indicator-on" }, Dots(ind));
		GameObject one = Scene.Make("one", null, typeof(Indicator));
		Scene.Wake(one);
		// An indicator with a single page builds no list at all.
		one.GetComponent<Indicator>().Initialize(1, 1);
		Assert.Null(one.transform.Find("list"));
		NoErrors();
	}
}
