using UnityEngine;

/// <summary>
/// Draws a wall as a GUI line between two points and gives it edge and polygon colliders.
/// </summary>
public class LevelWall : SerializableElement {

	public Vector2 position1;
	public Vector2 position2;
	public Vector3 worldPosition1;
	public Vector3 worldPosition2; 
	
	Vector2 screenPosition1;
	Vector2 screenPosition2;
	
	public GameObject wallPrefab; //This has a EdgeCollider2D, that has 2 physical materials to prevent particles bounce and such. AKA the border of the game.
	private GameObject wallInstance;
	
	private static Texture2D _pointTexture;

	public bool loadedFromDisk;
	
	public static Texture2D PointTexture
	{
		get
		{
			if (_pointTexture == null)
			{
				_pointTexture = new Texture2D(1, 1);
				_pointTexture.SetPixel(0, 0, Color.blue);
				_pointTexture.Apply();
			}
			return _pointTexture;
		}
	}
	
	void Start () {
		if (!loadedFromDisk) {
			worldPosition1 = Camera.main.ScreenToWorldPoint (position1);
			worldPosition2 = Camera.main.ScreenToWorldPoint (position2);
		}

		InstantiatePrefab ();
		Create2DCollision ();
	}

	private Vector3 getWorldTransformPosition(Vector3 worldPosition1, Vector3 worldPosition2)
	{
		return Vector3.Min (worldPosition1, worldPosition2);
	}

	public override void AfterLoad(LevelElement element)
	{
		loadedFromDisk = true;
		worldPosition1 = element.worldPosition1;
		worldPosition2 = element.worldPosition2;
	}

	void InstantiatePrefab()
	{
	}
	
	void OnGUI()
	{
		var point1 = worldPosition1;
		var point2 = worldPosition2;

		point1.y = -point1.y;
		point2.y = -point2.y; //fix the coordinates system inverted in Unity


		Vector3 P1 = Camera.main.WorldToScreenPoint (point1);
		Vector3 P2 = Camera.main.WorldToScreenPoint (point2);

		DrawLine (P1, P2, 5);
	}
	
	void DrawLine(Vector2 start, Vector2 end, int width)
	{
		Vector2 d = end - start;

		if (d.SqrMagnitude() < 0.01) {
			Destroy(this.gameObject);//a line can't be zero small
			return;
		}
		// Atan only spans -90..90, so left-pointing lines get 180 added: d (-1,1) gives -45, then
		// 135.
		float a = Mathf.Rad2Deg * Mathf.Atan (d.y / d.x);

		if (d.x < 0) {
			a+=180;
		}

		// width / 2 is integer division: width 5 gives 2, so the strip covers y-2 to y+3.
		int halfWidth = (int) Mathf.Ceil(width / 2);

		GUIUtility.RotateAroundPivot (a, start); //This is to take the angle calculated aroung the start position.
		GUI.DrawTexture (new Rect (start.x, start.y - halfWidth, d.magnitude, width), PointTexture);

		// RotateAroundPivot changes GUI.matrix, so it is undone before later GUI draws.
		GUIUtility.RotateAroundPivot (-a,start);

	}

	private void Create2DCollision()
	{
		EdgeCollider2D collider2D = GetComponent<EdgeCollider2D> ();
		// Points are in this object's local space, so world values line up only while the
		// transform stays at the origin, unrotated and unscaled.
		collider2D.points = new Vector2[]{worldPosition1, worldPosition2};

		/*
		 * To be explained: Because the physics engine of Unity is discrete instead of continuous, when the particle hit the wall, its collider2D detects
		 * the collision only when hitting and going a bit inside the wall, instead of only tocching the wall, which generates a bugged collision, causing the
		 * particle to be pushed over the wall. 
		 * To fix this, an extra collider with no 'thikness' is created. This collider is a actual polygon created with the vertices of the wall, with a small bias
		 * both on x and y. This way, the bumps are a little bit bigger, and the physics' engine detects is collision whild the particle is still touching the wall, fixing the 
		 * bug. No physical material is also applied.
		 */
		PolygonCollider2D polCollider = GetComponentInChildren<PolygonCollider2D>();
		Vector2[] colliderVertices = new Vector2[]{new Vector2(worldPosition1.x - 1, worldPosition1.y),new Vector2(worldPosition1.x + 1, worldPosition1.y), new Vector2 (worldPosition2.x + 1, worldPosition2.y), new Vector2 (worldPosition2.x - 1, worldPosition2.y)};
		// Needs a PolygonCollider2D on this object or a child; path 0 is replaced.
		polCollider.SetPath (0, colliderVertices);
	}
}
