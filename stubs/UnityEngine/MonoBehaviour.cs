// Stand-in for the Unity engine's MonoBehaviour and Coroutine: script messages found by name (private and inherited ones too), Invoke timers and coroutines stepped by the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public sealed class Coroutine {
		internal IEnumerator routine;
		internal int lastFrame;
	}

	public class MonoBehaviour : Behaviour {
		internal sealed class Invocation {
			internal string methodName;
			internal double at;
			internal float rate;
			internal bool repeating;
		}

		// awoken: Awake ran; live: OnEnable ran and OnDisable has not since.
		internal bool awoken, started, live;
		internal readonly List<Coroutine> coroutines = new List<Coroutine> ();
		internal readonly List<Invocation> invocations = new List<Invocation> ();

		static readonly Dictionary<(Type, string, int), MethodInfo> messages = new Dictionary<(Type, string, int), MethodInfo> ();

		// The most derived declaration with the name taking argCount arguments (or none when one is offered).
		internal static MethodInfo FindMessage (Type type, string name, int argCount) {
			MethodInfo found;
			if (messages.TryGetValue ((type, name, argCount), out found))
				return found;
			for (Type t = type; found == null && t != null && t != typeof (MonoBehaviour); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods (BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
					if (m.Name != name || m.IsGenericMethodDefinition)
						continue;
					int count = m.GetParameters ().Length;
					if (count == argCount) {
						found = m;
						break;
					}
					if (count == 0 && argCount == 1)
						found = m;
				}
			}
			messages[(type, name, argCount)] = found;
			return found;
		}

		internal bool Call (string name) { return Run (FindMessage (GetType (), name, 0), null); }
		internal bool Call (string name, object value) { return Run (FindMessage (GetType (), name, 1), new object[] { value }); }

		bool Run (MethodInfo method, object[] args) {
			if (method == null)
				return false;
			Execute (method, method.GetParameters ().Length == 0 ? null : args);
			return true;
		}

		// An exception in a script is logged and the frame goes on, as in the engine.
		object Execute (MethodInfo method, object[] args) {
			try {
				return method.Invoke (this, args);
			} catch (TargetInvocationException e) {
				Debug.LogException (e.InnerException ?? e);
			} catch (ArgumentException e) {
				Debug.LogException (e);
			}
			return null;
		}

		public void Invoke (string methodName, float time) {
			invocations.Add (new Invocation { methodName = methodName, at = Time.now + time });
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate) {
			invocations.Add (new Invocation { methodName = methodName, at = Time.now + time, rate = repeatRate, repeating = true });
		}


		// Runs the invocations that are due, each at most once a frame.
		internal void RunInvocations () {
			foreach (Invocation i in invocations.ToArray ()) {
				if (destroyed)
					return;
				if (!invocations.Contains (i) || Time.now + 1e-6 < i.at)
					continue;
				if (i.repeating)
					i.at += i.rate;
				else
					invocations.Remove (i);
				if (!Call (i.methodName))
					Debug.LogError ("Trying to Invoke method: " + GetType () + "." + i.methodName + " couldn't be called.");
			}
		}

		// The routine runs to its first yield at once; each yield then waits one frame.
		public Coroutine StartCoroutine (IEnumerator routine) { return Begin (routine); }

		public Coroutine StartCoroutine (string methodName) {
			MethodInfo method = FindMessage (GetType (), methodName, 0);
			if (method == null || !typeof (IEnumerator).IsAssignableFrom (method.ReturnType)) {
				Debug.LogError ("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Begin ((IEnumerator)Execute (method, null));
		}

		Coroutine Begin (IEnumerator routine) {
			if (routine == null)
				return null;
			if (!gameObject.activeInHierarchy) {
				Debug.LogError ("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { routine = routine };
			coroutines.Add (c);
			Resume (c);
			return c;
		}

		internal void Resume (Coroutine c) {
			c.lastFrame = EngineHost.FrameCount;
			bool more = false;
			try {
				more = c.routine.MoveNext ();
			} catch (Exception e) {
				Debug.LogException (e);
			}
			if (!more)
				coroutines.Remove (c);
		}

		// Steps every routine not begun or stepped this frame.
		internal void RunCoroutines () {
			foreach (Coroutine c in coroutines.ToArray ())
				if (!destroyed && gameObject.activeInHierarchy && coroutines.Contains (c) && c.lastFrame < EngineHost.FrameCount)
					Resume (c);
		}


		public static void print (object message) { Debug.Log (message); }
	}
}
