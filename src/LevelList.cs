/*
 * Holds built-in and user levels in two lists and stores both as one JSON string under the
 * PlayerPrefs key "Levels". Levels are keyed by name: adding one replaces any level with the same
 * name in that list, and a null or empty name is ignored.
 */
using System.Collections.Generic;
using System;

using UnityEngine;


[Serializable]
public class LevelList
{
	public List <LevelData> gameLevels;
	public List <LevelData> userLevels;

	public LevelList()
	{
		this.gameLevels = new List<LevelData> ();
		this.userLevels = new List<LevelData> ();
	}

	public void RemoveLevel(string name)
	{
		// Removes matching names from both lists, so a game level and a user level with the same
		// name are removed together.
		gameLevels.RemoveAll (l => l.levelName == name);
		userLevels.RemoveAll (l => l.levelName == name);
	}

	public void AddGameLevel (LevelData level)
	{
		if(level.levelName != null && level.levelName != string.Empty)
		{
			this.gameLevels.RemoveAll(l => l.levelName == level.levelName);
			this.gameLevels.Add(level);
		}
	}
	
	public void AddUserLevel (LevelData level)
	{
		if(level.levelName != null && level.levelName != string.Empty)
		{
			this.userLevels.RemoveAll(l => l.levelName == level.levelName);

			this.userLevels.Add(level);
		}
	}

	public void SaveToFile()
	{
		string json = JsonUtility.ToJson (this);
		PlayerPrefs.SetString ("Levels", json);
		PlayerPrefs.Save ();
	}

	public static LevelList LoadFromFile()
	{

		LevelList list; 

		if (PlayerPrefs.HasKey ("Levels")) {
			list = JsonUtility.FromJson<LevelList> (PlayerPrefs.GetString ("Levels"));
		} else {
			// When no save exists, an empty list is returned instead.
			list = new LevelList ();
		}

		return list;
	}

}
