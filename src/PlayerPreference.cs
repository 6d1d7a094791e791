/*
 * Static game settings and save storage. Initialize loads the GameDto from PlayerPrefs when the
 * stored version number matches, otherwise it starts a new one and saves it. Save and Load keep
 * objects as base64 strings of BinaryFormatter output under a PlayerPrefs key. CompleteLevel
 * merges level results into the cave table, and SendInfo reports the current scene's result,
 * replay count, timer and object positions to analytics, then resets the replay count.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class PlayerPreference {

	private static bool isFreeVersion = true;

	public static int numberOfPages = 1;

	private static int replayCounter = 0;

	public static GameDto gameDto;

	public static bool fromLevel;

	public static int version = 79;

	public static string bundleIdentifierFree = "com.examplestudio.mysteriouscave.free";
	
	public static string bundleIdentifierFull = "com.examplestudio.mysteriouscave.full";

	public static string apiKeyFree = "FLURRY_API_KEY_FREE";

	public static string apiKeyFull = "FLURRY_API_KEY_FULL";

	public static string previousScene = string.Empty;

	public static string KEY = "game-state";

	public static int currentPage = 1;

	public static int numberChestOnePage = 15;

	public static string locationName = string.Empty;

	public static int currentLevel = 1;

	public static bool soundOn = true;

	public static string ApiKey {
		get {
			return IsFreeVersion ? apiKeyFree : apiKeyFull;
		}
	}

	public static bool IsFreeVersion {
		get {
			return isFreeVersion;
		}
		set {
			isFreeVersion = value;
		}
	}

	public static int ReplayCounter {
		get {
			return replayCounter;
		}
		set {
			replayCounter = value;
		}
	}

	public static int CurrentLevel {
		get {
			return currentLevel;
		}
		set {
			currentLevel = value;
			// The page rounds up: level 16 with 15 per page gives 16/15 ≈ 1.07, ceiling 2, while
			// level 15 gives page 1.
			currentPage = Mathf.CeilToInt((float)value / numberChestOnePage);
		}
	}

	/// <summary>
	/// A stored level is replaced only when the new crystal count is equal or higher, so a weaker
	/// replay keeps the better record; unknown levels are added.
	/// </summary>
	public static void CompleteLevel(GameDto.InfoLevel infoLevel) {
		if(gameDto.cave.ContainsKey(infoLevel.level)) {
			GameDto.InfoLevel info = (GameDto.InfoLevel) gameDto.cave[infoLevel.level];
			if(infoLevel.countCrystal >= info.countCrystal) {
				gameDto.cave[infoLevel.level] = infoLevel;
			}
		} else {
			gameDto.cave[infoLevel.level] = infoLevel;
		}
	}

	public static void Initialize() {
		// Only the first call reads storage; later calls keep the state in memory.
		if(gameDto != null) {
			return;
		}
		int currentVersion = PlayerPrefs.GetInt("version");
		// A version mismatch, including a first run where GetInt returns 0, discards any saved
		// state and starts fresh.
		if(currentVersion == version) {
			gameDto = Load<GameDto>(KEY);
		} else {
			PlayerPrefs.SetInt("version", version);
			gameDto = new GameDto();
			Save();
		}
	}

	public static void Save(string key, object serializableObject) {
		// A null object writes nothing and leaves the previous value under the key.
		if(serializableObject == null) {
			return;
		}
		
		MemoryStream stream = new MemoryStream();
		BinaryFormatter formatter = new BinaryFormatter();
		formatter.Serialize(stream, serializableObject);
		
		// PlayerPrefs stores strings, so the serialized bytes are base64-encoded.
		string base64 = Convert.ToBase64String(stream.ToArray());
		
		PlayerPrefs.SetString(key, base64);
	}

	public static void SendInfo() {
		// The Hashtable indexer returns null for a missing key, so a scene without a cave entry
		// reports nothing and replayCounter is not reset.
		GameDto.InfoLevel info = (GameDto.InfoLevel) gameDto.cave[Application.loadedLevelName];
		if(info == null) {
			return;
		}
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("collected_diamonds", info.countCrystal.ToString());
		dict.Add("replay_count", replayCounter.ToString());
		dict.Add("complete", IsLevelComplete());
		dict.Add("duration_in_minutes", Timer.GetElapsedMinutes(Application.loadedLevelName));
		CollectSwitcher(dict);
		FlurryAndroid.logEvent(Application.loadedLevelName, dict);
		replayCounter = 0;
	}

	private static string IsLevelComplete() {
		GameObject go = GameObject.Find("/active/chest");
		bool complete = false;
		if(go != null) {
			// Counts as complete unless the chest still shows sprite "chest-01"; with no chest
			// object it reports false.
			complete = !go.GetComponent<tk2dSprite>().GetCurrentSpriteDef().name.Equals("chest-01");
		}
		Debug.Log("complete = " + complete);
		return complete.ToString();
	}

	private static void CollectSwitcher(Dictionary<string, string> dict) {
		GameObject go = GameObject.Find(Const.GAMEOBJECT_INDESTRUCTIBLE_OBJECT_LIST);
		if(go != null) {
			foreach (Transform child in go.transform) {
				// Children sharing a name are joined into one value separated by spaces, so two
				// children named "a" give "(1.0, 2.0, 0.0) (3.0, 4.0, 0.0)".
				dict[child.name] = (dict.ContainsKey(child.name) ? dict[child.name] + " " : "") + child.position.ToString();
			}
		}
	}

	public static void Save() {
		Save(KEY, gameDto);
	}

	public static T Load<T>(string key) {
		// A missing key gives default(T), which is null for class types.
		if(!PlayerPrefs.HasKey(key)) {
			return default (T);
		}
		string base64 = PlayerPrefs.GetString(key);
		BinaryFormatter formatter = new BinaryFormatter();
		MemoryStream stream = new MemoryStream(Convert.FromBase64String(base64));
		T deserializedObject = (T)formatter.Deserialize(stream);
		return deserializedObject;
	}

}
