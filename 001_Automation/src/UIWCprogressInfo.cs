using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The world championship info popup that the progress page opens by itself on the first visit.</summary>
public class UIWCprogressInfo : MonoBehaviour
{
    public LocalizedText title;
    public LocalizedText description;

    /// <summary>Closes the popup: the progress page that it was opened on drops it.</summary>
    public void Signal_OnCloseRelease()
    {
        GameAudioManager.Instance.PlaySound("click");
        transform.parent.GetComponent<UIWCProgressPage>().Signal_OnAutoInfoPopupClose();
    }

    /// <summary>Shows the event's name and the info text of its tag ("&lt;tag&gt;_info").</summary>
    public void OnShow(string nameId, string customEventTag)
    {
        title.SetLocalizationId(nameId);
        description.SetLocalizationId(customEventTag + "_info");
    }
}
