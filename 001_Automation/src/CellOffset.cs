/*
 * An empty struct in the Soccer.Goalkeeper namespace, with no fields or members.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Soccer.Goalkeeper
{
    public struct CellOffset
    {
    }
}
