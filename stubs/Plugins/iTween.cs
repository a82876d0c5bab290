// Stand-in for the iTween plug-in: one component per tweened object eases its position or colour to a target (in scaled time, or in frame time with "ignoretimescale"), then sends the oncomplete message.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	/// <summary>
	/// Only two ease types; the real iTween has many more.
	/// </summary>
	public enum EaseType { linear, easeInOutExpo }

	Hashtable args;
	bool running, begun, colour, isLocal, realTime;
	float clock, delay, time;
	EaseType ease;
	Vector3 startPosition, endPosition;
	Color startColour, endColour;

	public static Hashtable Hash (params object[] pairs) {
		Hashtable table = new Hashtable ();
		// An odd trailing key is dropped; the real Hash logs an error and returns null.
		for (int i = 0; i + 1 < pairs.Length; i += 2)
			table[pairs[i]] = pairs[i + 1];
		return table;
	}

	public static void MoveTo (GameObject target, Hashtable args) { Launch (target, args, false); }
	public static void FadeTo (GameObject target, Hashtable args) { Launch (target, args, true); }
	public static void ColorTo (GameObject target, Hashtable args) { Launch (target, args, true); }

	// The one tween path: a new tween on an object replaces the one running there.
	static void Launch (GameObject target, Hashtable args, bool colour) {
		iTween tween = target.GetComponent<iTween> ();
		if (tween == null)
			tween = target.AddComponent<iTween> ();
		tween.args = args;
		tween.colour = colour;
		tween.isLocal = args["islocal"] != null && Convert.ToBoolean (args["islocal"]);
		tween.realTime = args["ignoretimescale"] != null && Convert.ToBoolean (args["ignoretimescale"]);
		tween.time = Number (args["time"], 1f);
		tween.delay = Number (args["delay"], 0f);
		tween.ease = Ease (args["easetype"]);
		tween.clock = 0f;
		tween.begun = false;
		tween.running = true;
	}

	static float Number (object value, float fallback) {
		return value == null ? fallback : Convert.ToSingle (value);
	}

	// An EaseType or its name; linear otherwise.
	static EaseType Ease (object value) {
		EaseType parsed;
		// No ease given means linear here; the real iTween defaults to easeOutExpo.
		return value is EaseType ? (EaseType)value : Enum.TryParse (value as string, true, out parsed) ? parsed : EaseType.linear;
	}

	// Start values are read when the delay is over.
	void Begin () {
		begun = true;
		if (colour) {
			startColour = endColour = GetColour ();
			if (args["color"] is Color)
				endColour = (Color)args["color"];
			if (args["alpha"] != null)
				endColour.a = Number (args["alpha"], 0f);
		} else {
			startPosition = endPosition = isLocal ? transform.localPosition : transform.position;
			// Only a Vector3 "position" is read; the real MoveTo also takes "x", "y", "z" and
			// paths.
			if (args["position"] is Vector3)
				endPosition = (Vector3)args["position"];
		}
	}

	void Update () {
		if (!running)
			return;
		clock += realTime ? EngineHost.FrameLength : Time.deltaTime;
		if (clock < delay)
			return;
		if (!begun)
			Begin ();
		float t = time > 0f ? (clock - delay) / time : 1f;
		if (t < 1f) {
			Apply (Curve (t));
			return;
		}
		Apply (1f);
		running = false;
		string message = args["oncomplete"] as string;
		GameObject receiver = args["oncompletetarget"] as GameObject;
		if (receiver == null)
			receiver = gameObject;
		// oncompleteparams is ignored here; the real iTween sends it as the message argument.
		if (!string.IsNullOrEmpty (message) && receiver != null)
			receiver.SendMessage (message, SendMessageOptions.DontRequireReceiver);
	}

	float Curve (float t) {
		if (ease == EaseType.easeInOutExpo)
			return t < 0.5f ? 0.5f * (float)Math.Pow (2, 20f * t - 10f) : 1f - 0.5f * (float)Math.Pow (2, 10f - 20f * t);
		return t;
	}

	void Apply (float e) {
		if (colour) {
			SetColour (new Color (startColour.r + (endColour.r - startColour.r) * e, startColour.g + (endColour.g - startColour.g) * e,
				startColour.b + (endColour.b - startColour.b) * e, startColour.a + (endColour.a - startColour.a) * e));
			return;
		}
		Vector3 position = startPosition + (endPosition - startPosition) * e;
		if (isLocal)
			transform.localPosition = position;
		else
			transform.position = position;
	}

	// A SpriteRenderer's colour, else the renderer's material colour.
	Color GetColour () {
		SpriteRenderer sprite = GetComponent<SpriteRenderer> ();
		if (sprite != null)
			return sprite.color;
		return renderer != null ? renderer.material.color : Color.white;
	}

	void SetColour (Color value) {
		SpriteRenderer sprite = GetComponent<SpriteRenderer> ();
		if (sprite != null)
			sprite.color = value;
		else if (renderer != null)
			renderer.material.color = value;
	}
}
