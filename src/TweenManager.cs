using System.Collections;
using UnityEngine;

/// <summary>
/// Hands each tween request to iTween. The completion method is sent by name to onCompleteTarget,
/// or to the tweened object when none is given.
/// </summary>
public class TweenManager : ITweenAnimation {

	public void MakeTween ( MoveTween tweenType, GameObject objToTween, float customX = 1f, float customY = 1f, float customZ = 1f, float customTime = 1f, iTween.EaseType easeType = iTween.EaseType.linear, bool isLocal = false, string OnCompleteMethod = "OnCompleteTween", GameObject onCompleteTarget = null, float customTweenDelay = 0f, string customTweenName = "" )
	{
		// Moves run on real time, so a scene load started from the pause menu (time scale 0) still
		// slides its loading graphic.
		Hashtable args = iTween.Hash ( "position", new Vector3 ( customX, customY, customZ ), "time", customTime, "delay", customTweenDelay, "easetype", easeType, "islocal", isLocal, "oncomplete", OnCompleteMethod, "ignoretimescale", true );
		if ( onCompleteTarget != null ) args ["oncompletetarget"] = onCompleteTarget;

		if ( tweenType == MoveTween.MoveTo ) {
			iTween.MoveTo ( objToTween, args );
		} else {
			Debug.LogWarning ( "Tween " + tweenType + " is not supported" );
		}
	}

	public void MakeTween ( FadeTween tweenType, GameObject objToTween, float customAlpha = 1f, float customTime = 1f, string easeType = "linear", string OnCompleteMethod = "OnCompleteTween", float customTweenDelay = 0f, string customTweenName = "" )
	{
		Hashtable args = iTween.Hash ( "alpha", customAlpha, "time", customTime, "delay", customTweenDelay, "easetype", easeType, "oncomplete", OnCompleteMethod );

		if ( tweenType == FadeTween.FadeTo ) {
			iTween.FadeTo ( objToTween, args );
		} else {
			Debug.LogWarning ( "Tween " + tweenType + " is not supported" );
		}
	}

	public void MakeTween ( Color customColor, ColorTween tweenType, GameObject objToTween = null, float customTime = 1f, string easeType = "linear", string OnCompleteMethod = "OnCompleteColorTween", string name = "" )
	{
		Hashtable args = iTween.Hash ( "color", customColor, "time", customTime, "easetype", easeType, "oncomplete", OnCompleteMethod );

		if ( tweenType == ColorTween.ColorTo ) {
			iTween.ColorTo ( objToTween, args );
		} else {
			Debug.LogWarning ( "Tween " + tweenType + " is not supported" );
		}
	}

	public void OnCompleteTween ()
	{
	}
}
