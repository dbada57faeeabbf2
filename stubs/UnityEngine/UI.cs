// Stands in for Unity's engine: UI, events, GUI drawing and sound, with no device or renderer behind them.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine {

	// A screen-space overlay: UI positions are screen pixels.
	public class Canvas : Component {
	}

	// Centred on its position.
	public class RectTransform : Transform {
		public Vector2 sizeDelta;
	}

	public static class RectTransformUtility {
		/// <summary>
		/// The camera is ignored and the call always returns true with the screen point at the
		/// rect's depth. Unity projects the point onto the rect's plane, through the camera when
		/// one is given, and returns false when it cannot.
		/// </summary>
		public static bool ScreenPointToWorldPointInRectangle (RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint) {
			worldPoint = new Vector3 (screenPoint.x, screenPoint.y, rect.position.z);
			return true;
		}
	}

	public class AudioSource : Component {
		// Not Unity's: how often Play ran.
		public int playCount;

		// No sound ever lasts.
		public bool isPlaying { get { return false; } }

		public void Play () { playCount++; }
	}

	public class Texture2D : Object {
		public Texture2D (int width, int height) {
		}

		public void SetPixel (int x, int y, Color color) {
		}

		public void Apply () {
		}
	}

	public static class GUI {
		public static Color color;

		public static void DrawTexture (Rect position, Texture2D image) {
		}
	}

	public static class GUIUtility {
		public static void RotateAroundPivot (float angle, Vector2 pivotPoint) {
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Component {
		public string text;
	}

	public class Button : Component, ISubmitHandler {
		public ButtonClickedEvent onClick;

		public void OnSubmit (PointerEventData eventData) { onClick.Invoke (); }

		// A copied button keeps its own listeners.
		public struct ButtonClickedEvent {
			Action calls;

			public void AddListener (Action call) { calls += call; }
			public void Invoke () { if (calls != null) calls (); }
		}
	}
}

namespace UnityEngine.EventSystems {

	public interface IBeginDragHandler { void OnBeginDrag (PointerEventData eventData); }
	public interface IDragHandler { void OnDrag (PointerEventData eventData); }
	public interface IEndDragHandler { void OnEndDrag (PointerEventData eventData); }
	public interface ISubmitHandler { void OnSubmit (PointerEventData eventData); }

	public class PointerEventData {
		public Vector2 position;
		public Camera pressEventCamera;

		public PointerEventData (EventSystem eventSystem) {
		}
	}

	public struct RaycastResult {
		public GameObject gameObject;
	}

	public class EventSystem {
		public static EventSystem current = new EventSystem ();

		// The UI objects under the pointer, topmost first: a canvas's own rect is not one.
		public void RaycastAll (PointerEventData eventData, List<RaycastResult> raycastResults) {
			foreach (GameObject g in GameObject.Active ()) {
				RectTransform r = g.transform as RectTransform;
				if (r != null && g.GetComponent<Canvas> () == null && Mathf.Abs (eventData.position.x - r.position.x) * 2 <= r.sizeDelta.x && Mathf.Abs (eventData.position.y - r.position.y) * 2 <= r.sizeDelta.y)
					raycastResults.Insert (0, new RaycastResult { gameObject = g });
			}
		}
	}

	public static class ExecuteEvents {
		public delegate void EventFunction<T> (T handler, PointerEventData eventData);

		public static readonly EventFunction<ISubmitHandler> submitHandler = (h, d) => h.OnSubmit (d);

		/// <summary>
		/// Every component of type T gets the call, whether enabled or not. Unity's Execute skips
		/// behaviours that are not active and enabled.
		/// </summary>
		public static void Execute<T> (GameObject target, PointerEventData eventData, EventFunction<T> functor) {
			foreach (Component c in target.components.ToArray ())
				if (c is T)
					functor ((T)(object)c, eventData);
		}
	}
}
