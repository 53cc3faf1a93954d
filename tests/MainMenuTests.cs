/*
 * Runs the main menu against prefs files written by hand and checks what start-up shows, how the
 * sound, play, difficulty, continue and confirmation buttons change the stored prefs and load the
 * game, and how escape closes panels from the top down. BoardSaveRelax and BoardSaveTime hold a
 * saved board for each mode; prefs are read after the process has ended.
 */
using Xunit;
using static Example;

public class MainMenuTests
{
    /// <summary>
    /// The six panels that start-up hides; the escape test opens four of them in turn.
    /// </summary>
    const string Panels = "GooglePlayMenu DifficultyMenu ConfirmationMenu HelpMenu QuitConfirmationMenu RateMenu";

    [Fact]
    public void StartUpShowsTheStoredScoresPlaysMusicAndHidesThePanels()
    {
        string folder = Folder("HiScore=120\nLastTry=45\n");
        string[] o = Run("show Canvas", folder);
        Assert.Contains("BGMPlayer: Play, clip MainMenuMusic, playing True", o[0]);
        // Start-up prints no warning even though IsMute is absent, and then stores IsMute=0.
        Assert.DoesNotContain("Warning", o[0]);
        Assert.EndsWith("text \"120\"", Seen(o[1], "HiScoreText"));
        Assert.EndsWith("text \"45\"", Seen(o[1], "LastTryText"));
        Assert.StartsWith("SoundOffIcon: inactive", Seen(o[1], "SoundOffIcon"));
        foreach (string panel in Panels.Split(' '))
            Assert.StartsWith(panel + ": inactive", Seen(o[1], panel));
        Assert.Contains("IsMute=0", Prefs(folder));
    }

    [Fact]
    public void StartUpWithoutScoresShowsAndWritesZero()
    {
        string folder = Folder();
        string[] o = Run("show HiScoreText; show LastTryText", folder);
        Assert.EndsWith("text \"0\"", Seen(o[1], "HiScoreText"));
        Assert.EndsWith("text \"0\"", Seen(o[2], "LastTryText"));
        // With no scores stored, zero is both shown and written back.
        Assert.Contains("HiScore=0", Prefs(folder));
        Assert.Contains("LastTry=0", Prefs(folder));
    }

    [Fact]
    public void SoundButtonMutesAndUnmutesAndTheChoiceLasts()
    {
        string folder = Folder("IsMute=0\n");
        string[] o = Run("click SoundButton; show SoundOffIcon", folder);
        Assert.Contains("BGMPlayer: Pause, clip MainMenuMusic, playing False", o[1]);
        Assert.StartsWith("SoundOffIcon: active", Seen(o[2], "SoundOffIcon"));
        Assert.Contains("IsMute=1", Prefs(folder));

        // The second run starts muted, so start-up itself pauses the menu music in block 0;
        // unmuting plays it again along with the button sound.
        o = Run("show SoundOffIcon; click SoundButton; show SoundOffIcon", folder);
        Assert.Contains("BGMPlayer: Pause, clip MainMenuMusic, playing False", o[0]);
        Assert.StartsWith("SoundOffIcon: active", Seen(o[1], "SoundOffIcon"));
        Assert.Contains("BGMPlayer: Play, clip MainMenuMusic, playing True", o[2]);
        Assert.Contains("SFXPlayer: PlayOneShot ButtonPressed", o[2]);
        Assert.StartsWith("SoundOffIcon: inactive", Seen(o[3], "SoundOffIcon"));
        Assert.Contains("IsMute=0", Prefs(folder));
    }

    // The other mode's save is there, and must not lead to the confirmation.
    [Theory]
    [InlineData("RelaxEasyButton", 0, 0, "BoardSaveTime")]
    [InlineData("RelaxHardButton", 1, 0, "BoardSaveTime")]
    [InlineData("TimeEasyButton", 0, 1, "BoardSaveRelax")]
    [InlineData("TimeHardButton", 1, 1, "BoardSaveRelax")]
    public void NewGameWithoutASaveStoresTheChoiceAndLoadsTheGame(string button, int difficulty, int isOnTime, string otherSave)
    {
        // Only the other mode's save is written, so the chosen mode has none and the game loads at
        // once.
        string folder = Folder(otherSave + "=saved board\n");
        string[] o = Run("click PlayButton; show DifficultyMenu; click " + button, folder);
        Assert.StartsWith("DifficultyMenu: active", Seen(o[2], "DifficultyMenu"));
        // The exact block fixes the order: the analytics event, then the scene load, then the
        // button sound.
        Assert.Equal("Analytics StartGame IsNewGame=True, Difficulty=" + difficulty + ", IsTimeAttack=" + (isOnTime == 1) + "\n"
            + "SceneManager.LoadScene Game\nSFXPlayer: PlayOneShot ButtonPressed\n", o[3]);
        string prefs = Prefs(folder);
        // IsContinue, Difficulty and IsOnTime are stored one after another in this order, with
        // Difficulty 0 for easy and 1 for hard, and IsOnTime 1 for the time buttons.
        Assert.Contains("IsContinue=0\nDifficulty=" + difficulty + "\nIsOnTime=" + isOnTime, prefs);
        Assert.Contains(otherSave + "=saved board", prefs);
    }

    [Theory]
    [InlineData("RelaxHardButton", "BoardSaveRelax", "False")]
    [InlineData("TimeEasyButton", "BoardSaveTime", "True")]
    public void ASavedBoardAsksFirstAndContinueResumesIt(string button, string save, string isTimeAttack)
    {
        string folder = Folder(save + "=saved board\n");
        // With the chosen mode's save present, the difficulty button loads nothing and opens the
        // confirmation; continuing then loads the game as not new and keeps the save.
        string[] o = Run("click PlayButton; click " + button + "; show ConfirmationMenu; click ContinueConfirmation", folder);
        Assert.DoesNotContain("LoadScene", o[2]);
        Assert.StartsWith("ConfirmationMenu: active", Seen(o[3], "ConfirmationMenu"));
        Assert.StartsWith("Analytics StartGame IsNewGame=False, Difficulty=" + (button.Contains("Hard") ? 1 : 0) + ", IsTimeAttack=" + isTimeAttack + "\nSceneManager.LoadScene Game", o[4]);
        Assert.Contains("IsContinue=1", Prefs(folder));
        Assert.Contains(save + "=saved board", Prefs(folder));
    }

    [Fact]
    public void NewGameConfirmationDeletesTheSaveAndStartsANewGame()
    {
        // Both saves exist, and a new time game removes only the time save.
        string folder = Folder("BoardSaveTime=saved board\nBoardSaveRelax=saved board\n");
        string[] o = Run("click PlayButton; click TimeHardButton; click NewGameConfirmation", folder);
        Assert.StartsWith("Analytics StartGame IsNewGame=True, Difficulty=1, IsTimeAttack=True\nSceneManager.LoadScene Game", o[3]);
        Assert.DoesNotContain("BoardSaveTime", Prefs(folder));
        Assert.Contains("BoardSaveRelax", Prefs(folder));
    }

    [Theory]
    [InlineData("RelaxContinueButton", "BoardSaveRelax", "IsOnTime=0", "Relax")]
    [InlineData("TimeContinueButton", "BoardSaveTime", "IsOnTime=1", "Time")]
    public void ContinueButtonsResumeTheirOwnModeOnlyWhenSaved(string button, string save, string isOnTime, string mode)
    {
        string other = save == "BoardSaveRelax" ? "BoardSaveTime" : "BoardSaveRelax";
        string folder = Folder(other + "=saved board\n");
        // First with only the other mode's save, where the button just logs that none exists, then
        // with its own save, where it resumes that mode.
        string[] o = Run("click PlayButton; click " + button, folder);
        Assert.Equal("No save for " + mode + " exist\nSFXPlayer: PlayOneShot ButtonPressed\n", o[2]);

        folder = Folder(save + "=saved board\n");
        o = Run("click PlayButton; click " + button, folder);
        Assert.Contains("IsNewGame=False", o[2]);
        Assert.Contains("SceneManager.LoadScene Game", o[2]);
        Assert.Contains("IsContinue=1", Prefs(folder));
        Assert.Contains(isOnTime, Prefs(folder));
    }

    [Fact]
    public void EscapeClosesTheTopmostPanelThenAsksToQuit()
    {
        // The clicks open four panels: sign-in takes two clicks around a wait, and RelaxEasyButton
        // with a relax save brings up the confirmation; six escapes follow, each with a short wait
        // before its show.
        string[] o = Run("click GooglePlayButton; wait 0.05; click GooglePlayButton; click HelpButton; click PlayButton; click RelaxEasyButton; "
            + "key escape; wait 0.02; show Canvas; key escape; wait 0.02; show Canvas; key escape; wait 0.02; show Canvas; key escape; wait 0.02; show Canvas; "
            + "key escape; wait 0.02; show Canvas; key escape; wait 0.02; show Canvas", Folder("BoardSaveRelax=saved board\n"));
        string[] order = { "ConfirmationMenu", "DifficultyMenu", "HelpMenu", "GooglePlayMenu" };
        for (int step = 0; step < order.Length; step++)
        {
            // The first four escapes are shown in blocks 9, 12, 15 and 18; after escape number
            // step + 1 the panels up to order[step] are closed and the rest still open.
            string shown = o[9 + 3 * step];
            for (int i = 0; i < order.Length; i++)
                Assert.StartsWith(order[i] + (i <= step ? ": inactive" : ": active"), Seen(shown, order[i]));
            Assert.StartsWith("QuitConfirmationMenu: inactive", Seen(shown, "QuitConfirmationMenu"));
        }
        // With all four closed, the fifth escape opens the quit confirmation (block 21) and the
        // sixth closes it (block 24).
        Assert.StartsWith("QuitConfirmationMenu: active", Seen(o[21], "QuitConfirmationMenu"));
        Assert.StartsWith("QuitConfirmationMenu: inactive", Seen(o[24], "QuitConfirmationMenu"));
    }

    [Fact]
    public void HelpOpensItsMenuAndQuitEndsTheGame()
    {
        // The first escape closes the help menu and the second brings up the quit confirmation
        // before QuitButton is clicked.
        string[] o = Run("click HelpButton; show HelpMenu; key escape; wait 0.02; key escape; wait 0.02; click QuitButton; show HelpMenu");
        Assert.StartsWith("HelpMenu: active", Seen(o[2], "HelpMenu"));
        Assert.StartsWith("Application.Quit\n", o[7]);
        // Only eight blocks come back because the process ends on Application.Quit, so the last
        // show never gets its prompt.
        Assert.Equal(8, o.Length);
    }
}
