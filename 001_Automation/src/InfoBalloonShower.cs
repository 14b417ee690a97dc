using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Shows the game's one hint balloon, made from the scene's balloon prefab.</summary>
public class InfoBalloonShower : Manager<InfoBalloonShower>
{
    public InfoBalloonImage balloonPrefab;
    private InfoBalloonImage balloon;

    /// <summary>The balloon, moved under parent and showing text at target (see InfoBalloonImage.Setup).</summary>
    public InfoBalloonImage ShowUiInfoBalloon(string text, RectTransform target, Transform parent, Vector2 at, Vector3 offset)
    {
        if (balloon == null)
            balloon = Instantiate(balloonPrefab, parent);
        balloon.Setup(text, target, parent, at, offset);
        return balloon;
    }
}
