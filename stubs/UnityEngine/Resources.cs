// Stand-in for Unity's Resources and TextAsset: Load reads Engine.ResourcesPath, which holds text only. A file found
// by its name without extension gives a TextAsset; any path asked for as a Sprite gives a blank placeholder Sprite.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class Resources
    {
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type systemTypeInstance)
        {
            // Unity's resource paths take '/' only: one with a backslash finds nothing.
            if (string.IsNullOrEmpty(path) || path.Contains('\\')) return null;
            string file = Find(path), name = Path.GetFileName(path);
            if (systemTypeInstance == typeof(Sprite)) return new Sprite { name = name };
            if (file == null) return null;
            if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return new TextAsset(File.ReadAllBytes(file), name);
            return null;
        }

        // The file under Resources whose name without extension matches (case-insensitive in the last part).
        static string Find(string path)
        {
            var full = Path.Combine(Engine.ResourcesPath, path);
            var dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            string want = Path.GetFileName(full), found = null;
            foreach (var f in Directory.GetFiles(dir))
                if (string.Equals(Path.GetFileNameWithoutExtension(f), want, StringComparison.OrdinalIgnoreCase) && !f.EndsWith(".meta"))
                    if (found == null || string.Equals(Path.GetFileNameWithoutExtension(f), want, StringComparison.Ordinal)) found = f;
            return found;
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;
        internal TextAsset(byte[] bytes, string name) { data = bytes; this.name = name; }

        // UTF-8 (a byte-order mark is dropped).
        public string text => new StreamReader(new MemoryStream(data), Encoding.UTF8, true).ReadToEnd();
    }
}
