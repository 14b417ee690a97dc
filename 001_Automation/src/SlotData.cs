/*
 * Carries a single public list of integers named list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SlotData
{
    public List<int> list;
}
