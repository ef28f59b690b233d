namespace DAP
{
    /// <summary>
    /// A video ad placement, played full screen. The listener proxy calls the delegates below.
    /// </summary>
    public class VideoAd
    {
        public DAPVideoAdPlayableCallback VideoAdPlayable;
        public DAPVideoAdErrorCallback VideoAdError;
        public DAPVideoAdStartCallback VideoAdStart;
        public DAPVideoAdEndCallback VideoAdEnd;
        readonly IVideoAdBridge bridge = new VideoAdBridgeAndroid();

        public VideoAd(int pid)
        {
            bridge.Create(pid, this);
        }

        public void LoadAd()
        {
            bridge.Load();
        }

        public void PlayAdVideo()
        {
            bridge.PlayAd();
        }
    }
}
