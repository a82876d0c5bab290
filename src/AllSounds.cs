/*
 * Looks up a sound name by using a SoundNames value as a list index.
 */
using UnityEngine;
using System.Collections.Generic;

public class AllSounds : MonoBehaviour
{
	public bool showSettings;

	[HideInInspector]
	public List<string> testSound;

	public string GetSoundName(SoundNames soundName)
	{
		return testSound[(int)soundName];
	}
}
