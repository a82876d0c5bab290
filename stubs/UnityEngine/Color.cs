// Stand-in for the Unity engine's Color: an RGBA colour with components in 0..1.
using System.Globalization;

namespace UnityEngine {
	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color (float r, float g, float b) : this (r, g, b, 1f) { }

		public static Color black { get { return new Color (0, 0, 0, 1); } }
		public static Color white { get { return new Color (1, 1, 1, 1); } }
		public static Color red { get { return new Color (1, 0, 0, 1); } }
		public static Color green { get { return new Color (0, 1, 0, 1); } }
		public static Color blue { get { return new Color (0, 0, 1, 1); } }

		public override string ToString () {
			// Unity prints three decimals, not one.
			return string.Format (CultureInfo.InvariantCulture, "RGBA({0:F1}, {1:F1}, {2:F1}, {3:F1})", r, g, b, a);
		}
	}
}
