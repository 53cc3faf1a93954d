using UnityEngine;

namespace SellaVan.Util
{
    /// <summary>
    /// Base for a behaviour that a scene holds once. Instance is the scene's one T, found on first
    /// use.
    /// </summary>
    public class SceneSingleton<T> : MonoBehaviour where T : SceneSingleton<T>
    {
        static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                    _instance = FindObjectOfType<T>();
                return _instance;
            }
        }
    }
}
