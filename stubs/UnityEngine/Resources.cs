// Part of the plain stand-in for the Unity engine: Resources. The art is not in the repository: a Texture2D, GUISkin
// or AudioClip path gives a blank placeholder named after the path's last segment (the same object for the same
// path); a prefab path gives what Engine.RegisterPrefab registered, else null.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> sPlaceholders = new Dictionary<string, Object>();

        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance;
            if (type == typeof(Transform) || type == typeof(GameObject))
            {
                GameObject prefab = Engine.GetPrefab(path);
                if (prefab == null) return null;
                return type == typeof(Transform) ? (Object)prefab.transform : prefab;
            }
            if (type != typeof(Texture2D) && type != typeof(GUISkin) && type != typeof(AudioClip)) return null;
            Object asset;
            if (!sPlaceholders.TryGetValue(path, out asset))
            {
                if (type == typeof(GUISkin)) asset = new GUISkin();
                else if (type == typeof(AudioClip)) asset = new AudioClip();
                else asset = new Texture2D(256, 64); // a wide blank, like the buttons of the art
                asset.name = path.Substring(path.LastIndexOf('/') + 1);
                sPlaceholders[path] = asset;
            }
            return type.IsInstanceOfType(asset) ? asset : null;
        }

        /// <summary>Nothing to unload; done at once.</summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            op.mIsDone = true;
            return op;
        }

        internal static void ClearCache()
        {
            sPlaceholders.Clear();
        }
    }
}
