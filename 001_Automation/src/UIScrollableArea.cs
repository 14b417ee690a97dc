using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>A section of a UIRoyaleScroller, filled from its configuration's data. Its RectTransform
/// height is the room it takes in the scroller.</summary>
public abstract class UIScrollableArea : MonoBehaviour
{
    public abstract void SetData(object data);

    /// <summary>Gives back what the section took, before the scroller destroys it.</summary>
    public abstract void Clear();
}
