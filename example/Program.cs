using System;
using UnityEngine;

// Plays the Unity player's part at start-up: the first scene of the build, then a few seconds of frames.
public class Program {
	public static void Main() {
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();

		GameObject loader = new GameObject("initializer");
		loader.AddComponent<Initializer>();
		loader.AddComponent<IntroLoader>();
		loader.SendMessage("OnApplicationFocus", true);

		Engine.Run(3f);
		Console.WriteLine("scene: " + Application.loadedLevelName);
	}
}
