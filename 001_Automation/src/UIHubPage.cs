using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The hub's choice for its next showing: the panel to open and the item to show in it
/// (-1 for none), and whether that panel is forced open.</summary>
public class UIHubPage
{
    public static string panelToShow;
    public static int itemToShowInPanel;
    public static bool forcePanel;
}
