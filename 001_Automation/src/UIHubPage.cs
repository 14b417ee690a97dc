using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIHubPage
{
    public static string panelToShow;
    public static int itemToShowInPanel;
    public static bool forcePanel;
}
