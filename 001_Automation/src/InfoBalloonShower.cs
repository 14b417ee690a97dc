using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Makes hint balloons from the scene's balloon prefab.</summary>
public class InfoBalloonShower : Manager<InfoBalloonShower>
{
    public InfoBalloonImage balloonPrefab;

    /// <summary>A new balloon under parent showing text at target (see InfoBalloonImage.Setup).</summary>
    public InfoBalloonImage ShowUiInfoBalloon(string text, RectTransform target, Transform parent, Vector2 at, Vector3 offset)
    {
        InfoBalloonImage balloon = Instantiate(balloonPrefab, parent);
        balloon.Setup(text, target, parent, at, offset);
        return balloon;
    }
}
