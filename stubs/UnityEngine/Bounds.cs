// Stand-in for the Unity engine's Bounds: an axis-aligned box (centre and extents).
namespace UnityEngine {
	public struct Bounds {
		Vector3 c, e;

		public Bounds (Vector3 center, Vector3 size) { c = center; e = size * 0.5f; }

		public Vector3 center { get { return c; } }
		public Vector3 extents { get { return e; } }
		public Vector3 size { get { return e * 2f; } }
		public Vector3 min { get { return c - e; } }
		public Vector3 max { get { return c + e; } }
	}
}
