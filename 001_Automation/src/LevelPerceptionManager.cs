using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelPerceptionManager : Manager<LevelPerceptionManager>
{
    /// <summary>
    /// The level the game shows for a user: the level that the server gives, unchanged. It changes nothing
    /// because neither the configuration nor the server's data gives any user another level to show.
    /// </summary>
    public int GetVisiblePlayerLevel(string userId, int level)
    {
        return level;
    }
}
