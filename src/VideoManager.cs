using System.Collections;
using UnityEngine;

/// <summary>
/// Plays the intro movie full screen and raises onVideoComplete once it has ended.
/// </summary>
public class VideoManager : MonoBehaviour, IVideo {

	public event VideoComplete onVideoComplete;

	private string moviePath = "IntroVideo.mp4";

	public void TriggerVideoCompleteEvent ()
	{
		if ( onVideoComplete != null ) {
			onVideoComplete ();
		}
	}

	public void ShowVideo ()
	{
		StartCoroutine ( PlayVideo () );
	}

	/// <summary>
	/// The movie holds the game until it ends; the event follows on the next frame.
	/// </summary>
	IEnumerator PlayVideo ()
	{
		Handheld.PlayFullScreenMovie ( moviePath, Color.black, FullScreenMovieControlMode.CancelOnInput );
		yield return null;
		TriggerVideoCompleteEvent ();
	}

	public void DestroyVideo ()
	{
		Destroy ( this );
	}
}
