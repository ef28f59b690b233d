/*
 * Tints a UI Graphic from From to To while the sprite runs; the random subclass instead picks one
 * fixed tint between the two on live.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 着色器BB 
/// </summary>
[RequireComponent(typeof(UnityEngine.UI.Graphic))]
public class NSSpriteColor : NSprite
{
    public Color UIColor { set { if (UI != null) { UI.color = value; } } }
    protected Graphic UI;
    public Color From = Color.white;
    public Color To = Color.white;
    public float Duration;
    protected override void Awake()
    {
        base.Awake();
        UI = GetComponent<Graphic>();
    }
    protected override void OnLive()
    {
        base.OnLive();
        UIColor = From;
    }
    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        if (!__Runing)
        { return; }
        // Progress is _TimeLife divided by Duration, clamped to 0..1: _TimeLife 0.5 with Duration
        // 2 gives a quarter of the way. A Duration of zero or less jumps straight to To.
        float _tage = Duration <= 0 ? 1 : _TimeLife / Duration;
        _tage = Mathf.Clamp01(_tage);
        UIColor = Color.Lerp(From, To, _tage);
    }
}
/// <summary>
/// 随机着色
/// </summary>
public class NSSpriteColorRander : NSSpriteColor
{
    protected override void OnLive()
    {
        UI.color = Color.Lerp(From, To, UnityEngine.Random.Range(0f, 1f));
    }
    protected override void FixedUpdate()
    {
        return;
    }
}
