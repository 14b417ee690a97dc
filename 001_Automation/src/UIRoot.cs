using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIRoot : Manager<UIRoot>
{
    public static bool InputsEnabled;
    public static bool IsInputValid;
    public UIIngamePage IngamePage;
    public void ShowContinuePlayPanel(UIContinuePlayPanel.LoseReason reason)
    {
        IngamePage.continuePlayPanel.Show(reason);
    }
    /// <summary>Opens the yes-or-no dialog on the localized title and question; the callback gets the answer.</summary>
    public void ShowYesOrNo(string title, string description, object a, object b, System.Action<bool> callback)
    {
        UIManager.Instance.PushPopup("YesOrNoPopup");
        UIManager.Instance.FrontPopup.GetComponent<UIYesOrNoPopup>().Show(title, description, callback);
    }
    public void RemoveCupPresentation(bool flag)
    {
        throw new System.NotImplementedException("User profile popup: UIUserDataPanel, UIUserDataHeader and UIUserDataContent");
    }
    public void ShowCupPresentation(SpecialEventCup cup, int eventId, SpecialEventDataSO data)
    {
        throw new System.NotImplementedException("User profile popup: UIUserDataPanel, UIUserDataHeader and UIUserDataContent");
    }
    public void RemoveUserInfoPanel(bool flag)
    {
        throw new System.NotImplementedException("User profile popup: UIUserDataPanel, UIUserDataHeader and UIUserDataContent");
    }
    public void ShowUserInfoPanelForUserId(string userId)
    {
        throw new System.NotImplementedException("World championship progress page: UIWCProgressPage and UISpecialEventProgressPage");
    }
    /// <summary>
    /// Shows the end reward page of the event that has ended (the visible event) for the award that WclManager
    /// was told of, as the progress page does when its event ends: the page asks the server for the award.
    /// </summary>
    public void OnSpecialEventEndReward()
    {
        if (!Manager<SpecialEventsManager>.Get().HasVisibleEvent())
            return;
        SpecialEventDescription visibleEvent = Manager<SpecialEventsManager>.Get().GetVisibleEvent().thisEvent;
        string pageName = Manager<CustomViewManager>.Get().GetSpecialEventEndRewardPageName(visibleEvent.customEventTag);
        if (string.IsNullOrEmpty(pageName))
            return;
        UIWCEndRewardPage rewardPage = UIManager.Instance.GetPage(pageName).GetComponent<UIWCEndRewardPage>();
        rewardPage.ShowCollect = false;
        rewardPage.SetVisibleEvent(visibleEvent);
        UIWCEndRewardPage.SendServerRequest = true;
        UIManager.Instance.GoToPage(pageName);
    }
}
