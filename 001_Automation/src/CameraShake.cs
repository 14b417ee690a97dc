using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CameraShake
{
    public void RandomShake(float a, int b, float c)
    {
        throw new System.NotImplementedException("Box takedown minigame: BoxTakedownChallengeManager and its playing ball");
    }
}
