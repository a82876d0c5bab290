// Stand-in for the Unity engine's Mathf: the float helpers the scripts use, with a 2D gradient Perlin noise.
namespace UnityEngine {
	public static class Mathf {
		public const float PI = (float)System.Math.PI;
		public const float Infinity = float.PositiveInfinity;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;

		public static float Abs (float f) { return System.Math.Abs (f); }
		public static float Min (float a, float b) { return a < b ? a : b; }
		public static float Atan2 (float y, float x) { return (float)System.Math.Atan2 (y, x); }
		public static float Clamp (float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static float Clamp01 (float value) { return Clamp (value, 0, 1); }
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Clamp01 (t); }

		// Shortest signed difference from current to target, in -180..180 degrees.
		public static float DeltaAngle (float current, float target) {
			float d = (target - current) % 360f;
			if (d < 0) d += 360f;
			return d > 180f ? d - 360f : d;
		}

		static readonly int[] perm = MakePermutation ();

		static int[] MakePermutation () {
			int[] p = new int[512];
			for (int i = 0; i < 256; i++)
				p[i] = i;
			uint s = 0x2545F491;
			for (int i = 255; i > 0; i--) {
				s = s * 1664525u + 1013904223u;
				int j = (int)((s >> 8) % (uint)(i + 1));
				int t = p[i]; p[i] = p[j]; p[j] = t;
			}
			for (int i = 0; i < 256; i++)
				p[256 + i] = p[i];
			return p;
		}

		// Dot of one of eight unit gradients with the offset (dx, dy) from its lattice point.
		static float Grad (int hash, float dx, float dy) {
			const float d = 0.70710678f;
			switch (hash & 7) {
			case 0: return dx;
			case 1: return -dx;
			case 2: return dy;
			case 3: return -dy;
			case 4: return (dx + dy) * d;
			case 5: return (dx - dy) * d;
			case 6: return (-dx + dy) * d;
			default: return (-dx - dy) * d;
			}
		}

		static float Fade (float t) { return t * t * t * (t * (t * 6 - 15) + 10); }

		// Classic Perlin noise; the raw value lies in -sqrt(1/2)..sqrt(1/2) and is mapped to 0..1.
		public static float PerlinNoise (float x, float y) {
			double fx = System.Math.Floor (x), fy = System.Math.Floor (y);
			int xi = (int)((long)fx & 255), yi = (int)((long)fy & 255);
			float dx = (float)(x - fx), dy = (float)(y - fy);
			float u = Fade (dx), v = Fade (dy);
			int aa = perm[perm[xi] + yi], ab = perm[perm[xi] + yi + 1];
			int ba = perm[perm[xi + 1] + yi], bb = perm[perm[xi + 1] + yi + 1];
			float x1 = Grad (aa, dx, dy) + (Grad (ba, dx - 1, dy) - Grad (aa, dx, dy)) * u;
			float x2 = Grad (ab, dx, dy - 1) + (Grad (bb, dx - 1, dy - 1) - Grad (ab, dx, dy - 1)) * u;
			float n = x1 + (x2 - x1) * v;
			return Clamp01 (0.5f + n * 0.70710678f);
		}
	}
}
