using UnityEngine;

public class WaypointCam : MonoBehaviour {
 
	// Array of waypoints for the object to follow
	public static Transform[] waypoints;
	// Color used to draw the waypoints.
	public Color WaypointsColor = new Color(1.0f, 0.0f, 0.0f, 1.0f);
	// Option to show or hide waypoints.
	public bool draw = true;
	
	void Awake() {
		// Locates waypoints if any exist.
		waypoints = gameObject.GetComponentsInChildren<Transform>();
	}
		
	/*
		Collects the waypoints again and, for each of them, draws a small sphere at its position
		and a larger wire sphere around it, using the color chosen in the inspector.
		*/
	void OnDrawGizmos () {
		if(draw) {
				// Overwrites the static array FlyCam reads; with several WaypointCams, the last to
				// run wins.
				waypoints = gameObject.GetComponentsInChildren<Transform>();
			
				foreach(Transform waypoint in waypoints) {
					Gizmos.color = WaypointsColor;
					Gizmos.DrawSphere(waypoint.position, 1.0f);
					Gizmos.color = WaypointsColor;
					Gizmos.DrawWireSphere(waypoint.position, 6.0f);	
				}
		}
	}
}
