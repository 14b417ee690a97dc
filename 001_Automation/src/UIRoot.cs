using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIRoot : Manager<UIRoot>
{
    public static bool InputsEnabled;
    public static bool IsInputValid;
    public UIIngamePage IngamePage;

    private const string UserProfilePopup = "UserProfilePopup";

    /// <summary>The scene starts with the inputs on; the engine here has a single pointer, so every tap is a valid input.</summary>
    private new void Awake()
    {
        base.Awake();
        InputsEnabled = true;
        IsInputValid = true;
    }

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
    /// <summary>Hides the cup presentation of the open profile.</summary>
    public void RemoveCupPresentation(bool flag)
    {
        GetComponentInChildren<UIUserDataHeader>(true).cupInformationRoot.SetActive(false);
    }

    /// <summary>The cup presentation, in the open profile's cup information: the event's logo on its colour and the cup won.</summary>
    public void ShowCupPresentation(SpecialEventCup cup, int eventId, SpecialEventDataSO data)
    {
        UIUserDataHeader header = GetComponentInChildren<UIUserDataHeader>(true);
        header.cupInformationRoot.SetActive(true);
        // A cup out of view, or tapped during the row's fade, has no art loaded yet.
        header.eventImage.sprite = data == null ? null : data.Logo;
        if (data != null)
            header.descriptionBgImage.color = data.LogoBgColor;
        header.tfWonTheCup.SetLocalizationId("won_the_cup", "$", "cup_" + cup, false);
    }

    /// <summary>Closes the profile popup (when its exit animation has ended).</summary>
    public void RemoveUserInfoPanel(bool flag)
    {
        UIManager.Instance.PopPopup();
    }

    /// <summary>Opens the profile popup on the user, or on the current opponent when userId is empty.</summary>
    public void ShowUserInfoPanelForUserId(string userId)
    {
        UIManager.Instance.PushPopup(UserProfilePopup);
        UIManager.Instance.FrontPopup.GetComponent<UIUserDataPanel>().OnShow(userId);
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
