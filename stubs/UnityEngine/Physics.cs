// Stand-in for the Unity engine's physics (Collider, BoxCollider, WheelCollider, Rigidbody, HingeJoint, Collision, RaycastHit, Physics): no dynamics; rays and lines are tested against the enabled box colliders of active objects.
namespace UnityEngine {
	public enum RigidbodyInterpolation { None, Interpolate }

	public class Collider : Component {
		public bool enabled { get; set; } = true;

		// A collider with no shape of its own is a point at its transform.
		public virtual Bounds bounds { get { return new Bounds (transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider {
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		// Centre moved and size scaled by the transform, rotation ignored.
		public override Bounds bounds {
			get { return new Bounds (transform.TransformPoint (center), WorldScale.Apply (size, Transform.Lossy (transform))); }
		}
	}

	// Holds what the scripts set; rpm is whatever the host sets.
	public class WheelCollider : Collider {
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		public float suspensionDistance = 0.3f;
		public float motorTorque, brakeTorque, steerAngle, rpm;
	}

	public class Rigidbody : Component {
		public bool isKinematic, freezeRotation;
		public Vector3 velocity, centerOfMass;
		public RigidbodyInterpolation interpolation;
	}

	public class HingeJoint : Component {
		public Rigidbody connectedBody;
	}

	// The host or a test makes one to hand to OnCollisionEnter/OnCollisionStay.
	public class Collision {
		public GameObject gameObject { get; private set; }

		public Collision (GameObject other) { gameObject = other; }
	}

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public static class Physics {
		const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float distance, int layerMask) {
			return Cast (ray.origin, ray.direction, distance, layerMask, out hitInfo);
		}

		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) {
			return Cast (origin, direction, distance, DefaultRaycastLayers, out hitInfo);
		}

		public static bool Linecast (Vector3 start, Vector3 end, int layerMask) {
			RaycastHit hit;
			return Cast (start, end - start, (end - start).magnitude, layerMask, out hit);
		}

		// The nearest box the ray enters within the distance; as in the engine, a box the ray starts inside is not hit.
		static bool Cast (Vector3 origin, Vector3 direction, float maxDistance, int layerMask, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit ();
			if (direction.magnitude == 0f)
				return false;
			Vector3 dir = direction.normalized;
			bool found = false;
			foreach (Object item in Object.FindObjectsOfType (typeof (BoxCollider))) {
				BoxCollider box = (BoxCollider)item;
				if (!box.enabled || (layerMask & (1 << box.gameObject.layer)) == 0)
					continue;
				float entry;
				if (!Enter (box.bounds, origin, dir, out entry) || entry > maxDistance || (found && entry >= hitInfo.distance))
					continue;
				found = true;
				hitInfo.collider = box;
				hitInfo.distance = entry;
				hitInfo.point = origin + dir * entry;
			}
			return found;
		}

		static bool Enter (Bounds box, Vector3 origin, Vector3 dir, out float entry) {
			Vector3 min = box.min, max = box.max;
			float[] o = { origin.x, origin.y, origin.z }, d = { dir.x, dir.y, dir.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			entry = 0f;
			for (int i = 0; i < 3; i++) {
				if (d[i] == 0f) {
					if (o[i] < lo[i] || o[i] > hi[i])
						return false;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = System.Math.Max (near, System.Math.Min (t1, t2));
				far = System.Math.Min (far, System.Math.Max (t1, t2));
			}
			// near < 0 also when the ray starts inside the box.
			if (near > far || near < 0f)
				return false;
			entry = near;
			return true;
		}
	}
}
