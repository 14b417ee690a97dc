using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UISliderComponent : MonoBehaviour
{
    public bool canBeUpdated;
    public event System.Action<Vector2> SliderMovedListeners;
    public event System.Action<UISliderElementContent> ElementClickedListeners;
    public event System.Action<UISliderElement> ElementIsOutListeners;
    public event System.Action<UISliderElement> ElementIsInListeners;
    public void StopLightAnimation()
    {
        throw new System.NotImplementedException("User profile popup: UIUserDataPanel, UIUserDataHeader and UIUserDataContent");
    }
    public void StartLightAnimation()
    {
        throw new System.NotImplementedException("User profile popup: UIUserDataPanel, UIUserDataHeader and UIUserDataContent");
    }
    public void DestroyElements()
    {
        throw new System.NotImplementedException("User profile popup: UIUserDataPanel, UIUserDataHeader and UIUserDataContent");
    }
    public int GetMaxVisibleElements()
    {
        throw new System.NotImplementedException("User profile popup: UIUserDataPanel, UIUserDataHeader and UIUserDataContent");
    }
    public void SetHorizontalScroll(bool value)
    {
        throw new System.NotImplementedException("User profile popup: UIUserDataPanel, UIUserDataHeader and UIUserDataContent");
    }
    public bool GetHorizontalScroll()
    {
        throw new System.NotImplementedException("User profile popup: UIUserDataPanel, UIUserDataHeader and UIUserDataContent");
    }
    public void Populate(List<UISliderElementContent> content, int totalCount)
    {
        throw new System.NotImplementedException("User profile popup: UIUserDataPanel, UIUserDataHeader and UIUserDataContent");
    }
    public void AddElements(List<UISliderElementContent> content)
    {
        throw new System.NotImplementedException("User profile popup: UIUserDataPanel, UIUserDataHeader and UIUserDataContent");
    }
    public void SetLogoForElement(int eventId, Sprite logo)
    {
        throw new System.NotImplementedException("User profile popup: UIUserDataPanel, UIUserDataHeader and UIUserDataContent");
    }
}
