using UnityEngine;

namespace DAP
{
/// <summary>
/// Android side of BannerAd. It drives the Java BannerAdView through JNI.
/// </summary>
internal class BannerAdBridgeAndroid : BannerAdBridge
{
    private AndroidJavaObject currentActivity;
    private AndroidJavaObject context;
    private AndroidJavaObject objBannerAd;
    private AndroidJavaObject wrapperLayout;
    private BannerAdBridgeListenerProxy proxy;
    private int sid;

    public override void Create(int pid, BannerAd bannerAd)
    {
        sid = pid;
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        // The application context builds the ad view and measures it. The activity is kept for
        // UI-thread work and as the layout root.
        context = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
        // One proxy is made here and attached to every view that Load creates.
        proxy = new BannerAdBridgeListenerProxy(bannerAd);
    }

    public override void Load()
    {
        // Every Load destroys the last view and replaces objBannerAd with a fresh one, so Show and
        // Destroy act only on the newest one.
        Destroy();
        objBannerAd = new AndroidJavaObject("com.duapps.ad.BannerAdView", context);
        objBannerAd.Call("setPlacementIdAndLoad", sid, 1);
        // The listener is attached before load() so that the load result reaches the proxy.
        objBannerAd.Call("setBannerListener", proxy);
        objBannerAd.Call("load");
    }

    public override void Destroy()
    {
        if (objBannerAd != null)
            objBannerAd.Call("destroy");
    }
    /// <summary>
    /// Banner 显示 不包含 remove
    /// </summary>
    /// <param name="adPosition"></param>
    /// <param name="margin"></param>
    public override void Show(AdPosition adPosition, double margin)
    {
        // Android views may only be changed on the UI thread, so the layout work is posted there.
        // Show returns before the banner is actually added.
        currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(delegate
            {
                AndroidJavaObject resources = context.Call<AndroidJavaObject>("getResources");
                AndroidJavaObject displayMetrics = resources.Call<AndroidJavaObject>("getDisplayMetrics");
                // Converts the dp margin to pixels, truncating. For example, a margin of 10 at
                // density 2.625 gives 26 px.
                float density = displayMetrics.Get<float>("density");
                AndroidJavaObject adSize = objBannerAd.Call<AndroidJavaObject>("getAdSize");
                int width = adSize.Call<int>("getWidthInPixels", context);
                int height = adSize.Call<int>("getHeightInPixels", context);
                // The layout params are sized to the ad's own pixel width and height.
                AndroidJavaObject layoutParams = new AndroidJavaObject("android.widget.RelativeLayout$LayoutParams", width, height);
                // 14 is RelativeLayout.CENTER_HORIZONTAL. Below, 10 is ALIGN_PARENT_TOP and 12 is
                // ALIGN_PARENT_BOTTOM.
                layoutParams.Call("addRule", 14);
                if (adPosition == AdPosition.Top)
                {
                    layoutParams.Set<int>("topMargin", (int)(margin * density));
                    layoutParams.Call("addRule", 10);
                }
                else
                {
                    layoutParams.Set<int>("bottomMargin", (int)(margin * density));
                    layoutParams.Call("addRule", 12);
                }
                if (wrapperLayout != null)
                {
                    // A banner shown again first leaves the wrapper of the last Show, which leaves the screen.
                    wrapperLayout.Call("removeView", objBannerAd);
                    currentActivity.Call<AndroidJavaObject>("findViewById", new AndroidJavaClass("android.R$id").GetStatic<int>("content")).Call("removeView", wrapperLayout);
                }
                // Each Show adds a new wrapper layout, the only one on screen, which Remove takes away.
                wrapperLayout = new AndroidJavaObject("android.widget.RelativeLayout", currentActivity);
                AndroidJavaClass rId = new AndroidJavaClass("android.R$id");
                // android.R.id.content is the activity's root content frame, so the banner sits on
                // top of the Unity view.
                AndroidJavaObject contentView = currentActivity.Call<AndroidJavaObject>("findViewById", rId.GetStatic<int>("content"));
                // An Android view can have only one parent, so a banner shown again has left its
                // earlier wrapper above.
                wrapperLayout.Call("addView", objBannerAd, layoutParams);
                contentView.Call("addView", wrapperLayout);
            }));
    }

    public override void Remove()
    {
        // Does nothing when no banner has been shown. The field is cleared only once the UI-thread
        // removal has run.
        if (wrapperLayout != null)
        {
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            activity.Call("runOnUiThread", new AndroidJavaRunnable(delegate
                {
                    AndroidJavaClass rId = new AndroidJavaClass("android.R$id");
                    AndroidJavaObject contentView = activity.Call<AndroidJavaObject>("findViewById", rId.GetStatic<int>("content"));
                    contentView.Call("removeView", wrapperLayout);
                    // The banner leaves the wrapper too, so a later Show can add it to a new one.
                    wrapperLayout.Call("removeView", objBannerAd);
                    wrapperLayout = null;
                }));
        }
    }
    
    /// <summary>
    /// These callback overrides are empty on Android.
    /// </summary>
    public override void OnAdLoaded(DAPBannerAdCallback callback)
    {
        //default
    }
    
    public override void OnAdClicked(DAPBannerAdCallback callback)
    {
        //default
    }
    
    public override void OnAdError(DAPBannerAdErrorCallback callback)
    {
        //default
    }
}
}
