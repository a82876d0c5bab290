// Stand-in for the Unity engine's Application: scene loading (at the end of the frame), the loaded scene's name, the host-set platform and connection, English as the language, and OpenURL and Quit recorded for the host.
namespace UnityEngine {
	public static class Application {
		internal static RuntimePlatform platformValue;
		internal static NetworkReachability reachabilityValue;
		internal static string loadedLevelNameValue;

		static Application () { ResetState (); }

		public static RuntimePlatform platform { get { return platformValue; } }
		public static NetworkReachability internetReachability { get { return reachabilityValue; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		public static string loadedLevelName { get { return loadedLevelNameValue; } }

		public static void LoadLevel (string name) { EngineHost.RequestLoad (name); }
		public static void OpenURL (string url) { EngineHost.OpenedUrls.Add (url); }
		public static void Quit () { EngineHost.QuitRequested = true; }

		// A desktop player on a local network with no scene loaded yet.
		internal static void ResetState () {
			platformValue = RuntimePlatform.WindowsPlayer;
			reachabilityValue = NetworkReachability.ReachableViaLocalAreaNetwork;
			loadedLevelNameValue = "";
		}
	}
}
