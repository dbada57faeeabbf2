/*
 * Drags a world object with the mouse, easing it toward the cursor each drag frame, and destroys
 * it if it is released over a UI element after a drag. A drag that starts over UI is ignored, but
 * once a drag is under way it continues even while the pointer crosses UI.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class DraggableGameObject : MonoBehaviour {

    bool wasDragging;

    //Just like a OnClick
    public void OnMouseDrag()
    {
        if (!this.wasDragging && rayCastEventSystemFromMouse().Count > 0)
        {
			return; //I wouldn't need this, but now it makes the mouse work on both sides
        }

		Vector3 mousePos = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 1f);

		Vector3 mouseInWorldCoordinates = Camera.main.ScreenToWorldPoint (mousePos);
		// Lerp clamps t to 1, so at 60 fps (t = 75/60 = 1.25) the object snaps to the cursor; it
		// only trails behind below 75 fps.
		Vector3 smootherMovement = Vector3.Lerp (this.gameObject.transform.position, mouseInWorldCoordinates, 75f * Time.deltaTime);
        this.gameObject.transform.position = smootherMovement;

		this.wasDragging = true;
    }

	public void OnMouseUp()
	{
		if (wasDragging) {
			if (rayCastEventSystemFromMouse ().Count > 0) {
				Destroy (this.gameObject);
			}
		}
		// Cleared on every release so the next press starts with the over-UI check again.
		wasDragging = false;
	}
		
	private List<RaycastResult> rayCastEventSystemFromMouse()
	{
		PointerEventData eventData = new PointerEventData (EventSystem.current);
		List< RaycastResult > results = new List<RaycastResult> (); 

		eventData.position = Input.mousePosition;
		EventSystem.current.RaycastAll (eventData, results);

		return results;
	}
}
