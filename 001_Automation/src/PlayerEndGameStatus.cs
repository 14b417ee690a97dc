/*
 * Holds a finished match's result and optional scores; the game counts as won only for Winner
 * status.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerEndGameStatus
{
    public ServerConnection.EndGameStatus status;
    public int? playerPoints;
    public int? opponentPoints;
    public bool GetGameWon()
    {
        return status == ServerConnection.EndGameStatus.Winner;
    }
}
