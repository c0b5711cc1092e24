// Stand-in for UnityEngine.Application: paths under the program's folder, a desktop platform,
// quitting through the frame loop, log callbacks and opened URLs.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        WP8Player = 20
    }

    public static partial class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        static LogCallback registeredCallback;
        static readonly List<string> openedUrls = new List<string>();

        public static event LogCallback logMessageReceived;

        public static RuntimePlatform platform
        {
            // Always LinuxPlayer here, whatever the machine; Unity reports the platform it
            // actually runs on.
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static bool isEditor
        {
            get { return false; }
        }

        public static bool isPlaying
        {
            get { return true; }
        }

        // No scene is ever loaded, so the level name is the start scene's empty name.
        public static string loadedLevelName
        {
            get { return string.Empty; }
        }

        public static int targetFrameRate { get; set; }

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(AppContext.BaseDirectory, "persistent");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string dataPath
        {
            get { return AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar); }
        }

        public static string streamingAssetsPath
        {
            get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); }
        }

        public static IList<string> OpenedUrls
        {
            get { return openedUrls; }
        }

        /// <summary>
        /// Unity hands the URL to the system to open; this stub only records it and logs it.
        /// </summary>
        public static void OpenURL(string url)
        {
            openedUrls.Add(url);
            EngineLoop.LogOutput.WriteLine("[OpenURL] " + url);
        }

        public static void Quit()
        {
            EngineLoop.RequestQuit();
        }

        public static void RegisterLogCallback(LogCallback handler)
        {
            registeredCallback = handler;
        }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            LogCallback handler = registeredCallback;
            if (handler != null)
            {
                handler(condition, stackTrace, type);
            }
            handler = logMessageReceived;
            if (handler != null)
            {
                handler(condition, stackTrace, type);
            }
        }
    }
}
