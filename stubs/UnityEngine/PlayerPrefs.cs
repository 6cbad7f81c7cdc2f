// Stand-in for the Unity engine, not the engine: PlayerPrefs kept as key=value lines in a plain text
// file, named by the environment variable PLAYERPREFS_PATH, else PlayerPrefs.txt in the working
// directory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class PlayerPrefs
    {
        internal static Dictionary<string, int> s_values;

        private static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "PlayerPrefs.txt";

        private static Dictionary<string, int> Values => s_values ??= File.Exists(FilePath)
            ? File.ReadAllLines(FilePath).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
            : new Dictionary<string, int>();

        public static bool HasKey(string key) => Values.ContainsKey(key);

        /// <summary>
        /// A missing key reads 0.
        /// </summary>
        public static int GetInt(string key) => Values.TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        /// <summary>
        /// Writes every key to the file.
        /// </summary>
        public static void Save()
        {
            File.WriteAllLines(FilePath, Values.Select(pair => pair.Key + "=" + pair.Value));
        }
    }
}
