// Stands in for the Unity engine: UnityEngine.Application (paths set by the player, platform, level loading, quit).
using System;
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
        LinuxEditor = 16
    }

    public enum ThreadPriority
    {
        Low = 0,
        BelowNormal = 1,
        Normal = 2,
        High = 4
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }

    public static class Application
    {
        static string sDataPath;
        static string sPersistentDataPath;

        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        // <repo>/Assets, set by the player (EngineLoop.Initialize); else found above the working folder or the program.
        public static string dataPath
        {
            get
            {
                if (sDataPath == null) sDataPath = FindAssets();
                return sDataPath;
            }
            internal set { sDataPath = value; }
        }

        static string FindAssets()
        {
            foreach (string from in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            {
                for (DirectoryInfo d = new DirectoryInfo(from); d != null; d = d.Parent)
                {
                    if (File.Exists(Path.Combine(d.FullName, "Game.sln"))) return Path.Combine(d.FullName, "Assets");
                }
            }
            return Path.Combine(Directory.GetCurrentDirectory(), "Assets");
        }

        public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }

        public static string persistentDataPath
        {
            get
            {
                if (sPersistentDataPath == null)
                {
                    // A fixed folder under the system temp folder, the same for every product,
                    // where Unity builds the path from the company and product names.
                    sPersistentDataPath = Path.Combine(Path.GetTempPath(), "GamePlayer", "persistent");
                }
                Directory.CreateDirectory(sPersistentDataPath);
                return sPersistentDataPath;
            }
            internal set { sPersistentDataPath = value; }
        }

        public static string temporaryCachePath
        {
            get
            {
                string p = Path.Combine(persistentDataPath, "cache");
                Directory.CreateDirectory(p);
                return p;
            }
        }

        public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.LinuxPlayer;
        public static bool isEditor { get { return false; } }
        public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
        public static bool isPlaying { get; internal set; }
        public static bool isFocused { get { return true; } }
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = -1;
        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.Normal;
        public static string version { get; internal set; } = "1.0";
        public static string productName { get; internal set; } = "Game";
        public static string companyName { get; internal set; } = "";
        public static string identifier { get; internal set; } = "";
        public static string bundleIdentifier { get { return identifier; } }
        /// <summary>
        /// Fixed here, where Unity reports the device's actual connection.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; } = "";
        public static bool isLoadingLevel { get; internal set; }

        public static event LogCallback logMessageReceived;

        internal static void RaiseLog(string condition, string stack, LogType type)
        {
            LogCallback h = logMessageReceived;
            if (h != null) h(condition, stack, type);
        }

        // Where OpenURL requests went (no browser here).
        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL: " + url);
        }

        public static void Quit()
        {
            EngineLoop.Quit();
        }

        /// <summary>
        /// The index only becomes the level's name and loadedLevel is not updated, where Unity
        /// loads the scene at that build index.
        /// </summary>
        public static AsyncOperation LoadLevelAsync(int index) { return LoadLevelAsync(index.ToString()); }

        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            isLoadingLevel = true;
            AsyncOperation op = new AsyncOperation();
            EngineLoop.AddPending(op, () =>
            {
                // Scenes hold no objects here: loading one clears the old scene's objects.
                Engine.UnloadScene();
                loadedLevelName = levelName;
                Time.levelLoadTime = Time.time;
                isLoadingLevel = false;
            });
            return op;
        }

        public static void LoadLevel(string levelName)
        {
            // Clears the scene at once, where Unity finishes loading the level on the next frame.
            Engine.UnloadScene();
            loadedLevelName = levelName;
            Time.levelLoadTime = Time.time;
        }
    }
}
