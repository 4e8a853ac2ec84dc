/* Stand-in for UnityEngine.Resources: loads files under <base directory>/Resources/. Text-like files become
   TextAsset; anything else (no prefab format exists here) or a missing file is null, as in Unity. */
using System;
using System.IO;

namespace UnityEngine
{
    public sealed class Resources
    {
        private static readonly string[] _textExtensions = { ".txt", ".csv", ".json", ".xml", ".bytes" };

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
                if (Path.GetFileNameWithoutExtension(file) == Path.GetFileName(full)
                    && Array.IndexOf(_textExtensions, Path.GetExtension(file).ToLowerInvariant()) >= 0)
                {
                    TextAsset asset = new TextAsset(File.ReadAllBytes(file));
                    asset.name = Path.GetFileName(full);
                    return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
                }
            }
            return null;
        }

        public static void UnloadAsset(Object assetToUnload)
        {
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation();
        }
    }
}
