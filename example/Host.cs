// Does Unity's part: registers the prefabs as blank placeholders, builds the scene and plays a frame for each typed line.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host {

	// One frame, Unity's fixed step.
	public const float Step = 0.02f;
	/// <summary>
	/// Set only by Build and read by Status, so Status needs Build to have run first.
	/// </summary>
	public static GameObject shooter, world, panel, score;
	/// <summary>
	/// The last mouse position, kept across lines that don't give exactly two numbers; 400, 300 is
	/// the centre of the 800 by 600 screen, which the camera maps to world (0, 0).
	/// </summary>
	static Vector3 mouse;

	static GameObject Make (string name, Transform parent, float x, float y, params Type[] components) {
		GameObject g = new GameObject (name, components);
		g.transform.SetParent (parent);
		g.transform.localPosition = new Vector3 (x, y, 0);
		return g;
	}

	// UI positions and sizes are screen pixels.
	static GameObject Ui (GameObject canvas, string name, float x, float y, float width, float height, params Type[] components) {
		// RectTransform is appended so that the new object's transform is a RectTransform, which
		// the cast below needs.
		GameObject g = Make (name, canvas.transform, x, y, components.Append (typeof(RectTransform)).ToArray ());
		((RectTransform)g.transform).sizeDelta = new Vector2 (width, height);
		return g;
	}

	/// <summary>
	/// angle turns the exit about z: 90 turns its up from (0, 1) to (-1, 0), so the atom's side
	/// exits at x -0.6 and 0.6 each face away from its centre.
	/// </summary>
	static void Exit (GameObject owner, float x, float y, float angle) {
		GameObject exit = Make ("ShootExit", owner.transform, x, y);
		exit.tag = "ShootExit";
		exit.transform.localRotation = Quaternion.Euler (0, 0, angle);
	}

	public static void Build () {
		Engine.Clear ();
		mouse = new Vector3 (400, 300, 0);

		// Prefabs sit outside the scene, so their components get no Awake, OnEnable or frame
		// messages and scene searches skip them; only copies made by Instantiate run.
		GameObject particle = Resources.Add ("Particle", typeof(Particula), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(DestruidorParticula));
		particle.tag = "Particle";
		particle.GetComponent<BoxCollider2D> ().size = new Vector2 (0.2f, 0.2f);
		foreach (string name in new[] { "BGMDia", "BGMNoite" })
			Resources.Add (name, typeof(AudioSource));
		foreach (string name in new[] { "diafundo", "noitefundo", "diacanhao", "noitecanhao" })
			Resources.Add (name);
		GameObject atom = Resources.Add ("Atom", typeof(Atomo), typeof(BoxCollider2D), typeof(AudioSource), typeof(SerializableElement));
		Exit (atom, 0, 0.6f, 0);
		Exit (atom, -0.6f, 0, 90);
		Exit (atom, 0.6f, 0, -90);
		GameObject button = Resources.Add ("LevelButton", typeof(RectTransform), typeof(Button), typeof(LevelLoaderButton));
		Make ("Text", button.transform, 0, 0, typeof(Text));
		GameObject wallPrefab = Resources.Add ("Wall", typeof(LevelWall), typeof(EdgeCollider2D), typeof(DeletableElement));
		Make ("Bias", wallPrefab.transform, 0, 0, typeof(PolygonCollider2D));
		GameObject areaPrefab = Resources.Add ("Area", typeof(BlockedAreaScript), typeof(BoxCollider2D), typeof(DeletableElement));

		// With orthographic size 5 on a 600 pixel high screen, one pixel is 1/60 unit, so the view
		// spans x -6.67 to 6.67 and y -5 to 5.
		GameObject camera = Make ("Main Camera", null, 0, 0, typeof(Camera), typeof(CameraMovement), typeof(DeleteController));
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3 (0, 0, -10);
		Make ("GameManager", null, 0, 0, typeof(GameManager)).tag = "Manager";
		Make ("BGM", null, 0, 0, typeof(BGMAudio));
		Make ("Cenario", null, 0, 0, typeof(Cenario));
		shooter = Make ("Shooter", null, 0, -4, typeof(Disparador), typeof(AudioSource));
		shooter.tag = "Shooter";
		Exit (shooter, -0.2f, 0.5f, 0);
		Exit (shooter, 0.2f, 0.5f, 0);
		// 14 units wide, just over the 13.3 the view spans, across the top at y 4.5.
		Make ("Contador", null, 0, 4.5f, typeof(ContadorDePontos), typeof(BoxCollider2D)).GetComponent<BoxCollider2D> ().size = new Vector2 (14, 1);

		// Atoms at x 0 (in the line of fire), 3 and -3 (especial); a block to drag, a wall and a blocked area.
		world = Make ("Game World", null, 0, 0);
		// The copy is woken inside Instantiate, so its Awake and OnEnable run before especial is
		// set; only code from Start on, which runs in the first frame, sees the value.
		foreach (float x in new[] { 0f, 3f, -3f })
			Object.Instantiate (atom, new Vector3 (x, -1, 0), Quaternion.identity, world.transform).GetComponent<Atomo> ().especial = x < 0;
		Make ("Block", world.transform, -5, 3, typeof(DraggableGameObject), typeof(DeletableElement), typeof(BoxCollider2D));
		LevelWall wall = Object.Instantiate (wallPrefab, new Vector3 (), Quaternion.identity, world.transform).GetComponent<LevelWall> ();
		wall.position1 = new Vector2 (560, 60);
		wall.position2 = new Vector2 (760, 160);
		BlockedAreaScript area = Object.Instantiate (areaPrefab, new Vector3 (), Quaternion.identity, world.transform).GetComponent<BlockedAreaScript> ();
		area.position1 = new Vector2 (100, 100);
		area.position2 = new Vector2 (220, 40);

		GameObject canvas = Make ("Canvas", null, 0, 0, typeof(RectTransform), typeof(Canvas));
		ButtonListener listener = Ui (canvas, "Alert", 740, 40, 100, 50, typeof(ButtonListener), typeof(Button)).GetComponent<ButtonListener> ();
		listener.alertButton = true;
		// The delegate captures the local listener; a "click Alert" line reaches it through
		// onClick.Invoke in Play.
		listener.GetComponent<Button> ().onClick.AddListener (delegate { listener.OnButtonClicked (0); });
		score = Ui (canvas, "Score", 60, 570, 0, 0, typeof(ScoreText), typeof(Text));
		panel = Ui (canvas, "Load Level Panel", 400, 300, 300, 300);
		DraggableLevelElement palette = Ui (canvas, "Palette", 40, 560, 60, 60, typeof(DraggableLevelElement)).GetComponent<DraggableLevelElement> ();
		palette.instantiatedGameObject = atom;
		palette.parent = world;
		LevelLoader loader = Make ("Level Loader", null, 0, 0, typeof(LevelLoader)).GetComponent<LevelLoader> ();
		loader.gameWorld = world;
		loader.loadLevelButtonPrefab = button;
	}

	// A line names what is held in its frame, key names and the mouse position; "wait N" plays N frames
	// with nothing held, and "click NAME" clicks that button.
	public static void Play (string line) {
		// Empty entries are dropped, so a run of spaces splits like one.
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		List<KeyCode> held = new List<KeyCode> ();
		List<float> numbers = new List<float> ();
		int frames = 1;
		// "wait 50" plays 50 frames, one second at 0.02 each, with no key held, since held stays
		// empty.
		if (line.StartsWith ("wait "))
			frames = int.Parse (words[1]);
		else if (line.StartsWith ("click ")) {
			// The name is everything after "click ", spaces included; Find sees active objects
			// only, and when no button is found the click is skipped but the frame still plays.
			GameObject button = GameObject.Find (line.Substring (6));
			if (button)
				button.GetComponent<Button> ().onClick.Invoke ();
		} else {
			// Numbers are tried before key names, so "Mouse0 400 300" holds the left button with
			// the mouse at 400, 300; Enum.TryParse is case-sensitive here, so "space" is dropped.
			foreach (string word in words) {
				float number;
				KeyCode key;
				if (float.TryParse (word, out number))
					numbers.Add (number);
				else if (Enum.TryParse (word, out key))
					held.Add (key);
			}
		}
		if (numbers.Count == 2)
			mouse = new Vector3 (numbers[0], numbers[1], 0);
		// Input counts a key as down only in the first frame it is held, so a key named on two
		// lines in a row is down once.
		for (int i = 0; i < frames; i++)
			Engine.Frame (Step, mouse, held.ToArray ());
	}

	public static string Status () {
		Vector3 up = shooter.transform.up;
		// The angle is measured from straight up, counterclockwise positive: an up of (-1, 0)
		// gives atan2(1, 0), 90. The counts take active scene objects only, so the Particle and
		// Atom prefabs are never among them.
		string status = string.Format ("angle {0:0.0} particles {1} atoms {2} score {3} world {4}", Math.Atan2 (-up.x, up.y) * 180 / Math.PI,
			GameObject.FindGameObjectsWithTag ("Particle").Length, Object.FindObjectsOfType<Atomo> ().Length, score.GetComponent<Text> ().text, world.transform.childCount);
		if (panel.activeInHierarchy)
			status += " panel: " + string.Join (", ", panel.transform.Cast<Transform> ().Select (t => t.name));
		return status;
	}

	static void Main () {
		Build ();
		// Runs until standard input ends; an empty line still plays one frame.
		for (string line; (line = Console.ReadLine ()) != null; ) {
			Play (line);
			Console.WriteLine (Status ());
		}
	}
}
