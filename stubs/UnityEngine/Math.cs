// Stands in for Unity's engine: the vector, rotation and number types that the scripts call.
using System;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) { this.x = x; this.y = y; }

		public float magnitude { get { return (float)Math.Sqrt (SqrMagnitude ()); } }
		public float SqrMagnitude () { return x * x + y * y; }

		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2 (a.x - b.x, a.y - b.y); }
		public static Vector2 operator * (Vector2 a, float d) { return new Vector2 (a.x * d, a.y * d); }
		public static Vector2 operator / (Vector2 a, float d) { return new Vector2 (a.x / d, a.y / d); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
	}

	public struct Vector3 {
		public float x, y, z;

		public static readonly Vector3 one = new Vector3 (1, 1, 1), up = new Vector3 (0, 1, 0);

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (float d, Vector3 a) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (Vector3 a, float d) { return d * a; }

		public static Vector3 Scale (Vector3 a, Vector3 b) { return new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z); }
		public static Vector3 Min (Vector3 a, Vector3 b) { return new Vector3 (Math.Min (a.x, b.x), Math.Min (a.y, b.y), Math.Min (a.z, b.z)); }
		public static Vector3 Max (Vector3 a, Vector3 b) { return new Vector3 (Math.Max (a.x, b.x), Math.Max (a.y, b.y), Math.Max (a.z, b.z)); }
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { return a + Math.Clamp (t, 0, 1) * (b - a); }

		/// <summary>
		/// Each part is printed in full here; Unity rounds each to a fixed number of decimals.
		/// </summary>
		public override string ToString () { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	/// <summary>
	/// Handed on to System.Numerics; Euler turns about z, then x, then y, as Unity does.
	/// </summary>
	public struct Quaternion {
		public float x, y, z, w;

		public static readonly Quaternion identity = new Quaternion { w = 1 };

		System.Numerics.Quaternion Numerics { get { return new System.Numerics.Quaternion (x, y, z, w); } }

		static Quaternion From (System.Numerics.Quaternion q) { return new Quaternion { x = q.X, y = q.Y, z = q.Z, w = q.W }; }

		public static Quaternion Euler (float x, float y, float z) { return From (System.Numerics.Quaternion.CreateFromYawPitchRoll (y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad)); }
		public static Quaternion Inverse (Quaternion q) { return From (System.Numerics.Quaternion.Inverse (q.Numerics)); }
		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) { return From (System.Numerics.Quaternion.Slerp (a.Numerics, b.Numerics, Math.Clamp (t, 0, 1))); }
		public static Quaternion operator * (Quaternion a, Quaternion b) { return From (a.Numerics * b.Numerics); }
		public static Vector3 operator * (Quaternion q, Vector3 v) {
			System.Numerics.Vector3 r = System.Numerics.Vector3.Transform (new System.Numerics.Vector3 (v.x, v.y, v.z), q.Numerics);
			return new Vector3 (r.X, r.Y, r.Z);
		}
	}

	public static class Mathf {
		public const float Deg2Rad = (float)(Math.PI / 180), Rad2Deg = (float)(180 / Math.PI);

		public static float Abs (float f) { return Math.Abs (f); }
		public static float Ceil (float f) { return (float)Math.Ceiling (f); }
		public static float Log (float f) { return (float)Math.Log (f); }
		public static float Atan (float f) { return (float)Math.Atan (f); }
	}

	public static class Random {
		static System.Random random = new System.Random ();

		// min to max - 1, and min when max is min.
		public static int Range (int min, int max) { return random.Next (min, max); }
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public float xMin { get { return x; } }
		public float yMin { get { return y; } }
		public float xMax { get { return x + width; } }
		public float yMax { get { return y + height; } }

		public static Rect MinMaxRect (float xmin, float ymin, float xmax, float ymax) { return new Rect (xmin, ymin, xmax - xmin, ymax - ymin); }
	}

	public struct Color {
		public float r, g, b, a;

		public static readonly Color red = new Color (1, 0, 0), white = new Color (1, 1, 1), blue = new Color (0, 0, 1);

		public Color (float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}
}
