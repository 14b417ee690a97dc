using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>A special event of the configuration; its timings are seconds of the game clock from the start.</summary>
public class SpecialEventDescription
{
    public int id;
    public string nameId;
    public int minEntryLevel;
    public string ticketProductId;
    public string customEventTag;
    public string extraDataPackageName;
    public string scoreboardId;
    public int cupItemId;
    public float start;
    public float lastChance;
    public float uiEnd;
    public float end;
}
