using UnityEngine;

namespace DAP
{
    internal class DuAdNetworkBridge : IDuAdNetworkBridge
    {
        public static readonly IDuAdNetworkBridge Instance;

        /// <summary>
        /// The static constructor picks the bridge once, on first use of this type.
        /// </summary>
        static DuAdNetworkBridge()
        {
            Instance = createInstance();
        }

        static IDuAdNetworkBridge createInstance()
        {
            // Only Android gets the Android bridge. Every other platform, editors included, gets
            // the no-op base.
            if (Application.platform == RuntimePlatform.Android)
            {
                return new DuAdNetworkBridgeAndroid();
            }
            else
            {
                return new DuAdNetworkBridge();
            }
        }

        public virtual void Create(string configJson)
        {
            //default
        }

        public virtual void LoadNotification(int sid)
        {
            //default
        }
    }
}
