/*
 * Each frame, aligns this wheel mesh with its collider's rotation and steer angle, and spins it by
 * rpm × 6 degrees per second.
 */
using UnityEngine;

public class WheelAlignment : MonoBehaviour
{
	public WheelCollider CorrespondingCollider;
	private float RotationValue = 0.0f;
	
	void Start ()
	{
				
	}
	
	// Update is called once per frame
	void Update ()
	{
		transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler (RotationValue, CorrespondingCollider.steerAngle, 0);
		
		RotationValue += CorrespondingCollider.rpm * 6 * Time.deltaTime;
		
	}
}
