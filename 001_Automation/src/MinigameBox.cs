using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MinigameBox : MonoBehaviour
{
    public bool ShouldntFall;
    public bool IsBase;
    public bool IsOnGround;
    public bool HoldsRed;
    public void SetKinematic(bool value)
    {
        throw new System.NotImplementedException("Box takedown minigame: BoxTakedownChallengeManager and its playing ball");
    }
    public void OnDestroy()
    {
        throw new System.NotImplementedException("Box takedown minigame: BoxTakedownChallengeManager and its playing ball");
    }
}
