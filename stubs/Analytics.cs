// Stand-in for the analytics service, which is not rebuilt: writes what it gets to Debug.Log.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Analytics
{
    public static void Transaction(string productId, decimal price, string currency, string receipt, string signature)
    {
        Debug.Log("Analytics transaction: " + productId + " " + price + " " + currency + " " + receipt);
    }

    public static void LogEvent(string key, Dictionary<string, object> parameters)
    {
        Debug.Log("Analytics event: " + key + " " + string.Join(", ", parameters.Select(pair => pair.Key + "=" + pair.Value)));
    }
}
