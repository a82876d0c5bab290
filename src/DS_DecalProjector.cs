/*
 * Project-level subclass of the decal system's projector component, adding no members.
 */
using UnityEngine;
using Edelweiss.DecalSystem;

public class DS_DecalProjector : DecalProjectorComponent
{
}
