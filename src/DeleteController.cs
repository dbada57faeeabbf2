/*
 * When Delete is pressed, casts a 2D ray from the mouse position and destroys the hit object if it
 * carries DeletableElement.
 */
using UnityEngine;

public class DeleteController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Delete)) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit2D raycast = Physics2D.Raycast(ray.origin, ray.direction);
			if(raycast && raycast.collider != null )
			{
				GameObject raycastCollider = raycast.collider.gameObject;
				if(raycastCollider.GetComponent<DeletableElement>() != null)
				{
					Destroy( raycast.collider.gameObject );
				}
				else if(raycastCollider.GetComponentInParent<DeletableElement>() != null)
				{
					// When the marker is found on an ancestor rather than on the hit object, the
					// hit object's direct parent is destroyed together with its children.
					Destroy( raycast.collider.gameObject.transform.parent.gameObject );
				}
			}
			
		}
	}
}
