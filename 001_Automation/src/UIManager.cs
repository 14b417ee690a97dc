using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : Manager<UIManager>
{
    public UIPage ActivePage;
    public UIPopup FrontPopup;
    public void GoToPage(string pageName)
    {
        throw new System.NotImplementedException("The start: example/ builds the game's scene and runs it");
    }
    public void PopPopup()
    {
        throw new System.NotImplementedException("The start: example/ builds the game's scene and runs it");
    }
    public void PushPopup(string popupName)
    {
        throw new System.NotImplementedException("The start: example/ builds the game's scene and runs it");
    }
    public UIPage GetPage(string pageName)
    {
        throw new System.NotImplementedException("The start: example/ builds the game's scene and runs it");
    }
}
