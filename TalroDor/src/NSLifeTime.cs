using UnityEngine;

/// <summary>
/// 时间缓存用于销毁工作
/// </summary>
public class NSLifeTime : MonoBehaviour
{
    public float TimeLife;
    public NSAction EndAction;
    public void Start()
    {
        // A negative TimeLife disables the timer. Start is public so NSEnableLifeTime can restart
        // it; a restart, or Unity's own Start after NSEnableLifeTime's first one, replaces the
        // pending end rather than adding another.
        CancelInvoke();
        if (TimeLife >= 0)
        {
            Invoke("EndTime", TimeLife);
        }
    }
    void EndTime()
    {
        if (EndAction != null)
        {
            EndAction.Action();
        }
    }
}
