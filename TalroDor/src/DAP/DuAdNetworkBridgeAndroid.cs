/*
 * Android bridge for the ad network SDK. Create stores the current Unity activity and runs the
 * SDK's static init on the Android UI thread with the application context and the JSON config.
 * LoadNotification uses the stored activity, so Create must run first.
 */
using UnityEngine;

namespace DAP
{
    class DuAdNetworkBridgeAndroid : DuAdNetworkBridge
    {
        private AndroidJavaObject currentActivity;

        public override void Create(string configJson)
        {
            AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
            currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject context = currentActivity.Call<AndroidJavaObject> ("getApplicationContext");
            currentActivity.Call ("runOnUiThread", new AndroidJavaRunnable (delegate {
                AndroidJavaClass javaClass = new AndroidJavaClass("com.duapps.ad.base.DuAdNetwork");
                javaClass.CallStatic ("init", context, configJson);
                javaClass.CallStatic ("setAdmobTestDeviceId", "YOUR_ADMOB_TEST_DEVICE_ID");
            }));
        }

        public override void LoadNotification (int sid)
        {
            currentActivity.Call ("runOnUiThread", new AndroidJavaRunnable (delegate {
                // A new listener proxy is made on every call and handed, together with the
                // placement ID, to the SDK singleton.
                NotificationAdBridgeListenerProxy proxy =
                    new NotificationAdBridgeListenerProxy ();
                AndroidJavaClass clsDuAdNetwork = new AndroidJavaClass("com.duapps.ad.base.DuAdNetwork");
                AndroidJavaObject objDuAdNetwork = clsDuAdNetwork.CallStatic<AndroidJavaObject>("getInstance");
                objDuAdNetwork.Call ("setNotificationParams", sid, proxy);
            }));
        }
    }
}
