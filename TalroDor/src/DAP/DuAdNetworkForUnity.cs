/*
 * Static facade over the network bridge. InitDap and LoadNotificationAd forward to the bridge
 * chosen for the platform, and Callback holds the handler that the notification listener calls
 * with its two results.
 */
using System;
using UnityEngine;

namespace DAP
{
    #region delegate callback
    //广告过期回调
    public delegate void OnAdExpired();
    #endregion

    public sealed class DuAdNetworkForUnity : IDisposable
    {
        #region delegate
        public static NotificationCallback Callback;
        #endregion

        #region public api
        public static void InitDap(string configJson)
        {
            // Skipped only in the macOS editor. Off Android the bridge is the no-op base.
            if (Application.platform != RuntimePlatform.OSXEditor) {
                DuAdNetworkBridge.Instance.Create(configJson);
            }
        }


        /**
     * 加载和显示通知栏提示
     *
     * @param sid 广告位ID
     */
        public static void LoadNotificationAd(int sid)
        {
            // Unlike InitDap, this is not skipped in the macOS editor; off Android it reaches the
            // no-op base.
            DuAdNetworkBridge.Instance.LoadNotification(sid);
        }
        #endregion

        #region constructors and destructor
        ~DuAdNetworkForUnity()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Empty body, so Dispose only suppresses finalization.
        /// </summary>
        private void Dispose(bool iAmBeingCalledFromDisposeAndNotFinalize)
        {
        }
        #endregion
    }

}
