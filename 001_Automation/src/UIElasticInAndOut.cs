using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIElasticInAndOut : MonoBehaviour
{
    public bool MovementOut;
    public bool outThenIn;
    public event System.Action OnOutAnimationEndListeners;
    public void StartAnimation()
    {
        throw new System.NotImplementedException("Special event enter page: UISpecialEventEnterPage");
    }
    public void StopAnimation()
    {
        throw new System.NotImplementedException("Special event enter page: UISpecialEventEnterPage");
    }
    public void ResetPosition()
    {
        throw new System.NotImplementedException("Special event enter page: UISpecialEventEnterPage");
    }
}
