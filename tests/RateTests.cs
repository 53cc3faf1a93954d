/*
 * Tests the rate prompt's timing and its three choices by running scripts of waits, clicks and
 * shows, then checking the RateMenu state at given output slots. Each test reuses one folder
 * across its runs, so a later run sees what earlier runs left behind.
 */
using Xunit;
using static Example;

public class RateTests
{
    const string PlayAGame = "click PlayButton; click RelaxEasyButton";
    /// <summary>
    /// Checks the menu twice, at 0.4 and then 0.4 + 0.2 = 0.6 seconds, bracketing the half-second
    /// point.
    /// </summary>
    const string ShowLater = "wait 0.4; show RateMenu; wait 0.2; show RateMenu";

    [Fact]
    public void PromptComesHalfASecondIntoTheStartAfterAGame()
    {
        string folder = Folder();
        string[] o = Run("wait 1; show RateMenu; " + PlayAGame, folder);
        Assert.StartsWith("RateMenu: inactive", Seen(o[2], "RateMenu"));
        o = Run(ShowLater, folder);
        Assert.StartsWith("RateMenu: inactive", Seen(o[2], "RateMenu"));
        Assert.StartsWith("RateMenu: active", Seen(o[4], "RateMenu"));
    }

    [Fact]
    public void LaterAsksAgainOnlyAfterAnotherGame()
    {
        // Seeded as if a game was already tried, so the prompt can appear in the first run.
        string folder = Folder("IsGameTried=1\n");
        string[] o = Run("wait 0.6; click RateLaterButton; show RateMenu", folder);
        Assert.StartsWith("RateMenu: inactive", Seen(o[3], "RateMenu"));
        o = Run("wait 1; show RateMenu; " + PlayAGame, folder);
        Assert.StartsWith("RateMenu: inactive", Seen(o[2], "RateMenu"));
        o = Run(ShowLater, folder);
        Assert.StartsWith("RateMenu: active", Seen(o[4], "RateMenu"));
    }

    [Theory]
    [InlineData("RateNowButton", "Application.OpenURL https://example.com/store/rate-this-game\n")]
    [InlineData("NoRateButton", "")]
    public void NowAndNeverEndThePromptForGood(string button, string opened)
    {
        string folder = Folder("IsGameTried=1\n");
        // Both buttons must reach the same end state; only RateNowButton also opens a link before
        // the button sound.
        string[] o = Run("wait 0.6; click " + button + "; show RateMenu; " + PlayAGame, folder);
        Assert.Equal(opened + "SFXPlayer: PlayOneShot ButtonPressed\n", o[2]);
        Assert.StartsWith("RateMenu: inactive", Seen(o[3], "RateMenu"));
        // A later run, after the game played above, still shows no prompt, so the choice lasts.
        o = Run("wait 1; show RateMenu", folder);
        Assert.StartsWith("RateMenu: inactive", Seen(o[2], "RateMenu"));
    }
}
