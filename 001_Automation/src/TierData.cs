using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>A tier of the configuration: its id and the player levels it is played at.</summary>
public class TierData
{
    public int id;
    public int minLevel;
    public int maxLevel;
}
