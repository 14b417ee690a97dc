/*
 * Holds a reward's kind, with ExtraItem as the sole kind, and its quantity.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpecialEventReward
{
    public SpecialEventReward.Type type;
    public int quantity;

    public enum Type
    {
        ExtraItem
    }
}
