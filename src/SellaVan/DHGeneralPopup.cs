/*
 * Drives the main menu scene. A popup helper builds its dialog from a prefab when none is
 * assigned, parents it under the object named Canvas and attaches caller-supplied positive and
 * negative callbacks. The menu controller wires each assigned button in Start, restores mute state
 * and scores from prefs, and sends the player's choices into a scene load. Game setup flows
 * through the ObscuredPrefs keys IsContinue, Difficulty and IsOnTime: SetupGame writes them, the
 * continue and confirmation handlers read or overwrite them, and SendStartGameAnalytic reports
 * them just before the game scene loads. If the chosen mode already has a board save, a new game
 * stops at the confirmation menu, where the player either deletes that save or loads it. Google
 * Play sign-in runs through Social.localUser, and its result passes through a field to
 * PlayGamesHelperObject.RunOnGameThread before the virtual hooks run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GooglePlayGames.OurUtils;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.Analytics;
using SellaVan.UI;
using SellaVan.Util;

namespace SellaVan
{
    /// <summary>
    /// One popup per scene: PopupInstance may be placed in the scene and assigned, or left null so
    /// that ShowPopup builds it from PopupPrefab.
    /// </summary>
    public class GeneralPopup : SceneSingleton<GeneralPopup>
    {
        /// <summary>
        /// Used only when PopupInstance is null. The prefab needs a RectTransform and a
        /// UIGeneralPopup component, because ShowPopup reads both from the new instance.
        /// </summary>
        public GameObject PopupPrefab;
        public GameObject PopupInstance;
        /// <summary>
        /// Re-read from PopupInstance on every ShowPopup call, so it follows whichever instance is
        /// current.
        /// </summary>
        UIGeneralPopup _generalPopup;

        /// <summary>
        /// An assigned popup is hidden here so that it does not appear before the first ShowPopup
        /// call.
        /// </summary>
        void Start()
        {
            if (PopupInstance != null)
                PopupInstance.SetActive(false);
        }

        /// <summary>
        /// Each call replaces both callbacks, so only the most recent pair stays attached; a null
        /// callback is stored as given. The third argument passed to Show is the fixed string "OK".
        /// </summary>
        public void ShowPopup(string title, string content, System.Action callbackPositive, System.Action callbackNegative)
        {
            if (PopupInstance == null)
            {
                // The popup is built only once. Later calls skip this block and reuse the same
                // instance.
                PopupInstance = Instantiate(PopupPrefab, Vector3.zero, Quaternion.identity);
                // The active scene must contain a GameObject named Canvas; otherwise
                // GameObject.Find returns null and SetParent on the next line throws.
                GameObject canvas = GameObject.Find("Canvas");
                // SetParent keeps the world position by default, so the line below resets the
                // anchored position to zero to place the popup at its anchors inside the canvas.
                PopupInstance.transform.SetParent(canvas.transform);
                PopupInstance.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            }
            // Taken from the instance whether it was built above or placed in the scene.
            _generalPopup = PopupInstance.GetComponent<UIGeneralPopup>();
            _generalPopup.OnPositiveAction = callbackPositive;
            _generalPopup.OnNegativeAction = callbackNegative;
            _generalPopup.Show(title, content, "OK");
        }
    }
}

namespace SellaVan
{
    /// <summary>
    /// All wiring happens in Start, so the serialized references must be set before the scene
    /// starts. Most listener setup checks for null, but Update, the sound handling in Start and
    /// several handlers use their menus and icon directly, so those references must be assigned.
    /// </summary>
    public class MainMenuManager : MonoBehaviour
    {
        /// <summary>
        /// Every path that starts a game loads this scene by name, so it has to be in the build
        /// settings for SceneManager.LoadScene.
        /// </summary>
        [Header("Gameplay")]
        public string GameSceneName = "Game";

        public Button PlayButton;
        public Button GooglePlayButton;
        [Header("Google Play")]
        public GameObject GooglePlayMenu;
        public Button LeaderboardButton;
        public Button AchievementButton;
        public Button LogoutButton;
        [Header("Difficulty Menu")]
        public GameObject DifficultyMenu;
        public Button RelaxEasyButton;
        public Button RelaxHardButton;
        public Button RelaxContinueButton;
        public Button TimeEasyButton;
        public Button TimeHardButton;
        public Button TimeContinueButton;
        [Header("Confirmation Menu")]
        public GameObject ConfirmationMenu;
        public Button NewGameConfirmation;
        public Button ContinueConfirmation;
        [Header("Help Menu")]
        public GameObject HelpMenu;
        public Button HelpButton;
        [Header("Quit Menu")]
        public GameObject QuitConfirmationMenu;
        public Button QuitButton;
        [Header("Rate Menu")]
        public GameObject RateMenu;
        public Button RateNowButton;
        public Button RateLaterButton;
        public Button NoRateButton;
        [Header("Score")]
        public Text HiScoreText;
        public Text LastTryText;
        [Header("Audio")]
        AudioManager _audioManager;
        public Button SoundButton;
        public GameObject SoundOffIcon;
        bool _isMute;

        /// <summary>
        /// Found in Start; its RateNow, RateLater and RateNever methods become the listeners of the
        /// three rate buttons.
        /// </summary>
        RateManager _rateManager;

        /// <summary>
        /// Carries the sign-in result from the Authenticate callback to OnAuthCompleteInternal,
        /// which runs later through RunOnGameThread.
        /// </summary>
        bool _authResult;

        /// <summary>
        /// Only logs warnings for unassigned references and changes nothing. A missing reference
        /// shows up later as a skipped listener, or as an exception where Start or a handler uses
        /// the field directly.
        /// </summary>
        void Awake()
        {
            if (PlayButton == null)
                Debug.LogWarning("MainMenuManager - PlayButton variable is not assigned");
            if (GooglePlayButton == null)
                Debug.LogWarning("MainMenuManager - GooglePlayButton variable is not assigned");
            if (GooglePlayMenu == null)
                Debug.LogWarning("MainMenuManager - GooglePlayMenu variable is not assigned");
            if (LeaderboardButton == null)
                Debug.LogWarning("MainMenuManager - LeaderboardButton variable is not assigned");
            if (AchievementButton == null)
                Debug.LogWarning("MainMenuManager - AchievementButton variable is not assigned");
            if (LogoutButton == null)
                Debug.LogWarning("MainMenuManager - LogoutButton variable is not assigned");
            if (DifficultyMenu == null)
                Debug.LogWarning("MainMenuManager - DifficultyMenu variable is not assigned");
            if (RelaxEasyButton == null)
                Debug.LogWarning("MainMenuManager - RelaxEasyButton variable is not assigned");
            if (RelaxHardButton == null)
                Debug.LogWarning("MainMenuManager - RelaxHardButton variable is not assigned");
            if (RelaxContinueButton == null)
                Debug.LogWarning("MainMenuManager - RelaxContinueButton variable is not assigned");
            if (TimeEasyButton == null)
                Debug.LogWarning("MainMenuManager - TimeEasyButton variable is not assigned");
            if (TimeHardButton == null)
                Debug.LogWarning("MainMenuManager - TimeHardButton variable is not assigned");
            if (TimeContinueButton == null)
                Debug.LogWarning("MainMenuManager - TimeContinueButton variable is not assigned");
            if (ConfirmationMenu == null)
                Debug.LogWarning("MainMenuManager - ConfirmationMenu variable is not assigned");
            if (NewGameConfirmation == null)
                Debug.LogWarning("MainMenuManager - NewGameConfirmation variable is not assigned");
            if (ContinueConfirmation == null)
                Debug.LogWarning("MainMenuManager - ContinueConfirmation variable is not assigned");
            if (HelpMenu == null)
                Debug.LogWarning("MainMenuManager - HelpMenu variable is not assigned");
            if (HelpButton == null)
                Debug.LogWarning("MainMenuManager - HelpButton variable is not assigned");
            if (QuitConfirmationMenu == null)
                Debug.LogWarning("MainMenuManager - QuitConfirmationMenu variable is not assigned");
            if (QuitButton == null)
                Debug.LogWarning("MainMenuManager - QuitButton variable is not assigned");
            if (RateMenu == null)
                Debug.LogWarning("MainMenuManager - RateMenu variable is not assigned");
            if (RateNowButton == null)
                Debug.LogWarning("MainMenuManager - RateNowButton variable is not assigned");
            if (RateLaterButton == null)
                Debug.LogWarning("MainMenuManager - RateLaterButton variable is not assigned");
            if (NoRateButton == null)
                Debug.LogWarning("MainMenuManager - NoRateButton variable is not assigned");
            if (HiScoreText == null)
                Debug.LogWarning("MainMenuManager - HiScoreText variable is not assigned");
            if (LastTryText == null)
                Debug.LogWarning("MainMenuManager - LastTryText variable is not assigned");
            if (SoundButton == null)
                Debug.LogWarning("MainMenuManager - SoundButton variable is not assigned");
            if (SoundOffIcon == null)
                Debug.LogWarning("MainMenuManager - SoundOffIcon variable is not assigned");
        }

        void Start()
        {
            // Set up before any sign-in request, because the Authenticate callback hands its
            // follow-up to PlayGamesHelperObject.RunOnGameThread.
            PlayGamesHelperObject.CreateObject();

            _audioManager = FindObjectOfType<AudioManager>();

            // IsMute is a plain PlayerPrefs int. A value of 0 plays the menu music and hides the
            // sound-off icon; any other value pauses the music and shows the icon. On a first run
            // the key is missing, so 0 is written and sound starts on.
            if (PlayerPrefs.HasKey("IsMute"))
            {
                if (PlayerPrefs.GetInt("IsMute") == 0)
                {
                    SoundOffIcon.SetActive(false);
                    _audioManager.PlayMainMenu();
                }
                else
                {
                    SoundOffIcon.SetActive(true);
                    _audioManager.PauseMainMenu();
                }
            }
            else
            {
                SoundOffIcon.SetActive(false);
                PlayerPrefs.SetInt("IsMute", 0);
                _audioManager.PlayMainMenu();
            }

            // Each wired button gets its own action listener and also OnButtonPressed for the
            // shared click sound.
            if (PlayButton != null)
            {
                PlayButton.onClick.AddListener(OnPlayButtonClicked);
                PlayButton.onClick.AddListener(OnButtonPressed);
            }

            // Sub-menus are switched off here, so the scene may be saved with them open; later,
            // Update and the handlers open and close them.
            if (GooglePlayMenu != null)
                GooglePlayMenu.SetActive(false);
            if (GooglePlayButton != null)
            {
                GooglePlayButton.onClick.AddListener(OnGPGButtonClicked);
                GooglePlayButton.onClick.AddListener(OnButtonPressed);
            }

            if (GooglePlayMenu != null)
                GooglePlayMenu.SetActive(false);
            if (LeaderboardButton != null)
            {
                LeaderboardButton.onClick.AddListener(OnLeaderboardClicked);
                LeaderboardButton.onClick.AddListener(OnButtonPressed);
            }
            if (AchievementButton != null)
            {
                AchievementButton.onClick.AddListener(OnAchievementClicked);
                AchievementButton.onClick.AddListener(OnButtonPressed);
            }
            if (LogoutButton != null)
            {
                LogoutButton.onClick.AddListener(OnLogoutClicked);
                LogoutButton.onClick.AddListener(OnButtonPressed);
            }

            if (DifficultyMenu != null)
                DifficultyMenu.SetActive(false);
            if (RelaxEasyButton != null)
            {
                RelaxEasyButton.onClick.AddListener(OnRelaxEasyClicked);
                RelaxEasyButton.onClick.AddListener(OnButtonPressed);
            }
            if (RelaxHardButton != null)
            {
                RelaxHardButton.onClick.AddListener(OnRelaxHardClicked);
                RelaxHardButton.onClick.AddListener(OnButtonPressed);
            }
            if (RelaxContinueButton != null)
            {
                RelaxContinueButton.onClick.AddListener(OnRelaxContinueClicked);
                RelaxContinueButton.onClick.AddListener(OnButtonPressed);
            }
            if (TimeEasyButton != null)
            {
                TimeEasyButton.onClick.AddListener(OnTimeEasyClicked);
                TimeEasyButton.onClick.AddListener(OnButtonPressed);
            }
            if (TimeHardButton != null)
            {
                TimeHardButton.onClick.AddListener(OnTimeHardClicked);
                TimeHardButton.onClick.AddListener(OnButtonPressed);
            }
            if (TimeContinueButton != null)
            {
                TimeContinueButton.onClick.AddListener(OnTimeContinueClicked);
                TimeContinueButton.onClick.AddListener(OnButtonPressed);
            }

            if (ConfirmationMenu != null)
                ConfirmationMenu.SetActive(false);
            if (NewGameConfirmation != null)
            {
                NewGameConfirmation.onClick.AddListener(NewGameConfirmationClicked);
                NewGameConfirmation.onClick.AddListener(OnButtonPressed);
            }
            if (ContinueConfirmation != null)
            {
                ContinueConfirmation.onClick.AddListener(ContinueConfirmationClicked);
                ContinueConfirmation.onClick.AddListener(OnButtonPressed);
            }

            if (HelpMenu != null)
                HelpMenu.SetActive(false);
            if (HelpButton != null)
            {
                HelpButton.onClick.AddListener(HelpClicked);
                HelpButton.onClick.AddListener(OnButtonPressed);
            }

            if (QuitConfirmationMenu != null)
                QuitConfirmationMenu.SetActive(false);
            if (QuitButton != null)
            {
                QuitButton.onClick.AddListener(QuitGame);
                QuitButton.onClick.AddListener(OnButtonPressed);
            }

            // A RateManager must exist in the scene whenever a rate button is assigned, because
            // its methods are taken from _rateManager to build the listeners below.
            _rateManager = FindObjectOfType<RateManager>();
            if (RateMenu != null)
                RateMenu.SetActive(false);
            if (RateNowButton != null)
            {
                RateNowButton.onClick.AddListener(_rateManager.RateNow);
                RateNowButton.onClick.AddListener(OnButtonPressed);
            }
            if (RateLaterButton != null)
            {
                RateLaterButton.onClick.AddListener(_rateManager.RateLater);
                RateLaterButton.onClick.AddListener(OnButtonPressed);
            }
            if (NoRateButton != null)
            {
                NoRateButton.onClick.AddListener(_rateManager.RateNever);
                NoRateButton.onClick.AddListener(OnButtonPressed);
            }

            if (SoundButton != null)
            {
                SoundButton.onClick.AddListener(OnSoundClicked);
                SoundButton.onClick.AddListener(OnButtonPressed);
            }

            // Scores are read from ObscuredPrefs. A missing key is written as 0 so that later
            // reads find it, and the label shows 0.
            if (HiScoreText != null)
            {
                if (ObscuredPrefs.HasKey("HiScore"))
                {
                    HiScoreText.text = "" + ObscuredPrefs.GetInt("HiScore");
                }
                else
                {
                    ObscuredPrefs.SetInt("HiScore", 0);
                    HiScoreText.text = "0";
                }
            }
            if (LastTryText != null)
            {
                if (ObscuredPrefs.HasKey("LastTry"))
                {
                    LastTryText.text = "" + ObscuredPrefs.GetInt("LastTry");
                }
                else
                {
                    ObscuredPrefs.SetInt("LastTry", 0);
                    LastTryText.text = "0";
                }
            }

            // Runs after all listeners and the starting state of every menu have been set.
            RateManager.TryTriggerRate();
        }

        /// <summary>
        /// Escape closes one layer at a time in a fixed order: confirmation, difficulty, help,
        /// Google Play, then quit confirmation. With none of them open it opens the quit
        /// confirmation, and the next press closes it again. For example, with the difficulty and
        /// confirmation menus both open, the first press closes the confirmation and the second
        /// closes the difficulty menu. All five menus must be assigned, since none is checked for
        /// null here.
        /// </summary>
        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (ConfirmationMenu.activeInHierarchy)
                    ConfirmationMenu.SetActive(false);
                else if (DifficultyMenu.activeInHierarchy)
                    DifficultyMenu.SetActive(false);
                else if (HelpMenu.activeInHierarchy)
                    HelpMenu.SetActive(false);
                else if (GooglePlayMenu.activeInHierarchy)
                    GooglePlayMenu.SetActive(false);
                else if (QuitConfirmationMenu.activeInHierarchy)
                    QuitConfirmationMenu.SetActive(false);
                else
                    QuitConfirmationMenu.SetActive(true);
            }
        }

        /// <summary>
        /// Shared by every wired button, so a null _audioManager would make each click throw after
        /// its action has run.
        /// </summary>
        void OnButtonPressed()
        {
            _audioManager.PlayButtonPressed();
        }

        /// <summary>
        /// Toggles by reading the icon's active state, not the saved pref, so the icon decides the
        /// current state. The new state is written back to IsMute as 0 or 1, the values Start reads
        /// on the next launch.
        /// </summary>
        public void OnSoundClicked()
        {
            if (SoundOffIcon.activeInHierarchy)
            {
                SoundOffIcon.SetActive(false);
                PlayerPrefs.SetInt("IsMute", 0);
                _audioManager.PlayMainMenu();
            }
            else
            {
                SoundOffIcon.SetActive(true);
                PlayerPrefs.SetInt("IsMute", 1);
                _audioManager.PauseMainMenu();
            }
        }

        /// <summary>
        /// RateMenu appears 0.5 seconds after the call. The coroutine runs on this component, so
        /// the component must be active when this is called.
        /// </summary>
        public void ShowRateMenu()
        {
            StartCoroutine(DelayedRateMenu());
        }

        IEnumerator DelayedRateMenu()
        {
            // WaitForSeconds counts scaled time, so a Time.timeScale of 0 holds the menu back.
            yield return new WaitForSeconds(0.5f);
            RateMenu.SetActive(true);
        }

        void QuitGame()
        {
            Application.Quit();
        }

        void HelpClicked()
        {
            HelpMenu.SetActive(true);
        }

        /// <summary>
        /// Reached from the confirmation menu, which the difficulty handlers open only when the
        /// chosen mode already has a board save. IsOnTime, written by SetupGame just before,
        /// chooses which save is deleted: 0 deletes the Relax save, any other value the Time save.
        /// IsContinue stays 0 and Difficulty keeps the value SetupGame wrote.
        /// </summary>
        void NewGameConfirmationClicked()
        {
            if (ObscuredPrefs.GetInt("IsOnTime") == 0)
                RelaxSaveLoad.DeleteData();
            else
                TimeSaveLoad.DeleteData();

            SendStartGameAnalytic();

            SceneManager.LoadScene(GameSceneName);
        }

        /// <summary>
        /// Keeps the existing save: IsContinue is set to 1, replacing the 0 that SetupGame wrote,
        /// and the save for the current IsOnTime mode is loaded. Difficulty still holds the value
        /// of the button just pressed, and that is the value the analytic event reports.
        /// </summary>
        void ContinueConfirmationClicked()
        {
            ObscuredPrefs.SetInt("IsContinue", 1);

            if (ObscuredPrefs.GetInt("IsOnTime") == 0)
            {
                RelaxSaveLoad.LoadData();

                SendStartGameAnalytic();

                SceneManager.LoadScene(GameSceneName);
            }
            else
            {
                TimeSaveLoad.LoadData();

                SendStartGameAnalytic();

                SceneManager.LoadScene(GameSceneName);
            }
        }

        /// <summary>
        /// Continues only when a BoardSaveRelax key exists; otherwise it only logs and the menu
        /// stays as it is. It sets IsContinue and IsOnTime itself but leaves Difficulty at its last
        /// stored value, which SendStartGameAnalytic then reports.
        /// </summary>
        void OnRelaxContinueClicked()
        {
            if (ObscuredPrefs.HasKey("BoardSaveRelax"))
            {
                RateManager.GameTriedOnce();

                ObscuredPrefs.SetInt("IsContinue", 1);
                ObscuredPrefs.SetInt("IsOnTime", 0);
                RelaxSaveLoad.LoadData();

                SendStartGameAnalytic();

                SceneManager.LoadScene(GameSceneName);
            }
            else
                Debug.Log("No save for Relax exist");
        }

        /// <summary>
        /// Same flow as the Relax continue path, but it checks BoardSaveTime, sets IsOnTime to 1
        /// and loads through TimeSaveLoad.
        /// </summary>
        void OnTimeContinueClicked()
        {
            if (ObscuredPrefs.HasKey("BoardSaveTime"))
            {
                RateManager.GameTriedOnce();

                ObscuredPrefs.SetInt("IsContinue", 1);
                ObscuredPrefs.SetInt("IsOnTime", 1);
                TimeSaveLoad.LoadData();

                SendStartGameAnalytic();

                SceneManager.LoadScene(GameSceneName);
            }
            else
                Debug.Log("No save for Time exist");
        }

        /// <summary>
        /// Only opens the difficulty menu; the mode and difficulty are chosen by the buttons inside
        /// it.
        /// </summary>
        void OnPlayButtonClicked()
        {
            if (DifficultyMenu != null)
                DifficultyMenu.SetActive(true);
        }

        /// <summary>
        /// Stores the three start flags that the confirmation handlers and SendStartGameAnalytic
        /// read. For example, Time Hard calls SetupGame(0, 1, 1), leaving IsContinue 0, Difficulty
        /// 1 and IsOnTime 1. GameTriedOnce runs here, before the save check, so it also runs when
        /// the player then leaves the confirmation menu with Escape.
        /// </summary>
        void SetupGame(int _isContinue, int _difficulty, int _isOnTime)
        {
            RateManager.GameTriedOnce();

            ObscuredPrefs.SetInt("IsContinue", _isContinue);
            ObscuredPrefs.SetInt("Difficulty", _difficulty);
            ObscuredPrefs.SetInt("IsOnTime", _isOnTime);
        }

        /// <summary>
        /// The flags are written before the save check so that the confirmation handlers can read
        /// the mode and difficulty. Without a BoardSaveRelax key, RelaxSaveLoad.DeleteData still
        /// runs before the scene loads; with one, the choice goes to ConfirmationMenu.
        /// </summary>
        void OnRelaxEasyClicked()
        {
            SetupGame(0, 0, 0);

            if (!ObscuredPrefs.HasKey("BoardSaveRelax"))
            {
                RelaxSaveLoad.DeleteData();

                SendStartGameAnalytic();

                SceneManager.LoadScene(GameSceneName);
            }
            else
            {
                ConfirmationMenu.SetActive(true);
            }
        }

        /// <summary>
        /// Same as Relax Easy with Difficulty 1.
        /// </summary>
        void OnRelaxHardClicked()
        {
            SetupGame(0, 1, 0);

            if (!ObscuredPrefs.HasKey("BoardSaveRelax"))
            {
                RelaxSaveLoad.DeleteData();

                SendStartGameAnalytic();

                SceneManager.LoadScene(GameSceneName);
            }
            else
            {
                ConfirmationMenu.SetActive(true);
            }
        }

        /// <summary>
        /// Time mode variant: IsOnTime is 1, and the check and the delete use BoardSaveTime and
        /// TimeSaveLoad.
        /// </summary>
        void OnTimeEasyClicked()
        {
            SetupGame(0, 0, 1);

            if (!ObscuredPrefs.HasKey("BoardSaveTime"))
            {
                TimeSaveLoad.DeleteData();

                SendStartGameAnalytic();

                SceneManager.LoadScene(GameSceneName);
            }
            else
            {
                ConfirmationMenu.SetActive(true);
            }
        }

        /// <summary>
        /// Time mode with Difficulty 1; otherwise identical to Time Easy.
        /// </summary>
        void OnTimeHardClicked()
        {
            SetupGame(0, 1, 1);

            if (!ObscuredPrefs.HasKey("BoardSaveTime"))
            {
                TimeSaveLoad.DeleteData();

                SendStartGameAnalytic();

                SceneManager.LoadScene(GameSceneName);
            }
            else
            {
                ConfirmationMenu.SetActive(true);
            }
        }

        /// <summary>
        /// Reads the flags back from ObscuredPrefs, so it must run after they are written and
        /// before the scene load. IsNewGame is true only when IsContinue is 0, and IsTimeAttack is
        /// true only when IsOnTime is exactly 1. For example, Relax Hard on a fresh board sends
        /// IsNewGame true, Difficulty 1 and IsTimeAttack false.
        /// </summary>
        void SendStartGameAnalytic()
        {
            string eventName = "StartGame";
            var customData = new Dictionary<string, object>();
            customData.Add("IsNewGame", ObscuredPrefs.GetInt("IsContinue") == 0);
            customData.Add("Difficulty", ObscuredPrefs.GetInt("Difficulty"));
            customData.Add("IsTimeAttack", ObscuredPrefs.GetInt("IsOnTime") == 1);
            Analytics.CustomEvent(eventName, customData);
        }

        /// <summary>
        /// A signed-in user goes straight to the Google Play menu. Otherwise sign-in starts, and
        /// nothing in this class opens the menu when it succeeds, so the player presses the button
        /// again.
        /// </summary>
        void OnGPGButtonClicked()
        {
            if (Social.localUser.authenticated)
            {
                if (GooglePlayMenu != null)
                    GooglePlayMenu.SetActive(true);
            }
            else
                Social.localUser.Authenticate((bool success) =>
                {
                    // The result is kept in a field because RunOnGameThread takes an action with
                    // no parameters, and OnAuthCompleteInternal reads the result back from that
                    // field.
                    _authResult = success;
                    PlayGamesHelperObject.RunOnGameThread(OnAuthCompleteInternal);
                });
        }

        /// <summary>
        /// On success it sets autologin to 1 and skiplogin to 0. A failure writes no prefs but
        /// still reaches OnAuthComplete(false).
        /// </summary>
        void OnAuthCompleteInternal()
        {
            bool success = _authResult;
            if (success)
            {
                ObscuredPrefs.SetInt("autologin", 1);
                ObscuredPrefs.SetInt("skiplogin", 0);
            }
            OnAuthComplete(success);
        }

        void OnLeaderboardClicked()
        {
            Social.ShowLeaderboardUI();
        }

        void OnAchievementClicked()
        {
            Social.ShowAchievementsUI();
        }

        /// <summary>
        /// Signs out through PlayGamesPlatform directly and sets autologin to 0, leaving skiplogin
        /// unchanged; the Google Play menu then closes and the OnLogoutComplete hook runs last.
        /// </summary>
        void OnLogoutClicked()
        {
            GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
            ObscuredPrefs.SetInt("autologin", 0);
            GooglePlayMenu.SetActive(false);
            OnLogoutComplete();
        }

        /// <summary>
        /// Empty hooks for subclasses: OnAuthComplete receives the sign-in result through the
        /// RunOnGameThread path, and OnLogoutComplete runs after the Google Play menu closes.
        /// </summary>
        public virtual void OnAuthComplete(bool success) { }
        public virtual void OnLogoutComplete() { }
    }
}
