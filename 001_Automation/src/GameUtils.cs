using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class GameUtils
{
    public static bool IsPlaying(Animator animator, string stateName)
    {
        throw new System.NotImplementedException("Game configuration, localization and event content that ship with the game");
    }
    public static string GetSubstringBeforeLastOcurrenceOf(string text, string chars)
    {
        throw new System.NotImplementedException("Game configuration, localization and event content that ship with the game");
    }
}
