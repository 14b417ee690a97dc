/*
 * Holds only a static flag, shared by every user of the class.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UISpecialEventBadgeBase
{
    public static bool shouldStartDelayedTapCoroutine;
}
