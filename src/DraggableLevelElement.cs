/*
 * Lets a palette entry be dragged out of a UI canvas to spawn a copy of instantiatedGameObject,
 * which then follows the pointer. When a drag starts on the palette entry (the base object), it
 * spawns the copy under the canvas, or under parent if that is set. It also marks any
 * DraggableLevelElement on the copy as non-base, so dragging the copy later moves it instead of
 * spawning another. OnDrag keeps positioning whatever m_draggableGameObject captured until
 * OnEndDrag clears it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DraggableLevelElement :MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		//CANVAS
		private GameObject m_draggableGameObject;

		//GAMEOBJECT TO SPAWN
		public GameObject instantiatedGameObject;
		public GameObject parent;

		private bool baseObject = true;

		public void OnBeginDrag(PointerEventData eventData)
		{
			Canvas canvas = this.GetComponentInParent<Canvas> ();

			// Outside a canvas nothing is captured, so the OnDrag calls that follow do nothing.
			if (canvas == null) {
				return;
			}

        
			if (this.baseObject) {
				if (this.parent == null) {
					m_draggableGameObject = Instantiate (instantiatedGameObject);
					m_draggableGameObject.transform.SetParent (canvas.transform, false);
				} else {
					m_draggableGameObject = Instantiate (instantiatedGameObject, parent.transform.position, Quaternion.identity);
					m_draggableGameObject.transform.SetParent (parent.transform, false);
				}

				// Making it the last sibling renders the new copy on top of the other children.
				m_draggableGameObject.transform.SetAsLastSibling ();

				DraggableLevelElement draggable = m_draggableGameObject.GetComponent<DraggableLevelElement> ();

				if (draggable) {
					draggable.baseObject = false;
				}
			} else {
				m_draggableGameObject = this.gameObject;
			}

			SetDraggedPosition (eventData);
		}


		public void OnDrag(PointerEventData data) {
			if (m_draggableGameObject != null) {
				SetDraggedPosition (data);
			}
		}

		public void OnEndDrag(PointerEventData data) {
			if (m_draggableGameObject != null) {
				m_draggableGameObject = null;
			}
		}

		private void SetDraggedPosition(PointerEventData data) {

		if (this.parent == null) {
			RectTransform draggingRectTransform = m_draggableGameObject.GetComponent<RectTransform> ();
			RectTransform canvasRectTransform = this.GetComponentInParent<Canvas> ().GetComponent<RectTransform> ();

			Vector3 globalMousePos;
			// The pointer is projected onto the canvas plane; if it misses that plane, the
			// previous position is kept.
			if (RectTransformUtility.ScreenPointToWorldPointInRectangle (canvasRectTransform, data.position, data.pressEventCamera, out globalMousePos)) {
				draggingRectTransform.position = globalMousePos;
			}
		} else {
			Transform draggingTransform = m_draggableGameObject.GetComponent<Transform> ();

			// A screen point with z 0 maps to the camera's own depth, so subtracting the camera's
			// z places the object at world z 0. For example, with the camera at z -10: -10 - (-10)
			// = 0.
			draggingTransform.position = Camera.main.ScreenToWorldPoint (data.position)
				- new Vector3(0, 0, Camera.main.transform.position.z);
		}
	}

}
