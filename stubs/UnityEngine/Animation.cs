// Stand-in for the Unity engine's legacy Animation and AnimationState: nothing animates; each named state holds its speed.
using System.Collections.Generic;

namespace UnityEngine {
	public class AnimationState {
		public float speed = 1f;
	}

	public class Animation : Behaviour {
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();

		// A state is made the first time its clip name is asked for.
		public AnimationState this[string name] {
			get {
				AnimationState state;
				if (!states.TryGetValue (name, out state))
					states[name] = state = new AnimationState ();
				return state;
			}
		}
	}
}
