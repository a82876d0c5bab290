/*
 * Contract for a sound manager. It is initialized with a camera object, starting effect and music
 * volumes, and the set of available sounds. Volume and on/off status are set and read separately
 * for effects and for music. Looped, effect and special sounds are added by name and can be
 * stopped by category, stopped all at once or destroyed.
 */
using UnityEngine;

public interface ISound {
	void InitializeSoundManager(GameObject _cameraRef, float _fxVolume, float _musicVolume, AllSounds _allSounds);
	void SetMusicVolume(float adjustPercent);
	void SetFxVolume (float adjustPercent);
	void SetFxStatus(bool _fxOn);
	void SetMusicStatus (bool _musicOn);
	float GetMusicVolume();
	float GetFxVolume();
	bool GetFxStatus();
	bool GetMusicStatus();
	void ChangeFxState();
	void ChangeMusicState();
	/// <summary>
	/// By default loop sounds fade in and repeat, effects play once, and special sounds repeat.
	/// </summary>
	void AddLoopSound (SoundNames sound, bool _fadeIn = true, bool loop = true);
	void AddFxSound (SoundNames _sound, bool loop = false);
	void AddSpecialSound(SpecialSounds sound, bool loop = true);
	void StopSoundsWithFade();
	void StopAllSounds();
	void StopFxSounds();
	void StopMusic();
	void StopSpecialSounds();
	void DestroyAllSounds();
}
