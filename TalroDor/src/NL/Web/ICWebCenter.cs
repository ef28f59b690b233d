using System;
using System.Text;
using UnityEngine;

namespace NL.Web
{
    /// <summary>
    /// Sends requests to the game server's web functions. The URL is
    /// ServerAddress/Function?p0=..&amp;p1=.. (each parameter escaped); the text is loaded as ICWebText
    /// loads it (same timeout) and handed to the requester's OnLoaded as an NWResult, but only on
    /// success and only while the requester still NeedToContinue.
    /// </summary>
    public class ICWebCenter : MonoBehaviour
    {
        /// <summary>
        /// The center in use: the first one awake, or one made by Request when there is none.
        /// </summary>
        public static ICWebCenter CENTER;

        /// <summary>
        /// Base URL of the game server, for example "http://127.0.0.1:8080/game". Empty: every
        /// request fails after the timeout.
        /// </summary>
        public static string ServerAddress = string.Empty;

        /// <summary>
        /// Seconds a request may take.
        /// </summary>
        public float MaxWait = 3.0f;

        void Awake()
        {
            if (CENTER == null)
                CENTER = this;
        }

        public static void Request(ICWebRequester requester)
        {
            if (requester == null || !requester.NeedToContinue)
                return;
            if (CENTER == null)
            {
                GameObject _go = new GameObject("ICWebCenter");
                CENTER = _go.AddComponent<ICWebCenter>();
                DontDestroyOnLoad(_go);
            }
            ICWebCenter _center = CENTER;
            requester.FullURL = BuildURL(requester);
            // One loader per request, so requests in flight do not share a timer.
            ICWebText _loader = _center.gameObject.AddComponent<ICWebText>();
            _loader.MaxWait = _center.MaxWait;
            _loader.Load(requester.FullURL, (_success, _text) => _center.OnLoaded(_loader, requester, _success, _text));
        }

        static string BuildURL(ICWebRequester requester)
        {
            if (string.IsNullOrEmpty(ServerAddress))
                return string.Empty;
            StringBuilder _url = new StringBuilder(ServerAddress.TrimEnd('/'));
            _url.Append('/').Append(Uri.EscapeDataString(requester.Function ?? string.Empty));
            if (requester.Params != null)
            {
                for (int i = 0; i < requester.Params.Length; i++)
                {
                    _url.Append(i == 0 ? '?' : '&').Append('p').Append(i).Append('=');
                    _url.Append(Uri.EscapeDataString(requester.Params[i] ?? string.Empty));
                }
            }
            return _url.ToString();
        }

        void OnLoaded(ICWebText loader, ICWebRequester requester, bool success, string text)
        {
            Destroy(loader);
            if (!success)
            {
                Debug.Log("[ICWebCenter] request failed: " + requester);
                return;
            }
            if (requester.NeedToContinue && requester.OnLoaded != null)
                requester.OnLoaded(requester.FullURL, new NWResult(text));
        }
    }
}
