using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIWCprogressInfo : MonoBehaviour
{
    public void Signal_OnCloseRelease()
    {
        throw new System.NotImplementedException("World championship progress page: UIWCProgressPage and UISpecialEventProgressPage");
    }
    public void OnShow(string nameId, string customEventTag)
    {
        throw new System.NotImplementedException("World championship progress page: UIWCProgressPage and UISpecialEventProgressPage");
    }
}
