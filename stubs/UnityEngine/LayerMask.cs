// Stand-in for the Unity engine's LayerMask layer names: the built-in layers keep their numbers, a new name takes the next free number from 8.
namespace UnityEngine {
	public struct LayerMask {
		static readonly string[] names = new string[32];

		static LayerMask () {
			names[0] = "Default";
			names[1] = "TransparentFX";
			names[2] = "Ignore Raycast";
			names[4] = "Water";
			names[5] = "UI";
		}

		public static int NameToLayer (string layerName) {
			if (string.IsNullOrEmpty (layerName))
				return -1;
			for (int i = 0; i < names.Length; i++)
				if (names[i] == layerName)
					return i;
			for (int i = 8; i < names.Length; i++)
				if (names[i] == null) {
					names[i] = layerName;
					return i;
				}
			return -1;
		}

		public static string LayerToName (int layer) {
			return layer >= 0 && layer < names.Length ? names[layer] ?? "" : "";
		}
	}
}
