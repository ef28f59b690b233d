/*
 * Gives effect components a shared lifecycle. A live cycle calls OnLive at once, waits Delay
 * seconds, then OnRun starts tracking elapsed time and distance travelled. FixedUpdate compares
 * the measure chosen by LiveMode against Life and calls Dead. Dead stops coroutines, runs OnDead,
 * then deactivates or destroys according to DeadMode. StartMode decides whether a cycle begins on
 * Start, on each re-enable, or when a close is requested.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NSprite : MonoBehaviour,IOwerRequest,ICloser
{
    public NSpriteLiveMode LiveMode;
    public NSpriteDeadMode DeadMode;

    public NSpriteStartMode StartMode=NSpriteStartMode.smOnEachLive;
    public float Delay;
    public float Life=1;

    [Header("**Runtime")]
    public float _TimeLife;
    public float _DistLife;

    protected IOwner mOwer;

    /// <summary>
    /// Unity calls OnEnable before Start on first activation, so this flag stops smOnEachLive from
    /// calling Live twice.
    /// </summary>
    bool __Started;
    Vector3 __pos;
    float __time;
    protected bool __Runing;    

    #region 请求关闭

    public void RequestClose()
    {
        OnClose();
    }
    public GameObject CloseGO
    {
        get
        {
            return this.gameObject;
        }
    }

    public ICombatOwner GetOwer()
    {
        return mOwer;
    }

    #endregion

    protected virtual void Awake()
    {

    }

    protected virtual void Start ()
    {
        __Started = true;
        if (StartMode == NSpriteStartMode.smOnStart 
            || StartMode == NSpriteStartMode.smOnEachLive)
        {
            Live();
        }
    }

    protected virtual void OnEnable()
    {
        if (!__Started) return;
        if (StartMode == NSpriteStartMode.smOnEachLive)
        {
            Live();
        }  
    }

    protected virtual void OnClose()
    {

        // Only smOnEachDead reacts to a close request, and it does so by starting a new live
        // cycle.
        if (StartMode == NSpriteStartMode.smOnEachDead)
        {
            Live();
        } 
    }

    #region call againist

    public virtual void CallEnable()
    {
        OnEnable();
    }

    public virtual void CallClose()
    {
        OnClose();
    }

    #endregion

    public void Play()
    {
        Live();
    }

    void Live()
    {
        StartCoroutine(Liver());
    }

    IEnumerator Liver()
    {
        OnLive();

        // OnRun, and with it all life tracking, begins only after Delay.
        yield return new WaitForSeconds(Delay);

        OnRun();

        yield return 1;       
    }

    protected virtual void OnLive()
    {
        
    }

    protected virtual void OnRun()
    {
        __Runing = true;

        __pos = transform.position;
        __time = Time.time;
       

        
    }

    protected virtual void FixedUpdate()
    {
        // Before OnRun, or after Dead, no life is measured.
        if (!__Runing) return;
        _TimeLife = Time.time - __time;
        _DistLife = (transform.position - __pos).magnitude;
        

        switch (LiveMode)
        {
            // For example, with Life 1 in lmByTime, Dead fires on the first fixed step more than 1
            // second after OnRun. LiveMode values without a case here never trigger Dead.
            case NSpriteLiveMode.lmByTime:
                if (_TimeLife > Life) Dead();
                break;
            case NSpriteLiveMode.lmByDistance:
                if (_DistLife > Life) Dead();
                break;
        }
    }

    public virtual void Dead()
    {
        __Runing = false;
        // This also halts a pending Liver delay and any coroutines that subclasses started on this
        // component.
        this.StopAllCoroutines();

        OnDead();
        switch (DeadMode)
        {
            case NSpriteDeadMode.dmNone:
                break;
            case NSpriteDeadMode.dmDisactive:
                this.gameObject.SetActive(false);
                break;
            case NSpriteDeadMode.dmDestroySprite:
                // Removes only this component and leaves the GameObject in place.
                Destroy(this);
                break;
            case NSpriteDeadMode.dmDestroyGameobject:
                Destroy(this.gameObject);
                break;
        }


    }

    protected virtual void OnDead()
    {

    }
    

    #region IGameAdded

    public void InitOwner(IOwner _co)
    {
        
        mOwer = _co;
        OnOwnerInited(mOwer);
    }

    protected virtual void OnOwnerInited(IOwner _ow)
    {
        
    }


    #endregion
}
