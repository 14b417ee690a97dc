/*
 * Carries one match's result as plain public fields. The constructor fills all of them, and they
 * stay writable afterwards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MatchOutcome
{
    public bool playerWon;
    public int tierId;
    public GameplayType gameplayMode;
    public bool challengeActive;
    public bool careerMode;
    public int playerScore;
    public int opponentScore;
    public int starsWon;
    public int drawCount;
    public int ballId;
    /// <summary>
    /// Parameters follow the order of the fields. Several ints come in a row (scores, stars, draws,
    /// ball id), so swapped arguments still compile.
    /// </summary>
    public MatchOutcome(bool playerWon, int tierId, GameplayType gameplayMode, bool challengeActive, bool careerMode, int playerScore, int opponentScore, int starsWon, int drawCount, int ballId)
    {
        this.playerWon = playerWon;
        this.tierId = tierId;
        this.gameplayMode = gameplayMode;
        this.challengeActive = challengeActive;
        this.careerMode = careerMode;
        this.playerScore = playerScore;
        this.opponentScore = opponentScore;
        this.starsWon = starsWon;
        this.drawCount = drawCount;
        this.ballId = ballId;
    }
}
