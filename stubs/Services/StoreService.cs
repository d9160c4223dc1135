// Stand-in for the billing service (no network here): offers no prices, answers every purchase unpaid, restores nothing
using System;
using UnityEngine;

namespace Services
{
    public static class StoreService
    {
        // Set only by a test: then every product has a price and every purchase is paid.
        public static bool TestPaid = false;

        public static string GetPrice(string productId)
        {
            Debug.Log("Store: price of " + productId + " asked");
            return TestPaid ? "test price" : String.Empty;
        }

        public static void Buy(string productId, Action<bool> done)
        {
            Debug.Log("Store: purchase of " + productId + " " + (TestPaid ? "paid" : "not paid"));
            done(TestPaid);
        }

        public static void Restore(Action<string> restored)
        {
            Debug.Log("Store: restore purchases, nothing to restore");
        }
    }
}
