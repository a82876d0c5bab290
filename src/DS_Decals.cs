/*
 * Decals subclass whose only change makes new mesh renderers of type DS_DecalsMeshRenderer.
 */
using UnityEngine;
using Edelweiss.DecalSystem;

public class DS_Decals : Decals
{
	protected override DecalsMeshRenderer AddDecalsMeshRendererComponentToGameObject(GameObject a_GameObject)
	{
		return a_GameObject.AddComponent<DS_DecalsMeshRenderer>();
	}
}
