using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Mit_Facebook.Utils
{
    public static class FacebookUtil
    {
        /// <summary>The public address of the Facebook user's picture, size pixels square.</summary>
        public static string GetGraphApiPictureUrl(string facebookId, int size)
        {
            return "https://graph.facebook.com/" + facebookId + "/picture?width=" + size + "&height=" + size;
        }
    }
}
