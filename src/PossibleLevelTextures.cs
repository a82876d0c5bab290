/*
 * Holds five sprites, set in the inspector, for the level display states.
 */
using UnityEngine;

public class PossibleLevelTextures : MonoBehaviour
{
	public Sprite lockedTexture,
					availableTexture,
					selectedTexture,
					doneTexture,
					specialTexture;
}
