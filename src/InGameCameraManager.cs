/*
 * Drives a third-person camera that follows a target from one of two saved offsets: the forward
 * set, or the reverse set chosen by backCameraIsActive. InitializeInGameCameraManager copies the
 * offsets and their limits and switches on LateUpdate's work. Each frame, LateUpdate places the
 * camera at the offset turned by the saved yaw, eases toward that point, pulls it in front of
 * occluding objects, aims it and clamps the saved values. RotateCamera advances the yaw by one
 * frame's share per call and raises onAnimationComplete once a full turn is reached.
 */
using UnityEngine;

public class InGameCameraManager : MonoBehaviour
{
	 
	 	
		public Transform target;
		public Transform watchPointForward;
		public Transform rayCastOrigin;
		/// <summary>
		/// Lerp rate per second: at 5 with a 0.02 s frame, the camera covers 10% of the remaining
		/// gap each frame.
		/// </summary>
		public float damping = 5.0f;
		public CameraPropertiesSaves cameraPropertiesSaves = new CameraPropertiesSaves ();
		public delegate void AnimationComplete ();
		/// <summary>
		/// Degrees per second used by RotateCamera; at 90, a full turn takes 4 seconds.
		/// </summary>
		private  float rotationSpeed = 90;	
		private Vector3 wantedPosition;
		private float step;
		private  bool setCamera = false;
		private Transform oldTarget;	
		private float distanceAfter;
		private bool makeTween;	
		/// <summary>
		/// The yaw recorded on the first RotateCamera call; the full-turn check compares the yaw
		/// against this value plus 360.
		/// </summary>
		private float initalRotation;
		/// <summary>
		/// Set by RotateCamera and cleared only by InitializeInGameCameraManager. While it is set,
		/// LateUpdate skips the occlusion raycast.
		/// </summary>
		private bool rotateCamera = false;
		/// <summary>
		/// LateUpdate does nothing until InitializeInGameCameraManager sets this.
		/// </summary>
		private bool adjustCamera;
		/// <summary>
		/// Limits copied from CameraProperties. CheckLimits clamps the forward and reverse distance
		/// and height to them, each set separately.
		/// </summary>
		private float maxValueDistance;
		private float minValueDistance;
		private float maxValueHeight;
		private float minValueHeight;
		private float maxValueDistanceReverse;
		private float minValueDistanceReverse;
		private float maxValueHeightReverse;
		private float minValueHeightReverse;
		/// <summary>
		/// Chooses which offset, yaw and limits are used. It is public, and a change takes effect
		/// on the next LateUpdate.
		/// </summary>
		public bool backCameraIsActive = false;
		/// <summary>
		/// Set by the first RotateCamera call; nothing in this class clears it.
		/// </summary>
		private bool takeFirstRotationValue;
	
		public event AnimationComplete onAnimationComplete;
	
		private void TriggerAnimationCompleteEvent ()
		{
				if (onAnimationComplete != null)
						onAnimationComplete ();
		}
	

		/// <summary>
		/// Copies the saved values field by field into this component's cameraPropertiesSaves
		/// instead of keeping _truckSave, so later clamping and rotation change only this copy. It
		/// also takes the limits from _truck, enables LateUpdate and turns the occlusion check back
		/// on.
		/// </summary>
		public void InitializeInGameCameraManager	(CameraProperties _truck, CameraPropertiesSaves _truckSave)
		{
				cameraPropertiesSaves.distance = _truckSave.distance;
				cameraPropertiesSaves.height = _truckSave.height;
				cameraPropertiesSaves.rotation = _truckSave.rotation;
			
				cameraPropertiesSaves.reverseDistance = _truckSave.reverseDistance;
				cameraPropertiesSaves.reverseHeight = _truckSave.reverseHeight;
				cameraPropertiesSaves.rotationReverse = _truckSave.rotationReverse;
		
		
				maxValueDistance = _truck.maxValueDistance;
				minValueDistance = _truck.minValueDistance;
				maxValueHeight = _truck.maxValueHeight;
				minValueHeight = _truck.minValueHeight;
				maxValueDistanceReverse = _truck.maxValueDistanceReverse;
				minValueDistanceReverse = _truck.minValueDistanceReverse;
				maxValueHeightReverse = _truck.maxValueHeightReverse;
				minValueHeightReverse = _truck.minValueHeightReverse;

				adjustCamera = true;
				rotateCamera = false;
		}

		
		void LateUpdate ()
		{
		
				if (adjustCamera) {
			
						if (target != null) {
								// The ray origin is reset to the target every frame, and the
								// target also stands in for watchPointForward when none is
								// assigned.
								rayCastOrigin = target;
								if (watchPointForward == null) {
										watchPointForward = target;
								}
						
								if (backCameraIsActive) {								
										// TransformPoint applies the target's position, rotation
										// and scale to the offset, so the camera follows the
										// target's heading. The extra yaw then turns the point
										// about the world up axis through target.position.
										wantedPosition = target.TransformPoint (0, cameraPropertiesSaves.reverseHeight, cameraPropertiesSaves.reverseDistance);
										
										wantedPosition = RotateAroundPoint (wantedPosition, target.position, Quaternion.Euler (new Vector3 (0, cameraPropertiesSaves.rotationReverse, 0)));
								} else {									
										wantedPosition = target.TransformPoint (0, cameraPropertiesSaves.height, cameraPropertiesSaves.distance);
									
										wantedPosition = RotateAroundPoint (wantedPosition, target.position, Quaternion.Euler (new Vector3 (0, cameraPropertiesSaves.rotation, 0)));
							
				
								}
										
					
								// Lerp clamps its factor to 1, so once Time.deltaTime * damping
								// reaches 1 (0.2 s frames at damping 5) the camera jumps straight
								// to the wanted position.
								transform.position = Vector3.Lerp (transform.position, wantedPosition, Time.deltaTime * damping);
				
								//check if something is between camera and target
				
								if (!rotateCamera) {
										// Casts from the target toward the camera over exactly
										// their current distance, against the DamageObjects layer
										// only. A hit on an object not tagged cars moves the
										// camera to the hit point, in front of the occluder, and
										// the next frame's Lerp starts from there.
										Ray newRayCast = new Ray (rayCastOrigin.position, transform.position - rayCastOrigin.position);
										float distance = Vector3.Distance (rayCastOrigin.position, transform.position);
										RaycastHit hit;				
										if (Physics.Raycast (newRayCast, out hit, distance, 1 << LayerMask.NameToLayer ("DamageObjects"))) {
						
												Debug.DrawLine (newRayCast.origin, hit.point, Color.red);

					
												if (hit.collider.gameObject.tag != "cars")
														transform.position = hit.point;
										} else {
					
												Debug.DrawRay (newRayCast.origin, newRayCast.direction * distance, Color.blue);
										}
								}
			
			
								// The forward view aims at watchPointForward, which
								// ChangeCameraTarget can redirect; the back view always aims at
								// the target itself.
								if (!backCameraIsActive)
										transform.LookAt (watchPointForward);
								else
										transform.LookAt (target);
						} else {
						
						
						}
			
			
						// Clamping comes after the position is computed, so an out-of-range saved
						// value is used for one frame before it is pulled back.
						CheckLimits ();
				}
				
		}
		
		private void CheckLimits ()
		{
				// Only the active set is clamped; the other set keeps its value until it becomes
				// active. With a minimum of 3 and a maximum of 8, a distance of 10 becomes 8 and a
				// distance of 1 becomes 3.
				if (!backCameraIsActive) {
						if (cameraPropertiesSaves.distance >= maxValueDistance) {
								cameraPropertiesSaves.distance = maxValueDistance;
						}
			
						if (cameraPropertiesSaves.distance <= minValueDistance) {
								cameraPropertiesSaves.distance = minValueDistance;
						}
			
						if (cameraPropertiesSaves.height >=  maxValueHeight) {
								cameraPropertiesSaves.height =  maxValueHeight;
						}
			
						if (cameraPropertiesSaves.height <=  minValueHeight) {
								cameraPropertiesSaves.height =  minValueHeight;
						}
				}
				
				if (backCameraIsActive) {
						if (cameraPropertiesSaves.reverseDistance >= maxValueDistanceReverse) {
								cameraPropertiesSaves.reverseDistance = maxValueDistanceReverse;
						}
			
						if (cameraPropertiesSaves.reverseDistance <= minValueDistanceReverse) {
								cameraPropertiesSaves.reverseDistance = minValueDistanceReverse;
						}

						if (cameraPropertiesSaves.reverseHeight >= maxValueHeightReverse) {
								cameraPropertiesSaves.reverseHeight = maxValueHeightReverse;
						}

						if (cameraPropertiesSaves.reverseHeight <= minValueHeightReverse) {
								cameraPropertiesSaves.reverseHeight = minValueHeightReverse;
						}
				}
		}
	
		/// <summary>
		/// Each call adds rotationSpeed * Time.deltaTime degrees to the active yaw. Starting from
		/// 30, the event fires once the yaw reaches 390, about 4 seconds of calls at 90 degrees per
		/// second, and again on every later call while the yaw keeps growing.
		/// </summary>
		public void RotateCamera ()
		{
				rotateCamera = true;
				if (!takeFirstRotationValue) {
						if (backCameraIsActive)
								initalRotation = cameraPropertiesSaves.rotationReverse;
						else
								initalRotation = cameraPropertiesSaves.rotation;
			
						takeFirstRotationValue = true;
				}
		    
				if (backCameraIsActive) {
			
						cameraPropertiesSaves.rotationReverse += rotationSpeed * Time.deltaTime;
						if (cameraPropertiesSaves.rotationReverse >= initalRotation + 360) {
								TriggerAnimationCompleteEvent ();
						}
				} else {
			
						cameraPropertiesSaves.rotation += rotationSpeed * Time.deltaTime;
						if (cameraPropertiesSaves.rotation >= initalRotation + 360) {
								TriggerAnimationCompleteEvent ();
						}
				}
		
		
		}
	
		/// <summary>
		/// Turns point about pivot by angle: with the pivot at the origin and a 90 degree yaw, (0,
		/// 0, -5) becomes (-5, 0, 0).
		/// </summary>
		private Vector3 RotateAroundPoint (Vector3 point, Vector3 pivot, Quaternion angle)
		{
				Vector3 dir = point - pivot; // get point direction relative to pivot
				dir = angle * dir; // rotate it
				point = dir + pivot; // calculate rotated point	
				return point; // return it
		}
	
		public  void ChangeCameraTarget (Transform newTarget)
		{
				// Redirects only the forward view's aim and keeps the previous aim point in
				// oldTarget.
				oldTarget = watchPointForward;
				watchPointForward = newTarget;
		}
	
		public void ReturnToOriginalTarget ()
		{
				// Looks up the aim point by the name FrontCameraPoint rather than using oldTarget.
				// The scene needs an object with that name, or the transform access throws.
				watchPointForward = GameObject.Find ("FrontCameraPoint").transform;
		}
	
	}
