// Stands in for Unity's engine: its loop, input, time, log, saved preferences and scenes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine.EventSystems;

namespace UnityEngine {

	/// <summary>
	/// Not Unity's: what the host calls to play the scene, one frame at a time.
	/// </summary>
	public static class Engine {
		static GameObject dragged, pressed;
		static HashSet<GameObject> seen = new HashSet<GameObject> ();

		// Plays one frame of the given length with these keys and mouse buttons held.
		public static void Frame (float length, Vector3 mouse, params KeyCode[] held) {
			Time.deltaTime = length;
			Input.Hold (mouse, held);
			Pointer ();
			MonoBehaviour[] all = Object.FindObjectsOfType<MonoBehaviour> ();
			Play (all, "Start");
			Play (all, "FixedUpdate");
			Physics2D.Step (length);
			Play (all, "Update");
			Play (all, "LateUpdate");
			Play (all, "OnGUI");
			Render ();
			foreach (Object o in Object.doomed.ToArray ())
				Object.Kill (o);
			Object.doomed.Clear ();
		}

		// Empties the scene, kept objects too.
		public static void Clear () {
			foreach (Transform root in Transform.scene)
				Object.Kill (root.gameObject);
			Object.doomed.Clear ();
			Input.Hold (Input.mousePosition);
			dragged = pressed = null;
		}

		static void Play (MonoBehaviour[] all, string message) {
			foreach (MonoBehaviour b in all)
				if (b && b.gameObject.activeInHierarchy && b.started == (message != "Start")) {
					b.started = true;
					b.Call (message);
				}
		}

		// The event system's drags on UI, and the mouse messages of world objects under the pointer.
		static void Pointer () {
			PointerEventData data = new PointerEventData (EventSystem.current);
			data.position = Input.mousePosition;
			if (Input.GetMouseButtonDown (0)) {
				List<RaycastResult> results = new List<RaycastResult> ();
				EventSystem.current.RaycastAll (data, results);
				dragged = results.Select (r => r.gameObject).FirstOrDefault (g => g.GetComponent<IDragHandler> () != null);
				if (dragged)
					ExecuteEvents.Execute<IBeginDragHandler> (dragged, data, (h, d) => h.OnBeginDrag (d));
				RaycastHit2D hit = Physics2D.Raycast (Camera.main.ScreenToWorldPoint (Input.mousePosition), new Vector2 ());
				pressed = hit ? hit.collider.gameObject : null;
			} else if (Input.GetMouseButton (0) && dragged) {
				ExecuteEvents.Execute<IDragHandler> (dragged, data, (h, d) => h.OnDrag (d));
			}
			if (Input.GetMouseButton (0)) {
				if (pressed)
					pressed.SendMessage ("OnMouseDrag");
				return;
			}
			if (dragged)
				ExecuteEvents.Execute<IEndDragHandler> (dragged, data, (h, d) => h.OnEndDrag (d));
			if (pressed)
				pressed.SendMessage ("OnMouseUp");
			dragged = pressed = null;
		}

		// Sends OnBecameInvisible once when an object that has it leaves the main camera's view.
		static void Render () {
			Camera camera = Camera.main;
			if (!camera)
				return;
			foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour> ())
				if (b.Message ("OnBecameInvisible") != null) {
					Vector3 p = camera.WorldToScreenPoint (b.transform.position);
					if (p.x >= 0 && p.y >= 0 && p.x <= Screen.width && p.y <= Screen.height)
						seen.Add (b.gameObject);
					else if (seen.Remove (b.gameObject))
						b.gameObject.SendMessage ("OnBecameInvisible");
				}
		}
	}

	public enum KeyCode { D, L, Space, Delete, LeftArrow, RightArrow, LeftAlt, Mouse0, Mouse1 }

	public static class Input {
		public static Vector3 mousePosition;
		static HashSet<KeyCode> held = new HashSet<KeyCode> (), down = new HashSet<KeyCode> ();

		internal static void Hold (Vector3 mouse, params KeyCode[] keys) {
			mousePosition = mouse;
			down = new HashSet<KeyCode> (keys.Except (held));
			held = new HashSet<KeyCode> (keys);
		}

		public static bool GetKey (KeyCode key) { return held.Contains (key); }
		public static bool GetKeyDown (KeyCode key) { return down.Contains (key); }
		public static bool GetMouseButton (int button) { return GetKey (KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown (int button) { return GetKeyDown (KeyCode.Mouse0 + button); }
	}

	public static class Time {
		public static float deltaTime;
	}

	public static class Debug {
		// Unity's log: standard error here.
		public static void Log (object message) { Console.Error.WriteLine (message); }
	}

	/// <summary>
	/// Kept as JSON in the file that PLAYERPREFS names, by default PlayerPrefs.json in the working folder.
	/// </summary>
	public static class PlayerPrefs {
		static string path = Environment.GetEnvironmentVariable ("PLAYERPREFS") ?? "PlayerPrefs.json";
		static Dictionary<string, string> keys = File.Exists (path) ? JsonSerializer.Deserialize<Dictionary<string, string>> (File.ReadAllText (path)) : new Dictionary<string, string> ();

		public static bool HasKey (string key) { return keys.ContainsKey (key); }
		public static string GetString (string key) { return HasKey (key) ? keys[key] : ""; }
		public static void SetString (string key, string value) { keys[key] = value; }
		public static void DeleteAll () { keys.Clear (); }
		public static void Save () { File.WriteAllText (path, JsonSerializer.Serialize (keys)); }
	}

	// Public fields, handed on to System.Text.Json.
	public static class JsonUtility {
		static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public static string ToJson (object obj) { return JsonSerializer.Serialize (obj, obj.GetType (), options); }
		public static T FromJson<T> (string json) { return JsonSerializer.Deserialize<T> (json, options); }
	}
}

namespace UnityEngine.SceneManagement {

	public struct Scene {
		public int buildIndex;
	}

	public static class SceneManager {
		static int index;

		// The old scene's objects go, but those kept with DontDestroyOnLoad.
		public static void LoadScene (int sceneBuildIndex) {
			index = sceneBuildIndex;
			foreach (Transform root in Transform.scene)
				if (!root.gameObject.kept)
					Object.Kill (root.gameObject);
		}

		public static Scene GetActiveScene () { return new Scene { buildIndex = index }; }
	}
}
