/*
 * SetRemainigTime fixes an end time on the game clock. Each frame, Update recomputes the whole
 * seconds left, redraws them and raises the end event once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Shows the time left on its Text as h:mm:ss, running on the game clock; raises OnCountdownEnded at zero.</summary>
public class CountdownShower : MonoBehaviour
{
    public event System.EventHandler OnCountdownEnded;
    private float endTime;
    private bool running;

    public void SetRemainigTime(int secs)
    {
        endTime = TimeManager.time + secs;
        running = true;
        Show(secs);
    }

    private void Update()
    {
        if (!running)
        {
            return;
        }
        // Rounding up keeps 0.2 s left showing 0:00:01, so zero appears only once the end time is
        // reached.
        int secs = Mathf.Max(0, Mathf.CeilToInt(endTime - TimeManager.time));
        Show(secs);
        if (secs == 0)
        {
            // Cleared before raising, so the event fires once per SetRemainigTime call; a handler
            // may start a new countdown.
            running = false;
            if (OnCountdownEnded != null)
            {
                OnCountdownEnded(this, EventArgs.Empty);
            }
        }
    }

    private void Show(int secs)
    {
        // Hours are not wrapped: 3725 s shows 1:02:05, and 90000 s shows 25:00:00.
        GetComponent<Text>().text = string.Format("{0}:{1:00}:{2:00}", secs / 3600, secs / 60 % 60, secs % 60);
    }
}
