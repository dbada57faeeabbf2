using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Needs an object tagged "Manager" holding a GameManager; redraws the score every frame.
/// </summary>
public class ScoreText : MonoBehaviour {

	private GameManager manager;

	private Text text;

	// Use this for initialization
	void Start () {
		var gm = GameObject.FindGameObjectWithTag ("Manager");
		this.manager = gm.GetComponentInChildren<GameManager>();

		this.text = this.gameObject.GetComponentInChildren<Text>();
	
	}
	
	// Update is called once per frame
	void Update () {
		this.text.text = manager.pontos + "";
		
	}
}
