/*
 * Fetches a URL's text with Unity's WWW in a coroutine and reports the outcome through the stored
 * callback, racing against an Invoke timer. Load starts Loader and schedules TimeWait for MaxWait
 * plus 0.2 seconds. Every ending path of Loader cancels that timer. If the timer fires first, it
 * stops the coroutine and reports failure. WS holds the last load state, and WebDelay holds the
 * elapsed milliseconds.
 */
using UnityEngine;
using System.Collections;
public class ICWebText : MonoBehaviour {
    public float MaxWait = 3.0f;
    public string URL;
    public string Text;
    public int WebDelay;
    public ICWebState WS;
    public CALLBACKWebLoad mOnLoaded;
    public  void Load(string _url, CALLBACKWebLoad _onload)
    {
        URL = _url;
        mOnLoaded = _onload;
        // With an empty URL no request starts, yet the timer below still reports failure after
        // MaxWait + 0.2 s.
        if (!string.IsNullOrEmpty(URL))
            StartCoroutine(Loader());
        Invoke("TimeWait", MaxWait + 0.2f);
    }

    void TimeWait()
    {
        // Stopping Loader here keeps it from also reporting after the timeout has already reported
        // failure.
        StopAllCoroutines(); ;
        if (mOnLoaded != null)
            mOnLoaded(false, string.Empty);
    }

    IEnumerator Loader()
    {
        WS = ICWebState.plLoading;
        BDebug.Log(BDebug.DebugType.dtLog, 3, "[ICWebText ...Loader]:" + URL, gameObject);
        float TimeA = Time.time;
        WWW www = new WWW(URL);
        // Yielding the WWW waits until the download completes, so the loop below normally finds
        // isDone already true.
        yield return www;
        while (!www.isDone)
        {
            if (Time.time - TimeA > MaxWait)
            {
                if (mOnLoaded != null)
                    mOnLoaded(false, string.Empty);
                CancelInvoke();
                BDebug.Log(BDebug.DebugType.dtError, 3, "[ICWebText ...Loader  TimeOver]:" + URL, gameObject);
                WS = ICWebState.plTimeOver;
                yield break;
            }
            yield return 0;
        }

        // A non-empty error string counts as failure even when the download finished.
        if (www.isDone && string.IsNullOrEmpty(www.error))
        {
            WS = ICWebState.plSuccess;
            if (!string.IsNullOrEmpty(www.text))
            {
                Text = www.text;
                CancelInvoke();
                BDebug.Log(BDebug.DebugType.dtSuccess, 3, "[ICWebText ...Loader  ]:" + URL, gameObject);
                if (mOnLoaded != null)
                    mOnLoaded(true, Text);
            }
            else
            {
                // A successful response with empty text is still reported as failure to the
                // callback.
                CancelInvoke();
                BDebug.Log(BDebug.DebugType.dtSuccess, 3, "[ICWebText ...Loader  Text is null]:" + URL, gameObject);
                if (mOnLoaded != null)
                    mOnLoaded(false, Text);
            }
            yield return 0;
        }
        else
        {
            WS = ICWebState.plFaild;
            CancelInvoke();
            if (mOnLoaded != null)
                mOnLoaded(false, Text);
        }
        // Converted to milliseconds, so 0.35 s elapsed gives 350. The timeout branch exits before
        // reaching this line.
        WebDelay = (int)((Time.time - TimeA) * 1000.0f);
        yield return 1;
    }
}
