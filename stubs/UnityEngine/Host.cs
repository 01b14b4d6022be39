// The host's part: what the Unity player and editor did around the scripts, for the example and the
// tests. Not a Unity API. It empties the scene, sets the player's settings, registers prefabs and
// levels, sets the mouse and keys, and runs frames of 0.02 s.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Host {
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static bool isEditor;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static int screenWidth = 1024, screenHeight = 768;
		/// <summary>Where the mouse is for the next frame, in pixels from the bottom left.</summary>
		public static Vector3 mousePosition;
		/// <summary>The keys (KeyCode.Mouse0 for the left button) held in the next frame.</summary>
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		/// <summary>Exceptions that scripts threw in the frames run so far; each was logged and the frame went on.</summary>
		public static List<Exception> errors = new List<Exception>();

		/// <summary>An empty scene at time 0, with the default settings, no prefabs, levels or saved prefs.</summary>
		public static void Reset () {
			Scene.Clear();
			Scene.levels.Clear();
			Resources.assets.Clear();
			PlayerPrefs.values.Clear();
			Time.frameCount = 0;
			platform = RuntimePlatform.LinuxPlayer;
			isEditor = false;
			systemLanguage = SystemLanguage.English;
			screenWidth = 1024;
			screenHeight = 768;
			mousePosition = Vector3.zero;
			keys.Clear();
			Input.held.Clear();
			Input.before.Clear();
			errors.Clear();
		}

		public static void Frame () { Scene.Frame(); }
		public static void Frames (int count) {
			for (int i = 0; i < count; i++) {
				Scene.Frame();
			}
		}
		/// <summary>Runs frames for about the given seconds.</summary>
		public static void Run (float seconds) { Frames((int)Math.Ceiling(seconds / 0.02f - 1e-4)); }

		public static void Hold (bool mouseButton) {
			if (mouseButton) {
				keys.Add(KeyCode.Mouse0);
			} else {
				keys.Remove(KeyCode.Mouse0);
			}
		}

		/// <summary>A prefab kept outside the scene: nothing of it runs until it is instantiated.</summary>
		public static GameObject Prefab (string name) {
			GameObject g = new GameObject(name);
			g.isAsset = true;
			return g;
		}
		/// <summary>Makes the asset loadable with Resources.Load(path).</summary>
		public static void AddResource (string path, Object asset) { Resources.assets[path] = asset; }
		/// <summary>Adds a level to the build, at the next index; loading it runs build on an empty scene.</summary>
		public static void AddLevel (string name, Action build) { Scene.levels.Add(new KeyValuePair<string, Action>(name, build)); }
	}
}
