/*
 * Plays one background track at a time and cross-fades between tracks. PlayMusic only queues
 * NextMusic and switches the static state to fade-out. FixedUpdate then lowers Factor to 0.1, and
 * OnMusicDispel destroys the old player, instantiates a child copy of the queued AudioSource and
 * plays it. Factor then fades back up to the saved volume. The player's volume is Factor times the
 * source's own volume. Playback state is static, while Factor and the child players belong to the
 * instance.
 */
using UnityEngine;

public class ICMusicPlayer : MonoBehaviour {

    public float MaxVolumn;
    public float MusicDispelTim;
    private static float MAXVOLUMN;
    // Use this for initialization
    void Start () {
        Volumn = PlayerPrefs.GetFloat("Music", 1);

        // Guards the 1 / MusicDispelTim fade rate against division by zero.
        if (MusicDispelTim <= 0) MusicDispelTim = 0.1f;
        Factor = 0;
    }

    //渐变淡入,渐变淡出
    private static AudioPlayState PlayState = AudioPlayState.asNone;
    public static ICMusicPlayer Instance {
        get {
            // Searches the scene on every access and returns null when no player exists.
            return (ICMusicPlayer)(GameObject.FindObjectOfType(typeof(ICMusicPlayer)));
        }
    }

    /// <summary>
    ///  播放音频播放器
    /// </summary>
    private static AudioSource BackMusicPlayer;
    private static AudioSource NextMusic;

    private float Factor;
    public float NOWMAXVOL;
    void FixedUpdate()
    {
        switch (PlayState)
        {
            case ICMusicPlayer.AudioPlayState.asNone:
                break;
            case ICMusicPlayer.AudioPlayState.asJustPlay:

                // Factor grows by 1 per MusicDispelTim seconds. With MusicDispelTim 2 and volume
                // 1, fading in from 0.1 takes 1.8 seconds.
                Factor += 1 / MusicDispelTim * Time.deltaTime;

                if (Factor > MAXVOLUMN)
                {
                    Factor = MAXVOLUMN;
                    OnMusicPlaying();
                }

                break;
            case ICMusicPlayer.AudioPlayState.asPlaying:
                Factor = MAXVOLUMN;
                break;
            case ICMusicPlayer.AudioPlayState.asJustStop:
                Factor -= 1 / MusicDispelTim * Time.deltaTime;
                // With no queued track the state stays asJustStop, so OnMusicDispel runs again on
                // each step with nothing left to do.
                if (Factor < 0.1f)
                {
                    Factor = 0.1f;

                    OnMusicDispel();
                }
                break;
            default:
                break;
        }


        if (BackMusicPlayer != null)
        {
            BackMusicPlayer.volume = Factor * NOWMAXVOL;
        }


    }

    public bool CheckNeedChange(AudioSource _NextMusic)
    {
        if (_NextMusic == null || _NextMusic.clip == null) return false;
        if (BackMusicPlayer == null || BackMusicPlayer.clip == null) return true;

        // Tracks are compared by clip name, not by AudioSource.
        if (BackMusicPlayer.clip.name == _NextMusic.clip.name) return false;
        return true;
    }
    public static bool m_Mute = false;
    /// <summary>
    /// Returns 0 in four cases: when muted, when given no clip, with no player in the scene, or
    /// when the same clip name is already playing and ForceReplay is false. Otherwise it returns
    /// the clip length in seconds.
    /// </summary>
    public static float PlayMusic(AudioSource _music, bool ForceReplay)
    {
        if (m_Mute) return 0;
        if (_music == null || _music.clip == null) return 0;
        float TimWillPlay = 0;
        if (Instance == null) return TimWillPlay;
        if (BackMusicPlayer != null && !ForceReplay && BackMusicPlayer.clip.name == _music.clip.name) return TimWillPlay;

        TimWillPlay = _music.clip.length;

        NextMusic = _music;
        StopMusic();

        return TimWillPlay;
    }

    /// <summary>
    /// 关闭音乐
    /// </summary>
    public static void Stop()
    {
        if (BackMusicPlayer == null) return;
        StopMusic();
    }

    /// <summary>
    /// 音乐暂停
    /// </summary>
    public static void Pause(float t)
    {
        Instance.Fade(t);
    }

    public void Fade(float t)
    {
        StopMusic();
    }

    public static float Volumn {
        get {
            return MAXVOLUMN;
        }
        set {
            MAXVOLUMN = value;
            if (MAXVOLUMN < 0f) MAXVOLUMN = 0f;
            if (MAXVOLUMN > 1f) MAXVOLUMN = 1f;

            // This direct write is replaced on the next FixedUpdate by Factor * NOWMAXVOL.
            if (BackMusicPlayer != null) {
                BackMusicPlayer.volume = MAXVOLUMN;
            }
            // Saved under the same key that Start reads, so the volume persists between runs.
            PlayerPrefs.SetFloat("Music", MAXVOLUMN);
        }
    }

    #region 强制渐变函数
    //渐变淡出
    private static void StopMusic()
    {
        PlayState = ICMusicPlayer.AudioPlayState.asJustStop;
    }

    private void OnMusicDispel()
    {
        if (BackMusicPlayer != null)
        {
            Destroy(BackMusicPlayer.gameObject);
            BackMusicPlayer = null;
        }

        if (NextMusic != null)
        {
            BackMusicPlayer = GameObject.Instantiate(NextMusic);
            NOWMAXVOL = NextMusic.volume;
            NextMusic = null;
            BackMusicPlayer.Play();
            PlayState = ICMusicPlayer.AudioPlayState.asJustPlay;
            BackMusicPlayer.transform.parent = transform;
        }
    }

    //渐变淡入
    private void OnMusicPlaying()
    {
        PlayState = ICMusicPlayer.AudioPlayState.asPlaying;
    }
    #endregion
    public enum AudioPlayState
    {
        asNone,
        asJustPlay,
        asPlaying,
        asJustStop
    };

    public void ClearMusic()
    {
        Transform _child = null;
        // Removes every child, which includes the instantiated track players.
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            _child = transform.GetChild(i);
            if (_child == null) continue;
            if (_child.gameObject == null) continue;

            Destroy(_child.gameObject);
        }
    }
    public static void ClearAll()
    {
        if (Instance == null) return;
        Instance.ClearMusic();
    }
    public static void SetMute(bool _Mute)
    {
        m_Mute = _Mute;
        // Muting also fades out whatever is playing.
        if (m_Mute) StopMusic();
    }
}
