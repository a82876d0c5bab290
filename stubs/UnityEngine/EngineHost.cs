// Stand-in host part (no engine counterpart): the world of live objects and the frame loop (script messages, coroutines, invokes, destroys, scene loads), scene and prefab builders, reset.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static partial class EngineHost {
		internal static readonly List<GameObject> gameObjects = new List<GameObject> ();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
		internal static GameObject creatingOwner;
		internal static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>> ();
		static readonly List<MonoBehaviour> pendingWake = new List<MonoBehaviour> ();
		static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour> ();
		static readonly List<Object> pendingDestroys = new List<Object> ();
		static readonly List<string> sceneNames = new List<string> ();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		static string pendingLevel;
		static int buildDepth;

		public static float FrameLength { get; set; } = 1f / 60f;
		internal static int FrameCount { get; private set; }
		public static List<string> OpenedUrls { get; } = new List<string> ();
		public static bool QuitRequested { get; internal set; }

		// Destroys every object (their OnDisable and OnDestroy run), drops the registrations and
		// puts time, scene, input, screen, platform and the PlayerPrefs cache back to the start.
		public static void Reset () {
			foreach (GameObject go in gameObjects.ToArray ())
				if (!go.destroyed && go.transform.parent == null)
					DestroyNow (go);
			gameObjects.Clear ();
			behaviours.Clear ();
			pendingWake.Clear ();
			pendingStart.Clear ();
			pendingDestroys.Clear ();
			pendingLevel = null;
			buildDepth = 0;
			prefabs.Clear ();
			sceneNames.Clear ();
			scenes.Clear ();
			Resources.ResetState ();
			FrameLength = 1f / 60f;
			FrameCount = 0;
			Time.ResetState ();
			Application.ResetState ();
			OpenedUrls.Clear ();
			QuitRequested = false;
			PlayerPrefs.ResetState ();
			Input.ResetState ();
			Screen.ResetState ();
		}

		// A scene's index for OnLevelWasLoaded is its place in the order of registration.
		public static void RegisterScene (string name, Action build) {
			if (!sceneNames.Contains (name))
				sceneNames.Add (name);
			scenes[name] = build;
		}

		// Resources.Load (path) then gives a prefab whose every Instantiate runs the builder.
		public static void RegisterPrefab (string path, Func<GameObject> build) {
			prefabs[path] = build;
		}

		// Runs host code that creates objects; their Awake and OnEnable wait until it returns.
		public static void Build (Action build) {
			buildDepth++;
			try {
				build ();
			} finally {
				if (--buildDepth == 0) {
					while (pendingWake.Count > 0) {
						MonoBehaviour[] waiting = pendingWake.ToArray ();
						pendingWake.Clear ();
						foreach (MonoBehaviour mb in waiting)
							Wake (mb);
					}
				}
			}
		}

		public static void Step (int frames = 1) {
			for (int i = 0; i < frames; i++)
				RunFrame ();
		}

		static void RunFrame () {
			FrameCount++;
			Time.BeginFrame (FrameLength);
			Input.BeginFrame ();
			RunPendingStarts ();
			if (Time.timeScale != 0)
				Broadcast ("FixedUpdate");
			Broadcast ("Update");
			foreach (MonoBehaviour mb in behaviours.ToArray ())
				if (!mb.destroyed)
					mb.RunCoroutines ();
			foreach (MonoBehaviour mb in behaviours.ToArray ())
				if (!mb.destroyed)
					mb.RunInvocations ();
			Broadcast ("LateUpdate");
			Broadcast ("OnGUI");
			RunPendingDestroys ();
			if (pendingLevel != null)
				LoadLevelNow ();
		}

		static bool Running (MonoBehaviour mb) { return !mb.destroyed && mb.enabledValue && mb.gameObject.activeInHierarchy; }

		static void Broadcast (string message) {
			foreach (MonoBehaviour mb in behaviours.ToArray ())
				if (mb.started && Running (mb))
					mb.Call (message);
		}

		// Start runs once, before the first Update, for behaviours that are enabled on active objects.
		static void RunPendingStarts () {
			bool ran = true;
			while (ran) {
				ran = false;
				foreach (MonoBehaviour mb in pendingStart.ToArray ()) {
					if (mb.destroyed) {
						pendingStart.Remove (mb);
					} else if (Running (mb)) {
						pendingStart.Remove (mb);
						mb.started = ran = true;
						mb.Call ("Start");
					}
				}
			}
		}

		internal static Component AddComponent (GameObject go, Type type) {
			GameObject outer = creatingOwner;
			creatingOwner = go;
			Component c;
			try {
				c = (Component)Activator.CreateInstance (type, true);
			} finally {
				creatingOwner = outer;
			}
			go.components.Add (c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) {
				behaviours.Add (mb);
				if (buildDepth > 0)
					pendingWake.Add (mb);
				else
					Wake (mb);
			}
			return c;
		}

		// Awake, then OnEnable when enabled, once the object is active.
		static void Wake (MonoBehaviour mb) {
			if (mb.awoken || mb.destroyed || !mb.gameObject.activeInHierarchy)
				return;
			mb.awoken = true;
			pendingStart.Add (mb);
			mb.Call ("Awake");
			if (Running (mb))
				SetLive (mb, true);
		}

		// OnEnable or OnDisable, when live changes.
		static void SetLive (MonoBehaviour mb, bool on) {
			if (mb.live == on)
				return;
			mb.live = on;
			mb.Call (on ? "OnEnable" : "OnDisable");
		}

		internal static void EnabledChanged (MonoBehaviour mb) {
			if (mb.awoken && !mb.destroyed && mb.gameObject.activeInHierarchy)
				SetLive (mb, mb.enabledValue);
		}

		internal static void SetActive (GameObject go, bool value) {
			if (go.activeSelfValue == value)
				return;
			bool before = go.activeInHierarchy;
			go.activeSelfValue = value;
			if (before != go.activeInHierarchy)
				HierarchyActiveChanged (go, !before);
		}

		// The object's activeInHierarchy changed: its behaviours and those below it wake, enable or
		// disable (deactivation also ends their coroutines).
		internal static void HierarchyActiveChanged (GameObject go, bool nowActive) {
			foreach (Component c in go.components.ToArray ()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed || go.activeInHierarchy != nowActive)
					continue;
				if (nowActive) {
					if (!mb.awoken) {
						if (buildDepth == 0)
							Wake (mb);
						else if (!pendingWake.Contains (mb))
							pendingWake.Add (mb);
					} else if (mb.enabledValue) {
						SetLive (mb, true);
					}
				} else {
					mb.coroutines.Clear ();
					SetLive (mb, false);
				}
			}
			foreach (Transform child in go.transform.children.ToArray ())
				if (child.gameObject.activeSelfValue)
					HierarchyActiveChanged (child.gameObject, nowActive);
		}

		internal static void ScheduleDestroy (Object target) { pendingDestroys.Add (target); }

		// Destroys scheduled while destroying (from OnDisable or OnDestroy) run in the same frame.
		static void RunPendingDestroys () {
			while (pendingDestroys.Count > 0) {
				Object target = pendingDestroys[0];
				pendingDestroys.RemoveAt (0);
				DestroyNow (target);
			}
		}

		internal static void DestroyNow (Object target) {
			if (target.destroyed || target.destroying)
				return;
			if (target is GameObject)
				DestroyGameObject ((GameObject)target);
			else if (target is Transform)
				Debug.LogError ("Destroying the transform component is not allowed; destroy the GameObject instead.");
			else if (target is Component)
				DestroyComponent ((Component)target);
			else
				target.destroyed = true;
		}

		// OnDisable for all of the hierarchy, then OnDestroy, then it is gone.
		static void DestroyGameObject (GameObject root) {
			List<GameObject> all = new List<GameObject> ();
			Collect (root, all);
			foreach (GameObject go in all)
				go.destroying = true;
			foreach (GameObject go in all)
				foreach (Component c in go.components.ToArray ())
					if (c is MonoBehaviour)
						SetLive ((MonoBehaviour)c, false);
			foreach (GameObject go in all)
				foreach (Component c in go.components.ToArray ())
					if (c is MonoBehaviour && ((MonoBehaviour)c).awoken && !c.destroyed)
						((MonoBehaviour)c).Call ("OnDestroy");
			foreach (GameObject go in all) {
				foreach (Component c in go.components.ToArray ())
					Forget (c);
				go.components.Clear ();
				go.destroyed = true;
				gameObjects.Remove (go);
			}
			root.transform.Attach (null);
		}

		static void Collect (GameObject go, List<GameObject> all) {
			all.Add (go);
			foreach (Transform child in go.transform.children)
				Collect (child.gameObject, all);
		}

		static void DestroyComponent (Component c) {
			c.destroying = true;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) {
				SetLive (mb, false);
				if (mb.awoken)
					mb.Call ("OnDestroy");
			}
			Forget (c);
			c.owner.components.Remove (c);
		}

		static void Forget (Component c) {
			c.destroyed = true;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null)
				return;
			mb.coroutines.Clear ();
			mb.invocations.Clear ();
			behaviours.Remove (mb);
			pendingStart.Remove (mb);
			pendingWake.Remove (mb);
		}

		internal static void RequestLoad (string name) { pendingLevel = name; }

		// Everything not kept by DontDestroyOnLoad goes, the scene's builder runs, then every
		// behaviour on an active object hears OnLevelWasLoaded.
		static void LoadLevelNow () {
			string name = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in gameObjects.ToArray ())
				if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad)
					DestroyNow (go);
			int index = Math.Max (0, sceneNames.IndexOf (name));
			Application.loadedLevelNameValue = name;
			Action build;
			if (scenes.TryGetValue (name, out build))
				Build (build);
			foreach (MonoBehaviour mb in behaviours.ToArray ())
				if (!mb.destroyed && mb.awoken && mb.gameObject.activeInHierarchy)
					mb.Call ("OnLevelWasLoaded", index);
		}
	}
}
