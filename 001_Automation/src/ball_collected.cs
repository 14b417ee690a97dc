using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ball_collected
{
}
