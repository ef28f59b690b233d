// Stand-in for the ad SDK's entry (com.duapps.ad.base.DuAdNetwork) and the notification ad's result
// (com.dianxinos.outerads.ad.notification.NotificationResult): init for an app, and a notification ad loaded from the
// plain network (AdNetwork), whose result goes to the callback.
using Android;
using com.dianxinos.outerads.ad.notification;
using UnityEngine;

namespace com.duapps.ad.@base
{
    public class DuAdNetwork
    {
        static DuAdNetwork instance;
        readonly android.content.Context context;

        DuAdNetwork(android.content.Context context) { this.context = context; }

        // The placements' configuration is not read: the plain network serves every placement.
        public static void init(android.content.Context context, string configJson)
        {
            instance = new DuAdNetwork(context);
        }

        // AdMob is not part of the plain network.
        public static void setAdmobTestDeviceId(string id) { }

        public static DuAdNetwork getInstance() { return instance; }

        // Loads the notification ad; the result says whether it was shown in the notification bar.
        public void setNotificationParams(int sid, AndroidJavaProxy callback)
        {
            AdNetwork.Answer(() => initedFor(context),
                () => callback.Invoke("result", new object[] { new NotificationResult(true) }),
                (code, message) => callback.Invoke("result", new object[] { new NotificationResult(false) }));
        }

        internal static bool initedFor(android.content.Context context)
        {
            return instance != null && instance.context == context;
        }
    }
}

namespace com.dianxinos.outerads.ad.notification
{
    public class NotificationResult
    {
        readonly bool shown;

        public NotificationResult(bool shown) { this.shown = shown; }

        public bool isSuccessfulView() { return shown; }

        // The host has no notification bar to click.
        public bool isCallToActionClicked() { return false; }
    }
}
