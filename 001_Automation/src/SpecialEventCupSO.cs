using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>An event's cup, loaded with the event's RAM data from its content package.</summary>
public class SpecialEventCupSO : ScriptableObject
{
}
