// Stand-in for Unity's WWW: a real HTTP GET (System.Net.Http) on a background task; a coroutine yielding it
// waits while keepWaiting is true.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        static readonly HttpClient client = new HttpClient();

        readonly Task task;
        byte[] data;
        string err;

        public WWW(string url)
        {
            task = Task.Run(async () =>
            {
                try
                {
                    using var resp = await client.GetAsync(url);
                    data = await resp.Content.ReadAsByteArrayAsync();
                    if (!resp.IsSuccessStatusCode) err = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                }
                catch (Exception e) { err = e.InnerException?.Message ?? e.Message; data = new byte[0]; }
            });
        }

        public bool isDone => task.IsCompleted;
        public override bool keepWaiting => !task.IsCompleted;
        // Like Unity, null while the request runs or when it succeeded.
        public string error => isDone ? err : null;
        public string text
        {
            get
            {
                if (!isDone || data == null) return "";
                int bom = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(data, bom, data.Length - bom);
            }
        }
    }
}
