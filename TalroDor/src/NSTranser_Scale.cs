/*
 * Sets local scale to From and tweens it toward To, while Noise randomizes only the target and
 * leaves the duration unchanged.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class NSTranser_Scale : NSDoTweenTranser
{    
    protected override void OnLive()
    {
        base.OnLive();        
        transform.localScale = From;

        float __d = 1;
        if (Noise > 0) __d = 1 + UnityEngine.Random.Range(-1 * Noise, Noise);

        Twer = transform.DOScale(To* __d, Duration);
        SetTweenOption();        
    }
}
