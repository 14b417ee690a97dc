using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIIngamePage
{
    public MonoBehaviour scorePlusContainer;
    public int PlayerHits;
    public int drawCount;
    public void UpdateLifes(int delta)
    {
        throw new System.NotImplementedException("Box takedown minigame: BoxTakedownChallengeManager and its playing ball");
    }
    public void UpdateTexts()
    {
        throw new System.NotImplementedException("Box takedown minigame: BoxTakedownChallengeManager and its playing ball");
    }
    public void ShowGeneralNotice(string key, UIIngamePage.GeneralNoticeTypes type, int a)
    {
        throw new System.NotImplementedException("Box takedown minigame: BoxTakedownChallengeManager and its playing ball");
    }
    public void ShowMultiplePlayerPointsNotice(int points, int a, Soccer.Targets.TargetHit hit, float b)
    {
        throw new System.NotImplementedException("Box takedown minigame: BoxTakedownChallengeManager and its playing ball");
    }

    public enum GeneralNoticeTypes
    {
        Negative
    }
}
