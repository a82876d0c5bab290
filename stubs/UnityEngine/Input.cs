// Stand-in for the Unity engine's Input (with Touch, TouchPhase, KeyCode): reads the keys, mouse, touches and axes the host set, one-frame down/up states per frame.
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// Keeps what the host sets in pending fields and copies it into this frame's snapshot at
	/// BeginFrame, keeping last frame's keys and button to answer the Down and Up queries.
	/// </summary>
	public enum KeyCode { Escape, UpArrow, DownArrow, LeftArrow, RightArrow }

	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;

		public Touch (Vector2 position, TouchPhase phase) {
			this.position = position;
			this.phase = phase;
		}
	}

	public static class Input {
		// What the host has set since the last frame began.
		static readonly HashSet<KeyCode> keysSet = new HashSet<KeyCode> ();
		static readonly Dictionary<string, float> axesSet = new Dictionary<string, float> ();
		static Vector3 mouseSet;
		static bool mouse0Set;
		static Touch[] touchesSet;

		// This frame's and the last frame's snapshot.
		static HashSet<KeyCode> keys = new HashSet<KeyCode> (), keysBefore = new HashSet<KeyCode> ();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();
		static Vector3 mouse;
		static bool mouse0, mouse0Before;
		static Touch[] touches = new Touch[0];

		internal static void SetKey (KeyCode key, bool down) {
			if (down)
				keysSet.Add (key);
			else
				keysSet.Remove (key);
		}

		internal static void SetMouse (Vector3 position) { mouseSet = position; }
		internal static void SetMouseButton (bool down) { mouse0Set = down; }
		internal static void SetTouches (Touch[] all) { touchesSet = (Touch[])all.Clone (); }
		internal static void SetAxis (string name, float value) { axesSet[name] = value; }

		internal static void BeginFrame () {
			HashSet<KeyCode> old = keysBefore;
			keysBefore = keys;
			keys = old;
			keys.Clear ();
			keys.UnionWith (keysSet);
			mouse0Before = mouse0;
			mouse0 = mouse0Set;
			mouse = mouseSet;
			axes.Clear ();
			foreach (KeyValuePair<string, float> axis in axesSet)
				axes[axis.Key] = axis.Value;
			if (touchesSet != null) {
				touches = touchesSet;
				touchesSet = null;
			} else {
				// Touches the host did not renew live on: ended ones are gone, the others stand still.
				List<Touch> next = new List<Touch> ();
				foreach (Touch touch in touches) {
					if (touch.phase == TouchPhase.Ended)
						continue;
					Touch held = touch;
					held.phase = TouchPhase.Stationary;
					next.Add (held);
				}
				touches = next.ToArray ();
			}
		}

		internal static void ResetState () {
			keysSet.Clear ();
			axesSet.Clear ();
			mouseSet = Vector3.zero;
			mouse0Set = false;
			touchesSet = null;
			keys.Clear ();
			keysBefore.Clear ();
			axes.Clear ();
			mouse = Vector3.zero;
			mouse0 = mouse0Before = false;
			touches = new Touch[0];
		}

		internal static bool MouseButtonUpThisFrame { get { return mouse0Before && !mouse0; } }

		public static bool GetKey (KeyCode key) { return keys.Contains (key); }
		public static bool GetKeyDown (KeyCode key) { return keys.Contains (key) && !keysBefore.Contains (key); }
		public static bool GetKeyUp (KeyCode key) { return !keys.Contains (key) && keysBefore.Contains (key); }

		// Only the Fire1 button is defined; it is mouse button 0.
		public static bool GetButton (string name) { return name == "Fire1" && mouse0; }
		public static bool GetButtonDown (string name) { return name == "Fire1" && mouse0 && !mouse0Before; }
		public static bool GetButtonUp (string name) { return name == "Fire1" && MouseButtonUpThisFrame; }

		/// <summary>
		/// An axis never set gives 0 here, returned as set with no smoothing, unlike Unity, which
		/// smooths keyboard axes and throws an ArgumentException for an axis not set up.
		/// </summary>
		public static float GetAxis (string name) {
			float value;
			return axes.TryGetValue (name, out value) ? value : 0f;
		}

		public static Vector3 mousePosition { get { return mouse; } }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch (int index) { return touches[index]; }
	}
}
