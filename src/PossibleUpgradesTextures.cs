/*
 * Holds four sprites, set in the inspector, for the upgrade display states.
 */
using UnityEngine;

public class PossibleUpgradesTextures : MonoBehaviour
{
	public Sprite defaultTexture,
				  selectedTexture,
				buyTexture,unavailableTexture;
}
