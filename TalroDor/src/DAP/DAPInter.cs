/*
 * Interstitial placement. Init creates the ad, wires its callbacks to the base handlers and fills
 * it, and OnGUI draws two debug buttons. A completed load shows the ad right away, while Play on a
 * loaded ad starts a new load instead of showing it, so showing always happens from OnLoadOK.
 */
using System;
using UnityEngine;

namespace DAP
{
    /// <summary>
    /// DAP inter.
    /// </summary>
    public class DAPInter : DAPAD
    {
        InterstitialAd __InterAD;

        void OnGUI()
        {
            if (GUI.Button(new Rect(650, 40, 100, 50), "Reset Inter"))
            {
                Load();
            }
            // The Play button appears only while an ad is loaded.
            if (Loaded && GUI.Button(new Rect(750, 40, 100, 50), "Play Inter"))
            {
                Play();
            }
        }

        protected override void Init()
        {
            base.Init();
            try
            {
                __InterAD = new InterstitialAd(PID);
                __InterAD.InterstitialAdReceive = OnLoadOK;
                __InterAD.InterstitialAdError = OnLoadErr;
                __InterAD.InterstitialAdClicked = OnADClick;
                __InterAD.InterstitialAdDismissed = OnADEnd;
                __InterAD.InterstitialAdPresent = () => 
                {
                    DAPLog.Add("InterstitialAdPresent)", this);
                };
                __InterAD.FillAd();
                DAPLog.Add("new InterstitialAd(" + PID + ") And Fill", this);
            }
            catch (Exception e)
            {
                DAPLog.Add(e.Message, true, this);
            }
        }

        protected override void OnLoad()
        {
            // Before Init creates the ad, this skips both the log and the request, but Load has
            // still armed its Retry.
            if (__InterAD == null)
                return;
            base.OnLoad();
            __InterAD.LoadAd();
        }
        protected override void OnLoadOK()
        {
            if (__InterAD == null)
                return;
            try
            {
                __InterAD.ShowAd();
                // If ShowAd throws, this call is skipped, so Loaded stays false and a pending play
                // is not run.
                base.OnLoadOK();
            }
            catch (Exception e)
            {
                DAPLog.Add(e.Message, true, this);
            }
        }
        protected override void OnPlay()
        {
            Load();
        }
    }
}
