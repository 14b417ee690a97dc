using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Flags kept in PlayerPrefs for the logged-in user.</summary>
public class UserPlayerPrefsHandler : Manager<UserPlayerPrefsHandler>
{
    private static string Key(string name)
    {
        return PlayerData.Instance.userData.id + "_" + name;
    }

    public bool GetWorldChampionshipSawFireworks(int eventId)
    {
        return PlayerPrefs.GetInt(Key("wc_saw_fireworks_" + eventId), 0) == 1;
    }

    public void SetWorldChampionshipSawFireworks(int eventId)
    {
        PlayerPrefs.SetInt(Key("wc_saw_fireworks_" + eventId), 1);
        PlayerPrefs.Save();
    }

    /// <summary>The world championship info popup opens by itself until it has been shown once.</summary>
    public bool GetWorldChampionshipAutoOpenPopup()
    {
        return PlayerPrefs.GetInt(Key("wc_auto_popup_shown"), 0) == 0;
    }

    public void SetWorldChampionshipAutoOpenPopup()
    {
        PlayerPrefs.SetInt(Key("wc_auto_popup_shown"), 1);
        PlayerPrefs.Save();
    }
}
