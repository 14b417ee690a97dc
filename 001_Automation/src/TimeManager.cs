using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game clock. The statics read MasterSource, so both ways to the clock give the same values.
/// </summary>
public class TimeManager : Manager<TimeManager>
{
    public static float deltaTime { get { return Instance.MasterSource.DeltaTime; } }
    public static float time { get { return Instance.MasterSource.TotalTime; } }
    public TimeSource MasterSource = new TimeSource();

    void Update()
    {
        MasterSource.Advance(Time.deltaTime);
    }
}
