/*
 * Serializable settings shared by all save slots: the active slot, audio volumes, control type,
 * language and a set of availability flags.
 */
using UnityEngine;

[System.Serializable]
public class GeneralProperties
{
	public int currentSave;
	public bool flawlessRoundDone;
	public float fxVolume=1f;
	public float musicVolume=1f;
	public bool isSteeringWheel=true;
	public int language=-1;
	public bool fbLikeAvailable=true;
	public bool fbShareAvailable=true;
	public bool twitterAvailable=true;
	public bool followAvailable=true;
	public bool showRate=true;
}
