using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The player's shooting input; it takes input while enabled.</summary>
public class PlayerInputs : MonoBehaviour
{
    public void EnableInputs()
    {
        enabled = true;
    }
    public void DisableInputs()
    {
        enabled = false;
    }
}
