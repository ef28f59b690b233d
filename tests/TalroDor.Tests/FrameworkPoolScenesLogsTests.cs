/*
 * Tests object pools and their reuse and trimming, scene loading through BScene, BIntro and
 * LoadLevel, LogToLogo's data wipe, and the BDebug and BLoger log displays. Fx.Reset returns a
 * directory that the debug test uses for its log file. The debug tests read GUI.Recorded for what
 * was drawn and press buttons with GUI.Press. The class is disposable, and xUnit disposes each
 * test's instance, so the host's GeometryJump scene is registered again after every test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TalroDor.Host;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

namespace TalroDor.Tests
{
    /// <summary>Pools, scenes, logs.</summary>
    public class FrameworkPoolScenesLogsTests : IDisposable
    {
        /// <summary>Puts the host's own GeometryJump scene back after a test stood a marker in for it.</summary>
        public void Dispose()
        {
            // Only the GeometryJump entry from the host's scene list is registered again.
            foreach (IHostScene scene in Program.FindScenes().Where(s => s.Name == "GeometryJump"))
                Engine.RegisterScene(scene.Name, scene.Build);
        }

        [Fact]
        public void PoolHandsOutCopiesAndReusesDisabledOnesOnlyPastFive()
        {
            Fx.Reset();
            new GameObject("pools").AddComponent<BPoolMan>();
            GameObject mod = new GameObject("bullet");
            // Asking for "Unit" twice returns the same pool.
            BPool pool = BPoolMan.POOL["Unit"];
            Assert.Same(pool, BPoolMan.POOL["Unit"]);
            bool fresh = false;
            List<GameObject> copies = Enumerable.Range(0, 6).Select(_ => pool.Create(mod, ref fresh)).ToList();
            Assert.Equal(6, copies.Distinct().Count());
            Assert.DoesNotContain(mod, copies);
            copies.Take(5).ToList().ForEach(c => c.SetActive(false));
            // Only five copies are disabled, so the pool makes a new one (fresh is true) instead
            // of reusing one.
            Assert.DoesNotContain(pool.Create(mod, ref fresh), copies);
            Assert.True(fresh);
            copies[5].SetActive(false);
            // With all six disabled, the oldest, copies[0], is reused and reactivated, and fresh
            // is false.
            Assert.Same(copies[0], pool.Create(mod, ref fresh));
            Assert.False(fresh);
            Assert.True(copies[0].activeSelf);
        }

        [Fact]
        public void BasketTrimsItsDisabledCopiesToTwenty()
        {
            Fx.Reset();
            BPool pool = new GameObject("pool").AddComponent<BPool>();
            GameObject mod = new GameObject("spark");
            List<GameObject> copies = Enumerable.Range(0, 25).Select(_ => pool.Create(mod)).ToList();
            copies.ForEach(c => c.SetActive(false));
            // After 10.2 s, 25 disabled copies are trimmed to 20; the oldest five are destroyed,
            // so copies[0] is gone and copies[5] remains.
            Engine.Run(10.2f);
            Assert.Equal(20, pool.mBaskets[mod].mDeads.Count);
            Assert.Equal(5, copies.Count(c => c == null));
            Assert.True(copies[0] == null && copies[5] != null);

            UnityEngine.Object.Destroy(copies[5]);               // destroyed elsewhere while it waits
            Engine.Step();
            Assert.DoesNotContain(pool.Create(mod), copies);
            // After copies[5] is destroyed, 19 entries remain and Create hands out an object that
            // is not one of the 25 copies.
            Assert.Equal(19, pool.mBaskets[mod].mDeads.Count);   // it left the list
        }

        [Fact]
        public void BSceneLoadsWithCallbacksAndOnlyTheFirstLoaderStays()
        {
            Fx.Reset();
            Engine.RegisterScene("FxNext", () => new GameObject("next"));
            BScene loader = new GameObject("loader").AddComponent<BScene>();
            GameObject old = new GameObject("old");
            List<string> calls = new List<string>();
            // Callbacks run in order: start first and done last. The load also destroys the old
            // object.
            loader.LoadScene("FxNext", () => calls.Add("start"), () => calls.Add("loading"), () => calls.Add("done"));
            Engine.Run(0.5f);
            Assert.Equal("start", calls.First());
            Assert.Equal("done", calls.Last());
            Assert.Equal("FxNext", loader.currentScene);
            Assert.True(old == null);
            Assert.NotNull(Fx.Find("next"));
            BScene second = new GameObject("loader2").AddComponent<BScene>();
            Engine.Step();
            // A second BScene is gone after one frame, and the first loader stays.
            Assert.True(second == null && loader != null);

            calls.Clear();
            // The scene name is not registered, so only the done callback runs and the current
            // scene stays.
            loader.LoadScene("FxNowhere", null, () => calls.Add("loading"), () => calls.Add("done"));
            Engine.Step();
            Assert.Equal(new[] { "done" }, calls);               // no load to wait for
            Assert.NotNull(Fx.Find("next"));
        }

        [Fact]
        public void IntroPlaysThePreparedVideoAndLoadsTheSceneAtItsEnd()
        {
            Fx.Reset();
            Engine.RegisterScene("FxAfterIntro", () => new GameObject("after"));
            GameObject go = new GameObject("intro");
            go.AddComponent<VideoPlayer>();   // its clip lasts 3 s
            go.AddComponent<BIntro>().sceneName = "FxAfterIntro";
            // The scene must not load at 2.9 s and must be loaded by 3.1 s, around the clip's end.
            Engine.Run(2.9f);
            Assert.Null(Fx.Find("after"));
            Engine.Run(0.2f);
            Assert.NotNull(Fx.Find("after"));
        }

        [Fact]
        public void LoadLevelLoadsGeometryJumpAndLogToLogoCanEraseTheSavedData()
        {
            Fx.Reset();
            Engine.RegisterScene("GeometryJump", () => new GameObject("jump"));
            new GameObject("loader").AddComponent<LoadLevel>();
            // LoadLevel loads GeometryJump after 0.4 s and by 0.6 s.
            Engine.Run(0.4f);
            Assert.Null(Fx.Find("jump"));
            Engine.Run(0.2f);
            Assert.NotNull(Fx.Find("jump"));

            Fx.Reset();
            PlayerPrefs.SetInt("best", 3);
            // With deleteAllData set, activating the logo erases PlayerPrefs, so "best" reads its
            // default.
            Fx.Inactive<LogToLogo>("logo").deleteAllData = true;
            Fx.Find("logo").SetActive(true);
            Assert.Equal(-1, PlayerPrefs.GetInt("best", -1));
        }

        [Fact]
        public void DebugKeepsSixteenOnScreenDropsHighLevelsAndWritesTheFileInBatches()
        {
            string dir = Fx.Reset();
            BDebug.m_CurrentLevel = 5;
            BDebug.LogTrancing = true;
            BDebug debug = Fx.Inactive<BDebug>("debug");
            debug.SaveToFile = true;
            debug.LogFilePath = "/logs";
            debug.Debuging = true;
            debug.DeletingDuration = 1f;
            debug.AutoSaveDuration = 0.5f;
            debug.gameObject.SetActive(true);
            GUI.Press("Clear Logs");
            Engine.Step();
            // A message at level 6, above the current level 5, is rejected and Log returns null.
            Assert.Null(BDebug.Log(BDebug.DebugType.dtLog, 6, "too fine", debug.gameObject));
            for (int i = 0; i < 20; i++) BDebug.Log(BDebug.DebugType.dtWarning, 1, "line" + i, debug.gameObject);
            Engine.Step();
            List<string> shown = GUI.Recorded.Where(l => l.Contains("[dtWarning]_line")).ToList();
            // Twenty warnings are sent but 16 are shown, so the oldest four are dropped and the
            // first one shown is line4.
            Assert.Equal(16, shown.Count);
            Assert.Contains("line4:", shown[0]);
            Engine.Run(1.5f);
            // One second of DeletingDuration has passed, so one more line is gone from the screen.
            Assert.Equal(15, GUI.Recorded.Count(l => l.Contains("[dtWarning]_line")));
            // The log file keeps every line that was accepted, line0 through line19, including
            // lines no longer on screen, but not the rejected one.
            string log = File.ReadAllText(Directory.GetFiles(Path.Combine(dir, "logs"), "Log*.log").Single());
            Assert.Contains("_line0:", log);
            Assert.Contains("_line19:", log);
            Assert.DoesNotContain("too fine", log);
        }

        [Fact]
        public void DebugButtonsToggleThePanelTracingAndDetail()
        {
            Fx.Reset();
            BDebug.m_CurrentLevel = 5;
            BDebug.LogTrancing = true;
            BDebug debug = new GameObject("debug").AddComponent<BDebug>();
            Engine.Step();
            // Closed, the panel draws only the "V" button.
            Assert.Equal(new[] { "V" }, GUI.Recorded);
            // Starting from level 5, pressing "<<" twice and ">>" once gives level 4.
            // "LogTrancing" turns tracing off, so Log returns null until "LogStoping" is pressed.
            foreach (string button in new[] { "V", " << ", " << ", " >> ", "LogTrancing" }) { GUI.Press(button); Engine.Step(); }
            Engine.Step();
            Assert.Contains("DBLvl:4", GUI.Recorded);
            Assert.Null(BDebug.Log(BDebug.DebugType.dtLog, 1, "paused", debug.gameObject));
            GUI.Press("LogStoping");
            Engine.Step();
            Assert.NotNull(BDebug.Log(BDebug.DebugType.dtLog, 1, "resumed", debug.gameObject));
            // "A" closes the panel back to the lone "V".
            GUI.Press("A");
            Engine.Step();
            Engine.Step();
            Assert.Equal(new[] { "V" }, GUI.Recorded);
            // m_CurrentLevel is static, so it is set back to 5 for later tests.
            BDebug.m_CurrentLevel = 5;
        }

        [Fact]
        public void LogerShowsOneLinePerMiniDurAndFpsIsCounted()
        {
            Fx.Reset();
            GameObject root = new GameObject("base");
            BLoger loger = new GameObject("log").AddComponent<BLoger>();
            loger.transform.parent = root.transform;
            loger.Mod_Item = new GameObject("item").AddComponent<BLogItem>();
            loger.Mod_Item.UILog = loger.Mod_Item.gameObject.AddComponent<Text>();
            BBase game = root.AddComponent<BBase>();
            StatsPanel stats = new GameObject("stats").AddComponent<StatsPanel>();
            stats.FPSText = stats.gameObject.AddComponent<Text>();
            // Queued lines appear one at a time on a timer: nothing shows at 0.4 s, and by 1.1 s
            // both are shown, in the order they were added.
            BBase.AddLog("first");
            BBase.AddLog("second");
            Engine.Run(0.4f);
            Assert.Equal(0, loger.transform.childCount);
            // The FPS text reads 0 until a full second has been counted, and then reads 60.
            Assert.Equal("0", stats.FPSText.text);
            Engine.Run(0.2f);
            Engine.Run(0.5f);
            Assert.Equal(new[] { "first", "second" }, Enumerable.Range(0, loger.transform.childCount)
                .Select(i => loger.transform.GetChild(i).GetComponent<Text>().text));
            Assert.Equal("60", stats.FPSText.text);
            Assert.InRange(game.FPS, 58, 64);
        }
    }
}
