// Stand-in for the Edelweiss decal system plug-in: the base classes of the DS_* scripts; decals create their (never drawn) mesh renderer on start.
using UnityEngine;

namespace Edelweiss.DecalSystem {
	public class DecalProjectorComponent : MonoBehaviour {
	}

	public class DecalProjectorGroup : MonoBehaviour {
	}

	public class SkinnedDecalProjectorComponent : MonoBehaviour {
	}

	public class SkinnedDecalProjectorGroup : MonoBehaviour {
	}

	public class DecalsMeshRenderer : MonoBehaviour {
	}

	public class SkinnedDecalsMeshRenderer : MonoBehaviour {
	}

	public class Decals : MonoBehaviour {
		protected void Start () {
			AddDecalsMeshRendererComponentToGameObject (RendererHolder (transform, "Decals Mesh Renderer"));
		}

		protected virtual DecalsMeshRenderer AddDecalsMeshRendererComponentToGameObject (GameObject a_GameObject) {
			return a_GameObject.AddComponent<DecalsMeshRenderer> ();
		}

		internal static GameObject RendererHolder (Transform parent, string name) {
			GameObject holder = new GameObject (name);
			holder.transform.SetParent (parent);
			return holder;
		}
	}

	public class SkinnedDecals : MonoBehaviour {
		protected void Start () {
			AddSkinnedDecalsMeshRendererComponentToGameObject (Decals.RendererHolder (transform, "Skinned Decals Mesh Renderer"));
		}

		protected virtual SkinnedDecalsMeshRenderer AddSkinnedDecalsMeshRendererComponentToGameObject (GameObject a_GameObject) {
			return a_GameObject.AddComponent<SkinnedDecalsMeshRenderer> ();
		}
	}
}
