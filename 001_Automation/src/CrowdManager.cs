using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CrowdManager : Manager<CrowdManager>
{
    public void OnPlayerHitTarget(bool a)
    {
        throw new System.NotImplementedException("Box takedown minigame: BoxTakedownChallengeManager and its playing ball");
    }
}
