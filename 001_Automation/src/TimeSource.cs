using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TimeSource
{
    public float DeltaTime;
    public float TotalTime;
    public bool IsPaused;
}
