namespace DAP
{
    /// <summary>
    /// An interstitial ad placement, shown full screen. The listener proxy calls the delegates
    /// below.
    /// </summary>
    public class InterstitialAd
    {
        public DAPInterstitialAdBridgeCallback InterstitialAdReceive;
        public DAPInterstitialAdErrorCallback InterstitialAdError;
        public DAPInterstitialAdBridgeCallback InterstitialAdClicked;
        public DAPInterstitialAdBridgeCallback InterstitialAdDismissed;
        public DAPInterstitialAdBridgeCallback InterstitialAdPresent;
        readonly IInterstitialAdBridge bridge = new InterstitialAdBridgeAndroid();

        public InterstitialAd(int pid)
        {
            bridge.Create(pid, this);
        }

        /// <summary>
        /// Loads the ad and shows it once it arrives.
        /// </summary>
        public void FillAd()
        {
            bridge.Fill();
        }

        public void LoadAd()
        {
            bridge.Load();
        }

        public void ShowAd()
        {
            bridge.Show();
        }
    }
}
