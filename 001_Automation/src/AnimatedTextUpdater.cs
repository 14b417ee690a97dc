using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AnimatedTextUpdater : MonoBehaviour
{
    public void AnimateIntegerCounter(int value, float delay = 0)
    {
        throw new System.NotImplementedException("Special event enter page: UISpecialEventEnterPage");
    }
    public void SetIntegerCounter(int value)
    {
        throw new System.NotImplementedException("Special event enter page: UISpecialEventEnterPage");
    }
}
