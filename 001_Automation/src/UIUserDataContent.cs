/*
 * Copies four counters of a soccer.user_data into the assigned Text fields with ToString, and
 * ResetData blanks the same four; FillData reads data with no null check, so it needs data and all
 * four fields set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The profile popup's body: the user's record, which the header does not show.</summary>
public class UIUserDataContent : MonoBehaviour
{
    public Text tfMatchesPlayed;
    public Text tfMatchesWon;
    public Text tfWinnings;
    public Text tfLastMatchScore;

    public void FillData(soccer.user_data data)
    {
        tfMatchesPlayed.text = data.matches_played.ToString();
        tfMatchesWon.text = data.matches_won.ToString();
        // winnings is a ulong, so this text can exceed int range.
        tfWinnings.text = data.winnings.ToString();
        tfLastMatchScore.text = data.last_match_score.ToString();
    }
    public void ResetData()
    {
        tfMatchesPlayed.text = String.Empty;
        tfMatchesWon.text = String.Empty;
        tfWinnings.text = String.Empty;
        tfLastMatchScore.text = String.Empty;
    }
}
