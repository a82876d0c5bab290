// Stand-in for the Unity engine's Object: names, ids, equal to null once destroyed, Destroy, Instantiate (prefab builders or a copy of the hierarchy) and the Find*OfType searches.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	public class Object {
		static int lastId;
		int id = ++lastId;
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
		public override int GetHashCode () { return id; }

		static bool IsNull (Object o) { return ReferenceEquals (o, null) || o.destroyed; }

		public static bool operator == (Object a, Object b) {
			if (IsNull (a) || IsNull (b))
				return IsNull (a) && IsNull (b);
			return ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return !IsNull (o); }

		// Takes effect at the end of the frame (or once the delay in scaled seconds has passed).
		public static void Destroy (Object obj) { Destroy (obj, 0f); }
		public static void Destroy (Object obj, float t) {
			if (!IsNull (obj))
				EngineHost.ScheduleDestroy (obj, t);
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

		// Live objects on active GameObjects; the array's element type is the requested type.
		public static Object[] FindObjectsOfType (Type type) {
			List<Object> found = new List<Object> ();
			foreach (GameObject go in EngineHost.gameObjects) {
				if (go.destroyed || !go.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType (go))
					found.Add (go);
				foreach (Component c in go.components)
					if (!c.destroyed && type.IsInstanceOfType (c))
						found.Add (c);
			}
			Array array = Array.CreateInstance (typeof (Object).IsAssignableFrom (type) ? type : typeof (Object), found.Count);
			for (int i = 0; i < found.Count; i++)
				array.SetValue (found[i], i);
			return (Object[])array;
		}

		public static Object Instantiate (Object original) { return Clone (original, null); }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			return Clone (original, t => {
				t.position = position;
				t.rotation = rotation;
			});
		}

		// A prefab's builder makes a fresh instance; a live object's hierarchy is copied. Either way
		// Awake and OnEnable wait until the whole instance is set up.
		static Object Clone (Object original, Action<Transform> place) {
			if (IsNull (original))
				throw new ArgumentException ("The Object you want to instantiate is null.");
			GameObject source = original as GameObject;
			if (source == null && original is Component)
				source = ((Component)original).gameObject;
			if (source == null) {
				Object copy = (Object)original.MemberwiseClone ();
				copy.id = ++lastId;
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Object answer = null;
			EngineHost.Build (() => {
				GameObject root;
				Dictionary<Object, Object> map = null;
				if (source.prefabBuilder != null) {
					root = source.prefabBuilder ();
					if (root == null)
						return;
				} else {
					map = new Dictionary<Object, Object> ();
					root = CopyTree (source, null, map);
					foreach (KeyValuePair<Object, Object> pair in map)
						if (pair.Key is Component && !(pair.Key is Transform))
							CopyFields ((Component)pair.Key, (Component)pair.Value, map);
				}
				root.name = root.name + "(Clone)";
				if (place != null)
					place (root.transform);
				if (original is GameObject)
					answer = root;
				else if (map != null)
					answer = map[original];
				else
					answer = root.GetComponent (original.GetType ());
			});
			return answer;
		}

		static GameObject CopyTree (GameObject source, Transform parent, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject (source.name);
			copy.layer = source.layer;
			copy.tag = source.tag;
			copy.activeSelfValue = source.activeSelfValue;
			Transform from = source.transform, to = copy.transform;
			to.Attach (parent);
			to.localPosition = from.localPosition;
			to.localRotation = from.localRotation;
			to.localScale = from.localScale;
			map[source] = copy;
			map[from] = to;
			foreach (Component c in source.components.ToArray ())
				if (!(c is Transform))
					map[c] = EngineHost.AddComponent (copy, c.GetType ());
			foreach (Transform child in from.children.ToArray ())
				CopyTree (child.gameObject, to, map);
			return copy;
		}

		// The fields the component's own classes declare (not the core's bookkeeping), with
		// references into the copied hierarchy pointed at the copy.
		static void CopyFields (Component from, Component to, Dictionary<Object, Object> map) {
			for (Type t = from.GetType (); t != typeof (MonoBehaviour) && t != typeof (Behaviour) && t != typeof (Component); t = t.BaseType)
				CopyDeclaredFields (t, from, to, map, 0);
			if (from is Behaviour)
				((Behaviour)to).enabledValue = ((Behaviour)from).enabledValue;
		}

		static void CopyDeclaredFields (Type t, object from, object to, Dictionary<Object, Object> map, int depth) {
			foreach (FieldInfo f in t.GetFields (BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (!typeof (Delegate).IsAssignableFrom (f.FieldType))
					f.SetValue (to, Remap (f.GetValue (from), map, depth));
		}

		// Arrays, lists and serializable plain classes are copied too, as the engine's serializer would.
		static object Remap (object value, Dictionary<Object, Object> map, int depth) {
			if (value == null)
				return null;
			if (value is Object) {
				Object mapped;
				return map.TryGetValue ((Object)value, out mapped) ? mapped : value;
			}
			Type type = value.GetType ();
			if (depth > 8 || type.IsPrimitive || type.IsEnum || value is string)
				return value;
			if (type.IsArray && type.GetArrayRank () == 1) {
				Array copy = (Array)((Array)value).Clone ();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue (Remap (copy.GetValue (i), map, depth + 1), i);
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition () == typeof (List<>)) {
				IList copy = (IList)Activator.CreateInstance (type);
				foreach (object item in (IList)value)
					copy.Add (Remap (item, map, depth + 1));
				return copy;
			}
			if (type.IsSerializable && !typeof (IEnumerable).IsAssignableFrom (type)) {
				object copy = RuntimeHelpers.GetUninitializedObject (type);
				for (Type t = type; t != null && t != typeof (object) && t != typeof (ValueType); t = t.BaseType)
					CopyDeclaredFields (t, value, copy, map, depth + 1);
				return copy;
			}
			return value;
		}
	}
}
