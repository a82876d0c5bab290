// Stand-in for the Unity engine's Debug: messages and warnings to standard output, errors to standard error; nothing is drawn and nothing pauses.
using System;

namespace UnityEngine {
	public static class Debug {
		public static void Log (object message) { Console.Out.WriteLine (Text (message)); }
		public static void LogWarning (object message) { Console.Out.WriteLine (Text (message)); }
		public static void LogError (object message) { Console.Error.WriteLine (Text (message)); }
		internal static void LogException (Exception exception) { Console.Error.WriteLine (exception); }

		public static void Break () { }
		public static void DrawLine (Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay (Vector3 start, Vector3 dir, Color color) { }

		static string Text (object message) { return message == null ? "Null" : message.ToString (); }
	}
}
