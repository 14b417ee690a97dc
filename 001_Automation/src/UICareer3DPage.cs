/*
 * Holds one static flag, canTap, shared across the whole app.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UICareer3DPage
{
    public static bool canTap;
}
