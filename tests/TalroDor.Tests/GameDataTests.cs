/*
 * Drives the GeometryJump scene built by the Host to check that the bag, the rewarded-video
 * button, scores, lives, diamonds, settings and daily targets are saved in PlayerPrefs and read
 * back. A start is Engine.Reset on a folder, then building the scene and running one frame.
 * Reusing a folder stands for a restart, and a new temp folder gives an empty save. Panels are
 * opened and closed by sending pointer clicks to named buttons, then running half a second of game
 * time.
 */
using System.IO;
using System.Linq;
using DAP;
using TalroDor.GeometryJump;
using TalroDor.Host;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace TalroDor.Tests
{
    /// <summary>Bag, rewarded video, saved progress.</summary>
    public class GameDataTests
    {
        /// <summary>
        /// Each call returns a new empty folder, which means a save with nothing in it.
        /// </summary>
        static string NewFolder() => Directory.CreateTempSubdirectory().FullName;

        /// <summary>
        /// Only active objects match, so a hidden tip or a closed list reads as null in the absence
        /// checks.
        /// </summary>
        static GameObject Find(string name) => Engine.AllObjects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        static DataManager Scene()
        {
            new GeometryJumpScene().Build();
            // One frame runs before DataManager.instance is read.
            Engine.Step();
            return DataManager.instance;
        }

        /// <summary> The game started again on the data saved in dir. </summary>
        static DataManager Start(string dir)
        {
            Engine.Reset(dir);
            return Scene();
        }

        /// <summary>
        /// GetComponentsInChildren leaves out inactive rows by default.
        /// </summary>
        static ItemBag[] Rows() => Find("Content").GetComponentsInChildren<ItemBag>();

        /// <summary>
        /// Closing and opening again, with 0.5 s after each, rebuilds the bag list.
        /// </summary>
        static void ReopenBag()
        {
            EventSystem.SendPointerClick(Find("BtnBagClose"));
            Engine.Run(0.5f);
            EventSystem.SendPointerClick(Find("BtnBag"));
            Engine.Run(0.5f);
        }

        [Fact]
        public void TheBagListsSavedItemsAndUsing101DoublesDiamondGain()
        {
            Engine.Reset(NewFolder());
            // The saved bag is "id=count;" pairs: two of item 101 and one of item 102.
            PlayerPrefs.SetString("Bag", "101=2;102=1;");
            DataManager data = Scene();
            EventSystem.SendPointerClick(Find("BtnBag"));
            Engine.Run(0.5f);

            ItemBag[] rows = Rows();
            Assert.Equal(new[] { 101, 102 }, rows.Select(r => r.id).OrderBy(i => i));
            ItemBag jam = rows.Single(r => r.id == 101), angel = rows.Single(r => r.id == 102);
            Assert.Equal("Carrot Jam:\nDoubles the diamonds you pick up in this run", jam.introduceText.text);
            Assert.Equal("x2", jam.countText.text);
            Assert.Equal("x1", angel.countText.text);
            // Item 102 has a count of 1, yet its use button is off in the bag.
            Assert.False(angel.useBtn.interactable);
            Assert.Null(Find("EmptyTip"));

            // Using one jam takes the count from 2 to 1, turns the button off for this opening and
            // writes "101=1;" to the save.
            EventSystem.SendPointerClick(jam.useBtn.gameObject);
            Assert.Equal("x1", jam.countText.text);
            Assert.False(jam.useBtn.interactable);
            Assert.Equal(1, data.GetItemCount(101));
            Assert.Contains("101=1;", PlayerPrefs.GetString("Bag", ""));

            // Opened again, the bag lists each item once, and none that is used up.
            ReopenBag();
            // The last jam is used here, so after reopening only item 102 is listed.
            EventSystem.SendPointerClick(Rows().Single(r => r.id == 101).useBtn.gameObject);
            ReopenBag();
            Assert.Equal(new[] { 102 }, Rows().Select(r => r.id));

            // The jam's factor counts in a run only: the ad's 50 outside one come as they are.
            EventSystem.SendPointerClick(Find("ItemADCarrotaJam"));
            Engine.Run(2.5f);
            // No run is going, so the ad's 50 diamonds arrive undoubled.
            Assert.Equal(50, data.GetDiamond());
            EventSystem.SendPointerClick(Find("BtnStart"));
            Engine.Step();
            // Inside the run the used jam doubles the gain: 50 + 5 × 2 = 60.
            data.AddDiamond(5);
            Assert.Equal(60, data.GetDiamond());

            // An empty bag shows only its tip.
            Engine.Reset(NewFolder());
            Scene();
            EventSystem.SendPointerClick(Find("BtnBag"));
            Engine.Run(0.5f);
            Assert.Equal("Your bag is empty.", Find("EmptyTip").GetComponent<Text>().text);
            Assert.Null(Find("ScrollView"));
        }

        [Fact]
        public void AWatchedVideoPays50DiamondsAndUsesUpThePlays()
        {
            Engine.Reset(NewFolder());
            // The pref counts the plays left, so 2 shows as "( 2 / 5 )".
            PlayerPrefs.SetInt("ItemADCarrotJam", 2);
            DataManager data = Scene();
            ItemADCarrotaJam ad = Object.FindObjectOfType<ItemADCarrotaJam>();
            Assert.Equal("( 2 / 5 )", ad.processFillText.text);

            // 3 s lets the video load before the click; 4 s more lets it play and pay.
            Engine.Run(3f);
            Assert.True(DAPCenter.VIDEO.Loaded);
            EventSystem.SendPointerClick(ad.gameObject);
            Assert.Null(Object.FindObjectOfType<TipDialog>());   // no "not ready" tip
            Engine.Run(4f);
            Assert.Equal(50, data.GetDiamond());
            Assert.Equal(1, PlayerPrefs.GetInt("ItemADCarrotJam", 5));
            // One play left out of five gives a fill of 1 / 5 = 0.2.
            Assert.Equal(0.2f, ad.processFillImage.fillAmount, 3);
            Assert.Equal("( 1 / 5 )", ad.processFillText.text);

            Engine.Run(3f);
            EventSystem.SendPointerClick(ad.gameObject);
            Engine.Run(4f);
            Assert.Equal(100, data.GetDiamond());
            Assert.Equal(0, PlayerPrefs.GetInt("ItemADCarrotJam", 5));
            // With no plays left the button's object is destroyed; Unity's overloaded == reports a
            // destroyed object as null, where Assert.Null would not.
            Assert.True(ad == null);

            // A payout that fails after the diamonds pays once, not again every frame.
            Engine.Reset(NewFolder());
            data = Scene();
            ad = Object.FindObjectOfType<ItemADCarrotaJam>();
            // Without the ParticleSystem the payout fails after the diamonds are added, and the
            // test expects exactly 50 after 4 s of frames.
            Object.Destroy(ad.targetEFF.GetComponent<ParticleSystem>());
            Engine.Run(3f);
            EventSystem.SendPointerClick(ad.gameObject);
            Engine.Run(4f);
            Assert.Equal(50, data.GetDiamond());
        }

        [Fact]
        public void ScoresLivesDiamondsAndSettingsSurviveARestart()
        {
            string dir = NewFolder();
            DataManager data = Start(dir);
            Fx.Key(KeyCode.A);                                  // no diamonds for a key
            Assert.Equal(0, data.GetDiamond());
            Assert.Equal(3, data.GetLife());
            Assert.True(data.GetMusicState() && data.GetSoundState());
            Assert.Same(DataManager.languageEN, DataManager.language);
            data.AddPoint(3);
            // AddPoint returns the new total: 3 + 4 = 7.
            Assert.Equal(7, data.AddPoint(4));
            // AddLife returns the lives left: 3 − 1 = 2.
            Assert.Equal(2, data.AddLife(-1));
            // Setting the field directly is enough for 120 to be found after the restart.
            data.diamond = 120;
            data.SetMusicState(false);
            data.SetLanguage(true);
            Assert.Same(DataManager.languageCH, DataManager.language);

            data = Start(dir);
            // Points start at 0 again, while the best and last scores keep 7.
            Assert.Equal(0, data.GetPoint());
            Assert.Equal(7, data.GestBestScore());
            Assert.Equal(7, data.GestLastScore());
            Assert.Equal(2, data.GetLife());
            Assert.Equal(120, data.GetDiamond());
            Assert.False(data.GetMusicState());
            Assert.True(data.GetSoundState());
            Assert.Same(DataManager.languageCH, DataManager.language);
            data.AddPoint(2);
            // From 2 lives, taking 5 stops at 0.
            Assert.Equal(0, data.AddLife(-5));
            // A negative saved count is read back as 0, both by GetDiamond and in the field.
            PlayerPrefs.SetInt("DIAMOND", -4);
            data.SetLanguage(false);

            data = Start(dir);
            Assert.Equal(7, data.GestBestScore());
            // The last score follows the latest run's 2, while the best keeps 7.
            Assert.Equal(2, data.GestLastScore());
            Assert.False(data.HaveLife());
            Assert.Equal(0, data.GetDiamond());
            Assert.Equal(0, data.diamond);
            Assert.Same(DataManager.languageEN, DataManager.language);
        }

        [Fact]
        public void DailyTargetsCountRunsKeepTheDayAndADayLaterStartAgain()
        {
            // In DailyTarget.txt, target 1 is dtEatIceOnce and 9 is dtEatIceDay.
            string dir = NewFolder();
            DataManager data = Start(dir);
            int[] today = data.GetTodayTarget();
            Assert.Equal(3, today.Distinct().Count());
            Assert.All(today, id => Assert.Contains(DataManager.targetInfos, t => t.id == id));

            // Each outer pass is one run: progress builds up in a buffer and is counted when
            // UpdateDailyTargetProcessFromBuffer is called.
            foreach (int run in new[] { 2, 1, 3 })
            {
                for (int i = 0; i < run; i++)
                {
                    data.AddDailyTargetProcessByType(RJ_DailyTarget.dtEatIceOnce, 1);
                    data.AddDailyTargetProcessByType(RJ_DailyTarget.dtEatIceDay, 1);
                }
                data.UpdateDailyTargetProcessFromBuffer();
            }
            // The once-kind target keeps the best run, max(2, 1, 3) = 3; the day-kind adds them, 2
            // + 1 + 3 = 6.
            Assert.Equal(3, data.GetDailyTargetProcessByID(1));   // the best run
            Assert.Equal(6, data.GetDailyTargetProcessByID(9));   // the whole day
            data.AddDailyTargetProcessByType(RJ_DailyTarget.dtEatIceDay, 5);   // a run that never ends
            // The buffered 5 was never counted, so the total stays 6.
            Assert.Equal(6, data.GetDailyTargetProcessByID(9));
            data.SetTodayTargetGetStateByID(today[0], true);

            data = Start(dir);
            // A restart on the same day keeps the targets, their progress and their claimed state.
            Assert.Equal(today, data.GetTodayTarget());
            Assert.Equal(6, data.GetDailyTargetProcessByID(9));
            Assert.True(data.GetTodayTargetGetStateByID(today[0]));
            Assert.False(data.GetTodayTargetGetStateByID(today[1]));
            data.AddDailyTargetProcessByType(RJ_DailyTarget.dtEatIceDay, 1);
            // SaveDailyTargetProcessAll counts the buffer as well: 6 + 1 = 7.
            data.SaveDailyTargetProcessAll();
            Assert.Equal(7, data.GetDailyTargetProcessByID(9));

            // A saved day in the past makes the next start a new day, with new targets, zeroed
            // progress and cleared claims.
            PlayerPrefs.SetString("DailyTargetDay", "20000101");
            data = Start(dir);
            Assert.Equal(3, data.GetTodayTarget().Distinct().Count());
            Assert.Equal(0, data.GetDailyTargetProcessByID(1));
            Assert.Equal(0, data.GetDailyTargetProcessByID(9));
            Assert.False(data.GetTodayTargetGetStateByID(today[0]));
        }
    }
}
