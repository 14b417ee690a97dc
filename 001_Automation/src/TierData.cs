using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>A tier of the configuration ("tiers": id, prize).</summary>
public class TierData
{
    /// <summary>The coins a win in this tier pays.</summary>
    public int prize;
}
