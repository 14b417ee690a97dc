using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WclCountryRankItem : UI.SmartScroller.SScrollItem
{
}
