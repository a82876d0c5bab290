// Stand-in for the Unity engine's immediate-mode GUI and Gizmos: nothing is drawn; a button answers the mouse (GUI y grows downward from the top).
namespace UnityEngine {
	public static class GUI {
		// True when mouse button 0 went up inside the rect this frame.
		public static bool Button (Rect position, string text) {
			Vector3 mouse = Input.mousePosition;
			return Input.MouseButtonUpThisFrame && position.Contains (new Vector2 (mouse.x, Screen.height - mouse.y));
		}

		public static void Label (Rect position, string text) { }

		public static void DrawTexture (Rect position, Texture image) { }
	}

	public static class Gizmos {
		public static Color color = Color.white;

		public static void DrawCube (Vector3 center, Vector3 size) { }
		public static void DrawSphere (Vector3 center, float radius) { }
		public static void DrawWireSphere (Vector3 center, float radius) { }
	}
}
