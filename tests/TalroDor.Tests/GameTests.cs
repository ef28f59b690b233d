using System;
using System.IO;
using System.Linq;
using TalroDor.GeometryJump;
using TalroDor.Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Start, play, game over, dialogs: the game as the Host builds and drives it.</summary>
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

    /// <summary>
    /// The game scene on a lane of plain platforms with no pickups, unless lane sets the game
    /// manager's chances and prefabs otherwise before it lays the lane.
    /// </summary>
    void Load(Action prefs = null, bool start = true, Action lane = null)
    {
        Fresh(prefs);
        Engine.RegisterScene(scene.Name, scene.Build);
        scene.Build();
        gm = Find<GameManager>();
        player = Find<PlayerManager>();
        data = Find<DataManager>();
        gm.gapChance = gm.specialChance = gm.pickupChance = 0f;
        if (lane != null) lane();
        Engine.Step();
        if (start) Do("button BtnStart");
    }

    /// <summary> From the second slot on, every platform is of that kind (1 SpeedUp, 2 Dangerous), four slots apart. </summary>
    void LoadSpecials(int _kind, Action prefs = null)
    {
        Load(prefs, lane: () => { gm.safeSlots = 1; gm.specialChance = 1f; gm.platformPrefabs[3 - _kind] = gm.platformPrefabs[_kind]; });
    }

    /// <summary> From the second slot on, every platform carries that pickup (0 diamond, 1 ice, 2 bridge, 3 split). </summary>
    void LoadPickups(int _kind, Action prefs = null)
    {
        Load(prefs, lane: () => { gm.safeSlots = 1; gm.pickupChance = 1f; gm.pickupPrefabs = Enumerable.Repeat(gm.pickupPrefabs[_kind], 4).ToArray(); });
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
    public void LogoLeadsToTheGame()
    {
        Fresh();
        StringWriter err = KeepStderr();
        LogoScene logo = new LogoScene();
        Engine.RegisterScene(logo.Name, logo.Build);
        Engine.RegisterScene(scene.Name, scene.Build);
        SceneManager.LoadScene(logo.Name);
        Engine.Run(0.2f);
        Assert.Null(Find<LogToLogo>());
        Assert.NotNull(Active("BtnStart"));
        Assert.DoesNotContain("Exception in", Kept(err));
    }

    [Fact]
    public void BackgroundPiecesComeBackAheadAsTheCameraMoves()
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
    public void TouchesJumpLandingsScoreAndNormalPlatformsFadeForNewOnes()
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
    public void SpeedUpJumpsFarAndDangerousEndsTheRunOfAPlayerStillOnIt()
    {
        LoadSpecials(1);
        Do("left");
        Assert.Equal(0f, Time.timeScale);   // the first SpeedUp shows its guide and holds play
        Assert.NotNull(Active("SpeedUp"));
        Do("left");                          // that touch only goes on
        Assert.Null(Active("SpeedUp"));
        Engine.Run(1.25f);
        Assert.Equal(7.5f, X, 3);
        Do("left");                          // onto the next SpeedUp, slot 6
        Assert.Equal(1f, Time.timeScale);   // a guide shows once
        Engine.Run(1.2f);
        Assert.Equal(15f, X, 3);
        Assert.Equal(4, data.GetPoint());

        LoadSpecials(2);
        Do("left");
        Do("left");                          // guide dismissed
        Do("left");                          // off in time
        Engine.Run(0.6f);
        Assert.True(gm.isGaming);
        Do("right");
        Do("left");
        Do("left");                          // onto the next Dangerous, slot 6, and stays
        Engine.Run(0.6f);
        Assert.False(gm.isGaming);
        Assert.True(Active("GameOverGroup") != null);
    }

    [Fact]
    public void PickupsCountGuideOnceAndClearNearOnesWhileAnEffectRuns()
    {
        LoadPickups(0);
        Do("left");
        Assert.Equal("1", Shown("Diamond"));

        LoadPickups(1);
        ContinuousMove chaser = Find<ContinuousMove>();
        chaser.slowDuration = 0.5f;
        Do("left");
        Assert.True(chaser.isSlowDown);
        Assert.Equal(0f, Time.timeScale);
        Assert.NotNull(Active("Ice"));
        Assert.DoesNotContain(Engine.AllObjects, g => g.activeInHierarchy && g.GetComponent<IceLogic>() != null);
        GoOn();
        Assert.False(chaser.isSlowDown);
        player.LaunchGameOver();
        Assert.Equal(1, data.GetDailyTargetProcessByID(9));    // dtEatIceDay

        LoadPickups(2, () => PlayerPrefs.SetInt("NoGapGuide", 1));
        gm.noGapDuration = 0.5f;
        gm.PlatformAt(4.5f).gameObject.SetActive(false);
        Do("left");
        Assert.Equal(1f, Time.timeScale);   // its guide was seen before
        Assert.True(gm.noGapTime);
        Assert.True(gm.PlatformAt(4.5f).isNoGap);
        Engine.Run(0.6f);
        Assert.False(gm.noGapTime);

        LoadPickups(3);
        gm.carrotDuration = 0.5f;
        Do("left");
        Assert.True(gm.carrotTime);
        Assert.Equal(1.5f, EFFSeparate.instance.transform.position.x, 3);
        GoOn();
        Assert.False(gm.carrotTime);
    }

    [Fact]
    public void AFallEndsTheRunAndAfterFiveSecondsTheEndShowsItsScore()
    {
        StringWriter err = null;
        Load(() => err = KeepStderr());   // kept from just after the reset
        Do("left");
        Fall();
        Assert.False(gm.isGaming);
        Assert.Equal("5", Shown("TimeDown"));
        Engine.Run(4.8f);
        Assert.Null(Active("Score"));
        Engine.Run(0.3f);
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
    public void AnAngelFromTheBagRevivesOnce()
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
    public void AWatchedVideoRevives()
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
    public void AgainStartsARunAtOnce()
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
    public void TheChaserReachingThePlayerEndsTheRun()
    {
        Load();
        Find<ContinuousMove>().speed = 60f;
        Engine.Run(0.2f);
        Assert.False(gm.isGaming);
    }

    [Fact]
    public void EscapeOpensAndClosesTheQuitPromptAndTheAdButtonTipsWhileNoVideo()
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
        data.SetLanguage(false);
        Assert.Equal("OK", Shown("[BtnOK]"));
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
