using Dordevel.Purchasing;
using UnityEngine;

public static class AdData
{
    // Whether ads show, kept in PlayerPrefs.
    public static void AdReInit(bool show)
    {
        PlayerPrefs.SetInt(Purchaser.AD_PREFS_KEY, show ? 1 : 0);
        Debug.Log("Ads " + (show ? "on" : "off"));
    }
}
