// Stand-in for Unity 4's player loop over the one scene it holds: Awake, Start, FixedUpdate, the
// locked joints, Update, due Invokes, coroutines, LateUpdate, then pending Destroys and level loads.
// Skips inactive objects and disabled behaviours; an exception in a script is logged and the frame
// goes on, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	internal static class Scene {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		internal static List<KeyValuePair<string, Action>> levels = new List<KeyValuePair<string, Action>>();
		static string pendingLevel;
		static AsyncOperation pendingOperation;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal class Invocation {
			internal string method;
			internal double due;
			internal float rate;
		}

		internal class Routine {
			internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
			object wait;
			double until;
			int steppedFrame = -1;
			internal bool done;

			bool Ready () {
				if (steppedFrame == Time.frameCount) {
					return false;
				}
				if (wait is WaitForSeconds) {
					return Time.now + 1e-6 >= until;
				}
				if (wait is AsyncOperation) {
					return ((AsyncOperation)wait).isDone;
				}
				if (wait is WWW) {
					return ((WWW)wait).isDone;
				}
				if (wait is Coroutine) {
					return ((Coroutine)wait).routine.done;
				}
				// Any other yielded value, null included, resumes at the next frame's coroutine
				// step, after Update. In Unity, WaitForEndOfFrame and WaitForFixedUpdate resume at
				// their own points in the frame.
				return true;
			}
			internal void Step () {
				if (Ready()) {
					Advance();
				}
			}
			internal void Advance () {
				steppedFrame = Time.frameCount;
				while (stack.Count > 0) {
					IEnumerator top = stack.Peek();
					if (!top.MoveNext()) {
						stack.Pop();
						continue;
					}
					if (top.Current is IEnumerator) {
						stack.Push((IEnumerator)top.Current);
						continue;
					}
					wait = top.Current;
					if (wait is WaitForSeconds) {
						until = Time.now + ((WaitForSeconds)wait).seconds;
					}
					return;
				}
				done = true;
			}
		}

		internal static void Clear () {
			foreach (GameObject g in objects.ToArray()) {
				g.destroyed = true;
				foreach (Component c in g.components) {
					c.destroyed = true;
				}
			}
			objects.Clear();
			behaviours.Clear();
			destroys.Clear();
			pendingLevel = null;
			pendingOperation = null;
		}

		/// <summary>Awakes every behaviour under g that is now active and was not awoken yet, parents first.</summary>
		internal static void AwakeTree (GameObject g) {
			if (!g.activeInHierarchy) {
				return;
			}
			foreach (Component c in g.components.ToArray()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && !b.awoken && !b.destroyed) {
					b.awoken = true;
					Call(b, "Awake");
				}
			}
			foreach (Transform t in g.transform.children.ToArray()) {
				AwakeTree(t.gameObject);
			}
		}

		static MethodInfo Find (Type type, string name, bool withArgument) {
			string key = type.FullName + "." + name + (withArgument ? "/1" : "/0");
			MethodInfo m;
			if (!methods.TryGetValue(key, out m)) {
				for (Type t = type; t != null && m == null; t = t.BaseType) {
					foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (candidate.Name == name && candidate.GetParameters().Length == (withArgument ? 1 : 0)) {
							m = candidate;
						}
					}
				}
				methods[key] = m;
			}
			return m;
		}

		/// <summary>Calls a script's own method; an exception is logged and recorded, not thrown on.</summary>
		static void Call (MonoBehaviour b, string name) {
			MethodInfo m = Find(b.GetType(), name, false);
			if (m == null) {
				return;
			}
			try {
				object result = m.Invoke(b, null);
				if (result is IEnumerator) {
					b.StartCoroutine((IEnumerator)result);
				}
			} catch (TargetInvocationException e) {
				Report(e.InnerException);
			} catch (Exception e) {
				Report(e);
			}
		}
		internal static void Report (Exception e) {
			Host.errors.Add(e);
			Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		internal static void SendMessage (GameObject g, string name, object value, bool hasValue, bool requireReceiver) {
			bool received = false;
			if (g.activeInHierarchy) {
				foreach (Component c in g.components.ToArray()) {
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null || b.destroyed) {
						continue;
					}
					MethodInfo m = hasValue ? Find(b.GetType(), name, true) ?? Find(b.GetType(), name, false) : Find(b.GetType(), name, false) ?? Find(b.GetType(), name, true);
					if (m == null) {
						continue;
					}
					received = true;
					object[] args = null;
					if (m.GetParameters().Length == 1) {
						Type p = m.GetParameters()[0].ParameterType;
						args = new object[] { value == null || p.IsInstanceOfType(value) ? value : Convert.ChangeType(value, p) };
						if (args[0] == null && p.IsValueType) {
							args[0] = Activator.CreateInstance(p);
						}
					}
					try {
						object result = m.Invoke(b, args);
						if (result is IEnumerator) {
							b.StartCoroutine((IEnumerator)result);
						}
					} catch (TargetInvocationException e) {
						throw e.InnerException;
					}
				}
			}
			if (!received && requireReceiver) {
				Debug.LogError("SendMessage " + name + " has no receiver!");
			}
		}

		internal static Object Instantiate (Object original, bool placed, Vector3 position, Quaternion rotation) {
			if (!original) {
				throw new ArgumentException("The thing you want to instantiate is null.");
			}
			GameObject source = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = Copy(source, null, map);
			copy.name = source.name + "(Clone)";
			copy.transform.position = placed ? position : source.transform.position;
			copy.transform.rotation = placed ? rotation : source.transform.rotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Object o in map.Values) {
				if (o is Component && !(o is Transform)) {
					Remap(o, map);
				}
			}
			AwakeTree(copy);
			return map[original];
		}

		static GameObject Copy (GameObject source, Transform parent, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(source.name);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.SetActive(source.activeSelf);
			copy.transform.SetParentLocal(parent);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components) {
				if (c is Transform || c.destroyed) {
					continue;
				}
				// MemberwiseClone copies every field, private and unserialized ones included;
				// Unity clones through serialization, so fields it does not serialize start from
				// their defaults in the copy.
				Component d = c.Copy();
				d.go = copy;
				map[c] = d;
				copy.components.Add(d);
				MonoBehaviour b = d as MonoBehaviour;
				if (b != null) {
					b.awoken = b.started = false;
					b.invokes = new List<Invocation>();
					b.routines = new List<Routine>();
					behaviours.Add(b);
				}
			}
			foreach (Transform child in source.transform.children) {
				Copy(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		/// <summary>Fields that point inside the copied hierarchy are pointed at the copies.</summary>
		static void Remap (Object o, Dictionary<Object, Object> map) {
			for (Type t = o.GetType(); t != typeof(Component) && t != null; t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object v = f.GetValue(o);
					Object target;
					if (v is Object && map.TryGetValue((Object)v, out target)) {
						f.SetValue(o, target);
					} else if (v is Object[]) {
						Array a = (Array)((Array)v).Clone();
						for (int i = 0; i < a.Length; i++) {
							if (a.GetValue(i) is Object && map.TryGetValue((Object)a.GetValue(i), out target)) {
								a.SetValue(target, i);
							}
						}
						f.SetValue(o, a);
					}
				}
			}
		}

		/// <summary>
		/// No OnDisable or OnDestroy is sent here; Unity sends both to a behaviour before it is
		/// removed.
		/// </summary>
		static void DestroyNow (Object o) {
			if (!o) {
				return;
			}
			GameObject g = o as GameObject;
			if (g != null) {
				foreach (Transform child in g.transform.children.ToArray()) {
					DestroyNow(child.gameObject);
				}
				g.transform.SetParentLocal(null);
				foreach (Component c in g.components) {
					c.destroyed = true;
				}
				g.destroyed = true;
				objects.Remove(g);
				return;
			}
			Component comp = o as Component;
			// A Transform is only flagged destroyed here and stays in its object's component list;
			// Unity refuses to destroy a Transform and logs an error.
			if (comp != null && !(comp is Transform)) {
				comp.gameObject.components.Remove(comp);
			}
			o.destroyed = true;
		}

		internal static string LevelName (int index) {
			return index >= 0 && index < levels.Count ? levels[index].Key : "#" + index;
		}
		internal static void RequestLoad (string name, AsyncOperation operation) {
			if (!levels.Exists(l => l.Key == name)) {
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			pendingLevel = name;
			pendingOperation = operation;
		}

		static bool Live (MonoBehaviour b) { return !b.destroyed && b.enabled && b.awoken && b.gameObject.activeInHierarchy; }

		internal static void Frame () {
			Input.before = Input.held;
			Input.held = new HashSet<KeyCode>(Host.keys);
			Input.mouse = Host.mousePosition;
			MonoBehaviour[] all = behaviours.ToArray();
			foreach (MonoBehaviour b in all) {
				if (Live(b) && !b.started) {
					b.started = true;
					Call(b, "Start");
				}
			}
			// FixedUpdate runs exactly once per frame in this stub; Unity runs it on its own fixed
			// timestep, so zero, one or several times in a frame.
			Each(all, "FixedUpdate");
			foreach (GameObject g in objects.ToArray()) {
				foreach (Component c in g.components.ToArray()) {
					if (c is ConfigurableJoint && g.activeInHierarchy) {
						((ConfigurableJoint)c).Carry();
					}
				}
			}
			Each(all, "Update");
			foreach (MonoBehaviour b in behaviours.ToArray()) {
				foreach (Invocation i in b.invokes.ToArray()) {
					if (!b.destroyed && Time.now + 1e-6 >= i.due && b.invokes.Contains(i)) {
						if (i.rate >= 0) {
							i.due += Math.Max(i.rate, 0.02f);
						} else {
							b.invokes.Remove(i);
						}
						if (Find(b.GetType(), i.method, false) == null) {
							Debug.LogError("Trying to Invoke method: " + b.GetType().Name + "." + i.method + " couldn't be called.");
						}
						Call(b, i.method);
					}
				}
			}
			foreach (MonoBehaviour b in behaviours.ToArray()) {
				if (!b.destroyed && b.gameObject.activeInHierarchy) {
					foreach (Routine r in b.routines.ToArray()) {
						try {
							r.Step();
						} catch (Exception e) {
							r.done = true;
							Report(e);
						}
					}
					b.routines.RemoveAll(r => r.done);
				}
			}
			Each(all, "LateUpdate");
			foreach (KeyValuePair<Object, double> d in destroys.ToArray()) {
				if (Time.now + 1e-6 >= d.Value) {
					destroys.Remove(d);
					DestroyNow(d.Key);
				}
			}
			behaviours.RemoveAll(b => b.destroyed);
			LoadPending();
			Time.frameCount++;
		}

		static void Each (MonoBehaviour[] all, string name) {
			foreach (MonoBehaviour b in all) {
				if (Live(b) && b.started) {
					Call(b, name);
				}
			}
		}

		/// <summary>A held-back async load reaches 0.9 and waits; otherwise the scene is emptied and the level built.</summary>
		static void LoadPending () {
			if (pendingLevel == null) {
				return;
			}
			AsyncOperation op = pendingOperation;
			if (op != null && !op.allowSceneActivation) {
				op.progress = 0.9f;
				return;
			}
			Action build = levels.Find(l => l.Key == pendingLevel).Value;
			// Every object in the list is marked destroyed, with no OnDestroy calls; Unity keeps
			// objects marked with DontDestroyOnLoad and sends OnDestroy to the rest.
			Clear();
			build();
			if (op != null) {
				op.progress = 1f;
				op.isDone = true;
			}
		}
	}
}
