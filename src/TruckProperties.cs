/*
 * Component that shows a truck's camera and engine settings in the inspector.
 */
using UnityEngine;

public class TruckProperties : MonoBehaviour
{
	public CameraProperties cameraProperties;
	public EngineProperties engineProperties;
}
