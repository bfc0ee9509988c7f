/*
 * Counts time down by each frame's delta while running and shows it as minutes and seconds; on
 * reaching zero it stops and calls onComplete once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TimerUI : MonoBehaviour
{
    public float time;
    public float recordTime;
    public Action onComplete;
    public Text timerText;
    bool running;

    public void StartTimer()
    {
        running = true;
    }

    public void StopTimer()
    {
        running = false;
    }

    void Update()
    {
        if (!running)
        {
            return;
        }
        // Clamping at zero lets the exact check below match even when a frame overshoots.
        time = Math.Max(time - Time.deltaTime, 0);
        timerText.text = FormatedTimeString(time);
        if (time == 0)
        {
            StopTimer();
            onComplete();
        }
    }

    public static string FormatedTimeString(float seconds)
    {
        // Seconds are cut to whole numbers: 70.9 gives 01:10, and 3600 gives 60:00.
        int whole = (int)seconds;
        return string.Format("{0:00}:{1:00}", whole / 60, whole % 60);
    }
}
