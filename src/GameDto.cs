/*
 * Serializable save state: a table of InfoLevel records keyed by cave scene name, plus the intro
 * flag, stored by PlayerPreference.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class GameDto {

	public Hashtable cave = new Hashtable();
	public bool showIntro = true;

	[Serializable]
	public class InfoLevel {
		
		public string level;
		public string spriteChest;
		public int countCrystal;

		public InfoLevel(string level, string spriteChest, int countCrystal) {
			this.level = level;
			this.spriteChest = spriteChest;
			this.countCrystal = countCrystal;
		}
	}

	/// <summary>
	/// A fresh game has only "cave-1", unlocked with no crystals.
	/// </summary>
	public GameDto() {
		cave.Add("cave-1", new InfoLevel("cave-1", "chest-unlock", 0));
	}

	/// <summary>
	/// Fills page × numberChestOnePage caves; page 2 with 15 per page gives cave-1 to cave-29
	/// opened with 1 to 3 crystals and cave-30 unlocked with 0.
	/// </summary>
	public GameDto(int page) {
		for (int i = 1; i <= PlayerPreference.numberChestOnePage * page; i++) {
			string sprite = "chest-open";
			int count = UnityEngine.Random.Range(1, 4);
			if(i == PlayerPreference.numberChestOnePage * page) {
				sprite = "chest-unlock";
				count = 0;
			}
			cave.Add("cave-" + i, new InfoLevel("cave-" + i, sprite, count));
		}
	}

}
