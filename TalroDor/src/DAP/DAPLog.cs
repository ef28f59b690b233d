/*
 * On-screen log shared by all callers. The static Add overloads append formatted lines to one
 * string, and each DAPLog component draws the app identifier, a Clear Log button and the whole
 * text on every GUI pass.
 */
using UnityEngine;
namespace DAP
{
    /// <summary>
    /// DAP log.
    /// </summary>
    public class DAPLog : MonoBehaviour
    {
        static string __LOG;
        /// <summary>
        /// 追加一条Log日志
        /// </summary>
        /// <param name="_log">log内容</param>
        public static void Add(string _log)
        {
            Add(_log, false, null);
        }
        /// <summary>
        /// 追加一条Log日志
        /// </summary>
        /// <param name="_log">log内容</param>
        /// <param name="_from">被调用Log对象</param>
        public static void Add(string _log, object _from)
        {
            Add(_log, false, _from);
        }
        /// <summary>
        /// 追加一条Log日志
        /// </summary>
        /// <param name="_log">log内容</param>
        /// <param name="_err">是否为为Error信息</param>
        /// <param name="_from">被调用Log对象</param>
        public static void Add(string _log, bool _err, object _from)
        {
            // For example, Add("LoadOK", false, null) at time 2.5 appends
            // "<color=#FFFFFF>[2.500][NULL]:\t  LoadOK</color> \n"; errors use FF0000 instead. The
            // string keeps growing until Clear Log empties it.
            __LOG += string.Format("<color=#{1}>[{3:N3}][{0}]:\t  {2}</color> \n", _from == null ? "NULL" : _from.ToString(), _err ? "FF0000" : "FFFFFF", _log, Time.time);
        }
        public int FontSize = 32;
        void OnGUI()
        {
            GUIStyle style = new GUIStyle();
            style.normal.background = null;    //这是设置背景填充的 
            style.fontSize = FontSize;       //字体大小

            GUI.Label(new Rect(20, 0, 200, 30), Application.identifier, style);
            if (GUI.Button(new Rect(20, 40, 200, 40), "Clear Log"))
            {
                __LOG = string.Empty;
            }
            // The label starts 100 pixels down, below the button.
            GUI.Label(new Rect(0, 100, Screen.width, Screen.height), __LOG, style);
        }
    }
}
