// Stand-in for the Unity engine's GameObject: a named, tagged, layered holder of components with a transform, activation, component searches and SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component> ();
		internal bool activeSelfValue = true, keepOnLoad;
		internal Func<GameObject> prefabBuilder;
		readonly Transform transformValue;

		public GameObject (string name) : this (name, false) { }

		// A prefab stands outside the scene: nothing finds it.
		internal GameObject (string name, bool prefab) {
			this.name = name;
			if (!prefab)
				EngineHost.gameObjects.Add (this);
			transformValue = (Transform)EngineHost.AddComponent (this, typeof (Transform));
		}

		public Transform transform { get { return transformValue; } }
		public GameObject gameObject { get { return this; } }
		public int layer { get; set; }
		/// <summary>
		/// Any string is accepted as a tag in this stub. Unity throws when a tag that is not
		/// defined in the Tag Manager is assigned.
		/// </summary>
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

		public T AddComponent<T> () where T : Component { return (T)EngineHost.AddComponent (this, typeof (T)); }

		public T GetComponent<T> () where T : Component {
			foreach (Component c in components)
				if (!c.destroyed && c is T)
					return (T)c;
			return null;
		}

		public T[] GetComponents<T> () where T : Component { return Convert<T> (GetComponents (typeof (T))); }
		internal Component[] GetComponents (Type type) {
			List<Component> found = new List<Component> ();
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType (c))
					found.Add (c);
			return found.ToArray ();
		}

		public T GetComponentInChildren<T> () where T : Component {
			T[] found = GetComponentsInChildren<T> ();
			return found.Length > 0 ? found[0] : null;
		}

		// Active objects only.
		public T[] GetComponentsInChildren<T> () where T : Component {
			List<Component> found = new List<Component> ();
			if (activeInHierarchy)
				Collect (this, typeof (T), found);
			return Convert<T> (found.ToArray ());
		}

		static void Collect (GameObject go, Type type, List<Component> found) {
			found.AddRange (go.GetComponents (type));
			foreach (Transform child in go.transformValue.children)
				if (child.gameObject.activeSelfValue)
					Collect (child.gameObject, type, found);
		}

		static T[] Convert<T> (Component[] found) where T : Component {
			T[] result = new T[found.Length];
			for (int i = 0; i < found.Length; i++)
				result[i] = (T)found[i];
			return result;
		}

		// Calls the named method (no or one argument) on every MonoBehaviour here, disabled ones too.
		public void SendMessage (string methodName, object value) { Send (methodName, true, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage (string methodName, SendMessageOptions options) { Send (methodName, false, null, options); }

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

		/// <summary>
		/// A tag that is not defined gives null in this stub. Unity throws for it instead.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) {
			foreach (GameObject go in EngineHost.gameObjects)
				if (!go.destroyed && go.tag == tag && go.activeInHierarchy)
					return go;
			return null;
		}
	}
}
