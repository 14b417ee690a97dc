using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpecialEventDescription
{
    public int id;
    public string nameId;
    public int minEntryLevel;
    public string ticketProductId;
    public string customEventTag;
    public string extraDataPackageName;
    public string scoreboardId;
}
