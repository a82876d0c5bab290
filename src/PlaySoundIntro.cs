/*
 * Starts an intro sound by enabling the AudioSource at the given index.
 */
using UnityEngine;

public class PlaySoundIntro : MonoBehaviour {

	public AudioSource[] audioSource;
	
	public void PlaySound (int audioSourceNumber)
	{
		audioSource [audioSourceNumber].enabled = true;
	}
}
