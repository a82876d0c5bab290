/*
 * Keeps static references to the GUI and popup cameras and finds the scene camera as some other
 * active camera, caching it. InitiateAllCameras must run before GetSceneCamera, otherwise neither
 * GUI nor popup camera is excluded from the search.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour
{
	public static Camera guiCamera;	
	public static Camera popupCamera;
	
	private static Camera sceneCamera;
	
	public static void InitiateAllCameras(Camera _guiCamera, Camera _popupCamera)
	{
		if(_guiCamera == null)
		{
			Debug.LogError("Gui Camera not found");
		}
		
		if(_popupCamera == null)
		{
			Debug.LogError("Popup Camera not found");
		}

		guiCamera = _guiCamera;
		popupCamera = _popupCamera;		
	}
	
	public static Camera GetSceneCamera()
	{
		// The result is cached after the first search; a destroyed camera compares equal to null
		// in Unity, so the search then runs again.
		if(sceneCamera == null)
		{
			int nrAllCameras = Camera.allCameras.Length;
			if(nrAllCameras > 3)
			{
				Debug.LogWarning("There are more cameras in the scenes than should usually be");				
			}
			
			foreach(Camera camera in Camera.allCameras)
			{
				// Every camera that is neither GUI nor popup overwrites the result, so the last
				// such camera in Camera.allCameras wins.
				if(camera != guiCamera && camera != popupCamera)
				{
					sceneCamera = camera;
				}
			}		
		}
		
		if(sceneCamera == null)
		{
            Debug.LogError("No scene camera available");
		}
		return sceneCamera;
	}
	
	public static void SetCameraStatus(Camera _camera, bool active)
	{
		_camera.enabled = active;
	}
	
	public static bool GetCameraStatus(Camera _camera)
	{
		return _camera.enabled;
	}
	
	public static Vector2 GetScreenResolution()
	{
		return new Vector2(Screen.width, Screen.height);
	}
	
	public static float GetAspectRatio()
	{
		return (float)Screen.width/(float)Screen.height;
	}
}
