/*
 * Forwards the Java interstitial listener's events for one InterstitialAd to that ad's delegate
 * fields, skipping any event whose delegate is unset; InterstitialAdBridgeAndroid.Create attaches
 * one proxy per interstitial.
 */
using UnityEngine;

namespace DAP
{
class InterstitialAdBridgeListenerProxy : AndroidJavaProxy {
    private InterstitialAd interstitialAd;

    /// <summary>
    /// The base string names the Java interface this proxy stands in for; Java reaches the methods
    /// below only by matching their names.
    /// </summary>
    public InterstitialAdBridgeListenerProxy (InterstitialAd interstitialAd) : base ("com.duapps.ad.AbsInterstitialListener") {
        this.interstitialAd = interstitialAd;
    }

    /// <summary>
    /// Called from Java through the proxy, by the interstitial the listener is attached to.
    /// </summary>
    void onAdReceive () {
        if (interstitialAd.InterstitialAdReceive != null) {
            interstitialAd.InterstitialAdReceive ();
        }
    }

    /// <summary>
    /// The Java error code reaches InterstitialAdError unchanged.
    /// </summary>
    void onAdFail (int errorCode) {
        if (interstitialAd.InterstitialAdError != null) {
            interstitialAd.InterstitialAdError (errorCode);
        }
    }

    void onAdPresent () {
        if (interstitialAd.InterstitialAdPresent != null) {
            interstitialAd.InterstitialAdPresent ();
        }
    }

    void onAdClicked () {
        if (interstitialAd.InterstitialAdClicked != null) {
            interstitialAd.InterstitialAdClicked ();
        }
    }

    void onAdDismissed () {
        if (interstitialAd.InterstitialAdDismissed != null) {
            interstitialAd.InterstitialAdDismissed ();
        }
    }
}
}
