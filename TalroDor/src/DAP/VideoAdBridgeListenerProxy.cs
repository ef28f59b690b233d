using UnityEngine;

namespace DAP
{
class VideoAdBridgeListenerProxy : AndroidJavaProxy {
    private VideoAd videoAd;

    public VideoAdBridgeListenerProxy (VideoAd videoAd) : base ("com.duapps.ad.video.DuVideoAdListener") {
        this.videoAd = videoAd;
    }

    /// <summary>
    /// Called from Java through the proxy, by the video the listener is attached to.
    /// </summary>
    void onAdPlayable () {
        if (videoAd.VideoAdPlayable != null) {
            videoAd.VideoAdPlayable ();
        }
    }

    void onAdError (int errorCode) {
        if (videoAd.VideoAdError != null) {
            videoAd.VideoAdError (errorCode);
        }
    }

    void onAdStart () {
        if (videoAd.VideoAdStart != null) {
            videoAd.VideoAdStart ();
        }
    }

    /// <summary>
    /// The result has the shape of the notification ad's result.
    /// </summary>
    void onAdEnd (AndroidJavaObject adResult) {
        bool isSuccessfulView = adResult.Call <bool> ("isSuccessfulView");
        bool isCallToActionClicked = adResult.Call <bool> ("isCallToActionClicked");

        if (videoAd.VideoAdEnd != null) {
            videoAd.VideoAdEnd (isSuccessfulView, isCallToActionClicked);
        }
    }
}
}
