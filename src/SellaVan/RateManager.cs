using UnityEngine;

namespace SellaVan
{
    /// <summary>
    /// Asks the player to rate the game once a game has been tried, until the player rates it or
    /// refuses for good. The answers are kept in PlayerPrefs.
    /// </summary>
    public class RateManager : MonoBehaviour
    {
        public string StoreUrl;

        public static void GameTriedOnce()
        {
            PlayerPrefs.SetInt("IsGameTried", 1);
        }

        /// <summary>
        /// Shows the rate menu, through the scene's MainMenuManager, when a game was tried and the
        /// player has neither rated nor refused.
        /// </summary>
        public static void TryTriggerRate()
        {
            if (PlayerPrefs.GetInt("IsGameTried") == 1 && PlayerPrefs.GetInt("IsRated") == 0 && PlayerPrefs.GetInt("IsRateRefused") == 0)
                FindObjectOfType<MainMenuManager>().ShowRateMenu();
        }

        public void RateNow()
        {
            Application.OpenURL(StoreUrl);
            PlayerPrefs.SetInt("IsRated", 1);
            HideRateMenu();
        }

        /// <summary>
        /// Forgets the tried game, so the prompt comes again only after the next one.
        /// </summary>
        public void RateLater()
        {
            PlayerPrefs.SetInt("IsGameTried", 0);
            HideRateMenu();
        }

        public void RateNever()
        {
            PlayerPrefs.SetInt("IsRateRefused", 1);
            HideRateMenu();
        }

        void HideRateMenu()
        {
            FindObjectOfType<MainMenuManager>().RateMenu.SetActive(false);
        }
    }
}
