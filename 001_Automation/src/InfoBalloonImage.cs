using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>A hint balloon with a text, pointing at a spot of a UI element.</summary>
public class InfoBalloonImage : MonoBehaviour
{
    public Text text;

    /// <summary>Shows text under parent, at the spot of target that at gives (0 to 1 across its rect), moved by offset.</summary>
    public void Setup(string text, RectTransform target, Transform parent, Vector2 at, Vector3 offset)
    {
        this.text.text = text;
        transform.SetParent(parent, false);
        Rect rect = target.rect;
        transform.position = target.TransformPoint(new Vector3(rect.x + rect.width * at.x, rect.y + rect.height * at.y)) + offset;
        gameObject.SetActive(true);
    }

    /// <summary>Hides the balloon after delay seconds.</summary>
    public void Hide(int delay)
    {
        if (delay > 0)
            StartCoroutine(HideAfter(delay));
        else
            gameObject.SetActive(false);
    }

    private System.Collections.IEnumerator HideAfter(int delay)
    {
        yield return new WaitForSeconds(delay);
        gameObject.SetActive(false);
    }
}
