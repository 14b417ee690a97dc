/*
 * Holds only a string constant naming a timer preference key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIWCBufferRewardPage
{
    public const string RANDOM_TIMER_PREF_NAME = "random_timer_pref_name";
}
