// Stand-in for the Unity engine's GameObject: a named, tagged, layered holder of components with a transform, activation, component searches and SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component> ();
		internal bool activeSelfValue = true, keepOnLoad, isPrefab;
		internal Func<GameObject> prefabBuilder;
		readonly Transform transformValue;

		public GameObject () : this ("New Game Object") { }
		public GameObject (string name) : this (name, false) { }
		public GameObject (string name, params Type[] components) : this (name, false) {
			foreach (Type type in components)
				AddComponent (type);
		}

		// A prefab stands outside the scene: nothing finds it and nothing on it wakes.
		internal GameObject (string name, bool prefab) {
			this.name = name;
			isPrefab = prefab;
			if (!prefab)
				EngineHost.gameObjects.Add (this);
			transformValue = (Transform)EngineHost.AddComponent (this, typeof (Transform));
		}

		public Transform transform { get { return transformValue; } }
		public GameObject gameObject { get { return this; } }
		public int layer { get; set; }
		public string tag { get; set; } = "Untagged";
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public Collider collider { get { return GetComponent<Collider> (); } }

		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy {
			get {
				for (Transform t = transformValue; t != null; t = t.parent)
					if (!t.gameObject.activeSelfValue)
						return false;
				return true;
			}
		}

		public void SetActive (bool value) { EngineHost.SetActive (this, value); }

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }
		public Component AddComponent (Type componentType) { return EngineHost.AddComponent (this, componentType); }

		public T GetComponent<T> () where T : Component { return (T)GetComponent (typeof (T)); }
		public Component GetComponent (Type type) {
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType (c))
					return c;
			return null;
		}
		public Component GetComponent (string type) {
			foreach (Component c in components)
				if (!c.destroyed && c.GetType ().Name == type)
					return c;
			return null;
		}

		public T[] GetComponents<T> () where T : Component { return Convert<T> (GetComponents (typeof (T))); }
		public Component[] GetComponents (Type type) {
			List<Component> found = new List<Component> ();
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType (c))
					found.Add (c);
			return found.ToArray ();
		}

		public T GetComponentInChildren<T> () where T : Component { return (T)GetComponentInChildren (typeof (T)); }
		public Component GetComponentInChildren (Type type) {
			Component[] found = GetComponentsInChildren (type, false);
			return found.Length > 0 ? found[0] : null;
		}

		public T[] GetComponentsInChildren<T> () where T : Component { return GetComponentsInChildren<T> (false); }
		public T[] GetComponentsInChildren<T> (bool includeInactive) where T : Component {
			return Convert<T> (GetComponentsInChildren (typeof (T), includeInactive));
		}
		public Component[] GetComponentsInChildren (Type type, bool includeInactive = false) {
			List<Component> found = new List<Component> ();
			if (includeInactive || activeInHierarchy)
				Collect (this, type, includeInactive, found);
			return found.ToArray ();
		}

		static void Collect (GameObject go, Type type, bool includeInactive, List<Component> found) {
			foreach (Component c in go.components)
				if (!c.destroyed && type.IsInstanceOfType (c))
					found.Add (c);
			foreach (Transform child in go.transformValue.children)
				if (includeInactive || child.gameObject.activeSelfValue)
					Collect (child.gameObject, type, includeInactive, found);
		}

		static T[] Convert<T> (Component[] found) where T : Component {
			T[] result = new T[found.Length];
			for (int i = 0; i < found.Length; i++)
				result[i] = (T)found[i];
			return result;
		}

		// Calls the named method (no or one argument) on every MonoBehaviour here, disabled ones too.
		public void SendMessage (string methodName) { Send (methodName, false, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage (string methodName, object value) { Send (methodName, true, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage (string methodName, SendMessageOptions options) { Send (methodName, false, null, options); }
		public void SendMessage (string methodName, object value, SendMessageOptions options) { Send (methodName, true, value, options); }

		void Send (string methodName, bool hasValue, object value, SendMessageOptions options) {
			bool received = false;
			if (!destroyed && activeInHierarchy) {
				foreach (Component c in components.ToArray ()) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && !mb.destroyed)
						received |= hasValue ? mb.Call (methodName, value) : mb.Call (methodName);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError ("SendMessage " + methodName + " has no receiver!");
		}

		// The first active object with the name.
		public static GameObject Find (string name) {
			foreach (GameObject go in EngineHost.gameObjects)
				if (!go.destroyed && go.name == name && go.activeInHierarchy)
					return go;
			return null;
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			foreach (GameObject go in EngineHost.gameObjects)
				if (!go.destroyed && go.tag == tag && go.activeInHierarchy)
					return go;
			return null;
		}
	}
}
