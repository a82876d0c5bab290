/*
 * Contract for tweening GameObjects. One MakeTween overload moves, scales or rotates per axis with
 * an iTween easing value. A second fades to or from an alpha with a string easing name. A third
 * tweens to or from a color. Completion callbacks are named by string, OnCompleteTween or
 * OnCompleteColorTween by default, and customTweenName or name labels a tween.
 */
using UnityEngine;

public interface ITweenAnimation {
	void MakeTween (MoveTween tweenType, GameObject objToTween, float customX = 1f, float customY = 1f, float customZ = 1f, float customTime = 1f, iTween.EaseType easeType = iTween.EaseType.linear, bool isLocal = false, string OnCompleteMethod = "OnCompleteTween", GameObject onCompleteTarget = null, float customTweenDelay = 0f, string customTweenName = "");
	void MakeTween (FadeTween tweenType, GameObject objToTween, float customAlpha = 1f, float customTime = 1f, string easeType = "linear", string  OnCompleteMethod = "OnCompleteTween", float customTweenDelay = 0f, string customTweenName = "");
	/// <summary>
	/// Unlike the other overloads, the color comes first and objToTween is optional, defaulting to
	/// null.
	/// </summary>
	void MakeTween (Color customColor, ColorTween tweenType, GameObject objToTween = null, float customTime = 1f, string easeType = "linear", string OnCompleteMethod = "OnCompleteColorTween", string name = "");
	void OnCompleteTween ();	
}
