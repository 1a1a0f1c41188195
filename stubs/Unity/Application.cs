// Stand-in for UnityEngine.Application, Screen and SleepTimeout (the Unity engine is not available here).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        static string dataPath;

        // A setting: defaults to $UNITY_PERSISTENT_DATA_PATH, else <current dir>/persistent; the folder is created on read.
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null)
                {
                    string env = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                    dataPath = string.IsNullOrEmpty(env) ? Path.Combine(Directory.GetCurrentDirectory(), "persistent") : env;
                }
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
