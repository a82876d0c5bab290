/*
 * Project-level subclass of the skinned decal projector group, adding no members.
 */
using UnityEngine;
using Edelweiss.DecalSystem;

public class DS_SkinnedDecalProjectorGroup : SkinnedDecalProjectorGroup
{
}
