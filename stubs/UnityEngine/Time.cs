// Stand-in for the Unity engine's Time: the host steps frames of a fixed length, scaled by timeScale.
namespace UnityEngine {
	public static class Time {
		static float scale = 1f;
		// Scaled seconds since the start, kept in double so Invoke timers stay exact.
		internal static double now;

		public static float deltaTime { get; private set; } = 1f / 60f;
		public static float timeScale {
			get { return scale; }
			set { scale = value < 0 ? 0 : value; }
		}

		internal static void BeginFrame (float frameLength) {
			deltaTime = frameLength * scale;
			now += deltaTime;
		}

		internal static void ResetState () {
			scale = 1f;
			now = 0;
			deltaTime = EngineHost.FrameLength;
		}
	}
}
