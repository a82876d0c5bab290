/*
 * Serializable limits for camera distance and height, forward and reverse, plus two arrow offsets,
 * each with a default value.
 */
using UnityEngine;

[System.Serializable]
public class CameraProperties
{
	public float maxValueDistance = 15f;
	public float minValueDistance = 5;
	public float maxValueHeight = 15;
	public float minValueHeight = 4.5f;
	public float maxValueDistanceReverse = 15f;
	public float minValueDistanceReverse = 4;
	public float maxValueHeightReverse = 15;
	public float minValueHeightReverse = 4;
	public float offsetArrowY=2;
	public float offsetArrowZ=1;

}
