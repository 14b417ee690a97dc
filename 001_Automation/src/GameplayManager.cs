using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameplayManager : Manager<GameplayManager>
{
    public GameplayStateData GetStateData()
    {
        throw new System.NotImplementedException("Box takedown minigame: BoxTakedownChallengeManager and its playing ball");
    }
    public void NewWind()
    {
        throw new System.NotImplementedException("Box takedown minigame: BoxTakedownChallengeManager and its playing ball");
    }
    public void PauseMatchTime()
    {
        throw new System.NotImplementedException("Box takedown minigame: BoxTakedownChallengeManager and its playing ball");
    }
    public void ShowEndMinigame(int stars)
    {
        throw new System.NotImplementedException("Box takedown minigame: BoxTakedownChallengeManager and its playing ball");
    }
    public bool IsGameStarted()
    {
        throw new System.NotImplementedException("Box takedown minigame: BoxTakedownChallengeManager and its playing ball");
    }
}
