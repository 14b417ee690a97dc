/*
 * Sets a localized title and question, stores the caller's callback, and turns each button into
 * one answer: click sound, popup popped, then the callback with true for yes, false for no.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The yes-or-no dialog that UIRoot.ShowYesOrNo opens: a title, a question, and the answer for the caller.</summary>
public class UIYesOrNoPopup : MonoBehaviour
{
    public LocalizedText title;
    public LocalizedText description;
    private Action<bool> callback;

    public void Show(string titleId, string descriptionId, Action<bool> callback)
    {
        title.SetLocalizationId(titleId);
        description.SetLocalizationId(descriptionId);
        this.callback = callback;
    }

    public void Signal_OnYesRelease()
    {
        Answer(true);
    }

    public void Signal_OnNoRelease()
    {
        Answer(false);
    }

    /// <summary>
    /// Pops before answering, so the callback runs with this popup already gone.
    /// </summary>
    private void Answer(bool yes)
    {
        GameAudioManager.Instance.PlaySound("click");
        UIManager.Instance.PopPopup();
        callback(yes);
    }
}
