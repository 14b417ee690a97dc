using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIContinuePlayPanel
{

    public enum LoseReason
    {
        LifeLimit,
        RedBoxDown
    }
}
