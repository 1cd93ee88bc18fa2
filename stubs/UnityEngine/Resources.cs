// A stand-in for the Unity engine, not the engine: the Resources folder and the player's prefs.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>
        /// Puts a prefab under a path, as Unity's Resources folder holds it: out of the scene, active,
        /// and given no messages.
        /// </summary>
        public static void Register(string path, GameObject prefab)
        {
            Engine.Leave(prefab);
            prefab.active = true;
            assets[path] = prefab;
        }

        /// <summary>A registered prefab, else a text file shipped under Resources/ beside the program.</summary>
        public static T Load<T>(string path) where T : Object
        {
            if (assets.TryGetValue(path, out Object asset))
                return asset as T;
            string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", path + ".txt");
            if (typeof(T) == typeof(TextAsset) && File.Exists(file))
                return new TextAsset { name = path, text = File.ReadAllText(file) } as T;
            return null;
        }

        public static void UnloadUnusedAssets() { }
    }

    /// <summary>Kept in one file, so that they last from one run of the program to the next.</summary>
    public static class PlayerPrefs
    {
        public static string file = "PlayerPrefs.txt";
        static Dictionary<string, object> prefs;

        static Dictionary<string, object> all
        {
            get
            {
                if (prefs == null)
                {
                    prefs = new Dictionary<string, object>();
                    if (File.Exists(file))
                        foreach (string[] line in File.ReadAllLines(file).Select(l => l.Split('\t')))
                            prefs[line[0]] = line[1] == "i" ? (object)int.Parse(line[2]) : line[2];
                }
                return prefs;
            }
        }

        internal static void Forget() { prefs = null; }

        public static int GetInt(string key, int defaultValue = 0) { return all.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return all.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { all[key] = value; }
        public static void SetString(string key, string value) { all[key] = value; }
        public static void DeleteAll() { all.Clear(); }

        public static void Save()
        {
            File.WriteAllLines(file, all.Select(p => p.Key + "\t" + (p.Value is int ? "i" : "s") + "\t" + p.Value));
        }
    }
}
