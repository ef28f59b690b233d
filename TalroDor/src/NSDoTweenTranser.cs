/*
 * Holds DOTween settings for moving sprites; SetTweenOption applies speed basing, ease, the
 * inherited Delay and looping to Twer, which a subclass must create first.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 这个是拥有位移移动的基类
/// </summary>
public class NSDoTweenTranser : NSprite
{
    [Header("DOTween Setting")]
    public Vector3 From;
    public Vector3 To;
    [Range(0, 1)]
    public float Noise = 0.0f;
    public Ease EaseType = Ease.Linear;
    public float Duration;
    public bool SpeedBased;
    public LoopType Loop;
    public int LoopCount = 0;

    protected Tweener Twer;
    protected void SetTweenOption()
    {
        if (SpeedBased) { Twer.SetSpeedBased(); }
        Twer.SetEase(EaseType).SetDelay(Delay).SetLoops(LoopCount, Loop);
    }
}
