// Stand-in host part (no engine counterpart): the host sets input, screen, platform and connection, and reads the cursor the game set.
namespace UnityEngine {
	public static partial class EngineHost {
		// Input set here is seen from the next frame on.
		public static void SetKey (KeyCode key, bool down) { Input.SetKey (key, down); }
		public static void SetMouse (Vector3 position) { Input.SetMouse (position); }
		public static void SetMouseButton (bool down) { Input.SetMouseButton (down); }
		// Touches last until replaced: the next frames carry them on as Stationary, and drop Ended ones.
		public static void SetTouches (params Touch[] touches) { Input.SetTouches (touches); }
		public static void SetAxis (string name, float value) { Input.SetAxis (name, value); }

		public static void SetScreen (int width, int height) { Screen.Set (width, height); }

		public static void SetPlatform (RuntimePlatform platform) { Application.platformValue = platform; }
		public static void SetInternet (NetworkReachability reachability) { Application.reachabilityValue = reachability; }

		public static Texture2D CursorTexture { get { return Cursor.texture; } }
	}
}
