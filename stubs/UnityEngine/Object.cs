// Stand-in for Unity 4's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour): names, tags, layers, activation, components, messages, Invoke and coroutines,
// Instantiate and Destroy, and Unity's == that makes a destroyed object equal null.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool (Object o) { return (object)o != null && !o.destroyed; }
		public static bool operator == (Object a, Object b) {
			bool aNull = !a, bNull = !b;
			if (aNull || bNull) {
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return o is Object ? this == (Object)o : o == null && !this; }
		public override int GetHashCode () { return base.GetHashCode(); }
		public override string ToString () { return name + " (" + GetType().FullName + ")"; }

		/// <summary>Destroys the object at the end of this frame, or t seconds later.</summary>
		public static void Destroy (Object obj, float t) {
			if (obj) {
				Scene.destroys.Add(new KeyValuePair<Object, double>(obj, Time.now + t));
			}
		}
		public static void Destroy (Object obj) { Destroy(obj, 0f); }

		public static Object Instantiate (Object original) { return Scene.Instantiate(original, false, Vector3.zero, Quaternion.identity); }
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) { return Scene.Instantiate(original, true, position, rotation); }
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		/// <summary>True on the root of a prefab the host keeps outside the scene.</summary>
		internal bool isAsset;
		bool active = true;
		/// <summary>
		/// Any string is accepted as a tag in this stub; Unity throws when a tag that is not
		/// defined in the tag manager is set.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject (string name) {
			this.name = name;
			Transform t = new Transform();
			t.go = this;
			components.Add(t);
			Scene.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null ? !isAsset : transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Only Awake runs here, for behaviours under this object that are not awoken yet; Unity
		/// also sends OnEnable and OnDisable when activation changes, which this stub does not.
		/// </summary>
		public void SetActive (bool value) {
			active = value;
			Scene.AwakeTree(this);
		}

		/// <summary>
		/// Names are compared whole in this stub; Unity reads a name containing '/' as a path down
		/// the hierarchy.
		/// </summary>
		public static GameObject Find (string name) {
			foreach (GameObject g in Scene.objects) {
				if (g.name == name && g.activeInHierarchy) {
					return g;
				}
			}
			return null;
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent (string className) {
			Type t = typeof(GameObject).Assembly.GetType("UnityEngine." + className) ?? typeof(GameObject).Assembly.GetType(className);
			if (t == null) {
				Debug.LogError("AddComponent asking for invalid class name '" + className + "'");
				return null;
			}
			return AddComponent(t);
		}
		public Component AddComponent (Type type) {
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (GetComponent(r.type) == null) {
					AddComponent(r.type);
				}
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			if (c is MonoBehaviour) {
				Scene.behaviours.Add((MonoBehaviour)c);
				Scene.AwakeTree(this);
			}
			return c;
		}

		public T GetComponent<T> () where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent (Type type) {
			foreach (Component c in components) {
				if (type.IsInstanceOfType(c) && !c.destroyed) {
					return c;
				}
			}
			return null;
		}

		public T[] GetComponents<T> () where T : Component { return components.FindAll(c => c is T && !c.destroyed).ConvertAll(c => (T)c).ToArray(); }

		public void SendMessage (string methodName) { Scene.SendMessage(this, methodName, null, false, true); }
		public void SendMessage (string methodName, object value) { Scene.SendMessage(this, methodName, value, true, true); }
		public void SendMessage (string methodName, SendMessageOptions options) { Scene.SendMessage(this, methodName, null, false, options == SendMessageOptions.RequireReceiver); }
		public void SendMessage (string methodName, object value, SendMessageOptions options) { Scene.SendMessage(this, methodName, value, true, options == SendMessageOptions.RequireReceiver); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
	}

	public class Component : Object {
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public T GetComponent<T> () where T : Component { return go.GetComponent<T>(); }
		public void SendMessage (string methodName) { go.SendMessage(methodName); }
		public void SendMessage (string methodName, object value) { go.SendMessage(methodName, value); }

		public Renderer renderer { get { return go.renderer; } }
		public Collider collider { get { return go.collider; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Animation animation { get { return go.animation; } }
		public AudioSource audio { get { return go.audio; } }

		internal Component Copy () { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component {
		bool isEnabled = true;
		/// <summary>
		/// Only the flag changes in this stub; Unity also calls OnEnable or OnDisable on the
		/// behaviour when enabled changes.
		/// </summary>
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		internal List<Scene.Invocation> invokes = new List<Scene.Invocation>();
		internal List<Scene.Routine> routines = new List<Scene.Routine>();

		public void Invoke (string methodName, float time) { InvokeRepeating(methodName, time, -1f); }
		public void InvokeRepeating (string methodName, float time, float repeatRate) {
			invokes.Add(new Scene.Invocation { method = methodName, due = Time.now + time, rate = repeatRate });
		}
		public void CancelInvoke () { invokes.Clear(); }
		public void CancelInvoke (string methodName) { invokes.RemoveAll(i => i.method == methodName); }
		public bool IsInvoking (string methodName) { return invokes.Exists(i => i.method == methodName); }

		/// <summary>Runs the routine up to its first yield now, and on from there in later frames.</summary>
		public Coroutine StartCoroutine (IEnumerator routine) {
			// The routine starts even on an inactive object in this stub; Unity refuses to start
			// it there and logs an error.
			Scene.Routine r = new Scene.Routine();
			r.stack.Push(routine);
			routines.Add(r);
			r.Advance();
			return new Coroutine { routine = r };
		}

		public static void print (object message) { Debug.Log(message); }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class Coroutine {
		internal Scene.Routine routine;
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute {}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		public Type type;
		public RequireComponent (Type requiredComponent) { type = requiredComponent; }
	}
}
