/*
 * Base component for one ad placement. Load asks the subclass to fetch an ad through OnLoad and
 * arms a Retry after TimeOut seconds, and the subclass reports back through OnLoadOK or OnLoadErr.
 * Play shows a loaded ad through OnPlay; otherwise it starts a load and flags the play, so
 * OnLoadOK runs it once the ad arrives. Subclasses override Init, OnLoad, OnLoadOK and OnPlay, and
 * call OnADClick, OnADEnd and OnADError to run the callbacks set with the chainable WaitFor
 * methods.
 */
using UnityEngine;

namespace DAP
{
    /// <summary>
    /// 广告基类
    /// </summary>
    public class DAPAD : MonoBehaviour
    {
        /// <summary>
        /// Seconds before a Load is retried; a load error retries after a tenth of it, which is 2
        /// seconds at the default 20.
        /// </summary>
        public float TimeOut = 20;
        /// <summary>
        /// 广告位ID
        /// </summary>
        public int PID = 155456;
        bool __LoadSuccess = false;
        int __RetryCount = 0;
        /// <summary>
        /// Set only by Play on an ad not yet loaded; OnLoadOK clears it and plays.
        /// </summary>
        bool __needToPlay = false;

        public virtual bool Inited
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// 是否已加载
        /// </summary>
        public virtual bool Loaded
        {
            get
            {
                return __LoadSuccess;
            }
        }
        protected ADActionCall mOnClickAD;
        /// <summary>
        /// 需要在点击广告时做的处理
        /// </summary>
        /// <param name="_call">需要执行的回调方法</param>
        /// <returns></returns>
        public DAPAD WaitForClick(ADActionCall _call)
        {
            mOnClickAD = _call;
            return this;
        }
        protected ADActionCall mOnEndAD;
        /// <summary>
        /// 需要广告正常关闭时的处理
        /// </summary>
        /// <param name="_call">需要执行的回调方法</param>
        /// <returns></returns>
        public DAPAD WaitForEnd(ADActionCall _call)
        {
            mOnEndAD = _call;
            return this;
        }
        protected ADActionCall mOnErrAD;
        /// <summary>
        /// 需要广告加载失败或关闭时的处理
        /// </summary>
        /// <param name="_call">需要执行的回调方法</param>
        /// <returns></returns>
        public DAPAD WaitForError(ADActionCall _call)
        {
            mOnErrAD = _call;
            return this;
        }
        protected virtual void Start()
        {//系统初始化完成后才
            // Init runs one second after Start.
            Invoke("Init", 1);
        }
        /// <summary>
        /// 初始化广告系统
        /// </summary>
        protected virtual void Init()
        {
            // Restarts the retry count, so after Init a placement gets five more retries before an
            // error is reported.
            __RetryCount = 0;
            DAPLog.Add("Init()...", this);
        }
        public void Load()
        {
            __LoadSuccess = false;
            __needToPlay = false;
            // Only a pending Retry is dropped, not a not-yet-run Init, so only the Retry scheduled
            // below stays armed.
            CancelInvoke("Retry");
            OnLoad();
            // This Retry fires whether or not the load succeeds; Retry reloads only while nothing
            // has loaded.
            Invoke("Retry", TimeOut);
        }
        /// <summary>
        /// 需要在改变状态时做的处理
        /// </summary>
        protected virtual void OnLoad()
        {
            DAPLog.Add("Load()", this);
        }
        /// <summary>
        /// 加载失败则重试
        /// </summary>
        protected void Retry()
        {
            // Post-increment: calls that find the count at 0 to 4 pass, and the sixth call since
            // Init reports an error and re-runs Init, which resets the count to 0; the reload
            // check below still follows.
            if (__RetryCount++ > 4)
            {
                OnADError();
                Init();
            }
            if (!__LoadSuccess)
            {
                DAPLog.Add("Retry...", this);
                Load();
            }
        }
        /// <summary>
        /// 广告加载成功
        /// </summary>
        protected virtual void OnLoadOK()
        {
            DAPLog.Add("LoadOK", this);
            __LoadSuccess = true;
            if (__needToPlay)
            {
                __needToPlay = false;
                Play();
            }
        }
        protected void OnLoadErr(string _err)
        {
            DAPLog.Add("LoadErr:" + _err, true, this);
            // With TimeOut 20 this retries after 2 seconds, and the Retry armed by Load stays
            // armed as well.
            Invoke("Retry", TimeOut / 10);
        }
        protected void OnLoadErr(int _err)
        {
            OnLoadErr(_err.ToString());
        }
        public DAPAD Play()
        {
            // Clears pending retries, not the delayed Init. If the ad is not loaded, Load() below
            // schedules a new one.
            CancelInvoke("Retry");
            if (!Loaded)
            {
                Load();
                // Set after Load, because Load clears this flag; OnLoadOK then plays once the ad
                // arrives.
                __needToPlay = true;
                DAPLog.Add("Play():No AD Loaded", true, this);
            }
            else
            {
                OnPlay();
            }
            return this;
        }
        protected virtual void OnPlay()
        {
            DAPLog.Add("Play()", this);
        }

        protected void OnADClick()
        {
            DAPLog.Add("OnADClick()", this);
            if (mOnClickAD != null)
                mOnClickAD(); 
        }
        protected void OnADEnd()
        {
            DAPLog.Add("OnADEnd()", this);
            if (mOnEndAD != null)
                mOnEndAD();
        }
        /// <summary>
        /// Callbacks set through WaitFor stay set and run again on later events until another
        /// WaitFor call replaces them.
        /// </summary>
        protected void OnADError()
        {
            DAPLog.Add("OnADError()", this);
            if (mOnErrAD != null)
                mOnErrAD();
        }
    }
}
