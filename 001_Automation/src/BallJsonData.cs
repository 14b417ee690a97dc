/*
 * A ball's id and category, filled by BallsManager from the configuration's ball list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BallJsonData
{
    public int id;
    public BallJsonData.BallCategory category;

    public enum BallCategory
    {
        common,
        premium,
        vip,
        legendary
    }
}
