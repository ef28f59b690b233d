using System;
using System.IO;
using UnityEngine;

namespace NL
{
    /// <summary>
    /// Web texts kept on the device: each key is a file in the WebCache folder under
    /// Application.persistentDataPath, named by the key with URL escaping (Uri.EscapeDataString),
    /// read with NLTextFile.DefaultEncode.
    /// </summary>
    public static class ICWebCache
    {
        /// <summary>
        /// The cached text of a key, or an empty string when there is none.
        /// </summary>
        public static string LoadCache(string key)
        {
            string _path = Path.Combine(Application.persistentDataPath, "WebCache", Uri.EscapeDataString(key ?? string.Empty));
            try
            {
                return File.Exists(_path) ? File.ReadAllText(_path, NLTextFile.DefaultEncode) : string.Empty;
            }
            catch (IOException)
            {
                return string.Empty;
            }
            catch (UnauthorizedAccessException)
            {
                return string.Empty;
            }
        }
    }
}
