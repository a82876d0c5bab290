/*
 * Checks the SoundManager after a full boot. Loop music cross-fades between tracks, effects play
 * once or loop on one shared source, and special sounds get their own source. Volume changes wait
 * for running fades, mute and pause restore the levels, and a fading stop blocks new effects. The
 * last test starts level 0 instead and checks that the truck's engine sound follows its speed.
 */
using UnityEngine;
using Xunit;

public class SoundTests : GameTest
{
	/// <summary>
	/// BootSound sets this field, and every test except the engine one calls BootSound first.
	/// </summary>
	SoundManager sound;

	void BootSound ()
	{
		Assert.True (GameContent.Boot ());
		sound = (SoundManager)GameManager.Instance.GetSoundManager ();
		// The title music's fade-in ends; a fade-out started during it would be cancelled by it.
		Step (2);
	}

	[Fact]
	public void ANewMusicLoopFadesTheOldOneOutAndTheNewOneIn ()
	{
		BootSound ();
		AudioSource loop = sound.loopAudioSource;
		// The title music has fully faded in before the switch.
		Assert.True (loop.volume >= 1f);

		sound.AddLoopSound (SoundNames.InGame_Music);
		Step (10);
		// Ten frames in, the old track is still fading out, at about two thirds of full volume.
		Assert.Equal ("TS_Music", loop.clip.name);
		Assert.InRange (loop.volume, 0.6f, 0.7f);
		Step (20);
		// By frame 30 the new track is playing near silence and fading in.
		Assert.Equal ("InGame_Music", loop.clip.name);
		Assert.True (loop.isPlaying);
		Assert.InRange (loop.volume, 0f, 0.2f);
		Step (30);
		Assert.True (loop.volume >= 1f);

		// Asking for the playing track does nothing.
		sound.AddLoopSound (SoundNames.InGame_Music);
		Step (5);
		Assert.True (loop.volume >= 1f);

		// Without fade-in the new track replaces the old one at once.
		sound.AddLoopSound (SoundNames.TS_Music, false);
		Step (10);
		Assert.Equal ("TS_Music", loop.clip.name);
		Assert.True (loop.isPlaying && loop.volume >= 1f);
		// Once the music stops, the same track starts again.
		sound.StopMusic ();
		sound.AddLoopSound (SoundNames.TS_Music);
		Assert.True (loop.isPlaying);
	}

	[Fact]
	public void EffectsPlayOnceOrLoopAndSpecialSoundsGetTheirOwnSource ()
	{
		BootSound ();
		sound.AddFxSound (SoundNames.ButtonGeneric);
		AudioSource fx = sound.fxAudioSource;
		Assert.NotNull (fx);
		// A non-looping effect leaves the shared source not playing.
		Assert.False (fx.isPlaying);

		sound.AddFxSound (SoundNames.CarHit, true);
		Assert.Equal ("CarHit", fx.clip.name);
		Assert.True (fx.loop && fx.isPlaying);

		SpecialSounds siren = new SpecialSounds (SoundNames.Amublance);
		sound.AddSpecialSound (siren);
		Assert.NotSame (fx, siren.audioSource);
		Assert.NotSame (sound.loopAudioSource, siren.audioSource);
		Assert.Equal ("Amublance", siren.audioSource.clip.name);
		Assert.True (siren.audioSource.loop && siren.audioSource.isPlaying);
		// Starting the special sound leaves the effect source's clip untouched.
		Assert.Equal ("CarHit", fx.clip.name);
	}

	[Fact]
	public void VolumeChangesWaitForFadesAndMuteThenUnmuteRestoresTheVolume ()
	{
		BootSound ();
		sound.AddFxSound (SoundNames.ButtonGeneric);
		SpecialSounds siren = new SpecialSounds (SoundNames.Amublance);
		sound.AddSpecialSound (siren);
		sound.AddLoopSound (SoundNames.InGame_Music);
		sound.SetMusicVolume (0.5f);
		sound.SetFxVolume (0.3f);
		Step ();
		// One frame after the changes the new volumes are not yet applied while the music fades
		// in. Sixty frames later they are, and the special sound follows the effect volume.
		Assert.Equal (1f, sound.fxAudioSource.volume);
		Assert.True (sound.loopAudioSource.volume > 0.9f);
		Step (60);
		Assert.Equal (0.5f, sound.loopAudioSource.volume);
		Assert.Equal (0.3f, sound.fxAudioSource.volume);
		Assert.Equal (0.3f, siren.audioSource.volume);

		sound.ChangeMusicState ();
		sound.ChangeFxState ();
		Step ();
		Assert.False (sound.GetMusicStatus () || sound.GetFxStatus ());
		// Turning music and effects off drops both sources to 0, and a second toggle brings back
		// 0.5 and 0.3.
		Assert.Equal (0f, sound.loopAudioSource.volume);
		Assert.Equal (0f, sound.fxAudioSource.volume);
		sound.ChangeMusicState ();
		sound.ChangeFxState ();
		Step ();
		Assert.Equal (0.5f, sound.loopAudioSource.volume);
		Assert.Equal (0.3f, sound.fxAudioSource.volume);

		// A pause mutes all; resuming brings the music back at its volume.
		sound.MuteAllSounds ();
		sound.ResumeAllSounds ();
		Step ();
		Assert.Equal (0.5f, sound.loopAudioSource.volume);

		// Volumes are clamped to 0..1.
		sound.SetMusicVolume (3);
		sound.SetFxVolume (-1);
		Assert.Equal (1f, sound.GetMusicVolume ());
		Assert.Equal (0f, sound.GetFxVolume ());
	}

	[Fact]
	public void StopSoundsWithFadeBlocksEffectsUntilTheFadeEnds ()
	{
		BootSound ();
		sound.AddFxSound (SoundNames.CarHit, true);
		sound.StopSoundsWithFade ();
		sound.AddFxSound (SoundNames.Amublance, true);
		// During the fading stop a new effect is refused and the old clip stays.
		Assert.Equal ("CarHit", sound.fxAudioSource.clip.name);

		Step (40);
		// After 40 frames the fade has ended with both sources stopped, and effects are accepted
		// again.
		Assert.False (sound.loopAudioSource.isPlaying);
		Assert.False (sound.fxAudioSource.isPlaying);
		sound.AddFxSound (SoundNames.Amublance, true);
		Assert.Equal ("Amublance", sound.fxAudioSource.clip.name);
		Assert.True (sound.fxAudioSource.isPlaying);
	}

	[Fact]
	public void TheEnginePitchAndVolumeFollowTheTrucksSpeed ()
	{
		LevelManager level = GameContent.StartLevel (0);
		AudioSource engine = System.Array.Find (CameraManager.guiCamera.GetComponents<AudioSource> (), s => s.clip != null && s.clip.name == "EngineSmallTruck");
		Assert.True (engine.loop && engine.isPlaying);
		Step (2);
		// At rest the engine runs at volume 0.5 and pitch 0.8.
		Assert.Equal (0.5f, engine.volume);
		Assert.Equal (0.8f, engine.pitch);
		// The speed measured in one move sets the sound in the next.
		level.playerGo.rigidbody.velocity = new Vector3 (0, 0, level.truckProperties.engineProperties.maxSpeed / 2);
		Step (2);
		// At half the maximum speed the values fit a linear map: volume 0.5 + 0.5 × 0.5 = 0.75 and
		// pitch 0.8 + 0.25 × 0.5 = 0.925.
		Assert.Equal (0.75f, engine.volume, 5);
		Assert.Equal (0.925f, engine.pitch, 5);
	}
}
