/*
 * Switches scenes with a fade: every load path goes through FadeIn, which fades a black square
 * over the camera, then FadeIn_OnComplete mutes audio, shows a loading prefab, saves progress and
 * starts LoadLevel. LoadLevel loads the scene named in the arguments or the next build index,
 * restores sound, starts the cave timer and fades the square back out. Instance creates the loader
 * lazily, Awake keeps it across scene loads, and the square is parented to it so it persists with
 * it.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;

public class LevelLoader : MonoBehaviour {
	
	private GameObject mSquare;
	
	private static LevelLoader mInstance;

	private Listener mListener;

	DiamondContainer diamondContainer;

	void Awake () {
		DontDestroyOnLoad(this);
	}

	/// <summary>
	/// FadeIn later finds the object by this same name to parent the square.
	/// </summary>
	public static LevelLoader Instance {
		get {
			if(mInstance == null) {
				mInstance = new GameObject(Const.GAMEOBJECT_LEVEL_LOADER).AddComponent<LevelLoader>();
			}
			return mInstance;
		}
	}

	public void Intro() {
		Property prop = new Property();
		prop.Add("scene", "intro");
		FadeIn(prop);
	}

	public void BuyFullVersion() {
		Load("buy-full-version");
	}
	public void Outro() {
		Load("outro");
	}

	public void Vote() {
		Load(PlayerPreference.IsFreeVersion ? "mainmenu-free" : "vote");
	}

	public void MainMenu() {
		Property prop = new Property();
		prop.Add("scene", PlayerPreference.IsFreeVersion ? "mainmenu-free" : "mainmenu");
		FadeIn(prop);
	}

	/// <summary>
	/// Both Load overloads pack their strings into a Property; FadeIn parses the time value.
	/// </summary>
	public void Load(string scene) {
		NextLevel(new Property("scene", scene));
	}

	public void Load(string scene, string time) {
		NextLevel(new Property("scene", scene, "time", time));
	}

	public void NextLevel(Property props) {
		FadeIn(props);
	}
	
	/// <summary>
	/// Saves the current cave's result before advancing CurrentLevel; the empty Property has no
	/// scene, so LoadLevel loads the next build index.
	/// </summary>
	public void NextLevel() {
		SaveCurrentState();
		PlayerPreference.CurrentLevel++;
		NextLevel(new Property());
	}

	public void DestroyListBonus() {
		GameObject obj = GameObject.Find(Const.GAMEOBJECT_INDESTRUCTIBLE_OBJECT_LIST);
		if(obj != null) {
			Destroy(obj);
		}
	}

	/// <summary>
	/// Without the diamond counter under the camera nothing is saved; otherwise the current scene
	/// is stored as opened with its diamond count.
	/// </summary>
	public void SaveCurrentState() {
		GameObject go = GameObject.Find("/camera/Anchor (UpperLeft)/diamond");
		if(go == null) {
			return;
		}

		DiamondContainer dc = go.GetComponent<DiamondContainer>();
		PlayerPreference.CompleteLevel(new GameDto.InfoLevel(Application.loadedLevelName, "chest-open", dc.GetSize()));
		// Runs before NextLevel increments the level, so with currentLevel 3 this unlocks
		// "cave-4"; CompleteLevel keeps an existing record unless the new count is at least as
		// high.
		PlayerPreference.CompleteLevel(new GameDto.InfoLevel("cave-" + (PlayerPreference.currentLevel + 1)
			, "chest-unlock", 0));
	}

	public void Replay() {
		NextLevel(new Property("scene", Application.loadedLevelName));
	}

	private void FadeIn(Property args) {
		if(mSquare == null) {
			mSquare = (GameObject) Instantiate(Resources.Load("prefab/black-square"));
			mSquare.name = "_square";
			mSquare.transform.parent = GameObject.Find(Const.GAMEOBJECT_LEVEL_LOADER).transform;
		}
		// The square is created once and shown again on every load.
		mSquare.active = true;

		FollowCamera fc = Camera.main.GetComponent<FollowCamera>();
		if(fc != null) {
			fc.allowPanning = false;
			fc.allowFollow = false;
			fc.allowUserPannig = false;
		}

		// Stopping camera follow and panning before positioning keeps the square where it was
		// placed for the fade.
		CorrectPositionFade();
		// Duration defaults to 0.5 and is parsed with the invariant culture, so "1.5" reads the
		// same in any locale; an unparsable string leaves timef at 0 because TryParse overwrites
		// it.
		string time = args.Get<string>("time");
		if(time == null) {
			time = "0.5";
		}
		float timef = 0.5f;
		float.TryParse(time, NumberStyles.Float, CultureInfo.InvariantCulture, out timef);
		// args travels through iTween as oncompleteparams, so FadeIn_OnComplete gets the same
		// scene and time values.
		mSquare.GetComponent<Fader>().FadeIn(iTween.Hash("time", timef,
														 "oncomplete", "FadeIn_OnComplete",
			                                             "oncompletetarget", gameObject,
														 "oncompleteparams", args));
	}

	/// <summary>
	/// After a load the main camera may sit elsewhere, so the persisting square is moved to it
	/// again.
	/// </summary>
	void OnLevelWasLoaded() {
		if(mSquare != null) {
			CorrectPositionFade();
		}
	}

	/// <summary>
	/// Places the square at the camera's x minus 8, its y, and z -24.6, near the loading prefab's
	/// -24.65.
	/// </summary>
	public void CorrectPositionFade() {
		Vector3 position = Camera.main.transform.position;
		mSquare.transform.position = new Vector3(position.x - 8, position.y, -24.6f);
	}
	
	private void FadeIn_OnComplete(Property args) {
		
		string scene = args.Get<string>("scene");

		// The scene value "exit" quits the application instead of loading.
		if(scene != null && scene.Equals("exit")) {
			Application.Quit();
			return;
		}

		iTween.Stop(mSquare);
		DestroyListBonus();
		AudioListener.volume = 0f;

		Vector3 position = Camera.main.ViewportToWorldPoint(new Vector2(0.5f, 0.5f));
		Instantiate(Resources.Load("prefab/_menu/loading"), new Vector3(position.x, position.y, -24.65f), Quaternion.identity);

		// With no scene given and no next build index, the load falls back to "mainmenu".
		if(!Application.CanStreamedLevelBeLoaded(Application.loadedLevel + 1) && !args.IsContainKey("scene")) {
			args.Add("scene", "mainmenu");
		}
		// Saving and analytics run while the old scene is still loaded, because SendInfo reads its
		// name and finds its objects.
		PlayerPreference.Save();
		PlayerPreference.SendInfo();
		StartCoroutine(LoadLevel(args));
	}

	private void FadeOut_Complete() {
		iTween.Stop(mSquare);
		mSquare.active = false;
	}

	IEnumerator UnloadUnusedAssets () {
		yield return Resources.UnloadUnusedAssets();
	}

	IEnumerator LoadLevel(Property args) {
		// Recorded before the load replaces loadedLevelName.
		PlayerPreference.previousScene = Application.loadedLevelName;
		yield return StartCoroutine(UnloadUnusedAssets());
		AsyncOperation sync;
		if(args.IsContainKey("scene")) {
			sync = Application.LoadLevelAsync(args.Get<string>("scene"));
		} else {
			sync = Application.LoadLevelAsync(Application.loadedLevel + 1);
		}
		yield return sync;
		// Volume was set to 0 before loading and is restored only if sound is on.
		if(PlayerPreference.soundOn) {
			AudioListener.volume = 1f;
		}
		if(Application.loadedLevelName.Contains("cave")) {
			Timer.Start(Application.loadedLevelName);
		}
		// The fade-out ends in FadeOut_Complete, which stops the tween and hides the square.
		mSquare.GetComponent<Fader>().FadeOut(iTween.Hash("time", 0.5f,
			                                             "oncomplete", "FadeOut_Complete",
														 "oncompletetarget", gameObject));
	}
	
}
