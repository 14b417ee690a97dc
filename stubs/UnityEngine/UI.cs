// Stand-in for the Unity engine: UnityEngine.UI (Graphic, Image, Text, Button, ScrollRect...).
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.UI;

/// <summary>
/// Imitates Unity UI components mostly as property holders; button clicks, CanvasGroup
/// interactability, text size estimates and ScrollRect normalized positions are computed.
/// </summary>
[RequireComponent(typeof(RectTransform))]
public abstract class Graphic : UIBehaviour
{
    private Color colorField = Color.white;

    public virtual Color color { get => colorField; set => colorField = value; }

    public virtual bool raycastTarget { get; set; } = true;

    public RectTransform rectTransform => transform as RectTransform;
}

public abstract class MaskableGraphic : Graphic { }

public class Image : MaskableGraphic
{
    public enum Type
    {
        Simple = 0,
        Sliced = 1,
        Tiled = 2,
        Filled = 3,
    }

    private float fillAmountField = 1f;

    public Sprite sprite { get; set; }
    public Sprite overrideSprite { get; set; }
    public Type type { get; set; }
    public bool preserveAspect { get; set; }

    public float fillAmount { get => fillAmountField; set => fillAmountField = Mathf.Clamp01(value); }
}

public class RawImage : MaskableGraphic
{
    public Texture texture { get; set; }
}

public class Text : MaskableGraphic
{
    private string textField = "";

    public virtual string text { get => textField; set => textField = value ?? ""; }

    public int fontSize { get; set; } = 14;
    public TextAnchor alignment { get; set; }
    public bool supportRichText { get; set; } = true;

    private string Visible => supportRichText ? Regex.Replace(textField, "<[^>]*>", "") : textField;

    /// <summary>
    /// Estimates width as character count times half the font size on the widest line, whereas
    /// Unity measures the font's glyphs.
    /// </summary>
    public virtual float preferredWidth
    {
        get
        {
            float widest = 0f;
            foreach (string line in Visible.Split('\n')) widest = Mathf.Max(widest, line.Length * fontSize * 0.5f);
            return widest;
        }
    }

    public virtual float preferredHeight => Visible.Split('\n').Length * fontSize * 1.2f;
}

public class Selectable : UIBehaviour
{
    public bool interactable { get; set; } = true;

    public virtual bool IsInteractable()
    {
        if (!interactable) return false;
        for (Transform t = transform; t != null; t = t.parent)
        {
            CanvasGroup group = t.GetComponent<CanvasGroup>();
            if (group != null && group.enabled)
            {
                if (!group.interactable) return false;
                if (group.ignoreParentGroups) break;
            }
        }
        return true;
    }
}

public class Button : Selectable, IPointerClickHandler
{
    public class ButtonClickedEvent : UnityEvent { }

    public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

    public virtual void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable()) onClick.Invoke();
    }
}

public abstract class BaseMeshEffect : UIBehaviour { }

/// <summary>
/// Stores settings only; no shadow is added to any mesh, unlike Unity.
/// </summary>
public class Shadow : BaseMeshEffect
{
    public Color effectColor { get; set; } = new Color(0f, 0f, 0f, 0.5f);
    public Vector2 effectDistance { get; set; } = new Vector2(1f, -1f);
    public bool useGraphicAlpha { get; set; } = true;
}

public class Outline : Shadow { }

public class ScrollRect : UIBehaviour
{
    public class ScrollRectEvent : UnityEvent<Vector2> { }

    public RectTransform content { get; set; }
    public RectTransform viewport { get; set; }
    public bool horizontal { get; set; } = true;
    public bool vertical { get; set; } = true;
    /// <summary>
    /// Stored only; nothing moves the content by velocity here, unlike Unity's inertia.
    /// </summary>
    public Vector2 velocity { get; set; }
    public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();

    private RectTransform ViewRect => viewport != null ? viewport : transform as RectTransform;

    private Vector2 Hidden
    {
        get
        {
            Vector2 view = ViewRect != null ? ViewRect.rect.size : Vector2.zero;
            Vector2 size = content != null ? content.rect.size : Vector2.zero;
            return new Vector2(size.x - view.x, size.y - view.y);
        }
    }

    public float horizontalNormalizedPosition
    {
        get
        {
            float hidden = Hidden.x;
            float offset = content != null ? -content.anchoredPosition.x : 0f;
            return hidden > 0f ? offset / hidden : (offset > 0f ? 1f : 0f);
        }
        set
        {
            if (content == null) return;
            content.anchoredPosition = new Vector2(-value * Mathf.Max(Hidden.x, 0f), content.anchoredPosition.y);
            onValueChanged.Invoke(normalizedPosition);
        }
    }

    public float verticalNormalizedPosition
    {
        get
        {
            float hidden = Hidden.y;
            float offset = content != null ? content.anchoredPosition.y : 0f;
            return hidden > 0f ? 1f - offset / hidden : (offset > 0f ? 0f : 1f);
        }
        set
        {
            if (content == null) return;
            content.anchoredPosition = new Vector2(content.anchoredPosition.x, (1f - value) * Mathf.Max(Hidden.y, 0f));
            onValueChanged.Invoke(normalizedPosition);
        }
    }

    public Vector2 normalizedPosition
    {
        get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
        set
        {
            horizontalNormalizedPosition = value.x;
            verticalNormalizedPosition = value.y;
        }
    }

    public void StopMovement() => velocity = Vector2.zero;
}
