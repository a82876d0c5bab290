// Stand-in for the Unity engine's Rect: an axis-aligned 2D rectangle (GUI and screen space).
namespace UnityEngine {
	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public float xMin { get { return System.Math.Min (x, x + width); } }
		public float xMax { get { return System.Math.Max (x, x + width); } }
		public float yMin { get { return System.Math.Min (y, y + height); } }
		public float yMax { get { return System.Math.Max (y, y + height); } }

		public bool Contains (Vector2 point) {
			return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
		}
		public bool Contains (Vector3 point) { return Contains (new Vector2 (point.x, point.y)); }
	}
}
