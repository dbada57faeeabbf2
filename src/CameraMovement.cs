/*
 * Pans the main camera while the right mouse button is held, but only when the event-system
 * raycast finds no UI element under the pointer.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class CameraMovement : MonoBehaviour {

	Vector3 lastPosition;
	public float mouseSensitivity = 1.0f;
	
	void Start () {
	}
	
	//This part can stay like this so the camera can be more smooth. Update() still afecting gameplay.
	void LateUpdate () {
		// Recording the position at the press keeps the first frame's delta at zero instead of
		// measuring from a stale position.
		if (Input.GetMouseButtonDown (1)){
			lastPosition = Input.mousePosition;
		}
		
		if (Input.GetMouseButton (1) && rayCastEventSystemFromMouse().Count == 0) {
			Vector3 mouseMovement = mouseSensitivity * (Input.mousePosition - lastPosition);
			
			Vector3 lastCamPosition = Camera.main.transform.position;
			
			Vector3 camMovement = new Vector3(lastCamPosition.x + mouseMovement.x, lastCamPosition.y + mouseMovement.y, lastCamPosition.z);
			// Lerping by Time.deltaTime applies only that fraction of the scaled mouse delta each
			// frame. For example, a 10-pixel drag at 60 fps moves the camera about 0.17 units.
			Vector3 lerpedVector = Vector3.Lerp(lastCamPosition,camMovement,Time.deltaTime);
			
			Camera.main.transform.position = lerpedVector;
			lastPosition = Input.mousePosition;
		}

		if(Input.GetKey(KeyCode.D))
		{
			Debug.Log(Camera.main.ScreenToWorldPoint(Input.mousePosition));
		}

	}
	
	private List<RaycastResult> rayCastEventSystemFromMouse() {
		PointerEventData eventData = new PointerEventData (EventSystem.current);
		List<RaycastResult> results = new List<RaycastResult>();
		
		eventData.position = Input.mousePosition;
		EventSystem.current.RaycastAll(eventData, results);
		
		return results;
	}
}
