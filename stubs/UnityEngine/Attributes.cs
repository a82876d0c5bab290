// Stand-in for the Unity engine's attributes the scripts carry; they only mark code.
using System;

namespace UnityEngine {
	public sealed class HideInInspector : Attribute { }

	public sealed class AddComponentMenu : Attribute {
		public AddComponentMenu (string menuName) { }
	}

	public sealed class NotConverted : Attribute { }

	public sealed class NotRenamed : Attribute { }
}
