/*
 * Types out the Tip string character by character over Duration seconds each time the sprite goes
 * live, and can show a second fixed line next to it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NSTip : NSprite
{
    public Text UITip;
    public Text UITipEx;

    public string Tip;
    public string TipEx;

    public float Duration=1;


    protected override void OnLive()
    {
        base.OnLive();

        if (UITip != null)
        {
            UITip.text = Tip;
        }
        if(UITipEx!=null)
        {
            UITipEx.gameObject.SetActive(false);
        }

        StartCoroutine(TextRunner());
    }


    IEnumerator TextRunner()
    {
        // Clamping Duration here stops the per-frame division by Duration from dividing by zero or
        // a negative.
        Duration = Mathf.Max(0.1f, Duration);
        
        if (UITipEx != null && !string.IsNullOrEmpty(TipEx))
        {
            UITipEx.gameObject.SetActive(true);
            UITipEx.text = TipEx;
        }
        if (UITip == null) yield break;

        yield return 0;
        float __begin = Time.time;

        while (Time.time - __begin < Duration)
        {
            float _fraction = (Time.time - __begin) / Duration;
            // For example, a 10-character Tip with Duration 2 and 1 second elapsed gives a
            // fraction of 0.5, so 5 characters show.
            int _shown = (int)Mathf.Floor(Tip.Length * _fraction);
            _shown = Mathf.Min(_shown, Tip.Length);

            UITip.text = Tip.Substring(0, _shown);
            yield return 0;
        }

        // The loop exits before the fraction reaches 1, so the full text is set here.
        UITip.text = Tip;

    }
}
