using UnityEngine;

namespace DAP
{
    /// <summary>
    /// The no-op banner bridge, and the base of BannerAdBridgeAndroid.
    /// </summary>
    internal class BannerAdBridge : IBannerAdBridge
    {
        /// <summary>
        /// Picked by the same Android test as DuAdNetworkBridge, but once per banner.
        /// </summary>
        public static IBannerAdBridge createInstance()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                return new BannerAdBridgeAndroid();
            }
            else
            {
                return new BannerAdBridge();
            }
        }

        public virtual void Create(int pid, BannerAd bannerAd)
        {
            //default
        }

        public virtual void Load()
        {
            //default
        }

        public virtual void Show(AdPosition adPosition, double margin)
        {
            //default
        }

        public virtual void Remove()
        {
            //default
        }

        public virtual void Destroy()
        {
            //default
        }

        public virtual void OnAdLoaded(DAPBannerAdCallback callback)
        {
            //default
        }

        public virtual void OnAdClicked(DAPBannerAdCallback callback)
        {
            //default
        }

        public virtual void OnAdError(DAPBannerAdErrorCallback callback)
        {
            //default
        }
    }
}
