// Stand-in for the Unity engine's Resources and TextAsset: host-registered prefabs, text files under Resources/ beside the program, and blank sound and image placeholders.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public class TextAsset : Object {
		public string text { get; internal set; }
	}

	public static class Resources {
		// The same path and type give the same asset until the host resets.
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object> ();

		public static Object Load (string path) { return Load (path, typeof (Object)); }

		public static Object Load (string path, Type systemTypeInstance) {
			string key = path + "|" + systemTypeInstance.FullName;
			Object asset;
			if (loaded.TryGetValue (key, out asset))
				return asset;
			asset = Find (path, systemTypeInstance);
			if (asset != null)
				loaded[key] = asset;
			return asset;
		}

		static Object Find (string path, Type type) {
			string name = Path.GetFileName (path);
			Func<GameObject> build;
			if (type.IsAssignableFrom (typeof (GameObject)) && EngineHost.prefabs.TryGetValue (path, out build))
				return new GameObject (name, true) { prefabBuilder = build };
			if (type.IsAssignableFrom (typeof (TextAsset))) {
				string file = FindFile (path);
				if (file != null)
					return new TextAsset { name = name, text = File.ReadAllText (file) };
			}
			if (type == typeof (AudioClip))
				return new AudioClip { name = name };
			if (type == typeof (Texture2D))
				return new Texture2D { name = name };
			if (type == typeof (Sprite))
				return new Sprite { name = name };
			return null;
		}

		// A file of the name, any extension, under Resources/ beside the running program.
		static string FindFile (string path) {
			string dir = Path.Combine (AppContext.BaseDirectory, "Resources", Path.GetDirectoryName (path) ?? "");
			if (!Directory.Exists (dir))
				return null;
			string name = Path.GetFileName (path);
			foreach (string file in Directory.GetFiles (dir))
				if (string.Equals (Path.GetFileNameWithoutExtension (file), name, StringComparison.OrdinalIgnoreCase) && !file.EndsWith (".meta"))
					return file;
			return null;
		}

		public static void UnloadUnusedAssets () { }

		internal static void ResetState () { loaded.Clear (); }
	}
}
