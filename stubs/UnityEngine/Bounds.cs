// Stand-in for the Unity engine's Bounds: an axis-aligned box (centre and extents) with point and ray tests.
namespace UnityEngine {
	public struct Bounds {
		Vector3 c, e;

		public Bounds (Vector3 center, Vector3 size) { c = center; e = size * 0.5f; }

		public Vector3 center { get { return c; } set { c = value; } }
		public Vector3 extents { get { return e; } set { e = value; } }
		public Vector3 size { get { return e * 2f; } set { e = value * 0.5f; } }
		public Vector3 min { get { return c - e; } }
		public Vector3 max { get { return c + e; } }

		public bool Contains (Vector3 p) {
			Vector3 lo = min, hi = max;
			return p.x >= lo.x && p.x <= hi.x && p.y >= lo.y && p.y <= hi.y && p.z >= lo.z && p.z <= hi.z;
		}

		public void Encapsulate (Vector3 point) {
			Vector3 lo = min, hi = max;
			SetMinMax (new Vector3 (System.Math.Min (lo.x, point.x), System.Math.Min (lo.y, point.y), System.Math.Min (lo.z, point.z)),
				new Vector3 (System.Math.Max (hi.x, point.x), System.Math.Max (hi.y, point.y), System.Math.Max (hi.z, point.z)));
		}
		public void Encapsulate (Bounds bounds) {
			Encapsulate (bounds.min);
			Encapsulate (bounds.max);
		}

		void SetMinMax (Vector3 lo, Vector3 hi) {
			e = (hi - lo) * 0.5f;
			c = lo + e;
		}

		static float At (Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }

		// Slab test; distance is along the ray to the entry point, 0 when the origin is inside.
		public bool IntersectRay (Ray ray, out float distance) {
			distance = 0;
			Vector3 o = ray.origin, d = ray.direction, lo = min, hi = max;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++) {
				float oi = At (o, i), di = At (d, i), li = At (lo, i), top = At (hi, i);
				if (System.Math.Abs (di) < 1e-8f) {
					if (oi < li || oi > top)
						return false;
					continue;
				}
				float t1 = (li - oi) / di, t2 = (top - oi) / di;
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				if (t1 > near) near = t1;
				if (t2 < far) far = t2;
				if (near > far || far < 0)
					return false;
			}
			distance = near > 0 ? near : 0;
			return true;
		}
	}
}
