/*
 * Tests the ICMusicPlayer, which plays one background track at a time by cloning the AudioSource
 * it is given under itself and fading tracks in and out over MusicDispelTim. The static calls
 * PlayMusic, SetMute and Volumn act on the player created by Player, which runs one frame so that
 * Start applies the saved volume. Track gives each source a 100-second clip by setting private
 * fields, so PlayMusic can report that length. The tests also show that an NSMusic effect fades
 * the background out and that ICLooper switches tracks.
 */
using UnityEngine;
using Xunit;

namespace TalroDor.Tests.Framework
{
    /// <summary>The background music player and the track looper.</summary>
    public class FrameworkMusicTests
    {
        static AudioSource Track(string name, float volume = 1)
        {
            // The clip and its length come as a scene load fills them: into the serialized fields.
            AudioSource a = Fw.Go(name).AddComponent<AudioSource>();
            // AudioClip has no public constructor; CreateInstance with nonPublic true makes one
            // anyway.
            AudioClip clip = (AudioClip)System.Activator.CreateInstance(typeof(AudioClip), true);
            clip.name = name;
            System.Reflection.BindingFlags field = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
            typeof(AudioClip).GetField("m_Length", field).SetValue(clip, 100f);
            typeof(AudioSource).GetField("m_Clip", field).SetValue(a, clip);
            a.volume = volume;
            return a;
        }

        static ICMusicPlayer Player()
        {
            ICMusicPlayer.SetMute(false);
            PlayerPrefs.SetFloat("Music", 0.8f);                // the saved volume, restored by Start
            ICMusicPlayer p = Fw.Go("Music").AddComponent<ICMusicPlayer>();
            p.MusicDispelTim = 0.5f;
            Engine.Step();
            return p;
        }

        static AudioSource Playing(ICMusicPlayer p) => p.GetComponentInChildren<AudioSource>();

        [Fact]
        public void PlayerFadesOutThenClonesTheNextTrackAndFadesItIn()
        {
            Fw.Reset();
            ICMusicPlayer player = Player();
            AudioSource a = Track("A", 0.5f), b = Track("B");
            // PlayMusic returns the clip length, 100, when it starts a track.
            Assert.Equal(100f, ICMusicPlayer.PlayMusic(a, false));
            Engine.Run(1f);
            AudioSource now = Playing(player);
            Assert.Equal("A", now.clip.name);
            Assert.True(now != a && a.volume == 0.5f);          // a copy plays; the source keeps its own volume
            Assert.Equal(0.4f, now.volume, 3);                  // fade factor 0.8 times the track's own 0.5
            Assert.Equal(0f, ICMusicPlayer.PlayMusic(a, false)); // already on

            // Halfway through the fade, A's copy is lower but still playing. About a second later
            // it is destroyed and B plays at the full 0.8.
            ICMusicPlayer.PlayMusic(b, false);
            Engine.Run(0.2f);
            Assert.InRange(now.volume, 0.05f, 0.3f);
            Assert.Equal("A", Playing(player).clip.name);
            Engine.Run(1f);
            Assert.True(now == null);
            Assert.Equal("B", Playing(player).clip.name);
            Assert.Equal(0.8f, Playing(player).volume, 3);

            // A volume of 3 is stored as 1, so it is clamped. 0.3 is stored as given and reaches
            // the playing copy on the next frame.
            ICMusicPlayer.Volumn = 3;
            Assert.Equal(1f, PlayerPrefs.GetFloat("Music"));
            ICMusicPlayer.Volumn = 0.3f;
            Assert.Equal(0.3f, PlayerPrefs.GetFloat("Music"));
            Engine.Step();
            Assert.Equal(0.3f, Playing(player).volume, 3);
        }

        [Fact]
        public void AMusicEffectFadesTheBackgroundTrackOut()
        {
            Fw.Reset();
            ICMusicPlayer player = Player();
            ICMusicPlayer.PlayMusic(Track("A"), false);
            Engine.Run(1f);
            Assert.Equal("A", Playing(player).clip.name);
            // An NSMusic appearing fades the background copy away within a second.
            Fw.Go("Fanfare").AddComponent<NSMusic>();
            Engine.Run(1f);
            Assert.Null(Playing(player));
        }

        [Fact]
        public void MuteFadesTheTrackOutAndBlocksNewOnes()
        {
            Fw.Reset();
            ICMusicPlayer player = Player();
            AudioSource a = Track("A");
            ICMusicPlayer.PlayMusic(a, false);
            Engine.Run(1f);
            ICMusicPlayer.SetMute(true);
            // While muted, PlayMusic returns 0 and the running track fades out. After unmuting,
            // the same source starts again and returns 100.
            Assert.Equal(0f, ICMusicPlayer.PlayMusic(Track("B"), true));
            Engine.Run(1f);
            Assert.Null(Playing(player));
            ICMusicPlayer.SetMute(false);
            Assert.Equal(100f, ICMusicPlayer.PlayMusic(a, true));
            Engine.Run(1f);
            Assert.Equal("A", Playing(player).clip.name);
        }

        [Fact]
        public void LooperSwitchesTracksAfterHalfASecondAndThenEachLoop()
        {
            Fw.Reset();
            ICMusicPlayer player = Player();
            AudioSource a = Track("A"), b = Track("B");
            // The looper plays nothing for the first 0.4 s. By 1.4 s it plays B, the second entry,
            // and then A after the next loop.
            Fw.Prefab<ICLooper>("Looper", l => l.Musics = new[] { a, b });
            Engine.Run(0.4f);
            Assert.Null(Playing(player));
            Engine.Run(1f);
            Assert.Equal("B", Playing(player).clip.name);
            Engine.Run(13f);                                    // the next loop comes 8..13 s after the first
            Assert.Equal("A", Playing(player).clip.name);
        }
    }
}
