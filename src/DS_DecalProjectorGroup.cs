/*
 * Project-level subclass of the decal system's projector group, adding no members.
 */
using UnityEngine;
using Edelweiss.DecalSystem;

public class DS_DecalProjectorGroup : DecalProjectorGroup
{
}
