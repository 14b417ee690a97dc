/*
 * Holds a single integer star value in the field value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StarsData
{
    public int value;
}
