/*
 * Plays the game scene built by Host.Build before each test, feeding key presses, empty frames and
 * counted waits as strings. It checks the cannon, its shots, the atoms, scoring and scene changes
 * through what is left in the scene. Frame counts become seconds through Host.Step, and Hour moves
 * the process's local time so the day and night choices can be tested.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The start's scene, played with the tests' own input.
public class GameTests {

	public GameTests () { Host.Build (); }

	/// <summary>
	/// Gives degrees counter-clockwise from world up: an up vector of (-sin 25°, cos 25°) gives 25.
	/// </summary>
	static double Angle (Vector3 up) { return Math.Atan2 (-up.x, up.y) * 180 / Math.PI; }

	static int Particles () { return GameObject.FindGameObjectsWithTag ("Particle").Length; }

	// Sets the local hour through the time zone.
	static void Hour (int hour) {
		// The offset falls in -12..11 hours from UTC. For example, at 10 UTC, asking for 7 gives
		// (7 - 10 + 36) % 24 - 12 = -3. Etc/GMT names flip the sign, so -3 becomes Etc/GMT+3,
		// three hours behind UTC. Clearing the cache makes the local zone read TZ again.
		int offset = (hour - DateTime.UtcNow.Hour + 36) % 24 - 12;
		Environment.SetEnvironmentVariable ("TZ", "Etc/GMT" + (offset <= 0 ? "+" : "-") + Math.Abs (offset));
		TimeZoneInfo.ClearCachedData ();
	}

	[Fact]
	public void ArrowsTurnTheCannonAndItsExits () {
		Transform exit = Host.shooter.transform.Cast<Transform> ().First ();
		// Ten presses give 25 degrees, 2.5 per press, and the exit child turns with the cannon.
		for (int i = 0; i < 10; i++)
			Host.Play ("LeftArrow");
		Assert.Equal (25, Angle (Host.shooter.transform.up), 3);
		Assert.Equal (25, Angle (exit.up), 3);
		Assert.Equal (-0.393, exit.position.x, 3);
		Assert.Equal (-3.631, exit.position.y, 3);
		Host.Play ("RightArrow 400 300");
		Assert.Equal (22.5, Angle (exit.up), 3);
	}

	[Fact]
	public void SpaceShootsOnceAtEachExit () {
		// Four presses tilt the cannon 10 degrees, which is π/18, so each shot leaves at speed 6
		// along the tilted up.
		for (int i = 0; i < 4; i++)
			Host.Play ("LeftArrow");
		Host.Play ("Space");
		Host.Play ("");
		GameObject[] shot = GameObject.FindGameObjectsWithTag ("Particle");
		Assert.Equal (2, shot.Length);
		foreach (GameObject particle in shot) {
			Assert.Equal (-6 * Math.Sin (Math.PI / 18), particle.GetComponent<Rigidbody2D> ().velocity.x, 3);
			Assert.Equal (6 * Math.Cos (Math.PI / 18), particle.GetComponent<Rigidbody2D> ().velocity.y, 3);
		}
		Assert.Equal (1, Host.shooter.GetComponent<AudioSource> ().playCount);
		// A second Space right away makes no shot and no sound.
		Host.Play ("Space");
		Assert.Equal (2, Particles ());
		Assert.Equal (1, Host.shooter.GetComponent<AudioSource> ().playCount);
	}

	[Fact]
	public void HitAtomsExplodeIntoParticles () {
		Atomo[] atoms = Object.FindObjectsOfType<Atomo> ();
		Host.Play ("wait 200");
		Assert.Equal (3, Object.FindObjectsOfType<Atomo> ().Length);

		Host.Play ("Space");
		int frames = 0;
		for (; atoms[0] && frames < 400; frames++)
			Host.Play ("");
		// The first atom must be gone between 3.2 and 3.5 seconds after the shot.
		Assert.InRange (frames * Host.Step, 3.2, 3.5);
		Assert.Equal (0, atoms[0].transform.childCount);
		Assert.Equal (1, atoms[0].GetComponent<AudioSource> ().playCount);
		Host.Play ("");
		GameObject[] spawned = GameObject.FindGameObjectsWithTag ("Particle");
		Assert.Equal (3, spawned.Length);
		// Each piece leaves at a speed of (ln 2 + 1) × 3, about 5.08.
		foreach (GameObject particle in spawned)
			Assert.Equal ((Math.Log (2) + 1) * 3, particle.GetComponent<Rigidbody2D> ().velocity.magnitude, 3);

		// The especial atom at x -3, hit by the particle going left.
		for (int i = 0; atoms[2] && i < 400; i++)
			Host.Play ("");
		Assert.Equal (3, GameObject.FindGameObjectsWithTag ("Particle").Count (p => p.transform.position.x < -1.5));
	}

	[Fact]
	public void ParticlesReachingTheCounterScore () {
		Host.Play ("Space");
		// Within 70 frames both shots reach the counter, which counts them, adds them to the
		// manager's points and shows 2.
		Host.Play ("wait 70");
		Assert.Equal (0, Particles ());
		Assert.Equal (2, Object.FindObjectsOfType<ContadorDePontos> ()[0].atingidos);
		Assert.Equal (2, GameManager.gameManager.pontos);
		Assert.Equal ("2", Host.score.GetComponent<Text> ().text);
	}

	[Fact]
	public void ParticlesLeavingTheViewAreDestroyed () {
		Host.Play ("Space");
		// Both shots still exist after 60 frames and are gone by 80.
		Host.Play ("wait 60");
		Assert.Equal (2, Particles ());
		Host.Play ("wait 20");
		Assert.Equal (0, Particles ());
	}

	[Fact]
	public void DayAndNightLoadTheirResources () {
		// Hour 7 counts as day, and hour 6, checked after the next rebuild, counts as night.
		Hour (7);
		Host.Build ();
		Host.Play ("");
		Transform bgm = GameObject.Find ("BGM").transform;
		Assert.Equal ("BGMDia", bgm.Cast<Transform> ().Single ().name);
		Assert.Equal ("diafundo", GameObject.Find ("Cenario").transform.Cast<Transform> ().Single ().name);
		Assert.Contains (Host.shooter.transform.Cast<Transform> (), t => t.name == "diacanhao");

		// Moving to hour 20 switches the music on the next frame without a rebuild.
		Hour (20);
		Host.Play ("");
		Assert.Equal ("BGMNoite", bgm.Cast<Transform> ().Single ().name);

		Hour (6);
		Host.Build ();
		Host.Play ("");
		Assert.Equal ("noitefundo", GameObject.Find ("Cenario").transform.Cast<Transform> ().Single ().name);
		Assert.Contains (Host.shooter.transform.Cast<Transform> (), t => t.name == "noitecanhao");
	}

	[Fact]
	public void OneGameManagerAndOneMusicOutliveTheScene () {
		Host.Play ("");
		// A second object holding both components is destroyed within a frame, while the first
		// ones carry on into scene 2 and the shooter does not.
		GameObject second = new GameObject ("Second", typeof(GameManager), typeof(BGMAudio));
		Host.Play ("");
		Assert.False (second);
		SceneManager.LoadScene (2);
		Assert.Equal ("GameManager", GameManager.gameManager.name);
		Assert.Equal ("BGM", BGMAudio.bgma.name);
		Assert.False (Host.shooter);
	}

	[Fact]
	public void MenuLoadsItsScenes () {
		ButtonListener menu = new GameObject ("Menu", typeof(ButtonListener)).GetComponent<ButtonListener> ();
		// Each menu action is paired with the build index it loads.
		foreach ((Action load, int scene) in new (Action, int)[] { (menu.NewGame, 2), (menu.Continue, 2), (menu.MainMenu, 1), (menu.LevelEditor, 4), (menu.Credits, 3) }) {
			load ();
			Assert.Equal (scene, SceneManager.GetActiveScene ().buildIndex);
		}
	}
}
