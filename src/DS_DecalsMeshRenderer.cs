/*
 * Project-level subclass of the decal system's mesh renderer, adding no members.
 */
using UnityEngine;
using Edelweiss.DecalSystem;

public class DS_DecalsMeshRenderer : DecalsMeshRenderer
{
}
