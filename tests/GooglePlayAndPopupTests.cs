/*
 * Covers the Play Games button, with sign-in answered through Social, and the popup, built either
 * from a prefab under Canvas or placed in the scene. The first test runs twice in one folder, so
 * the second run starts from the prefs the first one left.
 */
using Xunit;
using static Example;

public class GooglePlayAndPopupTests
{
    [Fact]
    public void SignInThenLeaderboardAchievementsAndLogOut()
    {
        string folder = Folder();
        string[] o = Run("click GooglePlayButton", folder);
        Assert.Contains("Social: sign-in succeeded", o[1]);
        // The result is handled a frame later, on the game thread.
        Assert.DoesNotContain("autologin", Prefs(folder));

        // The first click only signs in, so the menu is still off in block 2; after a 0.02 s wait
        // the second click opens it (block 5), and after logout a further click signs in again
        // (block 10).
        o = Run("click GooglePlayButton; show GooglePlayMenu; wait 0.02; click GooglePlayButton; show GooglePlayMenu; "
            + "click LeaderboardButton; click AchievementButton; click LogoutButton; show GooglePlayMenu; click GooglePlayButton", folder);
        Assert.StartsWith("GooglePlayMenu: inactive", Seen(o[2], "GooglePlayMenu"));
        Assert.StartsWith("GooglePlayMenu: active", Seen(o[5], "GooglePlayMenu"));
        Assert.StartsWith("Social: leaderboard shown", o[6]);
        Assert.StartsWith("Social: achievements shown", o[7]);
        Assert.StartsWith("PlayGamesPlatform: signed out", o[8]);
        Assert.StartsWith("GooglePlayMenu: inactive", Seen(o[9], "GooglePlayMenu"));
        Assert.StartsWith("Social: sign-in succeeded", o[10]);
        Assert.Contains("autologin=0", Prefs(folder));
        Assert.Contains("skiplogin=0", Prefs(folder));
    }

    [Fact]
    public void AFailedSignInLeavesTheLoginFlagsAndThePanelAlone()
    {
        string folder = Folder("autologin=0\nskiplogin=1\n");
        // SIGN_IN=fail makes each sign-in refuse, so both clicks log a failure and the menu never
        // opens.
        string[] o = Run("click GooglePlayButton; wait 0.05; click GooglePlayButton; show GooglePlayMenu", folder, signIn: "fail");
        Assert.Contains("Social: sign-in failed", o[1]);
        Assert.Contains("Social: sign-in failed", o[3]);
        Assert.StartsWith("GooglePlayMenu: inactive", Seen(o[4], "GooglePlayMenu"));
        // The flags written by hand are still there, unchanged.
        Assert.Contains("autologin=0\nskiplogin=1", Prefs(folder));
    }

    [Fact]
    public void PopupFromThePrefabShowsUnderCanvasAndIsReused()
    {
        // Blocks 2 and 6 list Canvas, where the popup's line is indented as one of its children;
        // block 4 shows the popup off after its positive button.
        string[] o = Run("popup Start again? | Your progress will be lost.; show Canvas; click PositiveButton; show Popup(Clone); "
            + "popup Second | Other text; show Canvas; click NegativeButton");
        Assert.Contains("  Popup(Clone): active", o[2]);
        Assert.EndsWith("text \"Start again?\"", Seen(o[2], "TitleText"));
        Assert.EndsWith("text \"Your progress will be lost.\"", Seen(o[2], "ContentText"));
        Assert.EndsWith("text \"OK\"", Seen(o[2], "PositiveButtonText"));
        Assert.Equal("popup \"Start again?\": positive callback\n", o[3]);
        Assert.StartsWith("Popup(Clone): inactive", Seen(o[4], "Popup(Clone)"));
        // A single Popup match for the second popup means the first clone is reused rather than
        // another added.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(o[6], "Popup"));
        Assert.EndsWith("text \"Second\"", Seen(o[6], "TitleText"));
        Assert.Equal("popup \"Second\": negative callback\n", o[7]);
    }

    [Fact]
    public void PopupPlacedInTheSceneIsShownThroughShowPopup()
    {
        // With --popup-in-scene the scene's own Popup starts off, and the popup command prints
        // nothing itself.
        string[] o = Run("show Popup; popup Placed | In the scene; show Popup; click NegativeButton", args: "--popup-in-scene");
        Assert.StartsWith("Popup: inactive", Seen(o[1], "Popup"));
        Assert.Equal("", o[2]);
        Assert.StartsWith("Popup: active", Seen(o[3], "Popup"));
        Assert.EndsWith("text \"In the scene\"", Seen(o[3], "ContentText"));
        Assert.Equal("popup \"Placed\": negative callback\n", o[4]);
    }

    [Fact]
    public void ALaterShowReplacesTheCallbacksOfAnEarlierOne()
    {
        string[] o = Run("popup First | a; popup Second | b; click PositiveButton");
        // Block 3 is the click, and only the second popup's callback runs.
        Assert.Equal("popup \"Second\": positive callback\n", o[3]);
    }
}
