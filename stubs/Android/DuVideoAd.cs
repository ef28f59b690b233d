// Stand-in for the video ad SDK (com.duapps.ad.video.DuVideoAdSDK), its video ad (com.duapps.ad.video.DuVideoAd) and
// the video's result (com.duapps.ad.video.AdResult): a video loads from the plain network (AdNetwork), plays full
// screen for AdNetwork.ShowTime and reports its end as a successful view, its call to action clicked if the host
// clicked it while it played.
using Android;
using UnityEngine;

namespace com.duapps.ad.video
{
    public class DuVideoAdSDK
    {
        static android.content.Context initialised;

        // The configuration is not read: the plain network serves every placement.
        public static void init(android.content.Context context, string configJson) { initialised = context; }

        internal static bool initedFor(android.content.Context context) { return initialised == context; }
    }

    public class DuVideoAd
    {
        readonly android.content.Context context;
        AndroidJavaProxy listener;
        bool playable, clicked;

        public DuVideoAd(android.content.Context context, int placementId) { this.context = context; }

        public void setListener(AndroidJavaProxy listener) { this.listener = listener; }

        public void load()
        {
            AdNetwork.Answer(() => DuVideoAdSDK.initedFor(context),
                () => { playable = true; Report("onAdPlayable"); },
                (code, message) => Report("onAdError", code));
        }

        public bool isAdPlayable() { return playable; }

        // Plays the loaded video over everything, and uses it up; does nothing with no video loaded.
        public void playAd(android.app.Activity activity)
        {
            if (!playable)
                return;
            playable = clicked = false;
            context.fullScreenAds.Add(this);
            Report("onAdStart");
            Engine.After(AdNetwork.ShowTime, () =>
            {
                context.fullScreenAds.Remove(this);
                Report("onAdEnd", new AdResult(true, clicked));
            });
        }

        internal void click() { clicked = true; }

        public void destroy() { listener = null; }

        void Report(string method, params object[] args)
        {
            if (listener != null)
                listener.Invoke(method, args);
        }
    }

    public class AdResult
    {
        readonly bool successfulView, callToActionClicked;

        public AdResult(bool successfulView, bool callToActionClicked)
        {
            this.successfulView = successfulView;
            this.callToActionClicked = callToActionClicked;
        }

        public bool isSuccessfulView() { return successfulView; }

        public bool isCallToActionClicked() { return callToActionClicked; }
    }
}
