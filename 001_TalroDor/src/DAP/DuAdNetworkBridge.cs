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
            // Only the macOS editor gets the no-op base. Every other platform gets the Android
            // bridge.
            if (Application.platform != RuntimePlatform.OSXEditor)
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
