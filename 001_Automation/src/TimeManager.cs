using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TimeManager : Manager<TimeManager>
{
    public static float deltaTime;
    public static float time;
    public TimeSource MasterSource;
}
