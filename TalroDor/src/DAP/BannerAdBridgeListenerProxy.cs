using UnityEngine;

namespace DAP
{
class BannerAdBridgeListenerProxy : AndroidJavaProxy {
    private BannerAd bannerAd;

    public BannerAdBridgeListenerProxy (BannerAd bannerAd) : base ("com.duapps.ad.banner.BannerListener") {
        this.bannerAd = bannerAd;
    }

    /// <summary>
    /// Called from Java through the proxy, by the banner view the listener is attached to.
    /// </summary>
    void onAdLoaded () {
        if (bannerAd.BannerAdLoaded != null) {
            bannerAd.BannerAdLoaded ();
        }
    }

    void onError (string msg) {
        if (bannerAd.BannerAdError != null) {
            bannerAd.BannerAdError (msg);
        }
    }

    void onAdClicked () {
        if (bannerAd.BannerAdClicked != null) {
            bannerAd.BannerAdClicked ();
        }
    }
}
}
