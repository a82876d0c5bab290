using UnityEngine;
 
public class HUDFPS : MonoBehaviour
{
    #region Fel
    public float updateInterval = 0.5f;
     
    private float accum = 0.0f; // FPS accumulated over the interval
    private int frames = 0; // Frames drawn over the interval
    private float timeleft; // Left time for current interval
     
    public static string displayFPS;
    public static float FPS;
    #endregion
    #region Functii

    void Start()
    {
        timeleft = updateInterval;  
    }
     
    void Update()
    {
        timeleft -= Time.deltaTime;
        // Adds the momentary frame rate scaled by timeScale; a frame with deltaTime of zero would
        // add infinity.
        accum += Time.timeScale/Time.deltaTime;
        ++frames;        
     
        // Interval ended - update GUI text and start new interval
        if( timeleft <= 0.0 )
        {
            // Mean of per-frame rates, not frames divided by elapsed time; frames is at least 1
            // here.
            FPS = (accum/frames);
            displayFPS = string.Format("{0:F2} FPS",FPS);
       
            //  Interval end
            timeleft = updateInterval;
            accum = 0.0f;
            frames = 0;
        }
    }
	void OnGUI()
	{
		// Sits 50 pixels above the bottom edge; shows nothing until the first interval ends.
		GUI.Label (new Rect(10, Screen.height-50,300,100),displayFPS); 
	}
    #endregion
}
