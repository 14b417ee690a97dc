using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameplayManager : Manager<GameplayManager>
{
    [SerializeField]
    private GameplayStateData stateData;
    // The wind of a shot blows sideways with a strength up to this.
    [SerializeField]
    private float maxWind = 1f;

    public Vector3 Wind { get; private set; }

    public GameplayStateData GetStateData()
    {
        return stateData;
    }

    public void NewWind()
    {
        Wind = new Vector3(UnityEngine.Random.Range(-maxWind, maxWind), 0f, 0f);
    }

    // The match runs on the game clock.
    public void PauseMatchTime()
    {
        TimeManager.Instance.MasterSource.IsPaused = true;
    }

    // The minigame's result: the player shoots no more and the stage keeps the stars won.
    public void ShowEndMinigame(int stars)
    {
        stateData.playerInputs.DisableInputs();
        GameManager.Instance.CurrentCareerStageData.starsWon = stars;
    }

    // The gameplay in progress is the box takedown minigame.
    public bool IsGameStarted()
    {
        return Manager<BoxTakedownChallengeManager>.Get().ChallengeOngoing();
    }
}
