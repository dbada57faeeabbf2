/*
 * Spawns the night background from hour 20 through hour 6 of local time, and the day one
 * otherwise, as a child placed at this object's position.
 */
using UnityEngine;

public class Cenario : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GameObject fundo;

		if (System.DateTime.Now.Hour <= 6 || System.DateTime.Now.Hour >= 20) {
			fundo = (GameObject)Instantiate (Resources.Load ("noitefundo"), this.transform.position, this.transform.rotation);
		} else {
			fundo = (GameObject)Instantiate (Resources.Load ("diafundo"), this.transform.position, this.transform.rotation);
		}

		fundo.transform.SetParent (this.transform);
	}
	
}
