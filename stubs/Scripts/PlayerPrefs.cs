// Stand-in for the PreviewLabs file-backed PlayerPrefs script: values live in memory, Flush
// writes them to a file under Application.persistentDataPath, read back on first use (and again
// whenever persistentDataPath points at another folder).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

using UnityEngine;

namespace PreviewLabs
{
    public static class PlayerPrefs
    {
        private const string FILE_NAME = "PreviewLabsPlayerPrefs.txt";
        private static Dictionary<string, string> values = new Dictionary<string, string>();
        private static string loadedFrom;

        private static Dictionary<string, string> Values
        {
            get
            {
                string dir = Application.persistentDataPath;
                // The real PreviewLabs script reads its file once, when the class is first used;
                // this stub reads it again whenever persistentDataPath names another folder, and
                // that drops any values not yet flushed.
                if (loadedFrom != dir)
                {
                    loadedFrom = dir;
                    values = new Dictionary<string, string>();
                    string path = Path.Combine(dir ?? ".", FILE_NAME);
                    if (File.Exists(path))
                    {
                        foreach (string line in File.ReadAllLines(path))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0)
                            {
                                values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
                            }
                        }
                    }
                }
                return values;
            }
        }

        private static string Get(string key)
        {
            string value;
            return Values.TryGetValue(key, out value) ? value : null;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string value = Get(key);
            return value == null ? defaultValue : int.Parse(value, CultureInfo.InvariantCulture);
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value.ToString(CultureInfo.InvariantCulture);
        }

        public static bool GetBool(string key)
        {
            return GetBool(key, false);
        }

        public static bool GetBool(string key, bool defaultValue)
        {
            string value = Get(key);
            return value == null ? defaultValue : bool.Parse(value);
        }

        public static void SetBool(string key, bool value)
        {
            Values[key] = value.ToString();
        }

        public static Color GetColor(string key, Color defaultValue)
        {
            string value = Get(key);
            if (value == null)
            {
                return defaultValue;
            }
            string[] c = value.Split(',');
            return new Color(float.Parse(c[0], CultureInfo.InvariantCulture), float.Parse(c[1], CultureInfo.InvariantCulture),
                float.Parse(c[2], CultureInfo.InvariantCulture), float.Parse(c[3], CultureInfo.InvariantCulture));
        }

        public static void SetColor(string key, Color value)
        {
            Values[key] = string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3}", value.r, value.g, value.b, value.a);
        }

        public static void Flush()
        {
            List<string> lines = new List<string>();
            Dictionary<string, string> all = Values;
            foreach (KeyValuePair<string, string> pair in all)
            {
                lines.Add(Uri.EscapeDataString(pair.Key) + "\t" + Uri.EscapeDataString(pair.Value));
            }
            Directory.CreateDirectory(loadedFrom);
            File.WriteAllLines(Path.Combine(loadedFrom, FILE_NAME), lines);
        }
    }
}
