using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Hands achievement events to the platform's achievements service; here, as the analytics
/// events, they are written to the log.</summary>
public class AchievementsManager : Manager<AchievementsManager>
{
    public void AchievementEvent<T>(Dictionary<string, object> parameters)
    {
        Debug.Log("Achievement event " + typeof(T).Name + ": " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)));
    }
}
