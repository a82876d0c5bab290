// Stand-in for the Unity engine's Component and Behaviour: a part of a GameObject with shortcuts to its transform and sibling components, and the enabled switch.
namespace UnityEngine {
	public class Component : Object {
		internal GameObject owner;

		// AddComponent hands the owner over, so it is known even in the component's own field initializers.
		public Component () { owner = EngineHost.creatingOwner; }

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public Animation animation { get { return GetComponent<Animation> (); } }

		internal override string GetName () { return owner.name; }
		internal override void SetName (string value) { owner.name = value; }

		public T GetComponent<T> () where T : Component { return owner.GetComponent<T> (); }
		public T[] GetComponents<T> () where T : Component { return owner.GetComponents<T> (); }
		public T GetComponentInChildren<T> () where T : Component { return owner.GetComponentInChildren<T> (); }
		public T[] GetComponentsInChildren<T> () where T : Component { return owner.GetComponentsInChildren<T> (); }

		public void SendMessage (string methodName, object value) { owner.SendMessage (methodName, value); }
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
