/*
 * Holds a list of StarsData and a count of stars won.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CareerStageData
{
    public List<StarsData> StarsDataList;
    public int starsWon;
}
