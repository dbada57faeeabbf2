using UnityEngine;

/// <summary>
/// The "Particle" prefab's component; the spawner sets speed before Start sends it along its up.
/// </summary>
public class Particula : MonoBehaviour {

	public float speed;

	void Start () {
		GetComponent<Rigidbody2D> ().velocity = this.transform.up * speed;
	}
}
