using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The career map's drag; the user cannot drag it while it is not interactable (a popup is over it).</summary>
public class QuantizedDragMovementHandler : MonoBehaviour
{
    public bool userInteractable = true;

    public void SetUserInteractable(bool value)
    {
        userInteractable = value;
    }
}
