/*
 * Gives access to the camera's CameraShake through one field.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CameraManager : MonoBehaviour
{
    public CameraShake shake;
}
