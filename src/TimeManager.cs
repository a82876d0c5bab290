/*
 * Keeps a float clock in seconds that Update moves up or down by Time.deltaTime once StartTimer
 * has run, until it is paused or stopped. UpdateTime applies jumps in the counting direction and
 * floors the clock at 0, and GetFormatedTime renders it as MM:SS.
 */
using UnityEngine;
using System;

public class TimeManager : MonoBehaviour, ITimer
{
    private float currentTime;
    private bool startCounting;
    private bool isPause;

    private int timeDirection = +1;

    void Update()
    {
        if (startCounting && !isPause)
        {
            // Counting down here has no floor; only UpdateTime clamps at 0.
            currentTime += timeDirection * Time.deltaTime;
        }
    }

    public void SetPositiveOrNegativeCounter(bool positive = true)
    {
        if (positive)
        {
            timeDirection = +1;
        }
        else
        {
            timeDirection = -1;
        }
    }

    public void UpdateTime(float value)
    {
        // The value is scaled by the direction: when counting down, UpdateTime(10) from 4 gives
        // -6, which is clamped to 0.
        currentTime += value * timeDirection;
        if (currentTime < 0)
        {
            currentTime = 0;
        }
    }

    public void ResetTimer()
    {
        currentTime = 0;
        StopTimer();
    }

    public void StartTimer(float _currentTime)
    {
        currentTime = _currentTime;
        startCounting = true;
    }

    public void PauseTimer()
    {
        isPause = true;
    }

    public void ResumeTimer()
    {
        isPause = false;
    }
    public void StopTimer()
    {
        startCounting = false;
    }
    public float GetFloatTime()
    {
        return currentTime;
    }

    public string GetFormatedTime(float timeInSeconds = -1)
    {

        TimeSpan t;
        if (timeInSeconds == -1)
        {
            t = TimeSpan.FromSeconds(currentTime);
        }
        else
        {
            t = TimeSpan.FromSeconds(timeInSeconds);
        }
        // Only the minutes and seconds parts are shown, so 3725 s (1 h 2 min 5 s) prints "02:05";
        // an argument of -1 means the current clock is used.
        return string.Format("{0:D2}:{1:D2}", t.Minutes, t.Seconds);
    }
}
