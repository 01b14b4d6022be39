// Stand-in for Unity 4's Transform: local position, rotation and scale under a parent, the world
// pose composed through the parents, and reparenting that keeps the world pose.
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component {
		Vector3 localPos = Vector3.zero;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = Vector3.one;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }
		public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }

		/// <summary>
		/// Multiplies the scales axis by axis and ignores rotation, whereas Unity's lossyScale also
		/// reflects rotated, non-uniformly scaled parents.
		/// </summary>
		public Vector3 lossyScale { get { return parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl); } }
		public Quaternion rotation {
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 position {
			get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
			set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		/// <summary>
		/// Scales by lossyScale and then rotates, so under a rotated, non-uniformly scaled parent
		/// the result differs from Unity, which applies the full local-to-world matrix.
		/// </summary>
		public Vector3 TransformPoint (Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint (Vector3 p) {
			Vector3 s = lossyScale;
			Vector3 l = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(Divide(l.x, s.x), Divide(l.y, s.y), Divide(l.z, s.z));
		}
		static float Divide (float a, float b) { return b == 0 ? 0 : a / b; }

		/// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				SetParentLocal(value);
				position = p;
				rotation = r;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScl = new Vector3(Divide(s.x, ps.x), Divide(s.y, ps.y), Divide(s.z, ps.z));
				Scene.AwakeTree(gameObject);
			}
		}
		internal void SetParentLocal (Transform value) {
			if (parentTransform != null) {
				parentTransform.children.Remove(this);
			}
			parentTransform = value;
			if (value != null) {
				value.children.Add(this);
			}
		}
		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) {
			if (index < 0 || index >= children.Count) {
				throw new UnityException("Transform child out of bounds");
			}
			return children[index];
		}

		public void LookAt (Transform target) { LookAt(target.position, Vector3.up); }
		public void LookAt (Transform target, Vector3 worldUp) { LookAt(target.position, worldUp); }
		public void LookAt (Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
		public void LookAt (Vector3 worldPosition, Vector3 worldUp) {
			if (worldPosition != position) {
				rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
			}
		}
		/// <summary>Moves along the object's own axes.</summary>
		public void Translate (Vector3 translation) { position += rotation * translation; }
		/// <summary>Turns about the object's own axes.</summary>
		public void Rotate (float xAngle, float yAngle, float zAngle) { localRot = localRot * Quaternion.Euler(xAngle, yAngle, zAngle); }
	}

	public class UnityException : System.Exception {
		public UnityException (string message) : base(message) {}
	}
}
