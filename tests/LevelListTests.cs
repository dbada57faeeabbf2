/*
 * Checks LevelList on its own: adding, replacing and dropping levels, saving to and loading from
 * PlayerPrefs, and removing by name.
 */
using UnityEngine;
using Xunit;

// The tests share the stand-in's one world, so they run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class LevelListTests {

	static LevelData Level (string name, int number) {
		LevelData level = new LevelData ();
		level.levelName = name;
		level.levelNumber = number;
		level.elements.Add (new LevelElement { prefab = "Atom", position = new Vector3 (1, 2, 0), rotation = Quaternion.identity });
		return level;
	}

	[Fact]
	public void LevelsAreAddedReplacedRemovedAndSaved () {
		PlayerPrefs.DeleteAll ();
		Assert.Empty (LevelList.LoadFromFile ().gameLevels);

		LevelList list = new LevelList ();
		// A game level with a name already used replaces the earlier one, and one with an empty
		// name is dropped, which leaves only number 2. User levels keep both entries, even the one
		// named like a game level.
		list.AddGameLevel (Level ("One", 1));
		list.AddGameLevel (Level ("One", 2));
		list.AddGameLevel (Level ("", 3));
		list.AddUserLevel (Level ("Two", 1));
		list.AddUserLevel (Level ("One", 4));
		Assert.Equal (2, Assert.Single (list.gameLevels).levelNumber);
		Assert.Equal (2, list.userLevels.Count);

		list.SaveToFile ();
		LevelList loaded = LevelList.LoadFromFile ();
		Assert.Equal (2, loaded.gameLevels[0].levelNumber);
		Assert.Equal (new[] { "Two", "One" }, loaded.userLevels.ConvertAll (l => l.levelName));
		Assert.Equal (new Vector3 (1, 2, 0), loaded.userLevels[0].elements[0].position);

		// Removing by name clears that name from both lists.
		loaded.RemoveLevel ("One");
		Assert.Empty (loaded.gameLevels);
		Assert.Equal ("Two", Assert.Single (loaded.userLevels).levelName);
	}
}
