// Stand-in for UnityEngine.Application: persistentDataPath is the folder named by CHEFBEAR_DATA (default
// "PersistentData" in the working folder), created when asked; version is CHEFBEAR_VERSION (default "1.0");
// OpenURL and Quit are recorded for the host (Host.OpenedUrls, Host.QuitRequested).
using System;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("CHEFBEAR_DATA");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Directory.GetCurrentDirectory(), "PersistentData");
                }
                path = Path.GetFullPath(path).TrimEnd('/', '\\');
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string version
        {
            get
            {
                string v = Environment.GetEnvironmentVariable("CHEFBEAR_VERSION");
                return string.IsNullOrEmpty(v) ? "1.0" : v;
            }
        }

        public static void OpenURL(string url)
        {
            lock (Host.OpenedUrls)
            {
                Host.OpenedUrls.Add(url);
            }
        }

        public static void Quit()
        {
            Host.QuitRequested = true;
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            return SceneManager.LoadSceneAsync(name);
        }
    }
}
