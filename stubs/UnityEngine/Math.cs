// Stand-in for Unity's math types: Vector2, Vector3, Quaternion and Random.
using System;
using System.Globalization;

namespace UnityEngine {
	/// <summary>
	/// Only some of Unity's Vector2 members exist in this stub. Unity's Vector2 also has zero,
	/// magnitude, normalized, addition, subtraction and more.
	/// </summary>
	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}
		public static Vector2 up { get { return new Vector2 (0, 1); } }
		public static Vector2 operator * (Vector2 v, float f) { return new Vector2 (v.x * f, v.y * f); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }
		public static Vector2 Lerp (Vector2 a, Vector2 b, float t) {
			t = Math.Clamp (t, 0, 1);
			return new Vector2 (a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z = 0) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 down { get { return new Vector3 (0, -1, 0); } }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : new Vector3 (); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 v, float f) { return new Vector3 (v.x * f, v.y * f, v.z * f); }
		public static Vector3 operator * (float f, Vector3 v) { return v * f; }
		public static Vector3 operator / (Vector3 v, float f) { return new Vector3 (v.x / f, v.y / f, v.z / f); }
		public static float Dot (Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross (Vector3 a, Vector3 b) {
			return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}
		// Turns current toward target by at most maxRadiansDelta, and its length by at most
		// maxMagnitudeDelta.
		public static Vector3 RotateTowards (Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta) {
			float cm = current.magnitude, tm = target.magnitude;
			float length = cm + Math.Clamp (tm - cm, -maxMagnitudeDelta, maxMagnitudeDelta);
			if (cm < 1e-5f || tm < 1e-5f) {
				return current + (target - current).normalized * Math.Min ((target - current).magnitude, maxMagnitudeDelta);
			}
			Vector3 from = current / cm, to = target / tm;
			float dot = Math.Clamp (Dot (from, to), -1, 1);
			if (Math.Acos (dot) <= maxRadiansDelta) {
				return to * length;
			}
			Vector3 side = (to - from * dot).normalized;
			return (from * (float)Math.Cos (maxRadiansDelta) + side * (float)Math.Sin (maxRadiansDelta)) * length;
		}
		public override string ToString () {
			return string.Format (CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}
		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }
		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Vector3 u = new Vector3 (q.x, q.y, q.z);
			Vector3 t = Vector3.Cross (u, v) * 2;
			return v + t * q.w + Vector3.Cross (u, t);
		}
		// Degrees, applied about z, then x, then y.
		public static Quaternion Euler (float x, float y, float z) {
			double r = Math.PI / 360;
			double cx = Math.Cos (x * r), sx = Math.Sin (x * r), cy = Math.Cos (y * r), sy = Math.Sin (y * r);
			double cz = Math.Cos (z * r), sz = Math.Sin (z * r);
			return new Quaternion ((float)(cy * sx * cz + sy * cx * sz), (float)(sy * cx * cz - cy * sx * sz),
				(float)(cy * cx * sz - sy * sx * cz), (float)(cy * cx * cz + sy * sx * sz));
		}
		public Vector3 eulerAngles {
			get {
				double ex = Math.Asin (Math.Clamp (-2 * (y * z - w * x), -1, 1));
				double ey = Math.Atan2 (2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
				double ez = Math.Atan2 (2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				return new Vector3 (Degrees (ex), Degrees (ey), Degrees (ez));
			}
		}
		static float Degrees (double radians) {
			return (float)((radians * 180 / Math.PI + 360) % 360);
		}
		// The rotation whose z axis is forward and whose y axis lies toward Vector3.up.
		public static Quaternion LookRotation (Vector3 forward) {
			Vector3 f = forward.normalized;
			if (f.magnitude < 0.5f) {
				return identity;
			}
			Vector3 r = Vector3.Cross (Vector3.up, f).normalized;
			if (r.magnitude < 0.5f) {
				r = new Vector3 (1, 0, 0);
			}
			Vector3 u = Vector3.Cross (f, r);
			float trace = r.x + u.y + f.z;
			if (trace > 0) {
				float s = (float)Math.Sqrt (trace + 1) * 2;
				return new Quaternion ((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
			}
			if (r.x > u.y && r.x > f.z) {
				float s = (float)Math.Sqrt (1 + r.x - u.y - f.z) * 2;
				return new Quaternion (s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			}
			if (u.y > f.z) {
				float s = (float)Math.Sqrt (1 + u.y - r.x - f.z) * 2;
				return new Quaternion ((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
			}
			float s2 = (float)Math.Sqrt (1 + f.z - r.x - u.y) * 2;
			return new Quaternion ((f.x + r.z) / s2, (f.y + u.z) / s2, s2 / 4, (r.y - u.x) / s2);
		}
	}

	public static class Random {
		static System.Random random = new System.Random ();
		public static void InitState (int seed) {
			random = new System.Random (seed);
		}
		// max excluded
		public static int Range (int min, int max) {
			return max > min ? random.Next (min, max) : min;
		}
		// both ends included
		public static float Range (float min, float max) {
			return min + (max - min) * (float)(random.Next () / (double)(int.MaxValue - 1));
		}
	}
}
