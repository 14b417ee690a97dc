/*
 * A Manager that exposes a CanvasGroup field named logoCanvasGroup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIBackgroundController : Manager<UIBackgroundController>
{
    public CanvasGroup logoCanvasGroup;
}
