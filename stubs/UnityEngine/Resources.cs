/* Stand-in for UnityEngine.Resources: loads files under <base directory>/Resources/. Text-like files become
   TextAsset, a .prefab file the prefab's GameObject (see Prefab), a sound file an AudioClip; a loaded asset
   is kept and given again until Engine.Reset. A missing file is null, as in Unity. */
using System;
using System.IO;

namespace UnityEngine
{
    public sealed class Resources
    {
        private static readonly string[] _textExtensions = { ".txt", ".csv", ".json", ".xml", ".bytes" };
        private static readonly string[] _audioExtensions = { ".wav", ".ogg", ".mp3" };

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object added;
            if (Engine._resources.TryGetValue(path, out added))
            {
                return systemTypeInstance.IsInstanceOfType(added) ? added : null;
            }
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir))
            {
                return null;
            }
            foreach (string file in Directory.GetFiles(dir, Path.GetFileName(full) + ".*"))
            {
                string extension = Path.GetExtension(file).ToLowerInvariant();
                if (Path.GetFileNameWithoutExtension(file) != Path.GetFileName(full))
                {
                    continue;
                }
                if (Array.IndexOf(_textExtensions, extension) >= 0)
                {
                    added = new TextAsset(File.ReadAllBytes(file));
                }
                else if (extension == ".prefab")
                {
                    added = Prefab.Read(File.ReadAllText(file));
                }
                else if (Array.IndexOf(_audioExtensions, extension) >= 0)
                {
                    added = new AudioClip();
                }
                else
                {
                    continue;
                }
                added.name = Path.GetFileName(full);
                Engine._resources[path] = added;
                // The first matching file fixes and caches the asset, so a load of another type at
                // this path gets null; Unity returns the same-named asset of the asked type.
                return systemTypeInstance.IsInstanceOfType(added) ? added : null;
            }
            return null;
        }

        /// <summary>
        /// Empty here, so the asset stays cached; Unity unloads it.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload)
        {
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation();
        }
    }
}
