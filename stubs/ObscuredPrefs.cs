// Stand-in for CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs, a paid editor asset: keeps its
// values through PlayerPrefs under the same keys, with no cipher.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        public static bool HasKey(string key) => PlayerPrefs.HasKey(key);
        public static int GetInt(string key, int defaultValue = 0) => PlayerPrefs.GetInt(key, defaultValue);
        public static void SetInt(string key, int value) => PlayerPrefs.SetInt(key, value);
        public static string GetString(string key) => PlayerPrefs.GetString(key);
        public static void DeleteKey(string key) => PlayerPrefs.DeleteKey(key);
    }
}
