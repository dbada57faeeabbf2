/*
 * Links its button to loading the level named by the button's object name, which LevelLoader sets.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelLoaderButton : MonoBehaviour
{
	private void Awake()
	{
		Button myButton = GetComponent<Button>();
		LevelLoader levelLoader = GameObject.Find("Level Loader").GetComponent<LevelLoader>();
		myButton.onClick.AddListener(delegate { levelLoader.Load(myButton.name); });
	}
}
