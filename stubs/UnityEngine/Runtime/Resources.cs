// Stand-in for UnityEngine.Resources: Load answers the object the host registered under that path (a prefab's
// GameObject, or its component when one is asked for), else for art (Sprite, Texture2D, AudioClip, Material,
// RuntimeAnimatorController) a blank placeholder named after the path, else null.
using System;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object found = EngineCore.AsType(EngineCore.FindAsset(new[] { path }), systemTypeInstance);
            if (found != null)
            {
                return found;
            }
            return EngineCore.IsArtType(systemTypeInstance) ? EngineCore.Placeholder(systemTypeInstance, path) : null;
        }
    }
}
