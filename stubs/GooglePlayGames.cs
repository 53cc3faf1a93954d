// Stand-in for the Google Play Games plug-in: the helper object that runs queued actions on the
// game thread, and the platform's sign-out. It reaches no service.
using System.Collections.Generic;
using UnityEngine;

namespace GooglePlayGames.OurUtils
{
    public class PlayGamesHelperObject : MonoBehaviour
    {
        static PlayGamesHelperObject instance;
        static readonly List<System.Action> queue = new List<System.Action>();

        public static void CreateObject()
        {
            if (instance == null)
                instance = new GameObject("PlayGamesHelperObject").AddComponent<PlayGamesHelperObject>();
        }

        /// <summary>
        /// Queues the action; the helper runs it in its next Update.
        /// </summary>
        public static void RunOnGameThread(System.Action action)
        {
            lock (queue)
                queue.Add(action);
        }

        void Update()
        {
            System.Action[] due;
            lock (queue)
            {
                due = queue.ToArray();
                queue.Clear();
            }
            foreach (System.Action action in due)
                action();
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        public void SignOut()
        {
            Social.localUser.authenticated = false;
            Debug.Log("PlayGamesPlatform: signed out");
        }
    }
}
