using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Moves between the pages and stacks the popups that are children of its object (found by object name).
/// A page shown gets Signal_OnShow(UIPage) and a page left Signal_OnHide(UIPage); a popup pushed gets
/// OnShow(UIPopup) and a popup popped OnHide(UIPopup): sent by name to the components of its object, as
/// the scene's show and hide events call them.
/// </summary>
public class UIManager : Manager<UIManager>
{
    public UIPage ActivePage;
    public UIPopup FrontPopup;
    private readonly List<UIPopup> popups = new List<UIPopup>();

    /// <summary>Going to the page already shown does nothing.</summary>
    public void GoToPage(string pageName)
    {
        UIPage page = GetPage(pageName);
        if (page == ActivePage)
        {
            return;
        }
        if (ActivePage != null)
        {
            ActivePage.SendMessage("Signal_OnHide", ActivePage, SendMessageOptions.DontRequireReceiver);
            ActivePage.gameObject.SetActive(false);
        }
        ActivePage = page;
        page.gameObject.SetActive(true);
        page.SendMessage("Signal_OnShow", page, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>Closes the front popup, if any; the one under it comes to the front.</summary>
    public void PopPopup()
    {
        if (FrontPopup == null)
        {
            return;
        }
        UIPopup popup = FrontPopup;
        popups.RemoveAt(popups.Count - 1);
        FrontPopup = popups.Count > 0 ? popups[popups.Count - 1] : null;
        popup.SendMessage("OnHide", popup, SendMessageOptions.DontRequireReceiver);
        popup.gameObject.SetActive(false);
    }

    public void PushPopup(string popupName)
    {
        UIPopup popup = Array.Find(GetComponentsInChildren<UIPopup>(true), p => p.gameObject.name == popupName);
        popups.Add(popup);
        FrontPopup = popup;
        popup.gameObject.SetActive(true);
        popup.SendMessage("OnShow", popup, SendMessageOptions.DontRequireReceiver);
    }

    public UIPage GetPage(string pageName)
    {
        return Array.Find(GetComponentsInChildren<UIPage>(true), p => p.gameObject.name == pageName);
    }
}
