// Stand-in for the engine services that the game's scripts call: Debug, PlayerPrefs,
// Application, audio, scene loading, analytics and the Social sign-in. None of them does real
// work here: each logs what it was asked and keeps what a caller reads.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
        public static void LogWarning(object message) => System.Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => System.Console.WriteLine("Error: " + message);
    }

    /// <summary>
    /// Keeps its keys in prefs.txt in the working folder, one "Key=Value" a line, written on each
    /// change so that they last from one start to the next.
    /// </summary>
    public static class PlayerPrefs
    {
        const string FileName = "prefs.txt";
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values => values ??= File.Exists(FileName)
            ? File.ReadAllLines(FileName).Where(l => l.Contains('=')).ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1))
            : new Dictionary<string, string>();

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out string value) && int.TryParse(value, out int number) ? number : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) => Set(key, value.ToString());

        static void Set(string key, string value)
        {
            Values[key] = value;
            Save();
        }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
            Save();
        }

        static void Save() => File.WriteAllLines(FileName, Values.Select(p => p.Key + "=" + p.Value));
    }

    public static class Application
    {
        /// <summary>
        /// Raised by Quit; the host ends when it hears it.
        /// </summary>
        public static event System.Action quitting;

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            quitting?.Invoke();
        }

        public static void OpenURL(string url) => Debug.Log("Application.OpenURL " + url);
    }

    public class HeaderAttribute : System.Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play() => Set(true, "Play");
        public void Pause() => Set(false, "Pause");
        public void UnPause() => Set(true, "UnPause");
        public void Stop() => Set(false, "Stop");

        public void PlayOneShot(AudioClip oneShot)
        {
            Debug.Log(gameObject.name + ": PlayOneShot " + oneShot.name);
        }

        void Set(bool playing, string action)
        {
            isPlaying = playing;
            Debug.Log(gameObject.name + ": " + action + ", clip " + clip?.name + ", playing " + isPlaying);
        }
    }

    /// <summary>
    /// The signed-in player. Sign-in succeeds, unless the environment sets SIGN_IN=fail, as a test
    /// does to see a refusal.
    /// </summary>
    public class LocalUser
    {
        public bool authenticated { get; internal set; }

        public void Authenticate(System.Action<bool> callback)
        {
            authenticated = System.Environment.GetEnvironmentVariable("SIGN_IN") != "fail";
            Debug.Log("Social: sign-in " + (authenticated ? "succeeded" : "failed"));
            callback(authenticated);
        }
    }

    public static class Social
    {
        public static LocalUser localUser { get; } = new LocalUser();

        public static void ShowLeaderboardUI() => Debug.Log("Social: leaderboard shown");

        public static void ShowAchievementsUI() => Debug.Log("Social: achievements shown");
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Debug.Log("SceneManager.LoadScene " + sceneName);
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Debug.Log("Analytics " + customEventName + " " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value)));
        }
    }
}
