// Stand-in for the Unity engine: Application (level loading, platform, paths, language, URLs).
namespace UnityEngine
{
    public enum RuntimePlatform { WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

    public enum SystemLanguage { Chinese = 6, English = 10, ChineseSimplified = 40, ChineseTraditional = 41 }

    public static class Application
    {
        internal static string s_persistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "unity-persistent");
        internal static string s_loadedLevelName = "";
        internal static int s_targetFrameRate = -1;

        public static void LoadLevel(string name) { Host.pendingLevel = name; }
        public static string loadedLevelName { get { return s_loadedLevelName; } }
        public static string persistentDataPath { get { return s_persistentDataPath; } }
        public static string dataPath { get { return System.AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
        /// <summary>
        /// This is always false here; Unity returns true inside the editor.
        /// </summary>
        public static bool isEditor { get { return false; } }
        public static RuntimePlatform platform { get { return Host.Platform; } }
        public static SystemLanguage systemLanguage { get { return Host.SystemLanguage; } }
        /// <summary>
        /// This is a fixed value here; Unity returns the version set in the player settings.
        /// </summary>
        public static string version { get { return "1.0"; } }
        public static int targetFrameRate { get { return s_targetFrameRate; } set { s_targetFrameRate = value; } }
        public static void OpenURL(string url) { Host.OpenedURLs.Add(url); }
    }
}
