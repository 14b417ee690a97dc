/*
 * Holds a minigame's box takedown config, wind and lives settings, and lives left.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MiniGameData
{
    public Soccer.BoxTakedownChallengeConfig boxTakedownConfig;
    public bool useLifesLimit;
    public bool useWind;
    public int lifesLimit;
    public int lifesRemaining;
}
