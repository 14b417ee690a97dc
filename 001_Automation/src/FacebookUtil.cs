using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Mit_Facebook.Utils
{
    public static class FacebookUtil
    {
        public static string GetGraphApiPictureUrl(string facebookId, int size)
        {
            throw new System.NotImplementedException("Top contributors popup: WclTopContributorsPopup and WclTopContributorItem");
        }
    }
}
