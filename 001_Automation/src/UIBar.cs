using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIBar : MonoBehaviour
{
    public void SetValue(int value, int max)
    {
        throw new System.NotImplementedException("Small components and helpers: each does its one job from the scene");
    }
}
