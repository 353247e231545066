// Stand-ins for the AdMob ad plugin and the Android in-app billing plugin. Ads log what would show; the
// store connects on the frame after init() and takes no payment: every purchase answers unpaid.
using UnityEngine;

public static class AdMobUnityPlugin
{
    static string position;
    public static void SetPosition(string x, string y) => position = x + "," + y;
    public static void SetBanner(string size) => Debug.Log("ad banner " + size + " at " + position);
    public static void StartInterstitial(string id) => Debug.Log("ad interstitial " + id);
}

public static class GPaymnetManagerExample
{
    static int readyFrame = int.MaxValue;
    public static void init() => readyFrame = Time.frameCount + 1;
    public static bool isInited => Time.frameCount >= readyFrame;
}

public class Singletone<T> where T : new()
{
    public static T instance = new T();
}

public class AndroidInAppPurchaseManager
{
    public void purchase(string sku) => Debug.Log("store purchase " + sku + ": unpaid");
}

public static class AndroidMessage
{
    public static void Create(string title, string text) => Debug.Log("dialog " + title + ": " + text);
}
