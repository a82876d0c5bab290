/*
 * Serializable record of six camera values: a distance, height and rotation for the forward view
 * and the same three for the reverse view, kept per car in a save.
 */
using UnityEngine;

[System.Serializable]
public class CameraPropertiesSaves {

	public float distance;
	public float height;
	public float rotation;
	public float reverseDistance ;
	public float reverseHeight ;
	public float rotationReverse ;

	public CameraPropertiesSaves ()
	{
	}

	/// <summary>
	/// Arguments are taken in field order; GameStatus and GameProperties pass values such as
	/// (10.25, 8, 180, 11.55, 4, 0).
	/// </summary>
	public CameraPropertiesSaves (float _distance,
	                              float _height, 
	                              float _rotation,
	                              float _reverseDistance,
	                              float _reverseHeight,
	                              float _rotationReverse
	                             ) 
	{
		distance = _distance;
		height = _height;
		rotation = _rotation;
		reverseDistance =_reverseDistance;
		reverseHeight = _reverseHeight;
		rotationReverse =_rotationReverse;
	}
}
