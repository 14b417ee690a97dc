/*
 * Bundles camera, minigame data and player inputs, serialized as GameplayManager's stateData
 * field.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class GameplayStateData
{
    public CameraManager cameraManager;
    public MiniGameData miniGameData;
    public PlayerInputs playerInputs;
}
