using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The achievement event of a ball added to the player's collection.</summary>
public class ball_collected
{
}
