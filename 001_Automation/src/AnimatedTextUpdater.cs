using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Shows an integer on its Text, set at once or counting up to it.</summary>
public class AnimatedTextUpdater : MonoBehaviour
{
    public float countDuration = 1f;
    private int shown;
    private int from;
    private int target;
    private float countStart;
    private bool counting;

    /// <summary>After the delay, counts from the shown value to this one over countDuration.</summary>
    public void AnimateIntegerCounter(int value, float delay = 0)
    {
        from = shown;
        target = value;
        countStart = Time.time + delay;
        counting = true;
    }

    public void SetIntegerCounter(int value)
    {
        counting = false;
        Show(value);
    }

    private void Update()
    {
        if (!counting || Time.time < countStart)
        {
            return;
        }
        float k = (Time.time - countStart) / countDuration;
        counting = k < 1f;
        Show(counting ? Mathf.RoundToInt(Mathf.Lerp(from, target, k)) : target);
    }

    private void Show(int value)
    {
        shown = value;
        GetComponent<Text>().text = value.ToString();
    }
}
