// Stand-in for Unity 4's renderers, materials, animation, sound, particles and camera: records with
// nothing drawn or played behind them, which keep what the scripts set and answer what they ask.
using System.Collections.Generic;

namespace UnityEngine {
	public class Renderer : Component {
		bool isEnabled = true;
		Material current;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
		/// <summary>As in Unity 4, the first read after the material was set makes this renderer its own copy.</summary>
		public Material material {
			get {
				if (current == null || current.owner != this) {
					Material shared = current ?? new Material();
					current = new Material { color = shared.color, name = shared.name, owner = this };
				}
				return current;
			}
			set { current = value; }
		}
	}

	public class TrailRenderer : Renderer {}

	public class Material : Object {
		public Color color = Color.white;
		internal Renderer owner;
		/// <summary>A shader property; nothing is drawn with it.</summary>
		public void SetFloat (string propertyName, float value) {}
	}

	public class Texture : Object {}

	public class Animator : Behaviour {
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		string state = "";
		public void Play (string stateName) { state = stateName; }
		public void SetBool (string name, bool value) { bools[name] = value; }
		public bool GetBool (string name) { bool v; bools.TryGetValue(name, out v); return v; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layerIndex) { return new AnimatorStateInfo(state); }
	}

	public struct AnimatorStateInfo {
		string state;
		internal AnimatorStateInfo (string state) { this.state = state; }
		public bool IsName (string name) { return state == name; }
	}

	/// <summary>A clip counts as playing from its Play until another clip is played.</summary>
	public class Animation : Behaviour {
		string clip;
		public bool Play (string animation) { clip = animation; return true; }
		public bool IsPlaying (string name) { return clip == name; }
	}

	public class AudioClip : Object {
		public float length;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool isPlaying;
		public void Play () { isPlaying = true; }
	}

	public class ParticleSystem : Component {
		public bool enableEmission = true;
		public bool isPlaying;
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class ParticleEmitter : Component {
		public bool emit;
		public float maxEnergy;
	}

	/// <summary>An orthographic camera: a screen point becomes a ray along the camera's forward axis.</summary>
	public class Camera : Behaviour {
		public float orthographicSize = 5f;

		public static Camera main {
			get {
				foreach (GameObject g in Scene.objects) {
					Camera c = g.GetComponent<Camera>();
					if (c != null && c.enabled && g.tag == "MainCamera" && g.activeInHierarchy) {
						return c;
					}
				}
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }

		public Ray ScreenPointToRay (Vector3 position) {
			float aspect = (float)Screen.width / Screen.height;
			float x = (position.x / Screen.width - 0.5f) * 2f * orthographicSize * aspect;
			float y = (position.y / Screen.height - 0.5f) * 2f * orthographicSize;
			Quaternion r = transform.rotation;
			return new Ray(transform.position + r * new Vector3(x, y, 0), r * Vector3.forward);
		}
	}
}
