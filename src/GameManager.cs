/*
 * Keeps the first instance alive across scene loads through the static gameManager, destroys any
 * later duplicate in Awake, and holds the running point total.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	public static GameManager gameManager;  
	
	private bool noite;
	public int pontos;
	
	void Awake()
	{
		if (!gameManager) {
			gameManager = this; 
			DontDestroyOnLoad(this.gameObject);
		} else {
			Destroy(this.gameObject);
		}
	} //ele chama antes do start()

	public void AddPonto()
	{
		pontos++;
	}

}
