/*
 * Banner placement built on the shared load and retry flow. Init builds a fresh BannerAd, wires
 * its load, error and click callbacks to the base handlers, and loads it; with AutoPlay on, every
 * successful load shows the banner at once.
 */
namespace DAP
{
    /// <summary>
    /// DAP banner.
    /// </summary>
    public class DAPBanner : DAPAD
    {
        public bool AutoPlay = true;
        public bool ShowBottom = true;
        BannerAd __BannerAd;

        public override bool Inited
        {
            get
            {
                // True once Init has created the banner, unlike the base, which always reports
                // true.
                return __BannerAd != null;
            }
        }

        void OnGUI()
        {
        }

        protected override void Init()
        {
            base.Init();
            try
            {
                // Callbacks are wired before the first Load() so the load result reaches OnLoadOK
                // or OnLoadErr. A banner made by an earlier Init is destroyed first.
                if (__BannerAd != null)
                    __BannerAd.Destroy();
                __BannerAd = new BannerAd(PID);
                __BannerAd.BannerAdLoaded = OnLoadOK;
                __BannerAd.BannerAdError = OnLoadErr;
                __BannerAd.BannerAdClicked = OnADClick;
                DAPLog.Add("new BannerAd(" + PID + ")", this);
                Load();
            }
            catch (System.Exception e)
            {
                DAPLog.Add(e.Message, true, this);
            }
        }

        protected override void OnLoad()
        {
            base.OnLoad();
            if (__BannerAd != null)
                __BannerAd.LoadAd();
        }
        protected override void OnLoadOK()
        {
            base.OnLoadOK();
            // With AutoPlay off, a banner is shown only through Play.
            if (AutoPlay)
                Play();
        }
        protected override void OnPlay()
        {
            if (__BannerAd != null)
            {
                // ShowBottom picks the screen edge; the margin is always 0 here.
                __BannerAd.Show(ShowBottom ? AdPosition.Bottom : AdPosition.Top, 0);
                base.OnPlay();
            }
        }
    }
}
