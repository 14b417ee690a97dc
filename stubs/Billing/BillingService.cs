// Stands in for the app store's billing service, which takes the player's payment for a store product. Nothing is
// paid here: every purchase answers unpaid, except the one right after a test's own call to PayNextPurchase.
using System;
using UnityEngine;

namespace Stubs
{
    public static class BillingService
    {
        private static bool payNext;

        /// <summary>Only a test calls this: the next purchase is paid.</summary>
        public static void PayNextPurchase()
        {
            payNext = true;
        }

        /// <summary>Asks the store to sell the product; onResult gets whether it was paid.</summary>
        public static void Purchase(string storeProductId, Action<bool> onResult)
        {
            bool paid = payNext;
            payNext = false;
            Debug.Log("Billing: purchase of " + storeProductId + (paid ? " paid" : " unpaid"));
            onResult(paid);
        }
    }
}
