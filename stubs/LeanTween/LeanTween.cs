// Stand-in for the LeanTween tweening library, written from its callers in src/: move, moveLocal,
// rotate and rotateLocal to a value, and move along the points of a path (straight lines from point
// to point) with orientToPath, ease, onComplete and onCompleteTarget. A hidden runner object
// advances every tween each frame.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { linear, easeInQuad, easeOutQuad, easeInOutSine, easeInOutCubic, easeInOutQuart }

public class LTDescr {
	internal GameObject target;
	internal string kind;
	internal Vector3 from, to;
	internal Vector3[] path;
	internal float time, passed;
	internal bool started, orientToPath;
	internal LeanTweenType ease = LeanTweenType.linear;
	internal string onComplete;
	internal GameObject onCompleteTarget;

	/// <summary>
	/// setEase is the only setter this stub gives LTDescr, whereas LeanTween's LTDescr also offers
	/// others such as setDelay and setOnComplete, so only the ease can be chained onto a tween
	/// here.
	/// </summary>
	public LTDescr setEase (LeanTweenType easeType) {
		ease = easeType;
		return this;
	}
}

public class LeanTween : MonoBehaviour {
	static LeanTween runner;
	static List<LTDescr> tweens = new List<LTDescr>();

	static LTDescr Add (GameObject target, string kind, Vector3 to, float time) {
		if (!runner) {
			tweens.Clear();
			runner = new GameObject("~LeanTween").AddComponent<LeanTween>();
		}
		LTDescr d = new LTDescr { target = target, kind = kind, to = to, time = time };
		tweens.Add(d);
		return d;
	}

	public static LTDescr move (GameObject gameObject, Vector3 to, float time) { return Add(gameObject, "move", to, time); }
	public static LTDescr moveLocal (GameObject gameObject, Vector3 to, float time) { return Add(gameObject, "moveLocal", to, time); }
	public static LTDescr rotate (GameObject gameObject, Vector3 to, float time) { return Add(gameObject, "rotate", to, time); }
	public static LTDescr rotateLocal (GameObject gameObject, Vector3 to, float time) { return Add(gameObject, "rotateLocal", to, time); }

	/// <summary>Moves through the points in order; optional holds name and value pairs.</summary>
	public static LTDescr move (GameObject gameObject, Vector3[] to, float time, object[] optional) {
		// Any number of points is taken here and walked straight from point to point, whereas
		// LeanTween itself reads a path's points in groups of four as Bezier control points.
		LTDescr d = Add(gameObject, "path", to[to.Length - 1], time);
		d.path = to;
		for (int i = 0; i + 1 < optional.Length; i += 2) {
			string key = (string)optional[i];
			object value = optional[i + 1];
			if (key == "orientToPath") {
				d.orientToPath = (bool)value;
			} else if (key == "ease") {
				d.ease = (LeanTweenType)value;
			} else if (key == "onComplete") {
				d.onComplete = (string)value;
			} else if (key == "onCompleteTarget") {
				d.onCompleteTarget = (GameObject)value;
			}
		}
		return d;
	}

	void Update () {
		foreach (LTDescr d in tweens.ToArray()) {
			if (!d.target) {
				tweens.Remove(d);
				continue;
			}
			Transform t = d.target.transform;
			if (!d.started) {
				d.started = true;
				d.from = d.kind == "moveLocal" ? t.localPosition : d.kind == "rotate" ? t.eulerAngles : d.kind == "rotateLocal" ? t.localEulerAngles : t.position;
			}
			d.passed += Time.deltaTime;
			float p = d.time <= 0 ? 1 : Mathf.Clamp01(d.passed / d.time);
			float e = Ease(d.ease, p);
			Vector3 v = p >= 1 ? d.to : d.from + (d.to - d.from) * e;
			if (d.kind == "move") {
				t.position = v;
			} else if (d.kind == "moveLocal") {
				t.localPosition = v;
			} else if (d.kind == "rotate") {
				t.eulerAngles = v;
			} else if (d.kind == "rotateLocal") {
				t.localEulerAngles = v;
			} else {
				Vector3 before = t.position;
				t.position = PointOnPath(d.path, e);
				if (d.orientToPath && t.position != before) {
					t.rotation = Quaternion.LookRotation(t.position - before);
				}
			}
			if (p >= 1) {
				tweens.Remove(d);
				if (d.onComplete != null) {
					(d.onCompleteTarget ? d.onCompleteTarget : d.target).SendMessage(d.onComplete);
				}
			}
		}
	}

	/// <summary>The point a share e of the way along the lines joining the path's points.</summary>
	static Vector3 PointOnPath (Vector3[] path, float e) {
		float total = 0;
		for (int i = 1; i < path.Length; i++) {
			total += Vector3.Distance(path[i - 1], path[i]);
		}
		float left = Mathf.Clamp01(e) * total;
		for (int i = 1; i < path.Length; i++) {
			float length = Vector3.Distance(path[i - 1], path[i]);
			if (left <= length && length > 0) {
				return path[i - 1] + (path[i] - path[i - 1]) * (left / length);
			}
			left -= length;
		}
		return path[path.Length - 1];
	}

	static float Ease (LeanTweenType type, float p) {
		switch (type) {
			case LeanTweenType.easeInQuad: return p * p;
			case LeanTweenType.easeOutQuad: return 1 - (1 - p) * (1 - p);
			case LeanTweenType.easeInOutSine: return (1 - Mathf.Cos(p * Mathf.PI)) / 2;
			case LeanTweenType.easeInOutCubic: return p < 0.5f ? 4 * p * p * p : 1 - Mathf.Pow(2 - 2 * p, 3) / 2;
			case LeanTweenType.easeInOutQuart: return p < 0.5f ? 8 * p * p * p * p : 1 - Mathf.Pow(2 - 2 * p, 4) / 2;
			default: return p;
		}
	}
}
