// Stand-in for the Unity engine's rendering types (Renderer, MeshRenderer, SpriteRenderer, Material, Sprite, Texture, Texture2D, TextMesh): nothing is drawn; they hold values and give world bounds.
using System.Collections.Generic;

namespace UnityEngine {
	// Sizes scaled by a world scale (Transform.Lossy), kept positive.
	internal static class WorldScale {
		internal static Vector3 Apply (Vector3 size, Vector3 scale) {
			return new Vector3 (Mathf.Abs (size.x * scale.x), Mathf.Abs (size.y * scale.y), Mathf.Abs (size.z * scale.z));
		}
	}

	public class Renderer : Component {
		Material own;

		public bool enabled { get; set; } = true;
		public string sortingLayerName { get; set; } = "Default";
		public int sortingOrder { get; set; }

		// A renderer always has a material; one is made when none was given.
		public Material material {
			get { return own ?? (own = new Material ()); }
			set { own = value; }
		}

		// A renderer with nothing to show is a point at its transform.
		public virtual Bounds bounds { get { return new Bounds (transform.position, Vector3.zero); } }
	}

	public class MeshRenderer : Renderer {
		// The mesh of a TextMesh on the same object grows with its text.
		public override Bounds bounds {
			get {
				TextMesh text = GetComponent<TextMesh> ();
				return text != null ? text.TextBounds () : base.bounds;
			}
		}
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;

		// The sprite's bounds scaled by the transform, centred on its position.
		public override Bounds bounds {
			get {
				if (sprite == null)
					return base.bounds;
				Vector3 scale = Transform.Lossy (transform);
				Vector3 offset = sprite.bounds.center;
				return new Bounds (transform.position + new Vector3 (offset.x * scale.x, offset.y * scale.y, offset.z * scale.z), WorldScale.Apply (sprite.bounds.size, scale));
			}
		}
	}

	public class Material : Object {
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color> ();

		public Material () { colors["_Color"] = Color.white; }

		public Color color {
			get { return GetColor ("_Color"); }
			set { SetColor ("_Color", value); }
		}

		public void SetColor (string propertyName, Color value) { colors[propertyName] = value; }

		public Color GetColor (string propertyName) {
			Color value;
			return colors.TryGetValue (propertyName, out value) ? value : default (Color);
		}
	}

	// One unit square around its pivot unless given other bounds.
	public class Sprite : Object {
		public Bounds bounds = new Bounds (Vector3.zero, new Vector3 (1f, 1f, 0f));
	}

	public class Texture : Object {
		public int width = 1, height = 1;
	}

	public class Texture2D : Texture {
		public Texture2D () { }

		public Texture2D (int width, int height) {
			this.width = width;
			this.height = height;
		}
	}

	// Its MeshRenderer (added by whoever builds the object) reports bounds that grow with the text.
	public class TextMesh : Component {
		public string text = "";
		public Color color = Color.white;
		public float characterSize = 1f;

		// Each character is half the character size wide; each line one character size high; centred on the position.
		internal Bounds TextBounds () {
			Vector3 scale = Transform.Lossy (transform);
			if (string.IsNullOrEmpty (text))
				return new Bounds (transform.position, Vector3.zero);
			string[] lines = text.Split ('\n');
			int longest = 0;
			foreach (string line in lines)
				if (line.Length > longest)
					longest = line.Length;
			return new Bounds (transform.position, WorldScale.Apply (new Vector3 (longest * characterSize * 0.5f, lines.Length * characterSize, 0f), scale));
		}
	}
}
