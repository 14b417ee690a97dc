/*
 * A Manager that only holds a reference to a QuantizedDragMovementHandler.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Career3DManager : Manager<Career3DManager>
{
    public QuantizedDragMovementHandler quantizedDragMovementHandler;
}
