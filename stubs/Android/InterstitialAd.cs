// Stand-in for the ad SDK's interstitial (com.duapps.ad.InterstitialAd): loads from the plain network (AdNetwork),
// shows full screen over the app, reports a click when the host clicks it, and is dismissed by the click or after
// AdNetwork.ShowTime.
using Android;
using UnityEngine;

namespace com.duapps.ad
{
    public class InterstitialAd
    {
        readonly android.content.Context context;
        AndroidJavaProxy listener;
        bool loaded;
        int shows;   // counts the times shown, so that an old dismissal timer leaves a later showing alone

        public InterstitialAd(android.content.Context context, int placementId) { this.context = context; }

        public void setInterstitialListener(AndroidJavaProxy listener) { this.listener = listener; }

        public void load() { Request(false); }

        // Loads, and shows what arrives.
        public void fill() { Request(true); }

        void Request(bool thenShow)
        {
            AdNetwork.Answer(() => @base.DuAdNetwork.initedFor(context),
                () =>
                {
                    loaded = true;
                    Report("onAdReceive");
                    if (thenShow)
                        show();
                },
                (code, message) => Report("onAdFail", code));
        }

        // Shows the loaded ad, which is then used up; does nothing with no ad loaded or while this one is up.
        public void show()
        {
            if (!loaded || context.fullScreenAds.Contains(this))
                return;
            loaded = false;
            context.fullScreenAds.Add(this);
            int showing = ++shows;
            Report("onAdPresent");
            Engine.After(AdNetwork.ShowTime, () => { if (showing == shows) Dismiss(); });
        }

        public void destroy() { listener = null; }

        internal void click()
        {
            Report("onAdClicked");
            Dismiss();
        }

        void Dismiss()
        {
            if (!context.fullScreenAds.Remove(this))
                return;
            Report("onAdDismissed");
        }

        void Report(string method, params object[] args)
        {
            if (listener != null)
                listener.Invoke(method, args);
        }
    }
}
