// Stands in for Unity's engine: the camera, 2D colliders and a plain physics step, with no bouncing and no solver.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Camera : Component {
		public float orthographicSize = 5;

		// The camera tagged MainCamera.
		public static Camera main {
			get {
				GameObject camera = GameObject.FindGameObjectWithTag ("MainCamera");
				return camera ? camera.GetComponent<Camera> () : null;
			}
		}

		// Orthographic: world units for one pixel of Screen.height.
		float unit { get { return 2 * orthographicSize / Screen.height; } }

		// z is the distance in front of the camera.
		public Vector3 ScreenToWorldPoint (Vector3 position) {
			Vector3 c = transform.position;
			return new Vector3 (c.x + (position.x - Screen.width / 2f) * unit, c.y + (position.y - Screen.height / 2f) * unit, c.z + position.z);
		}

		public Vector3 WorldToScreenPoint (Vector3 position) {
			Vector3 c = transform.position;
			return new Vector3 ((position.x - c.x) / unit + Screen.width / 2f, (position.y - c.y) / unit + Screen.height / 2f, position.z - c.z);
		}

		public Ray ScreenPointToRay (Vector3 position) { return new Ray (ScreenToWorldPoint (new Vector3 (position.x, position.y, 0)), new Vector3 (0, 0, 1)); }
	}

	public static class Screen {
		/// <summary>
		/// Fixed here; Unity reports the actual screen or window size.
		/// </summary>
		public static int width = 800, height = 600;
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public class Collider2D : Component {
		// The shape's corners in world space.
		internal virtual Vector2[] Shape () { return new Vector2[0]; }

		public bool OverlapPoint (Vector2 point) {
			Vector2[] s = Shape ();
			bool inside = false;
			for (int i = 0, j = s.Length - 1; i < s.Length; j = i++)
				if ((s[i].y > point.y) != (s[j].y > point.y) && point.x < s[i].x + (point.y - s[i].y) * (s[j].x - s[i].x) / (s[j].y - s[i].y))
					inside = !inside;
			return inside;
		}

		protected Vector2[] World (params Vector2[] points) { return Array.ConvertAll (points, p => (Vector2)transform.TransformPoint (p)); }
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2 (1, 1);
		public Vector2 offset;

		internal override Vector2[] Shape () {
			Vector2 h = size / 2;
			return World (new Vector2 (offset.x - h.x, offset.y - h.y), new Vector2 (offset.x + h.x, offset.y - h.y), new Vector2 (offset.x + h.x, offset.y + h.y), new Vector2 (offset.x - h.x, offset.y + h.y));
		}
	}

	public class PolygonCollider2D : Collider2D {
		Vector2[] path = new Vector2[0];

		public Vector2[] GetPath (int index) { return path; }
		public void SetPath (int index, Vector2[] points) { path = points; }

		internal override Vector2[] Shape () { return World (path); }
	}

	// A line: it holds no point.
	public class EdgeCollider2D : Collider2D {
		/// <summary>
		/// With no corners from Shape, an edge here never overlaps, triggers or stops a raycast,
		/// unlike Unity's edge colliders.
		/// </summary>
		public Vector2[] points;
	}

	public class Rigidbody2D : Component {
		/// <summary>
		/// No gravity acts here; Unity pulls a dynamic body down by default.
		/// </summary>
		public Vector2 velocity;
	}

	public struct RaycastHit2D {
		public Collider2D collider;

		public static implicit operator bool (RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D {
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)> ();

		// The first collider whose shape holds the ray's point.
		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction) {
			// direction is ignored here, unlike Unity, which casts along it.
			return new RaycastHit2D { collider = Array.Find (Object.FindObjectsOfType<Collider2D> (), c => c.OverlapPoint (origin)) };
		}

		// Moves every body by its velocity, and sends OnTriggerEnter2D to both objects when two colliders first overlap.
		internal static void Step (float length) {
			foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D> ())
				body.transform.position += (Vector3)(body.velocity * length);
			// Overlaps here send OnTriggerEnter2D with no Rigidbody2D or trigger flag needed and
			// no exit message, unlike Unity.
			Collider2D[] all = Object.FindObjectsOfType<Collider2D> ();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)> ();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++)
					if (Array.Exists (all[i].Shape (), all[j].OverlapPoint) || Array.Exists (all[j].Shape (), all[i].OverlapPoint)) {
						now.Add ((all[i], all[j]));
						if (!touching.Contains ((all[i], all[j]))) {
							all[i].gameObject.SendMessage ("OnTriggerEnter2D", all[j]);
							all[j].gameObject.SendMessage ("OnTriggerEnter2D", all[i]);
						}
					}
			touching = now;
		}
	}
}
