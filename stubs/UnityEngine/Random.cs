// Stand-in for the Unity engine's Random: random numbers backed by System.Random.
namespace UnityEngine {
	public static class Random {
		static readonly System.Random rng = new System.Random ();

		// A float in 0..1, both ends included.
		public static float value { get { return (float)(rng.Next (0, int.MaxValue) / (double)(int.MaxValue - 1)); } }

		// max is excluded; an empty range gives min
		public static int Range (int min, int max) { return max > min ? rng.Next (min, max) : min; }
	}
}
