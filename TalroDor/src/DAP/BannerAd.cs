namespace DAP
{
    /// <summary>
    /// A banner ad placement. The bridge for the platform does the work and the listener proxy
    /// calls the delegates below.
    /// </summary>
    public class BannerAd
    {
        public DAPBannerAdCallback BannerAdLoaded;
        public DAPBannerAdErrorCallback BannerAdError;
        public DAPBannerAdCallback BannerAdClicked;
        readonly IBannerAdBridge bridge;

        public BannerAd(int pid)
        {
            // Each banner gets its own bridge, since the bridge keeps the banner's view.
            bridge = BannerAdBridge.createInstance();
            bridge.Create(pid, this);
        }

        public void LoadAd()
        {
            bridge.Load();
        }

        public void Show(AdPosition adPosition, double margin)
        {
            bridge.Show(adPosition, margin);
        }

        public void Destroy()
        {
            bridge.Destroy();
        }
    }
}
