// Host side of the ad network stand-in (no Java class): the plain network the ad SDK stand-ins load from, and what the
// host sees and clicks on screen. An ad asked to load answers a moment later: loaded, or an error while the network
// fails or the SDK was not initialised in this app run.
using System;
using System.Collections.Generic;
using com.unity3d.player;
using UnityEngine;

namespace Android
{
    public static class AdNetwork
    {
        internal const int NETWORK_ERROR = 1000;
        internal const int NOT_INITIALISED = 1001;
        internal const float Moment = 0.5f;
        // A video plays, and an interstitial stays up, this long.
        internal const float ShowTime = 2f;

        static android.app.Activity failingRun;

        // Set by a test's own call: every answer in this app run is a network error.
        public static bool Failing
        {
            get { return failingRun != null && failingRun == UnityPlayer.currentActivity; }
            set { failingRun = value ? UnityPlayer.currentActivity : null; }
        }

        internal static void Answer(Func<bool> sdkInitialised, Action loaded, Action<int, string> failed)
        {
            Engine.After(Moment, () =>
            {
                if (Failing)
                    failed(NETWORK_ERROR, "Network Error");
                else if (!sdkInitialised())
                    failed(NOT_INITIALISED, "SDK not initialised");
                else
                    loaded();
            });
        }

        // The ads on screen, top first: "interstitial", "video", "banner top" or "banner bottom".
        public static List<string> Shown()
        {
            var shown = new List<string>();
            List<object> full = UnityPlayer.currentActivity.getApplicationContext().fullScreenAds;
            for (int i = full.Count - 1; i >= 0; i--)
                shown.Add(full[i] is com.duapps.ad.InterstitialAd ? "interstitial" : "video");
            foreach (var banner in Banners())
                shown.Add(banner.layoutParams.rules.Contains(android.widget.RelativeLayout.ALIGN_PARENT_TOP) ? "banner top" : "banner bottom");
            return shown;
        }

        // The host taps the topmost ad: the interstitial or the video, else the banner shown last.
        // Returns what was clicked, or null.
        public static string Click()
        {
            List<object> full = UnityPlayer.currentActivity.getApplicationContext().fullScreenAds;
            if (full.Count > 0 && full[full.Count - 1] is com.duapps.ad.InterstitialAd interstitial)
            {
                interstitial.click();
                return "interstitial";
            }
            if (full.Count > 0 && full[full.Count - 1] is com.duapps.ad.video.DuVideoAd video)
            {
                video.click();
                return "video";
            }
            List<com.duapps.ad.BannerAdView> banners = Banners();
            if (full.Count > 0 || banners.Count == 0)
                return null;
            banners[banners.Count - 1].click();
            return "banner";
        }

        // The banner views in the activity's content, in the order they were added.
        static List<com.duapps.ad.BannerAdView> Banners()
        {
            var found = new List<com.duapps.ad.BannerAdView>();
            var stack = new Stack<android.view.View>();
            stack.Push(UnityPlayer.currentActivity.findViewById(android.R.id.content));
            while (stack.Count > 0)
            {
                android.view.View view = stack.Pop();
                if (view is com.duapps.ad.BannerAdView banner)
                    found.Add(banner);
                if (view is android.view.ViewGroup group)
                    for (int i = group.children.Count - 1; i >= 0; i--)
                        stack.Push(group.children[i]);
            }
            return found;
        }
    }
}
