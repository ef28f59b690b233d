using UnityEngine;

namespace DAP
{
/// <summary>
/// Android side of InterstitialAd. It drives the Java InterstitialAd through JNI.
/// </summary>
internal class InterstitialAdBridgeAndroid : IInterstitialAdBridge
{
    private AndroidJavaObject objInterstitialAd;

    public void Create(int pid, InterstitialAd interstitialAd)
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject context = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
        // One interstitial object serves every load. The listener is attached before the first load.
        objInterstitialAd = new AndroidJavaObject("com.duapps.ad.InterstitialAd", context, pid);
        objInterstitialAd.Call("setInterstitialListener", new InterstitialAdBridgeListenerProxy(interstitialAd));
    }

    public void Fill()
    {
        objInterstitialAd.Call("fill");
    }

    public void Load()
    {
        objInterstitialAd.Call("load");
    }

    public void Show()
    {
        objInterstitialAd.Call("show");
    }

    public void Destroy()
    {
        objInterstitialAd.Call("destroy");
    }

    /// <summary>
    /// These callback overrides are empty on Android: the listener proxy calls the
    /// InterstitialAd.
    /// </summary>
    public void OnAdDismissed(DAPInterstitialAdBridgeCallback callback)
    {
        //default
    }

    public void OnAdReceive(DAPInterstitialAdBridgeCallback callback)
    {
        //default
    }

    public void OnAdPresent(DAPInterstitialAdBridgeCallback callback)
    {
        //default
    }

    public void OnAdClicked(DAPInterstitialAdBridgeCallback callback)
    {
        //default
    }

    public void OnAdError(DAPInterstitialAdErrorCallback callback)
    {
        //default
    }
}
}
