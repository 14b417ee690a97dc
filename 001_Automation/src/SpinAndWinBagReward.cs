/*
 * Declares an empty SpinAndWinBagReward class inside the SpinAndWinData namespace.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SpinAndWinData
{
    public class SpinAndWinBagReward
    {
    }
}
