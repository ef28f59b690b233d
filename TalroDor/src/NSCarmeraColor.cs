/*
 * Fades a camera's background color. OnLive sets From, and OnRun starts a coroutine that lerps
 * toward To by elapsed time, then sets To exactly.
 */
using UnityEngine;
using System.Collections;

public class NSCarmeraColor : NSprite
{
    public Camera Whick;
    public Color From = Color.black;
    public Color To = Color.white;
    public float Duration;
    protected override void OnLive()
    {
        base.OnLive();
        Whick.backgroundColor = From;
    }
    protected override void OnRun()
    {
        base.OnRun();
        StartCoroutine(Runner());
    }
    IEnumerator Runner()
    {
        float _begin = Time.time;
        // Duration is raised to at least 0.1 and written back; with 2 seconds, one second in gives
        // the halfway color.
        Duration = Mathf.Max(0.1f, Duration);
        while (Time.time - _begin < Duration)
        {
            Whick.backgroundColor = Color.Lerp(From, To, (Time.time - _begin) / Duration);
            yield return 0;
        }
        Whick.backgroundColor = To;
    }
}
