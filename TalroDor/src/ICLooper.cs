/*
 * While enabled, plays a randomly chosen track from Musics through ICMusicPlayer, first after half
 * a second and then every LoopDuration seconds scaled by 0.8 to 1.3.
 */
using UnityEngine;

public class ICLooper : MonoBehaviour {

    public float LoopDuration = 10;
    public AudioSource[] Musics;

    int _musicIndex=0;
    private void OnEnable()
    {
        Invoke("Loop", 0.5f);
    }
    private void OnDisable()
    {
        // OnEnable starts the chain again.
        CancelInvoke();
    }
    private void Loop()
    {
        if (Musics == null || Musics.Length < 1) return;

        // The integer Range excludes its maximum, so with six tracks the index moves on by 1 or 2.
        _musicIndex += UnityEngine.Random.Range(1, Musics.Length / 2);
        _musicIndex = _musicIndex % Musics.Length;

        AudioSource _NextMusic = Musics[_musicIndex];
        if (_NextMusic != null)
            ICMusicPlayer.PlayMusic(_NextMusic, true);

        Invoke("Loop", LoopDuration * UnityEngine.Random.Range(0.8f, 1.3f));
    }
}
