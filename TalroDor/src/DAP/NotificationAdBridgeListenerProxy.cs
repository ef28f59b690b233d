/*
 * Java-side notification listener: the SDK calls result by name through the proxy, which reads the
 * two flags and forwards them to DuAdNetworkForUnity.Callback when one is set.
 */
using UnityEngine;

namespace DAP
{
class NotificationAdBridgeListenerProxy : AndroidJavaProxy {
    public NotificationAdBridgeListenerProxy () : base ("com.dianxinos.outerads.ad.notification.INotificationCallback") {
    }

    void result (AndroidJavaObject adResult) {
        bool isSuccessfulView = adResult.Call <bool> ("isSuccessfulView");
        bool isCallToActionClicked = adResult.Call <bool> ("isCallToActionClicked");

        if (DuAdNetworkForUnity.Callback != null) {
            DuAdNetworkForUnity.Callback (isSuccessfulView, isCallToActionClicked);
        }
    }
}
}
