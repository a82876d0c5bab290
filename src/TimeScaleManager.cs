 /*
  * Sets Unity's global Time.timeScale, which scales Time.deltaTime everywhere, or restores the
  * normal rate of 1.
  */
 using UnityEngine;

public class TimeScaleManager : ITimeScale
{

    #region ITimeScale implementation

    public void SetTimeScale (float timeScale)
    {
        Time.timeScale =timeScale;
    }

    public void SetDefaultTimeScale() {
        Time.timeScale = 1.0f;
    }
	#endregion
}
