// Stand-in for the Unity engine's Transform: local position, rotation and scale under a parent, with the world values and conversions worked out from them.
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component {
		Vector3 localPositionValue = Vector3.zero, localScaleValue = Vector3.one;
		Quaternion localRotationValue = Quaternion.identity;
		Transform parentValue;
		internal readonly List<Transform> children = new List<Transform> ();

		internal Transform () { }

		// A new parent keeps the world position, rotation and (roughly) scale.
		public Transform parent {
			get { return parentValue; }
			set { SetParent (value); }
		}

		public void SetParent (Transform parent) {
			if (ReferenceEquals (parent, parentValue))
				return;
			Vector3 worldPosition = position, worldScale = Lossy (this);
			Quaternion worldRotation = rotation;
			bool wasActive = gameObject.activeInHierarchy;
			Attach (parent);
			position = worldPosition;
			rotation = worldRotation;
			Vector3 above = Lossy (parentValue);
			localScaleValue = new Vector3 (Divide (worldScale.x, above.x), Divide (worldScale.y, above.y), Divide (worldScale.z, above.z));
			if (wasActive != gameObject.activeInHierarchy)
				EngineHost.HierarchyActiveChanged (gameObject, !wasActive);
		}

		// Moves the transform under the parent as it is, local values unchanged.
		internal void Attach (Transform parent) {
			if (parentValue != null)
				parentValue.children.Remove (this);
			parentValue = parent;
			if (parent != null)
				parent.children.Add (this);
		}

		// The world scale: the product of the local scales up the parent chain.
		internal static Vector3 Lossy (Transform t) {
			Vector3 scale = Vector3.one;
			for (; t != null; t = t.parentValue)
				scale = new Vector3 (scale.x * t.localScaleValue.x, scale.y * t.localScaleValue.y, scale.z * t.localScaleValue.z);
			return scale;
		}

		static float Divide (float a, float b) { return b == 0 ? 0 : a / b; }

		public Vector3 localPosition {
			get { return localPositionValue; }
			set { localPositionValue = value; }
		}

		public Vector3 localScale {
			get { return localScaleValue; }
			set { localScaleValue = value; }
		}

		public Vector3 position {
			get { return parentValue == null ? localPositionValue : parentValue.TransformPoint (localPositionValue); }
			set { localPositionValue = parentValue == null ? value : parentValue.InverseTransformPoint (value); }
		}

		public Quaternion rotation {
			get { return parentValue == null ? localRotationValue : parentValue.rotation * localRotationValue; }
			set { localRotationValue = parentValue == null ? value : Quaternion.Inverse (parentValue.rotation) * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler (value); }
		}

		public Vector3 localEulerAngles {
			get { return localRotationValue.eulerAngles; }
			set { localRotationValue = Quaternion.Euler (value); }
		}

		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 TransformPoint (Vector3 point) {
			Vector3 scaled = new Vector3 (point.x * localScaleValue.x, point.y * localScaleValue.y, point.z * localScaleValue.z);
			Vector3 inParent = localPositionValue + localRotationValue * scaled;
			return parentValue == null ? inParent : parentValue.TransformPoint (inParent);
		}

		public Vector3 TransformPoint (float x, float y, float z) { return TransformPoint (new Vector3 (x, y, z)); }

		public Vector3 InverseTransformPoint (Vector3 point) {
			if (parentValue != null)
				point = parentValue.InverseTransformPoint (point);
			Vector3 local = Quaternion.Inverse (localRotationValue) * (point - localPositionValue);
			return new Vector3 (Divide (local.x, localScaleValue.x), Divide (local.y, localScaleValue.y), Divide (local.z, localScaleValue.z));
		}

		public Vector3 TransformDirection (Vector3 direction) { return rotation * direction; }

		// Along the transform's own axes.
		public void Translate (Vector3 translation) { position = position + TransformDirection (translation); }
		public void Translate (float x, float y, float z) { Translate (new Vector3 (x, y, z)); }

		// About the transform's own axes.
		public void Rotate (float xAngle, float yAngle, float zAngle) { localRotationValue = localRotationValue * Quaternion.Euler (xAngle, yAngle, zAngle); }
		public void Rotate (Vector3 axis, float angle) { localRotationValue = localRotationValue * Quaternion.AngleAxis (angle, axis); }

		public void LookAt (Transform target) { LookAt (target.position); }
		public void LookAt (Vector3 worldPosition) {
			Vector3 direction = worldPosition - position;
			if (direction.sqrMagnitude > 1e-12f)
				rotation = Quaternion.LookRotation (direction, Vector3.up);
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children[index]; }

		// A direct child by name, inactive ones included.
		public Transform Find (string name) {
			// Only direct children with exactly that name are matched, so a path such as
			// "Arm/Hand" finds nothing in this stub. Unity's Find follows such a path down the
			// hierarchy.
			foreach (Transform child in children)
				if (child.name == name)
					return child;
			return null;
		}

		public Transform FindChild (string name) { return Find (name); }
	}
}
