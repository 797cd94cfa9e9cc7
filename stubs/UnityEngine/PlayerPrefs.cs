// Stand-in for the game engine's PlayerPrefs (UnityEngine): kept in the file Engine.PrefsFile names
// (in memory when none), so a second start sees the first's choices.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        internal static string file;
        private static Dictionary<string, string> values = new Dictionary<string, string>();

        internal static void Open(string pfile)
        {
            file = pfile;
            values = pfile != null && File.Exists(pfile)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(pfile))
                : new Dictionary<string, string>();
        }

        private static string Get(string pkey, char ptype)
        {
            string v;
            return values.TryGetValue(pkey, out v) && v.Length > 0 && v[0] == ptype ? v.Substring(2) : null;
        }

        private static void Set(string pkey, char ptype, string pvalue)
        {
            // Each set writes the whole file at once here, while Unity keeps changes in memory
            // until Save or a normal quit.
            values[pkey] = ptype + ":" + pvalue;
            Save();
        }

        public static void Save()
        {
            if (file != null)
                File.WriteAllText(file, JsonSerializer.Serialize(values));
        }

        public static int GetInt(string pkey, int pdefault = 0)
        {
            string v = Get(pkey, 'i');
            return v == null ? pdefault : int.Parse(v, CultureInfo.InvariantCulture);
        }

        public static void SetInt(string pkey, int pvalue) { Set(pkey, 'i', pvalue.ToString(CultureInfo.InvariantCulture)); }

        public static string GetString(string pkey, string pdefault = "")
        {
            return Get(pkey, 's') ?? pdefault;
        }

        public static void SetString(string pkey, string pvalue) { Set(pkey, 's', pvalue); }

        public static bool HasKey(string pkey) { return values.ContainsKey(pkey); }

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }
    }
}
