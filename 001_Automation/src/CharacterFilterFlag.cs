using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Which character's items a filter keeps; All keeps every item.</summary>
public enum CharacterFilterFlag
{
    All
}
