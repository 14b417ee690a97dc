/*
 * Declares an empty Facebook user type with no members.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Mit_Facebook.Utils
{
    public class FacebookUser
    {
    }
}
