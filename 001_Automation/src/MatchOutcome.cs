using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MatchOutcome
{
    public bool playerWon;
    public int tierId;
    public GameplayType gameplayMode;
    public int opponentScore;
    public MatchOutcome(bool playerWon, int tierId, GameplayType gameplayMode, bool challengeActive, bool careerMode, int playerScore, int opponentScore, int starsWon, int drawCount, int ballId)
    {
        throw new System.NotImplementedException("Opponent data: OtherUserDataStorage, OtherUserRepresentation and bot profiles");
    }
}
