using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A horizontal row of elements (copies of elementPrefab in content, elementStep apart) scrolled by scrollRect,
/// maxVisibleElements wide. Once canBeUpdated it reports each move of the content and the elements that leave
/// and enter the view (an element counts as out until first seen in view); a tap on an element reports its content.
/// </summary>
public class UISliderComponent : MonoBehaviour
{
    public ScrollRect scrollRect;
    public RectTransform content;
    public UISliderElement elementPrefab;
    public float elementStep = 120f;
    public int maxVisibleElements = 5;
    public float lightDuration = 0.5f;
    public float lightInterval = 3f;

    public bool canBeUpdated;
    public event System.Action<Vector2> SliderMovedListeners;
    public event System.Action<UISliderElementContent> ElementClickedListeners;
    public event System.Action<UISliderElement> ElementIsOutListeners;
    public event System.Action<UISliderElement> ElementIsInListeners;

    private List<UISliderElement> elements = new List<UISliderElement>();
    private int totalCount;
    private Vector2 lastPosition;
    private Coroutine lightAnimation;

    private void Update()
    {
        if (!canBeUpdated)
        {
            return;
        }

        Vector2 position = content.anchoredPosition;
        if (position != lastPosition)
        {
            lastPosition = position;
            if (SliderMovedListeners != null)
            {
                SliderMovedListeners(position);
            }
        }

        float viewStart = -position.x;
        float viewEnd = viewStart + maxVisibleElements * elementStep;
        for (int i = 0; i < elements.Count; i++)
        {
            float start = i * elementStep;
            bool inView = start + elementStep > viewStart && start < viewEnd;
            if (inView != elements[i].inView)
            {
                elements[i].inView = inView;
                Action<UISliderElement> listeners = inView ? ElementIsInListeners : ElementIsOutListeners;
                if (listeners != null)
                {
                    listeners(elements[i]);
                }
            }
        }
    }

    /// <summary>Shines the light on the gold elements in view, one after another, every lightInterval seconds.</summary>
    private IEnumerator LightAnimation()
    {
        while (true)
        {
            foreach (UISliderElement element in elements.ToArray())
            {
                if (element && element.inView && element.Content.isGold)
                {
                    element.lightEffect.SetActive(true);
                    yield return new WaitForSeconds(lightDuration);
                    element.lightEffect.SetActive(false);
                }
            }
            yield return new WaitForSeconds(lightInterval);
        }
    }

    public void StopLightAnimation()
    {
        if (lightAnimation != null)
        {
            StopCoroutine(lightAnimation);
            lightAnimation = null;
        }
        foreach (UISliderElement element in elements)
        {
            element.lightEffect.SetActive(false);
        }
    }
    public void StartLightAnimation()
    {
        StopLightAnimation();
        lightAnimation = StartCoroutine(LightAnimation());
    }

    /// <summary>Empties the row and puts it back at its start; it waits for canBeUpdated again.</summary>
    public void DestroyElements()
    {
        foreach (UISliderElement element in elements)
        {
            Destroy(element.gameObject);
        }
        elements.Clear();
        canBeUpdated = false;
        content.anchoredPosition = lastPosition = Vector2.zero;
    }
    public int GetMaxVisibleElements()
    {
        return maxVisibleElements;
    }
    public void SetHorizontalScroll(bool value)
    {
        scrollRect.horizontal = value;
    }
    public bool GetHorizontalScroll()
    {
        return scrollRect.horizontal;
    }

    /// <summary>Starts the row with these elements; the content is made wide enough for totalCount of them.</summary>
    public void Populate(List<UISliderElementContent> content, int totalCount)
    {
        DestroyElements();
        this.totalCount = totalCount;
        AddElements(content);
    }
    public void AddElements(List<UISliderElementContent> content)
    {
        foreach (UISliderElementContent elementContent in content)
        {
            UISliderElement element = Instantiate(elementPrefab, this.content);
            element.SetContent(elementContent);
            ((RectTransform)element.transform).anchoredPosition = new Vector2(elements.Count * elementStep, 0f);
            element.button.onClick.AddListener(() => OnElementClicked(element));
            elements.Add(element);
        }
        this.content.sizeDelta = new Vector2(Mathf.Max(totalCount, elements.Count) * elementStep, this.content.sizeDelta.y);
    }

    private void OnElementClicked(UISliderElement element)
    {
        if (ElementClickedListeners != null)
        {
            ElementClickedListeners(element.Content);
        }
    }

    public void SetLogoForElement(int eventId, Sprite logo)
    {
        foreach (UISliderElement element in elements)
        {
            if (element.Content.eventId == eventId)
            {
                element.SetLogo(logo);
            }
        }
    }
}
