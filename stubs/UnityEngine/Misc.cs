// Stand-in for Unity's small services: Random, AnimationCurve, Debug (to stderr), Screen and SystemInfo (plain values,
// as on a phone), Handheld (no vibration, no movie).
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();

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
    }

    [Serializable]
    public class AnimationCurve { }

    public class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    }

    public sealed class Screen
    {
        // A portrait phone.
        public static int width { get; } = 1080;
        public static int height { get; } = 1920;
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
        // The game runs as on a phone, which has a gyroscope.
        public static bool supportsGyroscope { get; } = true;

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

    public enum FullScreenMovieControlMode { Hidden = 3 }

    public class Handheld
    {
        public static void Vibrate() { }
        // No movie is shown; playback counts as done at once.
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) => true;
    }
}
