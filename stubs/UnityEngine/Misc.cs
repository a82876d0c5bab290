// Stand-in for the Unity engine's Handheld, Cursor and RenderSettings (values held, nothing shown) and the small enums and constants the scripts use.
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// Only some members are declared here, numbered from zero, so their integer values differ from
	/// Unity's, where OSXEditor is 0 and WindowsPlayer is 2.
	/// </summary>
	public enum RuntimePlatform { WindowsPlayer, WindowsEditor, OSXEditor, IPhonePlayer, Android, BB10Player }

	public enum SystemLanguage { English, French, Spanish, German, Italian, Russian, Japanese, Korean, Chinese }

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public enum FogMode { Linear }

	public enum CursorMode { Auto }

	public enum FullScreenMovieControlMode { CancelOnInput }

	public sealed class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class Handheld {
		internal static bool activityIndicator;
		internal static readonly List<string> movies = new List<string> ();

		public static void StartActivityIndicator () { activityIndicator = true; }
		public static void StopActivityIndicator () { activityIndicator = false; }

		// No movie is shown: it is recorded and counts as played to its end at once.
		public static bool PlayFullScreenMovie (string path, Color bgColor, FullScreenMovieControlMode controlMode) {
			movies.Add (path);
			return true;
		}

		internal static void ResetState () {
			activityIndicator = false;
			movies.Clear ();
		}
	}

	public static class Cursor {
		internal static Texture2D texture;

		/// <summary>
		/// Only the texture is kept. The hotspot and cursor mode are ignored, while Unity uses the
		/// hotspot as the click point.
		/// </summary>
		public static void SetCursor (Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { Cursor.texture = texture; }

		internal static void ResetState () { texture = null; }
	}

	public static class RenderSettings {
		public static bool fog;
		public static Color fogColor;
		public static FogMode fogMode;
		public static float fogDensity, fogStartDistance, fogEndDistance;
		public static Color ambientLight;
		public static Material skybox;
		public static float haloStrength, flareStrength, flareFadeSpeed;

		internal static void ResetState () {
			fog = false;
			fogColor = ambientLight = default (Color);
			fogMode = FogMode.Linear;
			fogDensity = fogStartDistance = fogEndDistance = 0f;
			skybox = null;
			haloStrength = flareStrength = flareFadeSpeed = 0f;
		}
	}
}
