// Stand-in for Prime31's P31Prefs (the iCloud key-value store): the keys live in a JSON file in
// Application.persistentDataPath, so what is set survives a restart.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

namespace Prime31
{
    public static class P31Prefs
    {
        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "p31prefs.json"); }
        }

        static Dictionary<string, string> Load()
        {
            string path = FilePath;
            if (!File.Exists(path))
            {
                return new Dictionary<string, string>();
            }
            return JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path))
                ?? new Dictionary<string, string>();
        }

        public static void setString(string key, string value)
        {
            var values = Load();
            values[key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(values));
        }

        /// <summary>The stored string, or null when the key was never set.</summary>
        public static string getString(string key)
        {
            return Load().TryGetValue(key, out var value) ? value : null;
        }

        public static bool hasKey(string key)
        {
            return Load().ContainsKey(key);
        }

        /// <summary>Every set is written at once, so there is nothing left to push.</summary>
        public static bool synchronize()
        {
            return true;
        }
    }
}
