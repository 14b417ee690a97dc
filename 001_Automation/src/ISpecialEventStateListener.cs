using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Asks SpecialEventsManager for an event's RAM data and is told when it arrives.</summary>
public interface ISpecialEventStateListener
{
    void OnEventRamDataLoaded(int eventId, SpecialEventDataSO scriptableObject);

    void OnCupRamDataLoaded(SpecialEventCupSO scriptableObject);
}
