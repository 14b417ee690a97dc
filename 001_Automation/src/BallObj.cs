/*
 * A ball with the player's level in it (0 when uncollected) and its next upgrade cost.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BallObj
{
    public int Level;
    public BallJsonData BallData;
    public int UpgradeCost;
    public int getCurrentLevel()
    {
        return Level;
    }
}
