using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TimeSource
{
    public float DeltaTime;
    public float TotalTime;
    public bool IsPaused;

    /// <summary>
    /// While paused the clock stands still: DeltaTime is zero and TotalTime does not move.
    /// </summary>
    public void Advance(float deltaTime)
    {
        DeltaTime = IsPaused ? 0f : deltaTime;
        TotalTime += DeltaTime;
    }
}
