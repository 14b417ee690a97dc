/*
 * The rarity tiers a customization item can have, from common to epic.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public enum CustomizationItemRarity
{
    common,
    rare,
    epic
}
