/*
 * Android bridge that passes the application context and config to the video SDK's static init on
 * the calling thread, unlike the network bridge, which posts its init to the UI thread.
 */
using UnityEngine;

namespace DAP
{
    class DuVideoSDKBridgeAndroid : DuVideoAdSDKBridge
    {
        public override void create(string configJson)
        {
            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject context = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
            AndroidJavaClass javaClass = new AndroidJavaClass("com.duapps.ad.video.DuVideoAdSDK");
            javaClass.CallStatic("init", context, configJson);
        }
    }
}
