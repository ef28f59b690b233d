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
        // it.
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
