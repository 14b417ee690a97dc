using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpecialEventDataSO
{
    public Color LogoBgColor;
    public Color Text1Color;
    public Color Text2Color;
    public Color TextOutline;
    public Sprite Logo;
}
