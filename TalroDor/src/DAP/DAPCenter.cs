/*
 * Entry point that sets up the ad SDKs. Awake keeps the object across scene loads and publishes
 * its child DAPBanner, DAPVideo and DAPInter components as static shortcuts. Start schedules Init
 * after Delay seconds when AutoInit is on, and Init passes the JSON config to both native SDK
 * initializers and then requests the notification ad.
 */
using UnityEngine;
namespace DAP
{
    /// <summary>
    /// DAP SDK 初始化入口,以及各广告样式的快捷访问接口
    /// </summary>
    public class DAPCenter : MonoBehaviour
    {
        public TextAsset JsonConfig;
        public bool AutoInit = true;
        /// <summary>
        /// 延时初始化,系统初始化完毕后再初始化
        /// </summary>
        public float Delay = 1;
        /// <summary>
        /// 通知栏广告位的ID
        /// </summary>
        public int NotificationPID = 155456;
        protected static DAPCenter mInstance;
        /// <summary>
        /// Banner广告位的管理器组件
        /// </summary>
        public static DAPBanner BANNER;
        /// <summary>
        /// Video广告位的管理器组件
        /// </summary>
        public static DAPVideo VIDEO;
        /// <summary>
        /// Inter广告位的管理器组件
        /// </summary>
        public static DAPInter INTER;


        void Awake()
        {
            mInstance = this;
            DontDestroyOnLoad(gameObject);//本场景挂有此脚本的对象不会在场景切换时被释放
            //获取三种广告的.cs脚本组件 正常情况为这个物体的子物体下挂有此脚本组件
            BANNER = GetComponentInChildren<DAPBanner>();
            VIDEO = GetComponentInChildren<DAPVideo>();
            INTER = GetComponentInChildren<DAPInter>();
        }
        void Start()
        {
            if (AutoInit)
                Invoke("Init", Delay);
        }
        public void Init()
        {
            DAPLog.Add("Init.....", this);

            string json = string.Empty;
            // The config comes from the static instance, which is the DAPCenter that ran Awake
            // last and not necessarily this one.
            if (mInstance != null && mInstance.JsonConfig != null)
            {
                json = mInstance.JsonConfig.text;
            }
            try
            {
                //原生SDK 初始化
                DuAdNetworkForUnity.InitDap(json);
                DuVideoAdSDKForUnity.Init(json);
                DAPLog.Add("DuAdNetworkForUnity.InitDap", this);
                //加载并显示通知栏广告
                DuAdNetworkForUnity.LoadNotificationAd(NotificationPID);
                // The callback can be set after the request because the listener proxy reads this
                // static field only when a result arrives.
                DuAdNetworkForUnity.Callback = OnNotificationAd;
                DAPLog.Add("DuAdNetworkForUnity.LoadNotificationAd", this);
            }
            catch (System.Exception e)
            {
                DAPLog.Add(e.Message, true, this);
            }
        }




        private void OnNotificationAd(bool isSuccessfulView, bool isCallToActionClicked)
        {
            DAPLog.Add("OnNotificationAd", this);
        }
    }
}
