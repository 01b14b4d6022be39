// Scene-building helpers shared by the tests: each test starts from an empty scene and builds its
// objects in code, as the editor once did, then drives the frame loop with the mouse.
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest : IDisposable {
	protected SceneTest () {
		Host.Reset();
		CameraOverView.cameraState = 0;
	}

	public virtual void Dispose () {
		Assert.Empty(Host.errors);
	}

	/// <summary>A new object at a world position, under parent when given.</summary>
	public static GameObject Make (string name, Vector3 position, Transform parent = null) {
		GameObject g = new GameObject(name);
		if (parent != null) {
			g.transform.parent = parent;
		}
		g.transform.position = position;
		return g;
	}

	/// <summary>An object with a box collider of the given size, on the given layer.</summary>
	public static GameObject Box (string name, Vector3 position, Vector3 size, int layer = 0, Transform parent = null) {
		GameObject g = Make(name, position, parent);
		g.transform.localScale = size;
		g.layer = layer;
		g.AddComponent<BoxCollider>();
		return g;
	}

	/// <summary>Adds a script with its fields set before Awake, as a scene file had them.</summary>
	public static T Script<T> (GameObject g, Action<T> setup = null) where T : MonoBehaviour {
		bool active = g.activeSelf;
		g.SetActive(false);
		T script = g.AddComponent<T>();
		if (setup != null) {
			setup(script);
		}
		g.SetActive(active);
		return script;
	}

	/// <summary>The main camera: orthographic, at z = -10, looking along +z.</summary>
	public static GameObject MainCamera () {
		GameObject g = Make("Main Camera", new Vector3(0, 0, -10));
		g.tag = "MainCamera";
		g.AddComponent<Camera>();
		g.AddComponent<AudioSource>();
		return g;
	}

	/// <summary>A GameObject whose renderer's material has the given colour.</summary>
	public static GameObject Colour (string name, Color colour) {
		GameObject g = new GameObject(name);
		g.AddComponent<Renderer>().material.color = colour;
		return g;
	}

	/// <summary>A soft round brush: alpha falls from 1 at the centre to 0 at the rim.</summary>
	public static Texture2D Brush (int size) {
		Texture2D brush = new Texture2D(size, size);
		for (int x = 0; x < size; x++) {
			for (int y = 0; y < size; y++) {
				float r = Vector2.Distance(new Vector2(x, y), new Vector2(size / 2, size / 2)) / (size / 2);
				brush.SetPixel(x, y, new Color(1, 1, 1, Mathf.Clamp01(1 - r)));
			}
		}
		return brush;
	}

	/// <summary>Where a world point shows on the screen of the main camera.</summary>
	public static Vector3 ScreenPoint (Vector3 world) {
		Camera cam = Camera.main;
		float aspect = (float)Screen.width / Screen.height;
		Vector3 c = cam.transform.InverseTransformPoint(world);
		return new Vector3((c.x / (2 * cam.orthographicSize * aspect) + 0.5f) * Screen.width,
			(c.y / (2 * cam.orthographicSize) + 0.5f) * Screen.height, 0);
	}

	/// <summary>Presses at from, moves to to over the frames, and releases there unless told to hold.</summary>
	public static void Drag (Vector3 from, Vector3 to, int frames, bool release = true) {
		Host.mousePosition = ScreenPoint(from);
		Host.Hold(true);
		for (int i = 0; i <= frames; i++) {
			Host.mousePosition = ScreenPoint(from + (to - from) * ((float)i / frames));
			Host.Frame();
		}
		if (release) {
			Host.Hold(false);
			Host.Frame();
		}
	}

	/// <summary>Runs frames until the condition holds, failing past the given seconds.</summary>
	public static void Until (Func<bool> condition, float seconds, string what) {
		for (int i = 0; !condition(); i++) {
			Assert.True(i < seconds / 0.02f, "not within " + seconds + " s: " + what);
			Host.Frame();
		}
	}

	[DllImport("__Internal")]
	static extern IntPtr NativeCallsSeen ();

	/// <summary>The native iOS calls made so far, names separated by spaces.</summary>
	public static string Seen () { return Marshal.PtrToStringAnsi(NativeCallsSeen()); }

	/// <summary>Asserts the object is still there, then gone once the seconds have run.</summary>
	public static void GoneAfter (UnityEngine.Object o, float seconds) {
		Assert.True(o != null);
		Host.Run(seconds);
		Assert.True(o == null);
	}

	/// <summary>Presses and releases at a world point.</summary>
	public static void Tap (Vector3 at) { Drag(at, at, 1); }
}
