/*
 * SkinnedDecals subclass whose only change makes new skinned mesh renderers of type
 * DS_SkinnedDecalsMeshRenderer.
 */
using UnityEngine;
using Edelweiss.DecalSystem;

public class DS_SkinnedDecals : SkinnedDecals
{
	protected override SkinnedDecalsMeshRenderer AddSkinnedDecalsMeshRendererComponentToGameObject(GameObject a_GameObject)
	{
		return a_GameObject.AddComponent<DS_SkinnedDecalsMeshRenderer>();
	}
}
