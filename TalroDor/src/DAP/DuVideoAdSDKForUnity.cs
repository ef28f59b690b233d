/*
 * Static facade that passes the JSON config to the video SDK bridge, except in the macOS editor;
 * off Android the bridge does nothing.
 */
using System;
using UnityEngine;

namespace DAP
{
    public sealed class DuVideoAdSDKForUnity : IDisposable
    {
        #region api
        public static void Init(string configJson)
        {
            if (Application.platform != RuntimePlatform.OSXEditor)
            {
                DuVideoAdSDKBridge.Instance.create(configJson);
            }
        }
        #endregion

        #region constructors and destructor
        ~DuVideoAdSDKForUnity()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Empty body, so disposing and finalizing do no work.
        /// </summary>
        private void Dispose(bool iAmBeingCalledFromDisposeAndNotFinalize)
        {
        }
        #endregion
    }

}
