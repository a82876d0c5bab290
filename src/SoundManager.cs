/*
 * Plays music on loopAudioSource, effects on fxAudioSource and extra clips on per-sound sources in
 * specialSounds. Any missing source is created on the camera object passed to
 * InitializeSoundManager, which must run before the Add methods. Fades are driven by flags: public
 * methods set fadeOutLoop, fadeOutFx or fadeIn, and Update steps the volumes each frame until the
 * fade clears its own flag. Volume setters only record values and set volumeChanged; Update copies
 * them to the sources when no fade or mute is running.
 */
using UnityEngine;
using System.Collections.Generic;


public class SoundManager : MonoBehaviour, ISound
{
    private float   fxVolume;
    private float   musicVolume;
    /// <summary>
    /// Holds the volume saved when ChangeFxState turns effects off and restored when it turns them
    /// on; InitializeSoundManager seeds it.
    /// </summary>
    private float   currentFxVolume;
    private float   currentMusicVolume;
    private bool    fxOn;
    private bool    musicOn;

    private GameObject cameraRef;

    public AudioSource loopAudioSource;
    public AudioSource fxAudioSource;

    //the speed of the fade in/out
    private float fadeInTime;
    private float fadeOutTime;

    //select the bool according to your need
    private bool fadeOutLoop;
    private bool fadeIn;

    //variables for sounds that need special sounds
    private Object specialSoundName;

    //tags for methods
    private Object loopSoundName;

    //tags for extra functionality of the fade
    private bool fadeOutComplete;
    /// <summary>
    /// Set when a new track waits for the current one to fade out; Update starts it once
    /// fadeOutComplete is also true.
    /// </summary>
    private bool startNewLoop;
    /// <summary>
    /// Holds the loop setting saved for the waiting track.
    /// </summary>
    private bool newLoopLoops = true;

    /// <summary>
    /// Set by MuteAllSounds and cleared by ResumeAllSounds. While it is true, the Add methods skip
    /// setting volumes, fade-ins stop, and Update does not copy volume changes.
    /// </summary>
    private bool stopAllSounds; //true/false
    private bool fadeOutFx;
    /// <summary>
    /// Stays false from StopSoundsWithFade until any fade-out reaches silence; AddFxSound drops
    /// requests in the meantime.
    /// </summary>
    private bool canStartSound;

    /// <summary>
    /// Every source created by AddSpecialSound is added here so that Update can give it the effects
    /// volume.
    /// </summary>
    internal List<SpecialSounds> specialSounds = new List<SpecialSounds>();

    private SoundNames currentLoopSound = SoundNames.WhoosIn;

    
    /// <summary>
    /// Set by the volume setters and toggles, and cleared once Update has copied the volumes to the
    /// sources.
    /// </summary>
    private bool volumeChanged;
    private AllSounds allSounds;

    void Start()
    {
        canStartSound = true;
        fadeInTime = 0.5f;
        fadeOutTime = 0.5f;
    }
    /// <summary>
    /// A starting volume of 0 leaves the matching on-flag as it was, which is false on a fresh
    /// component.
    /// </summary>
    public void InitializeSoundManager(GameObject _cameraRef, float _fxVolume, float _musicVolume, AllSounds _allSounds)
    {
        cameraRef = _cameraRef;
        fxVolume = currentFxVolume = _fxVolume;
        musicVolume = currentMusicVolume = _musicVolume;
        allSounds = _allSounds;
        if (fxVolume > 0)
            fxOn = true;
        if (musicVolume > 0)
            musicOn = true;
    }
    public float GetMusicVolume()
    {
        return musicVolume;
    }
    public float GetFxVolume()
    {
        return fxVolume;
    }
    public bool GetFxStatus()
    {
        return fxOn;
    }
    public bool GetMusicStatus()
    {
        return musicOn;
    }

    public void SetFxStatus(bool _fxOn)
    {
        fxOn = _fxOn;
    }
    public void SetMusicStatus(bool _musicOn)
    {
        musicOn = _musicOn;
    }
    /// <summary>
    /// Clamps into 0..1, e.g. 1.4 becomes 1 and -0.2 becomes 0. The on/off flag is left alone, and
    /// the sources change on a later Update.
    /// </summary>
    public void SetMusicVolume(float adjustPercent)
    {
        float change = adjustPercent;
        if (change > 1) change = 1;
        if (change < 0) change = 0;
        volumeChanged = true;
        musicVolume = change;
    }
    public void SetFxVolume(float adjustPercent)
    {
        float change = adjustPercent;
        if (change > 1) change = 1;
        if (change <= 0) change = 0.0f;
        volumeChanged = true;
        fxVolume = change;
    }

    /// <summary>
    /// Toggles with memory: at fxVolume 0.8, turning off saves 0.8 and sets 0, and turning on
    /// restores 0.8. ChangeMusicState does the same for music.
    /// </summary>
    public void ChangeFxState()
    {
        if (fxOn)
        {
            currentFxVolume = fxVolume;
            fxVolume = 0;
            fxOn = false;

        }
        else
        {
            fxVolume   = currentFxVolume;
            fxOn    = true;
        }
        volumeChanged = true;
    }

    public void ChangeMusicState()
    {
        if (musicOn)
        {
            currentMusicVolume = musicVolume;
            musicOn = false;
            musicVolume = 0;
        }
        else
        {
            musicOn = true;
            musicVolume = currentMusicVolume;
        }
        volumeChanged = true;
    }

    /// <summary>
    /// Order matters: fades step first, so a loop fade-out that finishes this frame lets the queued
    /// track start in the same Update.
    /// </summary>
    void Update()
    {
        if (fadeOutLoop)
        {
            FadeOutSound(loopAudioSource, fadeOutTime);
        }
        if (fadeOutFx)
        {
            FadeOutSound(fxAudioSource, fadeOutTime);
        }
        if (fadeIn)
        {
            FadeInSound(loopAudioSource, fadeInTime);
        }

        if (fadeOutComplete && startNewLoop)
        {
            fadeOutComplete = false;
            startNewLoop = false;
            // The finished fade-out left the source at volume 0, so the new track fades in from
            // silence.
            fadeIn = true;
            StartLoopSound(loopSoundName, newLoopLoops);
        }

        // Volume changes wait while any fade or mute is active, because those set the volumes
        // themselves.
        if (!fadeIn && !fadeOutLoop && !stopAllSounds && !fadeOutFx )
            if(volumeChanged)
        {
            if(fxAudioSource)
            fxAudioSource.volume = fxVolume;
            if(loopAudioSource)
            loopAudioSource.volume = musicVolume;
            for (int i = 0; i < specialSounds.Count; i++)
            {
                if (specialSounds[i].audioSource != null)
                    specialSounds[i].audioSource.volume = fxVolume;
            }
            volumeChanged = false;
        }
    }

    #region Load Sounds METHOD

    /// <summary>
    /// An empty folderName loads _soundName from the Resources root; otherwise the path is
    /// folder/name, e.g. "Sounds/Click".
    /// </summary>
    public Object LoadSoundByName(string _soundName, string folderName = "")
    {
        Object tempAudio = null;
        if (folderName == string.Empty)
        {
            try
            {
                tempAudio = Resources.Load(_soundName, typeof(AudioClip));
            }
            catch
            {
                Debug.Log("Error loading " + _soundName);
            }
        }
        else
        {
            try
            {
                tempAudio = Resources.Load(folderName + "/" + _soundName, typeof(AudioClip));
            }
            catch
            {
                Debug.Log("Error loading texture " + _soundName + " in folder " + folderName);
            }
        }

        return tempAudio;
    }
    #endregion
    #region Play special SOUND METHODS
    public void AddSpecialSound(SpecialSounds sound, bool loop = true)
    {
        specialSoundName = LoadSoundByName(allSounds.GetSoundName(sound.name), "Sounds");

        // A sound without a source gets a new one on the camera and joins specialSounds. A sound
        // that already has a source just gets the new clip and plays again.
        if (sound.audioSource == null)
        {
            sound.audioSource = cameraRef.AddComponent<AudioSource>();
            specialSounds.Add(sound);
        }
        if (!stopAllSounds)
        {
            sound.audioSource.volume = fxVolume;
        }
        sound.audioSource.clip = (AudioClip)specialSoundName;
        sound.audioSource.loop = loop;
        sound.audioSource.playOnAwake = true;
        sound.audioSource.Play();
    }
    #endregion

    #region Play IDLE METHODS
    //this method can add a sound to idle
    public void AddLoopSound(SoundNames sound, bool _fadeIn = true,bool loop =true)
    { 

        // Asking for the track already current does nothing. The initial WhoosIn value, set again
        // when the music stops, means that sound is ignored until another track has been set.
        if (currentLoopSound != sound)
        {
            try
            {
                // Track names come from allSounds and are loaded from the Sounds resources folder,
                // as in the other Add methods.
                loopSoundName = LoadSoundByName(allSounds.GetSoundName(sound), "Sounds");

                if (loopAudioSource == null)
                {
                    loopAudioSource = cameraRef.AddComponent<AudioSource>();
                }
                if (!stopAllSounds)
                {
                    loopAudioSource.volume = musicVolume;
                }
                // Without fade-in the new track starts at once. Else when a track is playing it
                // fades out first and Update starts the new one; otherwise the new track starts
                // silent and fades in.
                if (!_fadeIn)
                {
                    StartLoopSound(loopSoundName,loop);
                }
                else if (loopAudioSource.isPlaying)
                {
                    Debug.Log("is playing");
                    //we set this to fade out the current sound first and then fade in
                    fadeOutLoop = true;
                    fadeOutComplete = false;
                    startNewLoop = true;
                    newLoopLoops = loop;
                }
                else
                {
                    Debug.Log("is not playing");
					loopAudioSource.volume = 0;
                    fadeIn = true;
                    StartLoopSound(loopSoundName,loop);
                }

                // This is set only when the steps above ran without throwing, so a failed request
                // can be repeated.
                currentLoopSound = sound;

            }
            catch
            {
                Debug.Log("something is wrong with " + loopSoundName.name);
            }
        }
    }
    #endregion
    #region Play FX METHODS
    //Add the server Sound to the method
    //FX SOUND -- servers, objects, special events
    public void AddFxSound(SoundNames _sound,bool loop = false)
    {  
		// The clip is loaded before the canStartSound check, so the load happens even when the
		// request is then dropped.
		Object tempAudio = LoadSoundByName(allSounds.GetSoundName(_sound), "Sounds");
        try
        {
            if (canStartSound)
            {
                 

                    if (fxAudioSource == null)
                    {
                        fxAudioSource = cameraRef.AddComponent<AudioSource>();
                    }
                    if (!stopAllSounds)
                    {
                        fxAudioSource.volume = fxVolume;
                    }
                    if (!loop)
                    {
                        // PlayOneShot lets effects overlap on this source and does not replace its
                        // clip, so a looping effect set earlier keeps playing.
                        fxAudioSource.PlayOneShot((AudioClip)tempAudio, 1f);
                    }
                    else
                    {
                        fxAudioSource.clip = (AudioClip)tempAudio;
                        fxAudioSource.loop = true;
                        fxAudioSource.playOnAwake = true;
                        fxAudioSource.Play();
                    }


            }
            else
            {
            }
        }
        catch
        {
            Debug.Log("something is wrong with " + tempAudio.name);
        }
    }
    #endregion
    #region PRIVATE METHODS
    //methods to play the sounds we need
    private void StartLoopSound(object _soundName,bool loop=true)
    {
        // The object passed must be an AudioClip; the cast throws otherwise.
        loopAudioSource.clip = (AudioClip)_soundName;
        loopAudioSource.loop = loop;
        loopAudioSource.playOnAwake = true;
        loopAudioSource.Play();
    }
    #endregion
    #region OPTIONAL METHODS

    //FADES OUT ALL THE SOUNDS
    public void StopSoundsWithFade()
    {
        Debug.Log("STOP SOUNDS WITH FADE");
        // Blocks AddFxSound until a fade-out finishes; only sources that exist get a fade flag.
        canStartSound = false;
        if (loopAudioSource != null)
        {
            fadeOutLoop = true;
        }
        if (fxAudioSource != null)
        {
            fadeOutFx = true;
        }
    }
    //STOP ALL THE SOUNDS ON GAME PAUSE
    public void MuteAllSounds()
    {
        Debug.Log("MUTE ALL SOUNDS");
		
        // Pauses rather than stops and keeps the clips, so ResumeAllSounds can play them again.
        // Both sources must exist, and special sources are left alone.
        stopAllSounds = true;
        loopAudioSource.volume = 0;
        if (loopAudioSource.isPlaying)
        {
            loopAudioSource.Pause();
        }

        fxAudioSource.volume = 0;
        if (fxAudioSource.isPlaying)
        {
            fxAudioSource.Pause();
        }
    }
    //Stop all sounds instantly
    //This methods needs to be called after pop up method is called
    public void StopAllSounds()
    {
        // Resetting currentLoopSound lets the last track be requested again. The catch swallows
        // failures such as a missing fxAudioSource.
        currentLoopSound = SoundNames.WhoosIn;
        try
        {
            if (loopAudioSource != null)
            {
                loopAudioSource.volume = 0;
                if (loopAudioSource.isPlaying)
                {
                    loopAudioSource.Stop();
                    loopAudioSource.clip = null;
                }
            }
            fxAudioSource.volume = 0;
            if (fxAudioSource.isPlaying)
            {
                fxAudioSource.Stop();
            }
        }
        catch
        {
        }
    }

    //SUED WHEN I AM IN THE GAME AND THEN I EXIT FOR MAIN MENU
    public void DestroyAllSounds()
    {
        Debug.Log("DESTROY ALL SOUNDS");
        currentLoopSound = SoundNames.WhoosIn;

        if (loopAudioSource)
        {
            loopAudioSource.volume = 0;
            if (loopAudioSource.isPlaying)
            {
                loopAudioSource.clip = null;
            }
        }
        if (fxAudioSource)
        {
            fxAudioSource.volume = 0;
            if (fxAudioSource.isPlaying)
            {
                fxAudioSource.clip = null;
            }
        } 
		// Stops every active AudioSource in the scene, including special sources and sources on
		// other objects.
		AudioSource[] sources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
		foreach (AudioSource source in sources) {
			source.Stop();
		}
        fadeOutFx = false;
    }

    public void ResumeAllSounds()
    {
        Debug.Log("RESUME ALL SOUNDS");
        // Does nothing unless MuteAllSounds ran; volumes come back from the stored music and
        // effects values.
        if (stopAllSounds)
        {
            stopAllSounds = false;
            loopAudioSource.volume = musicVolume;
            loopAudioSource.Play();
          
            fxAudioSource.volume = fxVolume;
            fxAudioSource.Play();
        }
    }

    //METHODS FOR FADE INS AND FADE OUTS

	private void FadeOutSound(AudioSource targetAudioSource, float fadeTime)
	{
        if (targetAudioSource != null)
        {
            
            // Each frame lowers the volume by deltaTime / fadeTime until it is 0.1 or less, then
            // silences and stops the source. With fadeTime 0.5 and 0.02 s frames that is 0.04 a
            // frame, so from 1.0 it takes 23 frames.
            if (targetAudioSource.volume > .1)
            {
                // When time is scaled to 0, a fixed 0.02 s step stands in, so fades still finish
                // while the game is paused.
                if (Time.deltaTime == 0)
                {
                    targetAudioSource.volume -= .02f / fadeTime;

                }
                else
                {
         
                    targetAudioSource.volume -= Time.deltaTime / fadeTime;
                }
            }
            else
            {
                // Finishing either fade re-enables AddFxSound and clears that source's flag; a
                // finished loop fade also marks fadeOutComplete for a waiting track.
                canStartSound = true;
                targetAudioSource.volume = 0;

                targetAudioSource.Stop();
                targetAudioSource.clip = null;

                if (targetAudioSource == loopAudioSource)
                {
                    fadeOutLoop = false;
                    fadeOutComplete = true;
                }           
                else if (targetAudioSource == fxAudioSource)
                {
                    fadeOutFx = false;
                }
            }
        }
	}

    private void FadeInSound(AudioSource targetAudioSource, float fadeTime)
    {
        float currentTargetVolume;
        if (targetAudioSource == loopAudioSource)
        {
            currentTargetVolume = musicVolume;
        }
        else
        {
            currentTargetVolume = fxVolume;
        }

        if (!stopAllSounds)
        {
            // Steps up until the target is reached, so the last step can pass it, e.g. 0.48 plus
            // 0.04 gives 0.52 for a target of 0.5.
            if (targetAudioSource.volume < currentTargetVolume)
            {
                targetAudioSource.volume += Time.deltaTime / fadeTime;
            }
            else
            {
                fadeIn = false;
            }
        }
        else
        {
            // A mute ends the fade-in at once and leaves the volume where it was.
            fadeIn = false;
        }
    }

    //STOP FX ON FX POPUPS
    public void StopFxSounds()
    {
        Debug.Log("STOP FX SOUNDS");
        if (fxAudioSource != null)
        {
            // Only the effects source stops; special sources keep playing.
            fxAudioSource.Stop();
        }
    }

    //STOP MUSIC
    public void StopMusic()
    {
        Debug.Log("STOP MUSIC SOUNDS");
        // Clears the current track so that AddLoopSound can start the same one again.
        currentLoopSound = SoundNames.WhoosIn;
        if (loopAudioSource != null)
        {
            loopAudioSource.Stop();
        }
    }

    //FADE OUT LOOP FOR MUSIC POPUPS
    public void FadeOutLoop()
    {
        // Fades the music out with no track queued, so Update just stops it at the end.
        fadeOutLoop = true;
    }

    public void StopSpecialSounds()
    {
        Debug.Log("neimplementat");
    }
    #endregion
    void OnGUI()
    {
    }
}
