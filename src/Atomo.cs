using UnityEngine;

public class Atomo : MonoBehaviour {

	public bool especial;
	public float maxExplosionDelay = 3f;
	private float explosionDelay;
	private int hitCount;

	private AudioSource audioExplosion;

	private bool isDestroying; //If the Atomo exploded and is destroying itself. Used to wait before DESTROY for the end of the explosion audio

	private ParticlePool pool;

	void Start () {
		explosionDelay = maxExplosionDelay;
		this.audioExplosion = this.GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		// The countdown starts only after a particle hit pulls explosionDelay below
		// maxExplosionDelay, and it stops once isDestroying is set.
		if(explosionDelay < maxExplosionDelay &&  !this.isDestroying)
		{	
			if(explosionDelay <= 0)
				Explode();

			explosionDelay -= Time.deltaTime;
			print("arrumando o currentDelay para " + explosionDelay);
		}

		if (this.isDestroying && !audioExplosion.isPlaying) {
			Destroy(this.gameObject);
		}

	}


	private void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject.CompareTag("Particle"))
		{
			hitCount+=1;

			if(explosionDelay >= maxExplosionDelay)
				explosionDelay -= Time.deltaTime;
		}
	}

	private void Explode()
	{
		int particlesSpawned = 0;

		foreach(Transform child in this.transform)
		{
			// Random.Range(0, n) returns 0..n-1, and 0 when n is 0, so the first four exits
			// always fire on a special atom.
			int rand = Random.Range(0,particlesSpawned);

			if(child.CompareTag("ShootExit"))
			{
				if (!this.especial || rand < 3) {

					GameObject particle = (GameObject) Instantiate (Resources.Load ("Particle"), child.position, child.rotation);
					particle.SetActive (false);
					Particula p = particle.GetComponent<Particula> ();
					// Uses the natural log of the hit count: 1 hit gives speed 3, and 3 hits give
					// about 6.3.
					p.speed = (Mathf.Log (hitCount) + 1) * 3;
					particle.SetActive (true);
					particlesSpawned ++;
				}
			}
		
			Destroy(child.gameObject); //destroy every child object of the atom
		}

		this.audioExplosion.Play ();
		this.isDestroying = true;

	}

}
