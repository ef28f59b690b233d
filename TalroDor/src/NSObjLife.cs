/*
 * Applies deadType to this object or to target once lifeTime seconds have passed after it is
 * enabled. The action destroys, activates or deactivates the object. Each enable starts the timed
 * coroutine, and disabling the object stops its coroutines as Unity does.
 */
using UnityEngine;
using System.Collections;

public class NSObjLife : MonoBehaviour
{
    public float lifeTime = 0;//生命周期
    public GameObject target;//目标对象
    public DeadType deadType;//死亡类型
    /// <summary>
    /// Explicit values keep saved inspector choices stable, since Unity stores enums as integers.
    /// </summary>
    public enum DeadType
    {
        None = 0,
        DestorySelf = 1,
        DestoryTarget = 2,
        ActiveSelf = 3,
        DisActiveSelf = 4,
        ActiveTarget = 5,
        DisActiveTarget = 6
    }

    void Awake()
    {
        // Only the types that act on target need one; a missing target is only logged.
        if (deadType == DeadType.DestoryTarget || deadType == DeadType.ActiveTarget || deadType == DeadType.DisActiveTarget)
        {
            if (!target)
            {
                Debug.Log("空对象");
            }
        }
    }

    void OnEnable()
    {
        StopCoroutine(Action());
        StartCoroutine(Action());
    }

    IEnumerator Action()
    {
        yield return new WaitForSeconds(lifeTime);
        switch (deadType)
        {
            case DeadType.None:
                { yield return null; break; }
            case DeadType.DestorySelf:
                { Destroy(gameObject); break; }
            case DeadType.DestoryTarget:
                { Destroy(target); break; }
            case DeadType.ActiveSelf:
                { gameObject.SetActive(true); break; }
            case DeadType.DisActiveSelf:
                { gameObject.SetActive(false); break; }
            case DeadType.ActiveTarget:
                { target.SetActive(true); break; }
            case DeadType.DisActiveTarget:
                { target.SetActive(false); break; }
        }
    }

}
