using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class GameUtils
{
    /// <summary>The animator is in that state of its base layer and has not finished it.</summary>
    public static bool IsPlaying(Animator animator, string stateName)
    {
        AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(0);
        return state.fullPathHash == Animator.StringToHash("Base Layer." + stateName) && state.normalizedTime < 1f;
    }

    /// <summary>The text before the last occurrence of chars, the whole text when chars is absent.</summary>
    public static string GetSubstringBeforeLastOcurrenceOf(string text, string chars)
    {
        int index = text.LastIndexOf(chars, StringComparison.Ordinal);
        return index < 0 ? text : text.Substring(0, index);
    }
}
