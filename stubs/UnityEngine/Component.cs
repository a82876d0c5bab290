// Stand-in for the Unity engine's Component and Behaviour: a part of a GameObject with shortcuts to its transform and sibling components, and the enabled switch.
using System;

namespace UnityEngine {
	public class Component : Object {
		internal GameObject owner;

		// AddComponent hands the owner over, so it is known even in the component's own field initializers.
		public Component () { owner = EngineHost.creatingOwner; }

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner == null ? null : owner.transform; } }
		public string tag {
			get { return owner.tag; }
			set { owner.tag = value; }
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public Collider collider { get { return GetComponent<Collider> (); } }
		public Animation animation { get { return GetComponent<Animation> (); } }

		internal override string GetName () { return owner != null ? owner.name : base.GetName (); }
		internal override void SetName (string value) {
			if (owner != null)
				owner.name = value;
			else
				base.SetName (value);
		}

		public T GetComponent<T> () where T : Component { return owner.GetComponent<T> (); }
		public Component GetComponent (Type type) { return owner.GetComponent (type); }
		public Component GetComponent (string type) { return owner.GetComponent (type); }
		public T[] GetComponents<T> () where T : Component { return owner.GetComponents<T> (); }
		public T GetComponentInChildren<T> () where T : Component { return owner.GetComponentInChildren<T> (); }
		public T[] GetComponentsInChildren<T> () where T : Component { return owner.GetComponentsInChildren<T> (); }
		public T[] GetComponentsInChildren<T> (bool includeInactive) where T : Component { return owner.GetComponentsInChildren<T> (includeInactive); }

		public void SendMessage (string methodName) { owner.SendMessage (methodName); }
		public void SendMessage (string methodName, object value) { owner.SendMessage (methodName, value); }
		public void SendMessage (string methodName, SendMessageOptions options) { owner.SendMessage (methodName, options); }
		public void SendMessage (string methodName, object value, SendMessageOptions options) { owner.SendMessage (methodName, value, options); }
	}

	public class Behaviour : Component {
		internal bool enabledValue = true;

		// On a MonoBehaviour this fires OnEnable or OnDisable.
		public bool enabled {
			get { return enabledValue; }
			set {
				if (enabledValue == value)
					return;
				enabledValue = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null)
					EngineHost.EnabledChanged (mb);
			}
		}
	}
}
