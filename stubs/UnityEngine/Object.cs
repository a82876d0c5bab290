// Stand-in for the Unity engine's Object: names, equal to null once destroyed, Destroy, Instantiate (of prefabs, by their builders) and the Find*OfType searches.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		string objectName = "";
		internal bool destroyed, destroying;

		public string name {
			get { return GetName (); }
			set { SetName (value); }
		}

		internal virtual string GetName () { return objectName; }
		internal virtual void SetName (string value) { objectName = value; }


		public override string ToString () { return name + " (" + GetType () + ")"; }
		public override bool Equals (object other) { return other is Object ? this == (Object)other : other == null && destroyed; }

		static bool IsNull (Object o) { return ReferenceEquals (o, null) || o.destroyed; }

		public static bool operator == (Object a, Object b) {
			if (IsNull (a) || IsNull (b))
				return IsNull (a) && IsNull (b);
			return ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return !IsNull (o); }

		// Takes effect at the end of the frame.
		public static void Destroy (Object obj) {
			if (!IsNull (obj))
				EngineHost.ScheduleDestroy (obj);
		}

		public static void DestroyImmediate (Object obj) {
			if (!IsNull (obj))
				EngineHost.DestroyNow (obj);
		}

		// Keeps the object's root (and so all below it) through scene loads.
		public static void DontDestroyOnLoad (Object target) {
			GameObject go = target as GameObject;
			if (go == null && target is Component)
				go = ((Component)target).gameObject;
			if (IsNull (go))
				return;
			Transform t = go.transform;
			while (t.parent != null)
				t = t.parent;
			t.gameObject.keepOnLoad = true;
		}

		public static Object FindObjectOfType (Type type) {
			Object[] found = FindObjectsOfType (type);
			return found.Length > 0 ? found[0] : null;
		}

		// Live components on active GameObjects; the array's element type is the requested type.
		public static Object[] FindObjectsOfType (Type type) {
			List<Component> found = new List<Component> ();
			foreach (GameObject go in EngineHost.gameObjects)
				if (!go.destroyed && go.activeInHierarchy)
					found.AddRange (go.GetComponents (type));
			Array array = Array.CreateInstance (type, found.Count);
			Array.Copy (found.ToArray (), array, found.Count);
			return (Object[])array;
		}

		// Only a prefab from Resources.Load: its builder makes a fresh instance, whose Awake and
		// OnEnable wait until the whole instance is set up.
		public static Object Instantiate (Object original) {
			GameObject prefab = original as GameObject;
			if (IsNull (prefab) || prefab.prefabBuilder == null)
				throw new ArgumentException (IsNull (original) ? "The Object you want to instantiate is null." : "Only a prefab from Resources.Load can be instantiated.");
			GameObject root = null;
			EngineHost.Build (() => {
				root = prefab.prefabBuilder ();
				if (root != null)
					root.name = root.name + "(Clone)";
			});
			return root;
		}
	}
}
