// Stand-in for UnityEngine.Application, Screen and SleepTimeout (the Unity engine is not available here).
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        static string dataPath;

        // A setting: defaults to <current dir>/persistent; the folder is created on read.
        public static string persistentDataPath
        {
            get
            {
                dataPath ??= Path.Combine(Directory.GetCurrentDirectory(), "persistent");
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            set => dataPath = value;
        }

        public static int targetFrameRate { get; set; } = -1;
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }
}
