using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DALTETEC.Math
{
    /// <summary>
    /// The standard easing curves: the value at time t of a change c from b over a duration d.
    /// </summary>
    public static class DALTETECEasing
    {
        public static float EaseInQuad(float t, float b, float c, float d)
        {
            t /= d;
            return c * t * t + b;
        }
        public static float EaseOutQuad(float t, float b, float c, float d)
        {
            t /= d;
            return -c * t * (t - 2f) + b;
        }
        public static float EaseInCubic(float t, float b, float c, float d)
        {
            t /= d;
            return c * t * t * t + b;
        }
    }
}
