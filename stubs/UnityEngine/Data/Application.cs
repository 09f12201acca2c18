// Stand-in for Unity's Application: data folders, system language and the quit request the host loop reads.
using System;
using System.IO;

namespace UnityEngine
{
    public enum SystemLanguage
    {
        Chinese = 6,
        English = 10,
        Japanese = 22,
        Korean = 23,
        ChineseSimplified = 40,
        ChineseTraditional = 41,
        Unknown = 42,
    }

    public static class Application
    {
        static Application() { Engine.OnReset += ResetState; }

        static string persistentPath;

        /// <summary>Folder for saves (created when read). Default: $UNITY_PERSISTENT_DATA_PATH, else ~/.local/share/stand-in-game. The host or a test may set it.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (string.IsNullOrEmpty(persistentPath))
                {
                    string env = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                    persistentPath = !string.IsNullOrEmpty(env) ? env
                        : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "stand-in-game");
                }
                Directory.CreateDirectory(persistentPath);
                return persistentPath;
            }
            set { persistentPath = value; }
        }

        /// <summary>The StreamingAssets folder beside the game's assembly.</summary>
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        /// <summary>The language the scripts read; English unless the host or a test sets it.</summary>
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;

        public static bool isPlaying => true;

        /// <summary>Set by Quit(); the host loop ends when it sees it. Cleared by Engine.Reset.</summary>
        public static bool QuitRequested;

        public static void Quit() { QuitRequested = true; }

        /// <summary>Called by Engine.Reset: clears the quit request (the folder and language stay as set).</summary>
        internal static void ResetState() { QuitRequested = false; }
    }
}
