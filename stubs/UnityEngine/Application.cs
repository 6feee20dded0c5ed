// Stand-in for UnityEngine's Application: a Linux desktop player whose paths are the user's
// config folder (persistentDataPath, settable) and the Assets folder next to the program.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        private static string persistentPath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "DefaultCompany", "Game");

        // Settable: the tests give each test its own folder.
        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(persistentPath);
                return persistentPath;
            }
            set { persistentPath = value; }
        }

        // The folder without creating it.
        internal static string PersistentPath
        {
            get { return persistentPath; }
        }

        public static string dataPath
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Assets"); }
        }

        public static string streamingAssetsPath
        {
            get { return dataPath + "/StreamingAssets"; }
        }

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static string version
        {
            get { return "1.0"; }
        }

        public static SystemLanguage systemLanguage
        {
            get { return SystemLanguage.English; }
        }

        public static NetworkReachability internetReachability
        {
            get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        public static int targetFrameRate { get; set; } = -1;

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL: " + url);
        }

        // Asks the host to stop.
        public static void Quit()
        {
            Runtime.quitRequested = true;
        }
    }
}
