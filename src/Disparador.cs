/*
 * Builds the day or night cannon as a child at z -1, chosen by the same hour ranges as the
 * background. FixedUpdate turns the shooter with the arrow keys. Shoot plays the shot sound and
 * spawns a Particle at each ShootExit child with this speed, counting every particle against
 * shootLimit.
 */
using UnityEngine;

public class Disparador : MonoBehaviour {

	public float speed = 6f;
	private int shotParticles;
	public int shootLimit = 1;
	private ParticlePool pool;

	public AudioSource audio;

	// Use this for initialization
	void Start () {
		GameObject canhao;
		Vector3 pos = new Vector3(this.transform.position.x, this.transform.position.y, -1); 

		if (System.DateTime.Now.Hour <= 6 || System.DateTime.Now.Hour >= 20) {
			canhao = (GameObject)Instantiate (Resources.Load ("noitecanhao"), pos, this.transform.rotation);
		} else {
			canhao = (GameObject)Instantiate (Resources.Load ("diacanhao"), pos, this.transform.rotation);
		}



		canhao.transform.SetParent (this.transform);

		this.audio = this.GetComponent<AudioSource> ();
	}
	
	// Update is called once per frame
	void Update () { 

	}

	void FixedUpdate()
	{
		Quaternion newRotation = this.transform.rotation;

		if (Input.GetKey (KeyCode.LeftArrow)) {	
			// Slerping halfway toward a 5-degree step turns the shooter about 2.5 degrees per
			// FixedUpdate, so the turn rate follows the fixed timestep, not the frame rate.
			newRotation *= Quaternion.Euler(0, 0, 5);
			this.transform.rotation = Quaternion.Slerp(this.transform.rotation, newRotation, 0.5f);
		}
		else if (Input.GetKey (KeyCode.RightArrow)) {
			newRotation *= Quaternion.Euler(0, 0, -5);
			this.transform.rotation = Quaternion.Slerp(this.transform.rotation, newRotation, 0.5f);
		}
	}

	public void Shoot()
	{
		// The limit is checked once per call, and then every ShootExit fires. For example, with
		// shootLimit 1 and three exits, one call spawns three particles and every later call does
		// nothing.
		if (shotParticles < shootLimit) {
			this.audio.Play();


			foreach (Transform child in transform) {
				if (child.CompareTag ("ShootExit")) {
					GameObject particle = (GameObject) Instantiate (Resources.Load ("Particle"), child.position, child.rotation);
					particle.GetComponent<Particula> ().speed = this.speed;
					shotParticles++;
				}
			}
		}
	}
}
