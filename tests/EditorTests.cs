/*
 * Checks the level editor in the scene that Host.Build sets up before each test, by playing frames
 * of input written as strings: a key or mouse button with a screen point, a bare point, or
 * nothing. The asserted positions tie screen pixels to world units: screen (400, 420) is world (0,
 * 2) and (160, 420) is (-4, 2), so sixty pixels make one unit along x. A level saved through
 * LevelList is opened from the panel, and loading it replaces the world's children.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The level editor's parts in the start's scene, played with the tests' own input.
public class EditorTests {

	public EditorTests () { Host.Build (); }

	/// <summary>
	/// Button 0 is held at the start point, then held at the end point, then the end point comes
	/// with no button, so the drag begins, moves and ends over three frames.
	/// </summary>
	static void Drag (float x1, float y1, float x2, float y2) {
		Host.Play ("Mouse0 " + x1 + " " + y1);
		Host.Play ("Mouse0 " + x2 + " " + y2);
		Host.Play (x2 + " " + y2);
	}

	[Fact]
	public void PaletteSpawnsOneCopyThatDragsAgain () {
		// The palette sits at screen (40, 560). The world has 6 children before this drop, so 7
		// means exactly one copy.
		Drag (40, 560, 400, 420);
		Assert.Equal (7, Host.world.transform.childCount);
		Transform copy = Host.world.transform.Cast<Transform> ().Last ();
		Assert.NotNull (copy.GetComponent<Atomo> ());
		Assert.Equal (0, copy.position.x, 3);
		Assert.Equal (2, copy.position.y, 3);

		// Without a parent the copy lands on the Canvas, and dragging it moves it.
		DraggableLevelElement palette = GameObject.Find ("Palette").GetComponent<DraggableLevelElement> ();
		palette.parent = null;
		palette.instantiatedGameObject = palette.gameObject;
		Transform canvas = GameObject.Find ("Canvas").transform;
		Drag (40, 560, 200, 200);
		Transform ui = canvas.Cast<Transform> ().Last ();
		// UI objects keep screen pixels, so the copy stands exactly at the drop point.
		Assert.Equal (new Vector3 (200, 200, 0), ui.position);
		Drag (200, 200, 300, 250);
		Assert.Equal (new Vector3 (300, 250, 0), ui.position);
		Assert.Equal (5, canvas.childCount);
	}

	[Fact]
	public void BlockFollowsTheMouseAndGoesWhenDroppedOnUi () {
		GameObject block = GameObject.Find ("Block");
		// The block is picked up at (100, 480) and dropped at (160, 420), which maps to world (-4,
		// 2).
		Drag (100, 480, 160, 420);
		Assert.Equal (-4, block.transform.position.x, 3);
		Assert.Equal (2, block.transform.position.y, 3);
		// Once dropped, a drag that starts over UI leaves the block alone.
		Transform alert = GameObject.Find ("Alert").transform;
		// The alert now covers the drag's start point, so the block under it is not picked up and
		// survives a drop on the palette at (40, 560).
		alert.position = new Vector3 (160, 420, 0);
		Drag (160, 420, 40, 560);
		Assert.True (block);
		// With the alert moved off to (740, 40), the same drag picks the block up and drops it
		// over the palette, which destroys it.
		alert.position = new Vector3 (740, 40, 0);
		Drag (160, 420, 40, 560);
		Assert.False (block);
	}

	[Fact]
	public void DeleteRemovesTheMarkedElementUnderTheMouse () {
		// Neither point removes anything: the world keeps the 6 children the scene starts with.
		Host.Play ("Delete 400 200");
		Host.Play ("Delete 400 580");
		Host.Play ("");
		Assert.Equal (6, Host.world.transform.childCount);
		// In the scene as built, the block is under (100, 480), so this press removes it.
		Host.Play ("Delete 100 480");
		Assert.False (GameObject.Find ("Block"));
		Host.Play ("");
		Host.Play ("Delete 673 127");
		Assert.False (GameObject.Find ("Wall"));
	}

	[Fact]
	public void BlockedAreaStandsAtItsLowerLeftCorner () {
		Host.Play ("");
		BlockedAreaScript area = Object.FindObjectsOfType<BlockedAreaScript> ()[0];
		// The area stands at its lower-left corner, and its collider is offset by half of its
		// 2-by-1 size, so it reaches up and right from there.
		Assert.Equal (-5, area.transform.position.x, 3);
		Assert.Equal (-4.333, area.transform.position.y, 3);
		BoxCollider2D box = area.GetComponent<BoxCollider2D> ();
		Assert.Equal (2, box.size.x, 3);
		Assert.Equal (1, box.size.y, 3);
		Assert.Equal (1, box.offset.x, 3);
		Assert.Equal (0.5, box.offset.y, 3);
		// Corners (50, 500) and (10, 100) take x and y from the smaller coordinates, 10 and 100,
		// and width and height from the differences, 40 and 400.
		Assert.Equal (new Rect (10, 100, 40, 400), BlockedAreaScript.GetScreenRect (new Vector3 (50, 500, 0), new Vector3 (10, 100, 0)));
	}

	[Fact]
	public void WallGetsItsCollidersAndAWallOfOnePointGoes () {
		Host.Play ("");
		LevelWall wall = Object.FindObjectsOfType<LevelWall> ()[0];
		Vector2[] edge = wall.GetComponent<EdgeCollider2D> ().points;
		Assert.Equal (new[] { 2.667f, -4, 6, -2.333f }, new[] { edge[0].x, edge[0].y, edge[1].x, edge[1].y }.Select (f => (float)System.Math.Round (f, 3)));
		Vector2[] path = wall.GetComponentInChildren<PolygonCollider2D> ().GetPath (0);
		Assert.Equal (new[] { 1.667f, 3.667f, 7, 5 }, path.Select (p => (float)System.Math.Round (p.x, 3)));

		// A fresh wall with both ends on the same screen point has no length and is gone after one
		// frame.
		LevelWall point = Object.Instantiate (Resources.Load ("Wall") as GameObject).GetComponent<LevelWall> ();
		point.position1 = point.position2 = new Vector2 (300, 300);
		Host.Play ("");
		Assert.False (point);
	}

	[Fact]
	public void CameraPansOverTheWorldOnly () {
		Transform camera = Camera.main.transform;
		Host.Play ("Mouse1 400 300");
		Host.Play ("Mouse1 500 300");
		Assert.Equal (2, camera.position.x, 3);
		// The right-button drag starts over the palette at (40, 560), so the camera does not pan
		// and x stays at 2.
		Host.Play ("Mouse1 40 560");
		Host.Play ("Mouse1 60 560");
		Assert.Equal (2, camera.position.x, 3);
	}

	static LevelElement Element (string prefab, float x, float y) {
		// Each field takes its value from x or y, so loaded transforms can be checked: rotation is
		// x degrees about z, scale is y on every axis, the first end is (x, y) and the second end
		// is fixed at (2, 3).
		return new LevelElement { prefab = prefab, position = new Vector3 (x, y, 0), rotation = Quaternion.Euler (0, 0, x), scale = new Vector3 (y, y, y), worldPosition1 = new Vector3 (x, y, 0), worldPosition2 = new Vector3 (2, 3, 0) };
	}

	[Fact]
	public void PanelListsStoredLevelsAndLoadsOne () {
		LevelList levels = new LevelList ();
		levels.AddGameLevel (new LevelData { levelName = "One" });
		levels.gameLevels[0].elements.AddRange (new[] { Element ("Atom", 1, 2), Element ("Wall", -2, 1), Element ("Area", 4, 1) });
		levels.AddUserLevel (new LevelData { levelName = "Two" });
		levels.AddUserLevel (new LevelData { levelName = "One" });
		levels.SaveToFile ();

		// Game levels are listed before user levels, each in the order added, so a name used in
		// both lists shows twice.
		Host.Play ("LeftAlt L");
		Assert.Equal (new[] { "One", "Two", "One" }, Host.panel.transform.Cast<Transform> ().Select (t => t.name));
		Host.Play ("click One");
		Assert.False (Host.panel.activeInHierarchy);
		Transform[] loaded = Host.world.transform.Cast<Transform> ().ToArray ();
		// Only the three stored elements remain, in stored order; the scene's own children are
		// gone.
		Assert.Equal (new[] { "Atom", "Wall", "Area" }, loaded.Select (t => t.name));
		Assert.Equal (new Vector3 (1, 2, 0), loaded[0].position);
		Assert.Equal (Quaternion.Euler (0, 0, 1), loaded[0].rotation);
		Assert.Equal (new Vector3 (2, 2, 2), loaded[0].localScale);
		Assert.Equal (new Vector2 (-2, 1), loaded[1].GetComponent<EdgeCollider2D> ().points[0]);
		// The area stored with ends (4, 1) and (2, 3) stands at its lower-left corner, (2, 1).
		Assert.Equal (new Vector3 (2, 1, 0), loaded[2].position);

		// No level is named Three, so the world keeps the three loaded elements.
		GameObject.Find ("Level Loader").GetComponent<LevelLoader> ().Load ("Three");
		Host.Play ("");
		Assert.Equal (3, Host.world.transform.childCount);
	}
}
