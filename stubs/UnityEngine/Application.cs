// Stand-in for UnityEngine.Application: an Android device's app; data folder from GAME_DATA (default ./data), network from NO_NETWORK, OpenURL and Quit printed.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        IPhonePlayer = 8,
        Android = 11
    }

    public static class Application
    {
        public static bool runInBackground;
        public static int targetFrameRate = -1;

        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA");
                if (string.IsNullOrEmpty(dir))
                    dir = "data";
                dir = Path.GetFullPath(dir);
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public static NetworkReachability internetReachability
        {
            get
            {
                return Environment.GetEnvironmentVariable("NO_NETWORK") == "1"
                    ? NetworkReachability.NotReachable
                    : NetworkReachability.ReachableViaLocalAreaNetwork;
            }
        }

        public static void OpenURL(string url)
        {
            Console.Out.WriteLine("open url: " + url);
        }

        // Printed; the player stops after the frame in which the app asked to quit.
        public static void Quit()
        {
            Console.Out.WriteLine("quit");
            Engine.QuitRequested = true;
        }

        public static void LoadLevel(int index)
        {
            SceneManagement.SceneManager.LoadScene(index);
        }
    }
}
