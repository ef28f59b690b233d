using System;
using Android;
using DAP;
using UnityEngine;
using UnityEngine.UI;

namespace TalroDor.Host
{
    /// <summary>
    /// The ad sample: DAPCenter with its banner, video and interstitial children, the on-screen
    /// DAPLog, and DAPUse with a Text for its counters. The ads come from the plain ad network
    /// stand-in (stubs/Android).
    /// </summary>
    public class DAPUseScene : IHostScene
    {
        public string Name => "DAPUse";

        public void Build()
        {
            // The children exist before DAPCenter wakes, as in a loaded scene, so that its Awake
            // finds them.
            GameObject center = new GameObject("DAPCenter");
            new GameObject("DAPBanner").AddComponent<DAPBanner>().transform.SetParent(center.transform);
            new GameObject("DAPVideo").AddComponent<DAPVideo>().transform.SetParent(center.transform);
            new GameObject("DAPInter").AddComponent<DAPInter>().transform.SetParent(center.transform);
            center.AddComponent<DAPCenter>();
            new GameObject("DAPLog").AddComponent<DAPLog>();
            GameObject use = new GameObject("DAPUse");
            use.AddComponent<DAPUse>().uiText = use.AddComponent<Text>();
        }

        /// <summary>
        /// banner, video, inter: DAPUse's PlayBanner, PlayVideo, PlayInter; clickad: the host
        /// clicks the ad on top of the screen; ads: lists the ads on screen.
        /// </summary>
        public bool Command(string line)
        {
            DAPUse use = UnityEngine.Object.FindObjectOfType<DAPUse>();
            switch (line)
            {
                case "banner": use.PlayBanner(); return true;
                case "video": use.PlayVideo(); return true;
                case "inter": use.PlayInter(); return true;
                case "clickad": Console.WriteLine("  clicked: " + (AdNetwork.Click() ?? "no ad on screen")); return true;
                case "ads": Console.WriteLine("  ads on screen: " + string.Join(", ", AdNetwork.Shown())); return true;
            }
            return false;
        }
    }
}
