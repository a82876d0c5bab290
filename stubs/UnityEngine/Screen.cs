// Stand-in for the Unity engine's Screen: the size the host set (1280x720 by default), a fixed 160 dpi and the sleep timeout.
namespace UnityEngine {
	public static class Screen {
		static int widthValue = 1280, heightValue = 720;

		public static int width { get { return widthValue; } }
		public static int height { get { return heightValue; } }
		public static float dpi { get { return 160f; } }
		// -2 leaves sleeping to the system's setting.
		public static int sleepTimeout { get; set; } = -2;

		internal static void Set (int w, int h) {
			widthValue = w;
			heightValue = h;
		}

		// Also resets the other display-side values the host may read or the scripts set.
		internal static void ResetState () {
			Set (1280, 720);
			sleepTimeout = -2;
			Handheld.ResetState ();
			Cursor.ResetState ();
			RenderSettings.ResetState ();
		}
	}
}
