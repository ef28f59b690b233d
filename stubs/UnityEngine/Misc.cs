// Stand-in for Unity's small services: Random, AnimationCurve, Debug (to stderr), Screen and SystemInfo (plain values,
// host-settable where a device would decide), Handheld (no vibration, no movie).
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();

        public static void InitState(int seed) { rng = new System.Random(seed); }

        // Both ends inclusive; swapped when min > max.
        public static float Range(float min, float max)
        {
            if (min > max) (min, max) = (max, min);
            return min + (max - min) * (rng.Next(0, (1 << 24) + 1) / (float)(1 << 24));
        }

        // min inclusive, max exclusive; min when equal; when max < min the result is in (max, min].
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            if (min < max) return min + (int)(rng.NextDouble() * ((long)max - min));
            return min - (int)(rng.NextDouble() * ((long)min - max));
        }

        public static float value => (float)rng.NextDouble();
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    // Evaluate interpolates linearly between keys (Unity uses the keys' tangents).
    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }
        public AnimationCurve() : this(new Keyframe[0]) { }

        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (time <= keys[i].time)
                {
                    Keyframe a = keys[i - 1], b = keys[i];
                    return b.time > a.time ? Mathf.LerpUnclamped(a.value, b.value, (time - a.time) / (b.time - a.time)) : b.value;
                }
            return keys[keys.Length - 1].value;
        }
    }

    public class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    }

    public sealed class Screen
    {
        // Host-settable; a portrait phone by default.
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public sealed class SystemInfo
    {
        public static string operatingSystem => RuntimeInformation.OSDescription;
        public static string processorType => cpu ??= CpuName();
        public static int processorCount => Environment.ProcessorCount;
        public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
        public static string graphicsDeviceName => "Null Device";
        public static string graphicsDeviceVendor => "None";
        public static int graphicsMemorySize => 0;
        public static int maxTextureSize => 4096;
        // Host-settable: the game runs as on a phone, which has a gyroscope.
        public static bool supportsGyroscope { get; set; } = true;

        static string cpu;
        static string CpuName()
        {
            try
            {
                foreach (var line in File.ReadLines("/proc/cpuinfo"))
                    if (line.StartsWith("model name")) return line.Substring(line.IndexOf(':') + 1).Trim();
            }
            catch (Exception) { }
            return RuntimeInformation.ProcessArchitecture.ToString();
        }
    }

    public enum FullScreenMovieControlMode { Full = 0, Minimal = 1, CancelOnInput = 2, Hidden = 3 }

    public class Handheld
    {
        public static void Vibrate() { }
        // No movie is shown; playback counts as done at once.
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) => true;
    }
}
