using UnityEngine;

public class FlyCam : MonoBehaviour {
 
	// How fast an object will rotate to face to next position.  
	public float rotateSpeed = 1f;
 
	// Movement speed of object.
	public float moveSpeed = 10f;
	// Distance from transform to waypoint before choosing the next waypoint.  
	public float magnitudeMax = 10f;
 
	// Value used to transverse the array of waypoints
	private int currentWaypoint = 0;
 
	/// <summary>
	/// Needs WaypointCam.Awake to run first, because waypoints is null until then.
	/// </summary>
	void Update () {
		if(WaypointCam.waypoints.Length > 0){
			// Work out the distance to the waypoint
			Vector3 distanceToWaypoint = transform.InverseTransformPoint( 
			    WaypointCam.waypoints[currentWaypoint].position );
			
			Vector3 waypointPos = WaypointCam.waypoints[currentWaypoint].position;
			
			Quaternion rotation = Quaternion.LookRotation(waypointPos - transform.position);
			// With rotateSpeed 1 at 60 fps, each frame turns about 1/60 of the remaining angle.
			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * rotateSpeed);
			
			// Move the object forward from its position
			Vector3 forward = transform.TransformDirection(Vector3.forward);
			// Moves along the current facing, not straight at the waypoint, so the path curves.
			transform.position += forward * moveSpeed * Time.deltaTime;
			
			// Measured in local space, so object scale changes this threshold.
			if (distanceToWaypoint.magnitude < magnitudeMax) {
				currentWaypoint++;		
				if(currentWaypoint >= WaypointCam.waypoints.Length) {
					// Wraps to index 0, which is the WaypointCam's own transform.
					currentWaypoint = 0;	
				}
			}
		}
	}
}
