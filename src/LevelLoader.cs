/*
 * Shows or hides a level-selection panel when Left Alt+L is pressed, fills it with one button per
 * saved level, and rebuilds the game world from the chosen level. Start finds the panel and hides
 * it. Load looks the name up, clears the world, creates each element's prefab from Resources with
 * its stored transform, then hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelLoader : MonoBehaviour
{
	public GameObject gameWorld;
	public GameObject loadLevelButtonPrefab;
	private GameObject loadLevelUi;

	public void Start()
	{
		loadLevelUi = GameObject.Find("Load Level Panel");
		loadLevelUi.SetActive(false);
	}

	public void Update()
	{
		if (Input.GetKeyDown(KeyCode.L) && Input.GetKey(KeyCode.LeftAlt))
		{
			CreateButtons();
			// The buttons are rebuilt on every toggle, even when this press hides the panel.
			loadLevelUi.SetActive(!loadLevelUi.activeInHierarchy);
		}
	}

	////////////////
	/// LOAD LEVEL
	////////////////

	public void Load(string name)
	{
		LevelList levelList = LevelList.LoadFromFile();
		LevelData data = levelList.gameLevels.Find(l => l.levelName == name);
		// Game levels are searched first, so a user level that shares a name with a game level
		// cannot be reached here.
		if (data == null)
			data = levelList.userLevels.Find(l => l.levelName == name);
		if (data == null)
			return;

		////////////////////////////
		/// Destroy current level
		////////////////////////////

		foreach (Transform child in gameWorld.transform)
			GameObject.Destroy(child.gameObject);

		//////////////////////
		/// Load Prefabs
		//////////////////////

		foreach (LevelElement e in data.elements)
		{
			////////////////////////////
			/// Load prefab
			////////////////////////////

			GameObject loadObject = Resources.Load(e.prefab) as GameObject;

			// Position and rotation are in world space, while the scale set below is relative to
			// gameWorld.
			GameObject obj = Instantiate(loadObject, e.position, e.rotation, gameWorld.transform);
			obj.transform.localScale = e.scale;

			// Each prefab needs a SerializableElement so it can restore its own state from e.
			obj.GetComponent<SerializableElement>().AfterLoad(e);
		}



		loadLevelUi.SetActive(false);
	}

	////////////////////////////////////
	/// GET LEVELS
	////////////////////////////////////

	private void CreateButtons()
	{
		// Destroy runs at the end of the frame, so the old buttons still exist while the new ones
		// are added.
		foreach (Transform child in loadLevelUi.transform)
			GameObject.Destroy(child.gameObject);

		LevelList levelList = LevelList.LoadFromFile();
		foreach (LevelData level in levelList.gameLevels)
		{
			Button b = Instantiate(loadLevelButtonPrefab).GetComponent<Button>();
			// Passing false keeps the prefab's local layout values instead of its world position.
			b.transform.SetParent(loadLevelUi.transform, false);
			b.name = level.levelName;
			b.GetComponentInChildren<Text>().text = level.levelName;
		}

		foreach (LevelData level in levelList.userLevels)
		{
			Button b = Instantiate(loadLevelButtonPrefab).GetComponent<Button>();
			b.transform.SetParent(loadLevelUi.transform, false);
			b.name = level.levelName;
			b.GetComponentInChildren<Text>().text = level.levelName;
		}
	}
}
