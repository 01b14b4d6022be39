// Stand-in for the iTween tweening library, written from its callers in src/. A tween is a
// component on the tweened object that moves, scales, rotates, recolours or counts a value over the
// engine's frames, then sends its onupdate and oncomplete messages; a new tween of the same kind
// replaces the old one. MoveUpdate, RotateUpdate and FloatUpdate take one step a call.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeInQuad, easeOutQuad, easeInSine, easeOutSine, easeOutExpo, easeInBack, easeOutBack }

	string kind;
	Hashtable args;
	bool local, stopped;
	float duration, elapsed;
	EaseType ease;
	Vector3 from, to;
	Color fromColor, toColor;

	public static Hashtable Hash (params object[] args) {
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void MoveTo (GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
	public static void MoveTo (GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void ScaleTo (GameObject target, Hashtable args) { Launch(target, "scale", args); }
	public static void RotateTo (GameObject target, Hashtable args) { Launch(target, "rotate", args); }
	public static void ColorTo (GameObject target, Hashtable args) { Launch(target, "color", args); }
	public static void FadeTo (GameObject target, float alpha, float time) { ColorTo(target, Hash("alpha", alpha, "time", time)); }
	/// <summary>Counts from "from" to "to" and sends each value to onupdate.</summary>
	public static void ValueTo (GameObject target, Hashtable args) { Launch(target, "value", args); }

	public static void Stop (GameObject target) {
		foreach (iTween t in target.GetComponents<iTween>()) {
			t.Halt();
		}
	}

	/// <summary>A tween asked for again with the same arguments while it runs goes on as it was.</summary>
	static void Launch (GameObject target, string kind, Hashtable args) {
		foreach (iTween old in target.GetComponents<iTween>()) {
			if (old.kind == kind && !old.stopped) {
				if (Same(old.args, args)) {
					return;
				}
				old.Halt();
			}
		}
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
	}

	static bool Same (Hashtable a, Hashtable b) {
		if (a.Count != b.Count) {
			return false;
		}
		foreach (object key in a.Keys) {
			if (!b.ContainsKey(key) || !Equals(a[key], b[key])) {
				return false;
			}
		}
		return true;
	}

	void Halt () {
		stopped = true;
		Destroy(this);
	}

	static float Number (Hashtable args, string key, float fallback) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback; }

	/// <summary>The target vector: the named vector or transform, then any single axis given.</summary>
	static Vector3 Target (Hashtable args, string key, Vector3 current, bool local) {
		object v = args[key];
		Vector3 t = current;
		if (v is Vector3) {
			t = (Vector3)v;
		} else if (v is Quaternion) {
			t = ((Quaternion)v).eulerAngles;
		} else if (v is Transform) {
			Transform tr = (Transform)v;
			t = key == "scale" ? tr.localScale : key == "rotation" ? (local ? tr.localEulerAngles : tr.eulerAngles) : (local ? tr.localPosition : tr.position);
		}
		t.x = Number(args, "x", t.x);
		t.y = Number(args, "y", t.y);
		t.z = Number(args, "z", t.z);
		return t;
	}

	/// <summary>Each axis turns the short way round.</summary>
	static Vector3 Nearest (Vector3 from, Vector3 to) {
		return new Vector3(from.x + Turn(from.x, to.x), from.y + Turn(from.y, to.y), from.z + Turn(from.z, to.z));
	}
	static float Turn (float from, float to) {
		float d = (to - from) % 360f;
		return d > 180f ? d - 360f : d < -180f ? d + 360f : d;
	}

	void Start () {
		local = args.ContainsKey("islocal") && (bool)args["islocal"];
		ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
		if (kind == "move") {
			from = local ? transform.localPosition : transform.position;
			to = Target(args, "position", from, local);
		} else if (kind == "scale") {
			from = transform.localScale;
			to = Target(args, "scale", from, local);
		} else if (kind == "rotate") {
			from = local ? transform.localEulerAngles : transform.eulerAngles;
			to = Nearest(from, Target(args, "rotation", from, local));
		} else if (kind == "value") {
			from = new Vector3(Number(args, "from", 0), 0, 0);
			to = new Vector3(Number(args, "to", 0), 0, 0);
		} else {
			fromColor = toColor = renderer.material.color;
			toColor.a = Number(args, "alpha", Number(args, "a", toColor.a));
		}
		duration = args.ContainsKey("speed") ? Vector3.Distance(from, to) / Number(args, "speed", 1) : Number(args, "time", 1);
	}

	void Update () {
		if (stopped) {
			return;
		}
		elapsed += Time.deltaTime;
		float p = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
		float e = p >= 1 ? 1 : Ease(ease, p);
		Apply(e);
		Send("onupdate", kind == "value" ? (object)(from.x + (to.x - from.x) * e) : null);
		if (p >= 1) {
			Halt();
			Send("oncomplete", null);
		}
	}

	void Apply (float e) {
		Vector3 v = e == 1 ? to : from + (to - from) * e;
		if (kind == "move") {
			if (local) {
				transform.localPosition = v;
			} else {
				transform.position = v;
			}
		} else if (kind == "scale") {
			transform.localScale = v;
		} else if (kind == "rotate") {
			if (local) {
				transform.localEulerAngles = v;
			} else {
				transform.eulerAngles = v;
			}
		} else if (kind == "color") {
			Color c = fromColor;
			c.r += (toColor.r - fromColor.r) * e;
			c.g += (toColor.g - fromColor.g) * e;
			c.b += (toColor.b - fromColor.b) * e;
			c.a += (toColor.a - fromColor.a) * e;
			renderer.material.color = c;
		}
	}

	/// <summary>Sends the callback named by key to its target, this object when none is given.</summary>
	void Send (string key, object value) {
		if (!args.ContainsKey(key)) {
			return;
		}
		GameObject target = args.ContainsKey(key + "target") ? (GameObject)args[key + "target"] : gameObject;
		if (target) {
			if (value == null) {
				target.SendMessage((string)args[key], SendMessageOptions.DontRequireReceiver);
			} else {
				target.SendMessage((string)args[key], value, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	static float Ease (EaseType type, float p) {
		const float s = 1.70158f;
		switch (type) {
			case EaseType.easeInQuad: return p * p;
			case EaseType.easeOutQuad: return 1 - (1 - p) * (1 - p);
			case EaseType.easeInSine: return 1 - Mathf.Cos(p * Mathf.PI / 2);
			case EaseType.easeOutSine: return Mathf.Sin(p * Mathf.PI / 2);
			case EaseType.easeOutExpo: return 1 - Mathf.Pow(2, -10 * p);
			case EaseType.easeInBack: return p * p * ((s + 1) * p - s);
			case EaseType.easeOutBack: p -= 1; return p * p * ((s + 1) * p + s) + 1;
			default: return p;
		}
	}

	/// <summary>A step toward a target that the caller asks for again each frame: the update
	/// calls smooth over a twentieth of the time given, so a target kept is reached after
	/// time / 20; a target that moves starts a new step of that length from where it is.</summary>
	class Step {
		public Vector3 start, target;
		public float elapsed, time, last;
	}
	static Dictionary<GameObject, Step> moveSteps = new Dictionary<GameObject, Step>(ReferenceEqualityComparer.Instance);
	static Dictionary<GameObject, Step> rotateSteps = new Dictionary<GameObject, Step>(ReferenceEqualityComparer.Instance);

	static Vector3 Advance (Dictionary<GameObject, Step> steps, GameObject g, Vector3 current, Vector3 target, float time, float speed) {
		Step s;
		if (!steps.TryGetValue(g, out s) || (s.target - target).magnitude > 1e-4f || Time.time - s.last > 0.03f) {
			s = new Step { start = current, target = target, last = Time.time - Time.deltaTime };
			s.time = speed > 0 ? Vector3.Distance(current, target) / speed : time / 20;
			steps[g] = s;
		}
		if (s.last != Time.time) {
			s.elapsed += Time.deltaTime;
			s.last = Time.time;
		}
		float p = s.time <= 0 ? 1 : s.elapsed / s.time;
		return p >= 1 ? target : s.start + (target - s.start) * p;
	}

	public static void MoveUpdate (GameObject target, Vector3 position, float time) { MoveUpdate(target, Hash("position", position, "time", time)); }
	public static void MoveUpdate (GameObject target, Hashtable args) {
		bool local = args.ContainsKey("islocal") && (bool)args["islocal"];
		Vector3 current = local ? target.transform.localPosition : target.transform.position;
		Vector3 v = Advance(moveSteps, target, current, Target(args, "position", current, local), Number(args, "time", 1), Number(args, "speed", 0));
		if (local) {
			target.transform.localPosition = v;
		} else {
			target.transform.position = v;
		}
	}

	public static void RotateUpdate (GameObject target, Vector3 rotation, float time) {
		Vector3 current = target.transform.eulerAngles;
		target.transform.eulerAngles = Advance(rotateSteps, target, current, Nearest(current, rotation), time, 0);
	}

	/// <summary>One step from current toward target: the gap times speed times the frame's time.</summary>
	public static float FloatUpdate (float current, float target, float speed) {
		return current + (target - current) * speed * Time.deltaTime;
	}
}
