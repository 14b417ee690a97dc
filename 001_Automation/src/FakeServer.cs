/*
 * A scene singleton holding a single public flag for other code to read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FakeServer : Manager<FakeServer>
{
    public bool firstMatchAfterTutorial;
}
