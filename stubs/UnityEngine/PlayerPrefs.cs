// Part of the plain stand-in for the Unity engine: PlayerPrefs, kept in memory and, once Open(file) is called, in that
// text file, rewritten whole on each change. One entry a line: type (i or s), tab, key, tab, value.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private struct Entry
        {
            public char type;
            public string value;
        }

        private static readonly SortedDictionary<string, Entry> sStore = new SortedDictionary<string, Entry>(System.StringComparer.Ordinal);
        private static string sPath;

        /// <summary>The file the store lives in; null while it is in memory only.</summary>
        public static string path { get { return sPath; } }

        /// <summary>
        /// Forgets the current store, loads the file if it exists, and from then on writes the whole
        /// store to it on each change.
        /// </summary>
        public static void Open(string file)
        {
            sStore.Clear();
            sPath = file;
            if (!File.Exists(file))
                return;
            foreach (string line in File.ReadAllLines(file))
            {
                string[] parts = line.Split('\t');
                sStore[parts[1]] = new Entry { type = parts[0][0], value = parts[2] };
            }
        }

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            Entry e;
            if (sStore.TryGetValue(key, out e) && e.type == 'i')
                return int.Parse(e.value, CultureInfo.InvariantCulture);
            return defaultValue;
        }

        public static string GetString(string key) { return GetString(key, ""); }

        public static string GetString(string key, string defaultValue)
        {
            Entry e;
            if (sStore.TryGetValue(key, out e) && e.type == 's')
                return e.value;
            return defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));
        }

        public static void SetString(string key, string value)
        {
            Set(key, 's', value);
        }

        private static void Set(string key, char type, string value)
        {
            sStore[key] = new Entry { type = type, value = value };
            if (sPath == null)
                return;
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, Entry> kv in sStore)
            {
                sb.Append(kv.Value.type).Append('\t').Append(kv.Key).Append('\t').Append(kv.Value.value).Append('\n');
            }
            File.WriteAllText(sPath, sb.ToString());
        }
    }
}
