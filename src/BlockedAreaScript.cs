/*
 * Marks a rectangular area given by two corner points, drawing it as a translucent box with a
 * border in OnGUI and giving it a matching BoxCollider2D. The corners come in one of two ways: as
 * screen positions, which Start converts to world space, or as world positions copied by
 * AfterLoad. AfterLoad has to run before Start so that loadedFromDisk skips that conversion. Start
 * then moves the object to the component-wise minimum corner, and the collider is offset by half
 * its size so it spans from there to the opposite corner.
 */
using UnityEngine;

public class BlockedAreaScript : SerializableElement {
	public Vector2 position1;
	public Vector2 position2;
	public Vector3 worldPosition1;
	public Vector3 worldPosition2; 
	
	Vector2 screenPosition1;
	Vector2 screenPosition2;
	public bool loadedFromDisk;

	/// <summary>
	/// One shared 1x1 texture is built on first access and reused for every fill and border, with
	/// GUI.color tinting it each time.
	/// </summary>
	private static Texture2D _redTexture;
	
	public static Texture2D RedTexture
	{
		get
		{
			if (_redTexture == null)
			{
				_redTexture = new Texture2D(1, 1);
				_redTexture.SetPixel(0, 0, Color.red);
			    _redTexture.Apply();
			}
			return _redTexture;
		}
	}

	// Use this for initialization
	void Start () {
		if (!loadedFromDisk) {
			worldPosition1 = Camera.main.ScreenToWorldPoint (position1);
			worldPosition2 = Camera.main.ScreenToWorldPoint (position2);
		}

		this.transform.position = getWorldTransformPosition (worldPosition1, worldPosition2);
		Create2DCollision ();
	}

	public override void AfterLoad(LevelElement element)
	{
		loadedFromDisk = true;
		worldPosition1 = element.worldPosition1;
		worldPosition2 = element.worldPosition2;
	}

	private Vector3 getWorldTransformPosition(Vector3 worldPosition1, Vector3 worldPosition2)
	{
		return Vector3.Min (worldPosition1, worldPosition2);
	}

	public void OnGUI()
	{
		screenPosition1 = Camera.main.WorldToScreenPoint (worldPosition1);
		screenPosition2 = Camera.main.WorldToScreenPoint (worldPosition2);

		Rect rect = GetScreenRect(screenPosition1, screenPosition2);
		DrawScreenRect (rect, new Color (0.8f,0.8f,0.95f, 0.25f));
		DrawScreenRectBorder (rect ,2,new Color(0.8f,0.8f,0.95f));
	}

	public static Rect GetScreenRect(Vector3 screenPosition1, Vector3 screenPosition2)
	{
		// GUI space has y growing downward, so screen y is flipped before taking min and max. For
		// example, on a 600-pixel-high screen a point at y 100 becomes 500.
		screenPosition1.y = Screen.height - screenPosition1.y;
		screenPosition2.y = Screen.height - screenPosition2.y;
		
		Vector3 topLeft = Vector3.Min (screenPosition1, screenPosition2);
		Vector3 bottomRight = Vector3.Max (screenPosition1, screenPosition2);

		return Rect.MinMaxRect (topLeft.x, topLeft.y, bottomRight.x, bottomRight.y);	
	}

	public static void DrawScreenRectBorder(Rect rect, float thickness, Color color)
	{
		// Draws four strips of the given thickness (top, left, right, bottom), all inside the
		// rectangle's edges.
		DrawScreenRect (new Rect(rect.xMin, rect.yMin, rect.width, thickness), color);
		DrawScreenRect (new Rect(rect.xMin, rect.yMin, thickness, rect.height), color);
		DrawScreenRect (new Rect(rect.xMax - thickness, rect.yMin, thickness, rect.height), color);
		DrawScreenRect (new Rect(rect.xMin, rect.yMax - thickness, rect.width, thickness), color);
	}

	public static void DrawScreenRect(Rect rect, Color color)
	{
		GUI.color = color;
		GUI.DrawTexture (rect, RedTexture);

		// Without this reset, every later GUI draw in the frame would keep the tint.
		GUI.color = Color.white; //reseta pra poder colocar outras coisas em outra cor
	}

	private void Create2DCollision()
	{
		BoxCollider2D collider2D = GetComponent<BoxCollider2D> ();
		collider2D.size = new Vector2 (Mathf.Abs (worldPosition1.x - worldPosition2.x), Mathf.Abs (worldPosition1.y - worldPosition2.y));
		// The transform sits at the min corner, so offsetting by half the size centers the box
		// between both corners. For example, corners (0,0) and (4,2) give size (4,2) and offset
		// (2,1).
		collider2D.offset = collider2D.size/2; //offset é o novo centro do objeto
			
	}
}
