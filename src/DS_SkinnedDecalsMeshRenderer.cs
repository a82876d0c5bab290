/*
 * Project-level subclass of the skinned decals mesh renderer, adding no members.
 */
using UnityEngine;
using Edelweiss.DecalSystem;

public class DS_SkinnedDecalsMeshRenderer : SkinnedDecalsMeshRenderer
{
}
