/*
 * Stores timestamps in PlayerPrefs as DateTime.ToBinary strings and measures time against them.
 * GetTimeDifference keeps a daily streak under the consecutiveDays key and returns either the
 * streak count or the time left in the current day. HasTimePassed counts whole intervals since a
 * stamp. The two-argument SaveTime also writes the static consecutiveDays, so that field must hold
 * its new value before the call.
 */
using UnityEngine;
using System;
public class ReplayBonusManager
{
    public static string saveNameFuel = "Fuel";

    public static void  SaveTime(double _minutes, string saveName)
    {
        PlayerPrefs.SetString(saveName, DateTime.Now.AddMinutes(_minutes).ToBinary().ToString());
        PlayerPrefs.SetInt("consecutiveDays", consecutiveDays);
    }
    private static int consecutiveDays = 0;
    private static string  timeToWait;

    public static string GetTimeDifference(string saveName)
    {
        if (!PlayerPrefs.HasKey(saveName))
        {
            consecutiveDays = PlayerPrefs.GetInt("consecutiveDays");
            SaveTime(0, saveName);
            Debug.Log("first time");
            // On the first call it returns the stored streak, 0 if there is none, after stamping
            // the current time.
            return consecutiveDays.ToString();
        }
        else
        {
            DateTime currentTime = DateTime.Now;
            long savedTicks = Convert.ToInt64(PlayerPrefs.GetString(saveName));
            DateTime oldTime = DateTime.FromBinary(savedTicks);
            TimeSpan ts = currentTime.Subtract(oldTime);

            if (PlayerPrefs.HasKey("consecutiveDays"))
            {
                consecutiveDays = PlayerPrefs.GetInt("consecutiveDays");
            }
      
            // ts.Days counts whole days, so 1 means 24 to under 48 hours since the stamp: the
            // streak grows and the stamp moves to now. Two days or more resets the streak to 0.
            if (ts.Days == 1)
            {
                DebugMessages.Write("consecutive days");
                consecutiveDays += 1;
                SaveTime(0, saveName);
                return consecutiveDays.ToString();                  
            }
            else if (ts.Days > 1)
            {
                DebugMessages.Write("more days");
           
                consecutiveDays = 0;
                SaveTime(0, saveName);
                return consecutiveDays.ToString();
            }
            else
            {
                DebugMessages.Write("Time with :");

                // Under a day the stamp stays; the result is the time until 24 hours after it,
                // e.g. a stamp at 10:00 and now 16:30 give "17:30:00".
                oldTime = oldTime.AddHours(24);
                ts = oldTime.Subtract(currentTime);
                 return String.Format("{0:D2}:{1:D2}:{2:D2}", 
                                 ts.Hours, 
                                 ts.Minutes,
                                 ts.Seconds);
            }
        
        }
    }

    public static void SaveTime(string saveName)
    {
        PlayerPrefs.SetString(saveName, DateTime.Now.ToBinary().ToString());

    }

	public static int HasTimePassed(int minutes,string saveName)
	{
	    if(!PlayerPrefs.HasKey(saveName))
	    {
	        Debug.Log ("first time");
            SaveTime(saveName);
	    }
	               

		    DateTime currentTime = DateTime.Now;
		    long savedTicks = Convert.ToInt64(PlayerPrefs.GetString(saveName));
		    DateTime oldTime = DateTime.FromBinary(savedTicks);
		    TimeSpan ts = currentTime.Subtract(oldTime);
       
            // The cast binds before the division: 95.7 minutes with minutes 30 gives 95 / 30 = 3.
            // The stamp is never moved here.
            return (int)ts.TotalMinutes / minutes;
            
	}


}
