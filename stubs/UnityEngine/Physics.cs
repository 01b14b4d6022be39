// Stand-in for Unity 4's physics: colliders are axis-aligned boxes centred on their transform and
// sized by its scale, rays find the nearest one, and a ConfigurableJoint locked on x, y and z carries
// its connected body along. Nothing falls, collides or bounces.
using System;

namespace UnityEngine {
	public class Collider : Component {
		bool isEnabled = true;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
	}

	public class BoxCollider : Collider {}

	public class Rigidbody : Component {
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public bool useGravity = true;
		public bool isKinematic;
	}

	public enum ConfigurableJointMotion { Locked, Limited, Free }

	/// <summary>With x, y and z locked it carries its connected body along each frame.</summary>
	public class ConfigurableJoint : Component {
		public ConfigurableJointMotion xMotion = ConfigurableJointMotion.Free;
		public ConfigurableJointMotion yMotion = ConfigurableJointMotion.Free;
		public ConfigurableJointMotion zMotion = ConfigurableJointMotion.Free;
		public ConfigurableJointMotion angularXMotion = ConfigurableJointMotion.Free;
		public ConfigurableJointMotion angularYMotion = ConfigurableJointMotion.Free;
		public ConfigurableJointMotion angularZMotion = ConfigurableJointMotion.Free;
		Rigidbody body;
		Vector3 offset;
		/// <summary>Connecting a body keeps the offset it has now from the joint's object.</summary>
		public Rigidbody connectedBody {
			get { return body; }
			set {
				body = value;
				if (value) {
					offset = value.transform.position - transform.position;
				}
			}
		}
		internal void Carry () {
			if (body && xMotion == ConfigurableJointMotion.Locked && yMotion == ConfigurableJointMotion.Locked && zMotion == ConfigurableJointMotion.Locked) {
				body.transform.position = transform.position + offset;
			}
		}
	}

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point;
		public float distance;
		/// <summary>Where the hit lies across the face it struck, 0..1 on each axis.</summary>
		public Vector2 textureCoord;
	}

	public static class Physics {
		public const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast (Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray, out hitInfo, distance, DefaultRaycastLayers); }
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) { return Raycast(new Ray(origin, direction), out hitInfo, distance, DefaultRaycastLayers); }

		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float distance, int layerMask) {
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (GameObject g in Scene.objects) {
				if (!g.activeInHierarchy || (layerMask & (1 << g.layer)) == 0) {
					continue;
				}
				Collider c = g.GetComponent<Collider>();
				RaycastHit h;
				if (c != null && c.enabled && HitBox(ray, c, out h) && h.distance <= distance && (!found || h.distance < hitInfo.distance)) {
					hitInfo = h;
					found = true;
				}
			}
			return found;
		}

		/// <summary>Slab test against the box; a ray that starts inside the box does not hit it.</summary>
		static bool HitBox (Ray ray, Collider c, out RaycastHit hit) {
			hit = new RaycastHit();
			Vector3 size = c.transform.lossyScale, centre = c.transform.position;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] min = { centre.x - Math.Abs(size.x) / 2, centre.y - Math.Abs(size.y) / 2, centre.z - Math.Abs(size.z) / 2 };
			float[] max = { centre.x + Math.Abs(size.x) / 2, centre.y + Math.Abs(size.y) / 2, centre.z + Math.Abs(size.z) / 2 };
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			int face = 0;
			for (int a = 0; a < 3; a++) {
				if (Math.Abs(d[a]) < 1e-8f) {
					if (o[a] < min[a] || o[a] > max[a]) {
						return false;
					}
					continue;
				}
				float t1 = (min[a] - o[a]) / d[a], t2 = (max[a] - o[a]) / d[a];
				if (Math.Min(t1, t2) > near) {
					near = Math.Min(t1, t2);
					face = a;
				}
				far = Math.Min(far, Math.Max(t1, t2));
			}
			if (far < near || near < 0) {
				return false;
			}
			Vector3 p = ray.GetPoint(near);
			float[] q = { p.x, p.y, p.z };
			int u = face == 0 ? 2 : 0, v = face == 1 ? 2 : 1;
			hit.collider = c;
			hit.point = p;
			hit.distance = near;
			hit.textureCoord = new Vector2(Across(q[u], min[u], max[u]), Across(q[v], min[v], max[v]));
			return true;
		}
		static float Across (float p, float min, float max) { return max > min ? (p - min) / (max - min) : 0; }
	}
}
