// Stand-in for UnityEngine.AssetBundle and TextAsset: a bundle is a folder (LoadFromFile gives null when it is
// missing). LoadAsset<TextAsset>(name) reads the file `name`, with or without extension; art is a blank
// placeholder; a GameObject is the prefab the host registered as "<bundle>/<name>", where <bundle> is the path
// given to LoadFromFile, that path under persistentDataPath, or the folder's name. mainAsset is the object
// registered under the bundle itself.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }

        public override string ToString()
        {
            return text;
        }
    }

    public class AssetBundle : Object
    {
        private string folder;

        public static AssetBundle LoadFromFile(string path)
        {
            if (string.IsNullOrEmpty(path) || !Directory.Exists(path))
            {
                return null;
            }
            AssetBundle bundle = new AssetBundle();
            bundle.folder = path;
            bundle.name = Path.GetFileName(path.TrimEnd('/', '\\'));
            return bundle;
        }

        public Object mainAsset
        {
            get { return EngineCore.FindAsset(Keys(null)); }
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            return (T)LoadAsset(name, typeof(T));
        }

        private Object LoadAsset(string assetName, Type type)
        {
            Object registered = EngineCore.AsType(EngineCore.FindAsset(Keys(assetName)), type);
            if (registered != null)
            {
                return registered;
            }
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                string file = FindFile(assetName);
                if (file != null)
                {
                    TextAsset asset = new TextAsset(File.ReadAllText(file));
                    asset.name = Path.GetFileNameWithoutExtension(file);
                    return asset;
                }
                return null;
            }
            return EngineCore.IsArtType(type) ? EngineCore.Placeholder(type, Join(folder, assetName)) : null;
        }

        private string FindFile(string assetName)
        {
            string direct = Path.Combine(folder, assetName);
            if (File.Exists(direct))
            {
                return direct;
            }
            string[] files = Directory.GetFiles(folder);
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string file in files)
            {
                if (string.Equals(Path.GetFileNameWithoutExtension(file), assetName, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(Path.GetFileName(file), assetName, StringComparison.OrdinalIgnoreCase))
                {
                    return file;
                }
            }
            return null;
        }

        private IEnumerable<string> Keys(string assetName)
        {
            string full = folder.Replace('\\', '/').TrimEnd('/');
            yield return Join(full, assetName);
            string data = Application.persistentDataPath.Replace('\\', '/').TrimEnd('/') + "/";
            if (full.StartsWith(data, StringComparison.Ordinal))
            {
                yield return Join(full.Substring(data.Length), assetName);
            }
            yield return Join(name, assetName);
        }

        private static string Join(string bundle, string assetName)
        {
            return assetName == null ? bundle : bundle + "/" + assetName;
        }

        /// <summary>
        /// This stub ignores the flag and frees nothing, and the bundle can still load assets
        /// afterwards. In Unity, Unload releases the bundle, and passing true also destroys the
        /// objects loaded from it.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
        }
    }
}
