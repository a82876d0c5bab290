/*
 * Static helpers callable from any script. They toggle the handheld activity indicator, decide
 * whether input should be treated as mobile, and convert points between world and screen space
 * through a given camera. The class keeps no state.
 */
using UnityEngine;

public class GeneralFunctions : MonoBehaviour
{

    public static void StartLoadingIndicator()
    {
        Handheld.StartActivityIndicator();
    }

    public static void StopLoadingIndicator()
    {
        Handheld.StopActivityIndicator();
    }

    /// <summary>
    /// Android, iOS and BlackBerry 10 players always count as mobile. In the Mac or Windows editor
    /// the answer is true only on frames where touches are reported. Every other platform returns
    /// false.
    /// </summary>
    public static bool IsMobile()
    {
        if(Application.platform == RuntimePlatform.Android ||
           Application.platform == RuntimePlatform.IPhonePlayer ||
           Application.platform == RuntimePlatform.BB10Player) {
            return true;                
        }
        if(Application.platform == RuntimePlatform.OSXEditor ||
           Application.platform == RuntimePlatform.WindowsEditor){

            if(Input.touchCount > 0 ) {
                return true;
            }
        }
        return false;   

    }
    /// <summary>
    /// The Vector3 from WorldToScreenPoint is narrowed to Vector2, which drops its depth component.
    /// </summary>
    public static Vector2 WorldToScreen(Vector3 point3D, Camera _camera)
    {
        return  _camera.WorldToScreenPoint(point3D);
    } 
    public static Vector3 ScreenToWorld(Vector2 point2D, Camera _camera)
    {
        // The depth is the negated camera z. For an unrotated camera at z = -10, this gives a
        // depth of 10, so the result lands on the world z = 0 plane.
        return _camera.ScreenToWorldPoint(new Vector3(point2D.x, point2D.y, -_camera.transform.position.z));
    }   
     

}
