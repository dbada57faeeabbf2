using UnityEngine;

/// <summary>
/// Persists across scenes as a single instance; a second copy destroys itself in Awake.
/// </summary>
public class BGMAudio : MonoBehaviour {

	public static BGMAudio bgma;

	private bool noite;

	void Awake()
	{
		if (!bgma) {
			bgma = this; //agora o bgma é uma variavel que ta atribuida a um objeto do tipo BGMAudio que é uma instância do BGMAudio. A variavel bgma que contém o script BGMAudio dentro. 
			DontDestroyOnLoad (this.gameObject);
		} else {
			//Se tiver uma variavel bgma que já tenha um BGMAudio dentro, se já tiver um objeto de BGMAudio, ele destroi o outro objeto.
			Destroy (this.gameObject);
		}
	} //ele chama antes do start()

	// Use this for initialization
	void Start () {
		// Night is hours 0-6 and 20-23, and day is 7-19; Cenario and Disparador use the same
		// split.
		noite = System.DateTime.Now.Hour <= 6 || System.DateTime.Now.Hour >= 20;

		ChangeAudio ();
	
	}
	
	// Update is called once per frame
	void Update () {
		if (noite && System.DateTime.Now.Hour > 6 && System.DateTime.Now.Hour < 20) {
			noite = false;
			ChangeAudio ();
		} else if (!noite && (System.DateTime.Now.Hour <= 6 || System.DateTime.Now.Hour >= 20)) {
			noite = true;
			ChangeAudio ();
		}
	}

	void ChangeAudio()
	{
		// Removes the current track before adding the new one, so only one plays.
		foreach (Transform child in this.transform) {
			AudioSource soundeffect = child.gameObject.GetComponentInChildren<AudioSource> ();
		
			if (soundeffect) {
				Destroy (child.gameObject);
			}
		}

		GameObject bgcanhao;

		if (this.noite) {
			bgcanhao = (GameObject)Instantiate (Resources.Load ("BGMNoite"), this.transform.position, this.transform.rotation);
		} else {
			bgcanhao = (GameObject)Instantiate (Resources.Load ("BGMDia"), this.transform.position, this.transform.rotation);
		}

		bgcanhao.transform.SetParent (this.transform);
	}

}
