// Stand-in for the Unity engine's Camera: an orthographic view from the camera's transform, orthographicSize and the screen's aspect; draws nothing.
using System.Collections.Generic;

namespace UnityEngine {
	public class Camera : Behaviour {
		public float orthographicSize = 5f;

		// Half the view's width in world units, from the screen's aspect.
		float HalfWidth { get { return orthographicSize * ((float)Screen.width / Screen.height); } }

		// Enabled cameras on active objects.
		public static Camera[] allCameras {
			get {
				List<Camera> found = new List<Camera> ();
				foreach (Object item in Object.FindObjectsOfType (typeof (Camera))) {
					Camera camera = (Camera)item;
					if (camera.enabled)
						found.Add (camera);
				}
				return found.ToArray ();
			}
		}

		// Screen pixels (0,0 bottom-left) to the camera's local plane; the centre of the screen is the camera's position.
		Vector3 ScreenToLocal (Vector3 point) {
			return new Vector3 ((point.x / Screen.width * 2f - 1f) * HalfWidth, (point.y / Screen.height * 2f - 1f) * orthographicSize, point.z);
		}

		public Vector3 ScreenToWorldPoint (Vector3 position) {
			return transform.position + transform.rotation * ScreenToLocal (position);
		}

		public Vector3 WorldToScreenPoint (Vector3 position) {
			Vector3 local = Quaternion.Inverse (transform.rotation) * (position - transform.position);
			return new Vector3 ((local.x / HalfWidth + 1f) * 0.5f * Screen.width, (local.y / orthographicSize + 1f) * 0.5f * Screen.height, local.z);
		}

		// Starts on the camera's plane under the screen point and runs along the camera's forward.
		public Ray ScreenPointToRay (Vector3 position) {
			Vector3 local = ScreenToLocal (position);
			local.z = 0f;
			return new Ray (transform.position + transform.rotation * local, transform.rotation * Vector3.forward);
		}
	}
}
