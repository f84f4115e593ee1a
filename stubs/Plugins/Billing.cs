// Stand-in for the in-app billing SDK: every purchase answers unpaid unless a test made it pay.
using System;
using UnityEngine;

public static class BillingStore
{
    static bool pays;

    public static void Purchase(string productId, Action<string, bool> onResult)
    {
        Engine.Print("billing: purchase " + productId + " -> " + (pays ? "paid" : "unpaid"));
        onResult(productId, pays);
    }

    public static void SetPaysForTest(bool pays) { BillingStore.pays = pays; }
}
