// Stand-in for Unity 4's player services: Application (platform, language, level loading),
// PlayerPrefs in memory, Resources over the prefabs the host registers, Debug and print to standard
// output, Screen, Time, Input as the host sets it, WaitForSeconds, AsyncOperation and WWW on file://.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

	public enum SystemLanguage {
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
		Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean,
		Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
		Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown
	}

	public static class Application {
		public static RuntimePlatform platform { get { return Host.platform; } }
		public static bool isEditor { get { return Host.isEditor; } }
		public static SystemLanguage systemLanguage { get { return Host.systemLanguage; } }

		/// <summary>The new level replaces the scene at the end of this frame.</summary>
		public static void LoadLevel (int index) { Scene.RequestLoad(Scene.LevelName(index), null); }
		public static void LoadLevel (string name) { Scene.RequestLoad(name, null); }
		public static AsyncOperation LoadLevelAsync (int index) { return LoadLevelAsync(Scene.LevelName(index)); }
		public static AsyncOperation LoadLevelAsync (string name) {
			AsyncOperation op = new AsyncOperation();
			Scene.RequestLoad(name, op);
			return op;
		}
	}

	/// <summary>A level load: progress stops at 0.9 while activation is held back, and the scene
	/// changes once it is allowed.</summary>
	public class AsyncOperation {
		public bool isDone;
		public float progress;
		public bool allowSceneActivation = true;
	}

	public static class PlayerPrefs {
		internal static Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt (string key) { return GetInt(key, 0); }
		public static int GetInt (string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt (string key, int value) { values[key] = value; }
		public static string GetString (string key) { return GetString(key, ""); }
		public static string GetString (string key, string defaultValue) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetString (string key, string value) { values[key] = value; }
		public static bool HasKey (string key) { return values.ContainsKey(key); }
	}

	public static class Resources {
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static Object Load (string path) { Object o; assets.TryGetValue(path, out o); return o; }
		/// <summary>
		/// This gives back an operation that is already done and unloads nothing, where Unity's
		/// unloading runs over later frames.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets () { return new AsyncOperation { isDone = true, progress = 1f }; }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine(message); }
		public static void LogError (object message) { Console.WriteLine(message); }
	}

	public static class Screen {
		public static int width { get { return Host.screenWidth; } }
		public static int height { get { return Host.screenHeight; } }
	}

	public static class Time {
		internal static int frameCount;
		internal static double now { get { return frameCount * 0.02; } }
		public static float time { get { return (float)now; } }
		/// <summary>
		/// Every frame lasts exactly 0.02 s in this stub, so deltaTime never varies, unlike Unity,
		/// where it follows each real frame's length.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
		public static float fixedDeltaTime { get { return 0.02f; } }
	}

	/// <summary>
	/// Only three keys exist here, so any other key name given to the string overloads makes
	/// Enum.Parse throw.
	/// </summary>
	public enum KeyCode { A = 97, UpArrow = 273, Mouse0 = 323 }

	public struct Touch {
		public Vector2 deltaPosition;
	}

	/// <summary>The mouse and keys as the host set them for this frame; no touches.</summary>
	public static class Input {
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
		internal static Vector3 mouse;
		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetKey (KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown (KeyCode key) { return held.Contains(key) && !before.Contains(key); }
		public static bool GetKeyUp (KeyCode key) { return !held.Contains(key) && before.Contains(key); }
		public static bool GetKey (string name) { return GetKey(Code(name)); }
		public static bool GetKeyDown (string name) { return GetKeyDown(Code(name)); }
		public static bool GetKeyUp (string name) { return GetKeyUp(Code(name)); }
		static KeyCode Code (string name) {
			if (name == "mouse 0") {
				return KeyCode.Mouse0;
			}
			return (KeyCode)Enum.Parse(typeof(KeyCode), name.Replace(" ", ""), true);
		}
		public static int touchCount { get { return 0; } }
		public static Touch GetTouch (int index) { throw new IndexOutOfRangeException("No touch at index " + index); }
	}

	public sealed class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	/// <summary>Reads file:// URLs from this machine; nothing is downloaded.</summary>
	public class WWW {
		public string error;
		public byte[] bytes;
		public bool isDone = true;

		/// <summary>
		/// The version is ignored and nothing is cached; the file is read at once, so the request
		/// is done on return, unlike Unity's WWW, which loads over later frames.
		/// </summary>
		public static WWW LoadFromCacheOrDownload (string url, int version) {
			WWW w = new WWW();
			try {
				w.bytes = File.ReadAllBytes(new Uri(url).LocalPath);
			} catch (Exception e) {
				w.error = e.Message;
			}
			return w;
		}
	}
}
