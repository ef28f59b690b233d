using UnityEngine;

namespace DAP
{
/// <summary>
/// Android side of VideoAd. It drives the Java DuVideoAd through JNI.
/// </summary>
internal class VideoAdBridgeAndroid : IVideoAdBridge
{
    private AndroidJavaObject currentActivity;
    private AndroidJavaObject objVideoAd;

    public void Create(int pid, VideoAd videoAd)
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject context = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
        // One video object serves every load. The listener is attached before the first load.
        objVideoAd = new AndroidJavaObject("com.duapps.ad.video.DuVideoAd", context, pid);
        objVideoAd.Call("setListener", new VideoAdBridgeListenerProxy(videoAd));
    }

    public void Load()
    {
        objVideoAd.Call("load");
    }

    public bool IsAdPlayable()
    {
        return objVideoAd.Call<bool>("isAdPlayable");
    }

    /// <summary>
    /// The video plays full screen over the activity.
    /// </summary>
    public void PlayAd()
    {
        objVideoAd.Call("playAd", currentActivity);
    }

    public void Destroy()
    {
        objVideoAd.Call("destroy");
    }

    /// <summary>
    /// These callback overrides are empty on Android: the listener proxy calls the VideoAd.
    /// </summary>
    public void OnAdEnd(DAPVideoAdEndCallback callback)
    {
        //default
    }

    public void OnAdStart(DAPVideoAdStartCallback callback)
    {
        //default
    }

    public void OnAdError(DAPVideoAdErrorCallback callback)
    {
        //default
    }

    public void OnAdPlayable(DAPVideoAdPlayableCallback callback)
    {
        //default
    }
}
}
