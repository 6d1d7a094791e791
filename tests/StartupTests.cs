using UnityEngine;
using Xunit;

public class StartupTests {
	[Fact]
	public void FirstStartGoesToIntro() {
		Engine.Reset();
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

		Engine.Run(3f);

		Assert.Equal("intro", Application.loadedLevelName);
		Assert.Equal(79, PlayerPrefs.GetInt("version"));
	}
}
