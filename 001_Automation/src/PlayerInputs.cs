using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerInputs
{
    public void EnableInputs()
    {
        throw new System.NotImplementedException("Box takedown minigame: BoxTakedownChallengeManager and its playing ball");
    }
    public void DisableInputs()
    {
        throw new System.NotImplementedException("Box takedown minigame: BoxTakedownChallengeManager and its playing ball");
    }
}
