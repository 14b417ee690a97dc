using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>A tier of the configuration: its id, the player levels it is played at, and the coins a win in it pays.</summary>
public class TierData
{
    public int id;
    public int minLevel;
    public int maxLevel;
    /// <summary>The coins a win in this tier pays.</summary>
    public int prize;
}
