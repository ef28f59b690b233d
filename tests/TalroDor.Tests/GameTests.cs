using System;
using System.IO;
using System.Linq;
using TalroDor.GeometryJump;
using TalroDor.Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>G1 start, G2 play, G3 game over, G5 dialogs: the game as the Host builds and drives it.</summary>
public class GameTests
{
    GeometryJumpScene scene = new GeometryJumpScene();
    GameManager gm;
    PlayerManager player;
    DataManager data;

    static T Find<T>() where T : UnityEngine.Object { return (T)UnityEngine.Object.FindObjectOfType(typeof(T)); }

    static GameObject Active(string name) { return Engine.AllObjects.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }

    static string Shown(string name) { return Active(name).GetComponent<Text>().text; }

    static void Fresh(Action prefs = null)
    {
        string dir = Path.Combine(Path.GetTempPath(), "gj-" + Guid.NewGuid().ToString("N"));
        Engine.Reset(dir);
        if (prefs != null) prefs();
    }

    /// <summary> The game scene on a lane of plain platforms; each test lays what it needs on it. </summary>
    void Load(Action prefs = null, bool start = true)
    {
        Fresh(prefs);
        Engine.RegisterScene(scene.Name, scene.Build);
        scene.Build();
        gm = Find<GameManager>();
        player = Find<PlayerManager>();
        data = Find<DataManager>();
        gm.gapChance = gm.specialChance = gm.pickupChance = 0f;
        Engine.Step();
        if (start) Do("button BtnStart");
    }

    void Do(string line) { Assert.True(scene.Command(line), line); }

    static readonly TextWriter stderr = Console.Error;

    /// <summary> Keeps stderr, where the engine prints each exception a game callback throws ("Exception in ..."). </summary>
    static StringWriter KeepStderr() { StringWriter kept = new StringWriter(); Console.SetError(kept); return kept; }

    /// <summary> Stderr back as it was; what was kept. </summary>
    static string Kept(StringWriter kept) { Console.SetError(stderr); return kept.ToString(); }

    /// <summary> The touch that ends a guide's pause, then the effect's 0.5 s runs out. </summary>
    void GoOn() { Do("left"); Engine.Run(0.6f); }

    float X { get { return player.transform.position.x; } }

    [Fact]
    public void G1_LogoLeadsToTheGameWithTheSavedBagAndLanguage()
    {
        Fresh(() => { PlayerPrefs.SetString("Bag", "101=2;"); PlayerPrefs.SetInt("Language", 1); });
        StringWriter err = KeepStderr();
        LogoScene logo = new LogoScene();
        Engine.RegisterScene(logo.Name, logo.Build);
        Engine.RegisterScene(scene.Name, scene.Build);
        SceneManager.LoadScene(logo.Name);
        Engine.Run(0.2f);
        Assert.Null(Find<LogToLogo>());
        data = Find<DataManager>();
        Assert.False(Find<GameManager>().isGaming);

        Assert.Equal(2, data.GetItemCount(101));

        Do("escape");
        Assert.Equal("退出", Find<TipDialog>().titleText.text);
        Assert.Equal("确定", Shown("[BtnOK]"));
        data.SetLanguage(false);
        Assert.Equal("OK", Shown("[BtnOK]"));
        Assert.DoesNotContain("Exception in", Kept(err));
    }

    [Fact]
    public void G1_BackgroundPiecesComeBackAheadAsTheCameraMoves()
    {
        Load(start: false);
        BGManager bg = Find<BGManager>();
        for (int i = 0; i < 80; i++)
        {
            player.transform.position += Vector3.right * 0.5f;
            Engine.Step();
        }
        float cam = Camera.main.transform.position.x;
        Assert.Equal(44f, cam);
        Assert.Equal(new[] { 45f, 22.5f }, bg.grasses.Select(g => g.position.x));
        Assert.Contains(bg.clouds, c => c.position.x > cam);
        Assert.Contains(bg.mountains, m => m.position.x > cam);
        Assert.Contains(Find<Parallaxing>().GetComponentsInChildren<SpriteRenderer>(), h => h.transform.position.x > cam);
        // Plants the cleaner behind the view touched went back to their pool.
        Assert.Contains(Engine.AllObjects, g => g.GetComponent<ObstacleDestroyer>() != null && !g.activeSelf && g.transform.parent == null);
        // Two plants have no rigidbody: overlapping, they do not meet.
        GameObject[] plants = { PoolManager.instance.Get(0), PoolManager.instance.Get(1) };
        foreach (GameObject p in plants) p.transform.position = new Vector3(cam + 3f, 0f, 0f);
        Engine.Step();
        Assert.All(plants, p => Assert.True(p.activeSelf));
    }

    [Fact]
    public void G2_TouchesJumpLandingsScoreAndNormalPlatformsFadeForNewOnes()
    {
        Load();
        Do("left");
        Assert.Equal(1.5f, X, 3);
        Assert.Equal("1", Shown("Point"));
        BasePlantform first = gm.PlatformAt(1.5f);
        Do("right");
        Assert.Equal(4.5f, X, 3);
        Assert.Equal(2, data.GetPoint());
        Assert.Null(gm.PlatformAt(22.5f));   // 14 slots are laid ahead of the start
        Engine.Run(1.2f);
        Assert.False(first.gameObject.activeSelf);
        Assert.NotNull(gm.PlatformAt(22.5f));
        Assert.True(gm.isGaming);
        Engine.Run(0.6f);   // the player stayed on a platform that faded
        Assert.False(gm.isGaming);
        Assert.Equal(2, data.GetDailyTargetProcessByID(16));   // dtJumpDay
        Assert.Equal(2, data.GetDailyTargetProcessByID(13));   // dtJumpNormalDay
    }

    [Fact]
    public void G2_SpeedUpJumpsFarAndDangerousEndsTheRunOfAPlayerStillOnIt()
    {
        Load();
        gm.Lay(1, 1);
        Do("left");
        Assert.Equal(0f, Time.timeScale);   // the first SpeedUp shows its guide and holds play
        Assert.NotNull(Active("SpeedUp"));
        Do("left");                          // that touch only goes on
        Assert.Null(Active("SpeedUp"));
        Engine.Run(1.25f);
        Assert.Equal(7.5f, X, 3);
        gm.Lay(1, 6);
        Do("left");
        Assert.Equal(1f, Time.timeScale);   // a guide shows once
        Engine.Run(1.2f);
        Assert.Equal(15f, X, 3);
        Assert.Equal(4, data.GetPoint());

        gm.Lay(2, 11);
        gm.Lay(2, 12);
        Do("left");
        Do("left");                          // guide dismissed
        Do("left");                          // off in time, onto the next one
        Assert.True(gm.isGaming);
        Engine.Run(0.6f);
        Assert.False(gm.isGaming);
        Assert.True(Active("GameOverGroup") != null);
    }

    [Fact]
    public void G2_PickupsCountGuideOnceAndClearNearOnesWhileAnEffectRuns()
    {
        Load();
        ContinuousMove chaser = Find<ContinuousMove>();
        chaser.slowDuration = gm.noGapDuration = gm.carrotDuration = 0.5f;
        data.diamondFactor = 2;
        gm.LayPickup(0, 1);
        Do("left");
        Assert.Equal(2, data.GetDiamond());
        Assert.Equal("2", Shown("Diamond"));

        gm.LayPickup(1, 2);
        GameObject near = gm.LayPickup(3, 6);
        Do("left");
        Assert.True(chaser.isSlowDown);
        Assert.Equal(0f, Time.timeScale);
        Assert.NotNull(Active("Ice"));
        Assert.False(near.activeSelf);
        GoOn();

        gm.LayPickup(2, 3);
        gm.PlatformAt(7.5f).gameObject.SetActive(false);
        Do("left");
        Assert.True(gm.noGapTime);
        Assert.True(gm.PlatformAt(7.5f).isNoGap);
        GoOn();
        Assert.False(gm.noGapTime);

        gm.LayPickup(3, 4);
        Do("left");
        Assert.True(gm.carrotTime);
        Assert.Equal(6f, EFFSeparate.instance.transform.position.x, 3);
        GoOn();

        gm.LayPickup(1, 5);
        Do("left");
        Assert.True(chaser.isSlowDown);
        Assert.Equal(1f, Time.timeScale);
        player.LaunchGameOver();
        Assert.Equal(2, data.GetDailyTargetProcessByID(9));    // dtEatIceDay
        Assert.Equal(1, data.GetDailyTargetProcessByID(11));   // dtEatNoGapDay
        Assert.Equal(1, data.GetDailyTargetProcessByID(10));   // dtEatSeperateDay
    }

    [Fact]
    public void G3_AFallEndsTheRunAndAfterFiveSecondsTheEndShowsItsScore()
    {
        StringWriter err = null;
        Load(() => err = KeepStderr());   // kept from just after the reset
        Do("left");
        Fall();
        Assert.False(gm.isGaming);
        Assert.Equal("5", Shown("TimeDown"));
        Engine.Run(4.4f);
        Assert.Null(Active("Score"));
        Engine.Run(0.6f);
        Assert.Equal("0", Shown("TimeDown"));
        Assert.Equal("1", Shown("Score"));
        Assert.Equal(1, data.GetDailyTargetProcessByID(19));   // dtDeathDay
        Do("button BtnHome");                                   // the scene again, tables read again
        Engine.Step();
        Assert.Equal("0", Shown("Point"));
        Assert.NotNull(Active("BtnStart"));
        Assert.DoesNotContain("Exception in", Kept(err));
    }

    /// <summary> Jumps into a gap made in the next slot. </summary>
    void Fall()
    {
        gm.PlatformAt(X + gm.smallSpace).gameObject.SetActive(false);
        Do("left");
    }

    /// <summary> After a revive: the run goes on with its score, the chaser behind, and a touch jumps. </summary>
    void GoesOn(int _point)
    {
        Assert.True(gm.isGaming);
        Assert.Null(Active("GameOverGroup"));
        Assert.NotNull(gm.PlatformAt(X));
        Assert.InRange(Find<ContinuousMove>().transform.position.x, X - 6f, X - 5f);
        Do("left");
        Assert.Equal(_point + 1, data.GetPoint());
        Engine.Run(6f);
        Assert.Null(Active("Score"));
    }

    [Fact]
    public void G3_AnAngelFromTheBagRevivesOnce()
    {
        Load(() => PlayerPrefs.SetString("Bag", "102=1;"));
        Do("left");
        Fall();
        Do("button BtnAngle");
        Assert.Equal(0, data.GetItemCount(102));
        Assert.Contains("102=0;", PlayerPrefs.GetString("Bag", ""));
        GoesOn(1);

        Fall();
        Assert.NotNull(Active("BtnAngle"));
        Do("button BtnAngle");                                  // no angel left
        Assert.False(gm.isGaming);
        Engine.Run(5.1f);
        Assert.NotNull(Active("Score"));
    }

    [Fact]
    public void G3_AWatchedVideoRevives()
    {
        Load();
        Fall();
        Do("button BtnADVideo");                                // no video loaded yet
        Engine.Run(4f);
        Assert.False(gm.isGaming);
        Assert.Equal("1", Shown("TimeDown"));
        Do("button BtnADVideo");
        Engine.Run(1.5f);
        Assert.Null(Active("Score"));                           // the countdown holds while it plays
        Engine.Run(1f);
        GoesOn(0);
    }

    [Fact]
    public void G3_AgainStartsARunAtOnce()
    {
        Load();
        Fall();
        Engine.Run(5.1f);
        Do("button BtnAgain");
        Engine.Step();
        Assert.True(Find<GameManager>().isGaming);
        Assert.Null(Active("BtnStart"));
    }

    [Fact]
    public void G2_TheChaserReachingThePlayerEndsTheRun()
    {
        Load();
        Find<ContinuousMove>().speed = 60f;
        Engine.Run(0.2f);
        Assert.False(gm.isGaming);
    }

    [Fact]
    public void G5_EscapeOpensAndClosesTheQuitPromptAndTheAdButtonTipsWhileNoVideo()
    {
        Load(() => PlayerPrefs.SetInt("Language", 1), false);
        Do("button ItemADCarrotaJam");
        TipDialog tip = Find<TipDialog>();
        Assert.Equal(DataManager.languageCH["ADVideoPerpare"], tip.contentText.text);
        Assert.Null(Active("BtnCancel"));
        Assert.Equal(0f, Active("BtnOK").transform.localPosition.x);
        Do("button BtnOK");
        Engine.Run(0.35f);
        Assert.True(tip == null);

        Do("escape");
        TipDialog quit = Find<TipDialog>();
        Assert.Equal("退出", quit.titleText.text);
        Assert.Equal(DataManager.languageCH["WantToQuit"], quit.contentText.text);
        Do("escape");
        Engine.Run(0.35f);
        Assert.True(quit == null);

        Do("escape");
        Do("button BtnOK");
        Engine.Run(0.2f);
        Assert.False(Engine.QuitRequested);
        Engine.Run(0.15f);
        Assert.True(Engine.QuitRequested);
    }
}
