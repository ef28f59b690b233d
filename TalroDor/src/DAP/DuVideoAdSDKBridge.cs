using UnityEngine;

namespace DAP
{
    internal class DuVideoAdSDKBridge : IDuVideoAdSDKBridge
    {
        public static readonly IDuVideoAdSDKBridge Instance;

        /// <summary>
        /// Chosen once, on first use, by the same Android test as DuAdNetworkBridge.
        /// </summary>
        static DuVideoAdSDKBridge()
        {
            Instance = createInstance();
        }

        static IDuVideoAdSDKBridge createInstance()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                return new DuVideoSDKBridgeAndroid();
            }
            else
            {
                return new DuVideoAdSDKBridge();
            }
        }

        public virtual void create(string configJson)
        {
            //default
        }
    }
}
