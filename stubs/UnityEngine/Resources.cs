// Stand-in for UnityEngine's Resources: no art is shipped, so Load gives a blank placeholder of
// the asked type named after the path; a GameObject is the prefab the host registered (or a
// blank one); a TextAsset is the file under Assets/Resources/ (null when absent).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        private static readonly string[] textExtensions = { ".csv", ".txt", ".json", ".bytes" };

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        // An untyped load gives the registered prefab, else the text file, else a blank GameObject.
        public static Object Load(string path, Type type)
        {
            GameObject prefab;
            if (Runtime.prefabs.TryGetValue(path, out prefab) && prefab != null)
            {
                if (type.IsInstanceOfType(prefab))
                {
                    return prefab;
                }
                if (typeof(Component).IsAssignableFrom(type))
                {
                    return prefab.GetComponent(type);
                }
            }
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                TextAsset text = LoadText(path);
                if (text != null || type == typeof(TextAsset))
                {
                    return text;
                }
                type = typeof(GameObject);
            }
            string key = type.FullName + ":" + path;
            Object asset;
            if (cache.TryGetValue(key, out asset) && asset != null)
            {
                return asset;
            }
            asset = Placeholder(path, type);
            cache[key] = asset;
            return asset;
        }

        private static Object Placeholder(string path, Type type)
        {
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = new GameObject(path);
                go.isAsset = true;
                if (type == typeof(GameObject))
                {
                    return go;
                }
                return go.AddComponent(type);
            }
            Object o = (Object)Activator.CreateInstance(type, true);
            o.name = path;
            return o;
        }

        private static TextAsset LoadText(string path)
        {
            string basePath = Path.Combine(Application.dataPath, "Resources", path);
            foreach (string ext in textExtensions)
            {
                if (File.Exists(basePath + ext))
                {
                    TextAsset t = new TextAsset(File.ReadAllBytes(basePath + ext));
                    t.name = path;
                    return t;
                }
            }
            return null;
        }

        internal static void Clear()
        {
            cache.Clear();
        }
    }
}
