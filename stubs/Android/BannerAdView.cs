// Stand-in for the ad SDK's banner view (com.duapps.ad.BannerAdView) and its size (com.duapps.ad.AdSize): a view that
// loads from the plain network (AdNetwork) and, once loaded, reports a click when the host clicks it.
using Android;
using UnityEngine;

namespace com.duapps.ad
{
    public class BannerAdView : android.view.View
    {
        readonly android.content.Context context;
        AndroidJavaProxy listener;
        bool loaded;

        public BannerAdView(android.content.Context context) : base(context) { this.context = context; }

        // The placement and the banner's look; the plain network serves one look for every placement.
        public void setPlacementIdAndLoad(int placementId, int style) { }

        public void setBannerListener(AndroidJavaProxy listener) { this.listener = listener; }

        public void load()
        {
            AdNetwork.Answer(() => @base.DuAdNetwork.initedFor(context),
                () => { loaded = true; Report("onAdLoaded"); },
                (code, message) => Report("onError", message));
        }

        public void destroy() { listener = null; }

        public AdSize getAdSize() { return new AdSize(320, 50); }

        internal void click()
        {
            if (loaded)
                Report("onAdClicked");
        }

        void Report(string method, params object[] args)
        {
            if (listener != null)
                listener.Invoke(method, args);
        }
    }

    public class AdSize
    {
        readonly int width, height;   // dp

        public AdSize(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public int getWidthInPixels(android.content.Context context) { return ToPixels(width, context); }

        public int getHeightInPixels(android.content.Context context) { return ToPixels(height, context); }

        static int ToPixels(int dp, android.content.Context context)
        {
            return (int)(dp * context.getResources().getDisplayMetrics().density + 0.5f);
        }
    }
}
