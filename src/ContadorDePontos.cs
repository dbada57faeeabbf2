/*
 * Counts each Particle entering its trigger, adds a point on the shared GameManager and destroys
 * the particle.
 */
using UnityEngine;

public class ContadorDePontos : MonoBehaviour {

	public int atingidos; 

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.CompareTag ("Particle")) {
			atingidos += 1;
			GameManager.gameManager.AddPonto ();

			Destroy (other.gameObject);
		}

	}
}
