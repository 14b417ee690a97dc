using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DALTETEC.Math
{
    public static class DALTETECEasing
    {
        public static float EaseInQuad(float t, float b, float c, float d)
        {
            throw new System.NotImplementedException("User profile popup: UIUserDataPanel, UIUserDataHeader and UIUserDataContent");
        }
        public static float EaseOutQuad(float t, float b, float c, float d)
        {
            throw new System.NotImplementedException("User profile popup: UIUserDataPanel, UIUserDataHeader and UIUserDataContent");
        }
        public static float EaseInCubic(float t, float b, float c, float d)
        {
            throw new System.NotImplementedException("User profile popup: UIUserDataPanel, UIUserDataHeader and UIUserDataContent");
        }
    }
}
