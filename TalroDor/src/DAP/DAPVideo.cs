/*
 * Video placement. Init creates the video ad, wires its playable and error callbacks to the base
 * load handlers, and loads it. Play shows only an already loaded video, and each video end starts
 * a reload so the next Play finds a fresh one.
 */
using System;
using UnityEngine;

namespace DAP
{
    /// <summary>
    /// DAP video.
    /// </summary>
    public class DAPVideo : DAPAD
    {
        VideoAd __VideoAd;

        void OnGUI()
        {
        }

        protected override void Init()
        {
            base.Init();
            try
            {
                __VideoAd = new VideoAd(PID);
                __VideoAd.VideoAdPlayable = OnLoadOK;
                __VideoAd.VideoAdError = OnLoadErr;
                __VideoAd.VideoAdStart = () => 
                {
                    DAPLog.Add("VideoAdStart:OK", this);
                };
                // OnADEnd runs once for a video watched through or clicked; one closed with
                // neither goes to the error handler.
                __VideoAd.VideoAdEnd = (isSuccessfulView, isCallToActionClicked) => 
                {
                    if (isSuccessfulView || isCallToActionClicked)
                        OnADEnd();
                    else
                        OnADError();
                    // Load clears Loaded first, so a Play made before the new video arrives waits
                    // for it through the pending-play flag.
                    Load();
                };
                DAPLog.Add("new VideoAd(" + PID + ")", this);
                Load();
            }
            catch (Exception e)
            {
                DAPLog.Add(e.Message, true, this);
            }
        }

        protected override void OnLoad()
        {
            base.OnLoad();
            if (__VideoAd != null)
                __VideoAd.LoadAd();
        }
        protected override void OnLoadOK()
        {
            base.OnLoadOK();
        }
        protected override void OnPlay()
        {
            if (__VideoAd == null)
                return;
            try
            {
                // If PlayAdVideo throws, the base log is skipped and the error is logged in red
                // instead.
                __VideoAd.PlayAdVideo();
                base.OnPlay();
            }
            catch (System.Exception e)
            {
                DAPLog.Add(e.Message, true, this);
            }
        }
    }
}
