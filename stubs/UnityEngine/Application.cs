/* Stand-in for UnityEngine.Application: folders under the program's base directory, scene loading (scenes
   have no content here: loading drops every object not kept by DontDestroyOnLoad) and quitting. */
using System;
using System.IO;

namespace UnityEngine
{
    public sealed class Application
    {
        internal static string _loadedLevelName = "";

        public static int targetFrameRate { get; set; } = -1;
        public static string loadedLevelName { get { return _loadedLevelName; } }
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

        public static string persistentDataPath
        {
            get
            {
                string path = Path.Combine(AppContext.BaseDirectory, "PersistentData");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        // The level is loaded at the end of the frame, as in Unity.
        public static void LoadLevel(string name)
        {
            Engine._levelToLoad = name;
        }

        public static void Quit()
        {
            Engine.QuitRequested = true;
        }
    }
}
