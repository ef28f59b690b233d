/*
 * Drives the ad code through the host's simulated engine. Each test resets the engine on a new
 * temporary folder and builds the DAPUse scene or bare components. It then advances simulated
 * seconds with Engine.Run or single frames with Engine.Step, and checks the recorded GUI text,
 * AdNetwork's Shown and Click results and the counters on DAPUse. Every timing here is simulated
 * time, so the assertions depend on the delays the ad code schedules, such as Init running at 1 s.
 */
using System.IO;
using System.Linq;
using Android;
using DAP;
using TalroDor.Host;
using UnityEngine;
using Xunit;

public class AdsTests
{
    /// <summary>
    /// A new, empty temporary directory for each Engine.Reset, so no test starts from a folder
    /// another test has used.
    /// </summary>
    static string NewFolder() => Directory.CreateTempSubdirectory().FullName;

    // The DAPUse scene, with the shared DAPLog cleared.
    static DAPUse Scene()
    {
        new DAPUseScene().Build();
        // The press is only a request: the Step below runs a frame so the log is cleared before
        // the test reads it.
        GUI.Press("Clear Log");
        Engine.Step();
        return Object.FindObjectOfType<DAPUse>();
    }

    /// <summary>
    /// Joins every recorded entry with newlines, so Contains and Count search across all of them at
    /// once.
    /// </summary>
    static string Log => string.Join("\n", GUI.Recorded);

    /// <summary>
    /// Counts non-overlapping occurrences from the length the removal takes away: "abab" with "ab"
    /// gives (4 - 0) / 2 = 2. An empty part throws from Replace.
    /// </summary>
    static int Count(string text, string part) => (text.Length - text.Replace(part, "").Length) / part.Length;

    [Fact]
    public void InitInitialisesTheSdksAndTheNotificationResultReachesOnNotificationAd()
    {
        Engine.Reset(NewFolder());
        Scene();
        DAPCenter.VIDEO.Play();   // asked for before the delayed Init: Init still runs at 1 s
        // 2.5 simulated seconds carry the run past the 1 s Init, so both the early Play and the
        // loading have had their turn.
        Engine.Run(2.5f);
        Assert.Contains("OnNotificationAd", Log);
        Assert.True(DAPCenter.BANNER.Loaded);
        Assert.True(DAPCenter.VIDEO.Loaded);
    }

    [Theory]
    [InlineData(true, "banner bottom")]
    [InlineData(false, "banner top")]
    public void TheBannerShowsWhenLoadedAndAClickReachesWaitForClick(bool bottom, string shown)
    {
        Engine.Reset(NewFolder());
        DAPUse use = Scene();
        DAPCenter.BANNER.ShowBottom = bottom;
        Engine.Run(5f);   // past the interstitial shown at start
        Assert.Equal(new[] { shown }, AdNetwork.Shown());
        // Asking for the banner while it is already up adds no second entry to Shown.
        use.PlayBanner();
        Assert.Equal(new[] { shown }, AdNetwork.Shown());
        Assert.Equal("banner", AdNetwork.Click());
        Assert.Equal(1, use.BannerClick);
    }

    [Fact]
    public void PlayVideoRunsWaitForEndOncePerVideoWatchedOrClicked()
    {
        Engine.Reset(NewFolder());
        DAPUse use = Scene();
        Engine.Run(2.5f);
        use.PlayVideo();
        // 3.5 s after PlayVideo is long enough for one full watch to reach WaitForEnd.
        Engine.Run(3.5f);
        Assert.Equal(1, use.VideoEnd);
        use.PlayVideo();
        // The second video is clicked one second in; the run then goes on until its end.
        Engine.Run(1f);
        Assert.Equal("video", AdNetwork.Click());
        Engine.Run(2.5f);
        Assert.Equal(2, use.VideoEnd);   // watched and clicked: one end
    }

    [Fact]
    public void PlayInterShowsTheInterstitialWhenItLoadsAndAClickReachesWaitForClick()
    {
        Engine.Reset(NewFolder());
        DAPUse use = Scene();
        Engine.Run(2f);
        Assert.Equal("interstitial", AdNetwork.Shown()[0]);   // filled at start
        Engine.Run(3f);
        use.PlayInter();
        // Two seconds after the start interstitial the list no longer holds it, and PlayInter does
        // not show it at once.
        Assert.DoesNotContain("interstitial", AdNetwork.Shown());
        Engine.Run(1f);
        // One simulated second later the newly loaded interstitial is on screen.
        Assert.Equal("interstitial", AdNetwork.Shown()[0]);
        Assert.Equal("interstitial", AdNetwork.Click());
        Assert.Equal(1, use.InterClick);
        Assert.Equal(0, use.InterErr);
        Assert.DoesNotContain("interstitial", AdNetwork.Shown());
    }

    [Fact]
    public void AFailingNetworkRetriesAndTheSixthRetryReportsTheErrorAndReinits()
    {
        Engine.Reset(NewFolder());
        Scene();
        AdNetwork.Failing = true;
        int errors = 0, ends = 0;
        DAPCenter.VIDEO.WaitForError(() => errors++);
        // Init at 1 s; each error answer (0.5 s) retries after TimeOut / 10 = 2 s.
        Engine.Run(15.8f);
        Assert.Equal(0, errors);
        Assert.Equal(1, Count(Log, "new VideoAd("));
        Engine.Run(0.4f);
        Assert.Equal(1, errors);
        Assert.Equal(2, Count(Log, "new VideoAd("));

        // With the network working again the video is still unloaded, yet Play followed by
        // WaitForEnd gives exactly one end within 5 s.
        AdNetwork.Failing = false;
        Assert.False(DAPCenter.VIDEO.Loaded);
        DAPCenter.VIDEO.Play().WaitForEnd(() => ends++);
        Engine.Run(5f);
        Assert.Equal(1, ends);
    }

    [Fact]
    public void DAPLogKeepsLinesUntilClearedAndAdHandlerRunsQueuedActionsAndImpressesOnce()
    {
        Engine.Reset(NewFolder());
        // DAPLog on its own, without the DAPUse scene.
        new GameObject("DAPLog").AddComponent<DAPLog>();
        GUI.Press("Clear Log");
        Engine.Step();
        DAPLog.Add("first");
        DAPLog.Add("second", true, null);
        Engine.Step();
        Engine.Step();
        Assert.Contains("first", Log);
        Assert.Contains("second", Log);
        GUI.Press("Clear Log");
        Engine.Step();
        Assert.DoesNotContain("first", Log);

        AdHandler handler = new GameObject("AdHandler").AddComponent<AdHandler>();
        int runs = 0, impressions = 0;
        handler.executeOnMainThread(() => runs++);
        // The action is queued, not run during the call; the next frame runs it.
        Assert.Equal(0, runs);
        Engine.Step();
        Assert.Equal(1, runs);
        handler.setShouldImpression();
        Engine.Step();   // no callback yet: the impression waits for one
        handler.validationCallback = ok => impressions++;
        // Once the callback is set, two frames give a single impression, so it is not repeated
        // each frame.
        Engine.Step();
        Engine.Step();
        Assert.Equal(1, impressions);
    }
}
