/*
 * On live, pauses the ICMusicPlayer background player and plays this object's own AudioSource,
 * cached in Awake.
 */
using UnityEngine;
///<summary>
///音乐类型，用于停止背景音乐的播放，并开始奏乐。
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class NSMusic : NSprite
{
    private AudioSource __Music;
    protected override void Awake()
    {
        base.Awake();
        __Music = GetComponent<AudioSource>();
    }
    protected override void OnLive()
    {
        base.OnLive();
        ICMusicPlayer.Pause(1);
        __Music.Play();
    }
}
