/*
 * Declares an empty TargetTypeData class in the Soccer.Targets namespace.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Soccer.Targets
{
    public class TargetTypeData
    {
    }
}
