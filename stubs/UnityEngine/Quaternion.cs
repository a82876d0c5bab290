// Stand-in for the Unity engine's Quaternion: rotations with Unity's Euler order (Z, then X, then Y; degrees).
using System.Globalization;

namespace UnityEngine {
	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

		public static Quaternion AngleAxis (float angle, Vector3 axis) {
			Vector3 n = axis.normalized;
			double half = angle * Mathf.Deg2Rad * 0.5;
			float s = (float)System.Math.Sin (half);
			return new Quaternion (n.x * s, n.y * s, n.z * s, (float)System.Math.Cos (half));
		}

		public static Quaternion Euler (float x, float y, float z) {
			return AngleAxis (y, Vector3.up) * AngleAxis (x, Vector3.right) * AngleAxis (z, Vector3.forward);
		}
		public static Quaternion Euler (Vector3 euler) { return Euler (euler.x, euler.y, euler.z); }

		// Read back from the rotation matrix R = Ry * Rx * Rz; each angle in 0..360.
		public Vector3 eulerAngles {
			get {
				Quaternion q = Normalized (this);
				float m02 = 2 * (q.x * q.z + q.w * q.y), m22 = 1 - 2 * (q.x * q.x + q.y * q.y);
				float m10 = 2 * (q.x * q.y + q.w * q.z), m11 = 1 - 2 * (q.x * q.x + q.z * q.z);
				float m12 = 2 * (q.y * q.z - q.w * q.x);
				float ex, ey, ez;
				if (System.Math.Abs (m12) < 0.999999f) {
					ex = (float)System.Math.Asin (-m12);
					ey = (float)System.Math.Atan2 (m02, m22);
					ez = (float)System.Math.Atan2 (m10, m11);
				} else {
					float m00 = 1 - 2 * (q.y * q.y + q.z * q.z), m20 = 2 * (q.x * q.z - q.w * q.y);
					ex = (m12 < 0 ? 0.5f : -0.5f) * Mathf.PI;
					ey = (float)System.Math.Atan2 (-m20, m00);
					ez = 0;
				}
				return new Vector3 (Wrap (ex * Mathf.Rad2Deg), Wrap (ey * Mathf.Rad2Deg), Wrap (ez * Mathf.Rad2Deg));
			}
		}

		static float Wrap (float a) {
			a %= 360f;
			if (a < 0) a += 360f;
			return a >= 360f ? 0 : a;
		}

		static Quaternion Normalized (Quaternion q) {
			float m = (float)System.Math.Sqrt (Dot (q, q));
			return m < 1e-6f ? identity : new Quaternion (q.x / m, q.y / m, q.z / m, q.w / m);
		}

		static float Dot (Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }

		public static Quaternion LookRotation (Vector3 forward) { return LookRotation (forward, Vector3.up); }
		public static Quaternion LookRotation (Vector3 forward, Vector3 upwards) {
			Vector3 f = forward.normalized;
			// A zero or near-zero forward vector gives identity here with no message. Unity also
			// returns identity but logs that the look rotation viewing vector is zero.
			if (f.sqrMagnitude < 1e-10f)
				return identity;
			Vector3 r = Vector3.Cross (upwards, f);
			if (r.sqrMagnitude < 1e-10f) {
				// up is parallel to forward: take the world axis least aligned with forward
				Vector3 a = System.Math.Abs (f.x) < 0.9f ? Vector3.right : Vector3.up;
				r = Vector3.Cross (Vector3.Cross (f, a), f);
			}
			r = r.normalized;
			Vector3 u = Vector3.Cross (f, r);
			// columns of the rotation matrix are r, u, f
			float m00 = r.x, m01 = u.x, m02 = f.x, m10 = r.y, m11 = u.y, m12 = f.y, m20 = r.z, m21 = u.z, m22 = f.z;
			float trace = m00 + m11 + m22;
			Quaternion q;
			if (trace > 0) {
				float s = (float)System.Math.Sqrt (trace + 1) * 2;
				q = new Quaternion ((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
			} else if (m00 > m11 && m00 > m22) {
				float s = (float)System.Math.Sqrt (1 + m00 - m11 - m22) * 2;
				q = new Quaternion (0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
			} else if (m11 > m22) {
				float s = (float)System.Math.Sqrt (1 + m11 - m00 - m22) * 2;
				q = new Quaternion ((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
			} else {
				float s = (float)System.Math.Sqrt (1 + m22 - m00 - m11) * 2;
				q = new Quaternion ((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
			}
			return Normalized (q);
		}

		public static Quaternion Inverse (Quaternion q) {
			float n = Dot (q, q);
			return n < 1e-12f ? identity : new Quaternion (-q.x / n, -q.y / n, -q.z / n, q.w / n);
		}

		public static float Angle (Quaternion a, Quaternion b) {
			float d = System.Math.Min (System.Math.Abs (Dot (Normalized (a), Normalized (b))), 1f);
			return d > 0.999999f ? 0 : (float)(System.Math.Acos (d) * 2 * Mathf.Rad2Deg);
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) { return SlerpUnclamped (a, b, Mathf.Clamp01 (t)); }

		static Quaternion SlerpUnclamped (Quaternion a, Quaternion b, float t) {
			a = Normalized (a);
			b = Normalized (b);
			float d = Dot (a, b);
			if (d < 0) {
				d = -d;
				b = new Quaternion (-b.x, -b.y, -b.z, -b.w);
			}
			float wa, wb;
			if (d > 0.9995f) {
				wa = 1 - t;
				wb = t;
			} else {
				double th = System.Math.Acos (d), s = System.Math.Sin (th);
				wa = (float)(System.Math.Sin ((1 - t) * th) / s);
				wb = (float)(System.Math.Sin (t * th) / s);
			}
			return Normalized (new Quaternion (a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb));
		}

		public static Quaternion RotateTowards (Quaternion from, Quaternion to, float maxDegreesDelta) {
			float angle = Angle (from, to);
			if (angle == 0)
				return to;
			return SlerpUnclamped (from, to, System.Math.Min (1f, maxDegreesDelta / angle));
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			// v' = v + 2w(u x v) + 2u x (u x v), u = (x, y, z)
			Vector3 u = new Vector3 (q.x, q.y, q.z);
			Vector3 t = 2 * Vector3.Cross (u, v);
			return v + q.w * t + Vector3.Cross (u, t);
		}

		public override string ToString () {
			return string.Format (CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
		}
	}
}
