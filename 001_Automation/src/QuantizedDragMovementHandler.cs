using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QuantizedDragMovementHandler
{
    public void SetUserInteractable(bool value)
    {
        throw new System.NotImplementedException("User profile popup: UIUserDataPanel, UIUserDataHeader and UIUserDataContent");
    }
}
