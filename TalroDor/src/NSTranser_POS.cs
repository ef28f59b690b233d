/*
 * Snaps to From, then tweens local position toward To, while Noise randomly scales the target and
 * the duration together.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class NSTranser_POS :NSDoTweenTranser
{
    public NSTranserLook TransLook;
    public float TransLookDuratrion = 0.1f;


    protected override void OnLive()
    {
        base.OnLive();
        transform.localPosition = this.From;


       


        float __d = 1;
        if (Noise > 0)
        {
            // A Noise of 0.2 gives __d between 0.8 and 1.2.
            __d = 1 + UnityEngine.Random.Range(-1 * Noise, Noise);
        }

        Twer = transform.DOLocalMove(To*__d, Duration* __d);

        SetTweenOption();        
    }
}
