/*
 * Drives AnimationHandler through the running example and checks, by show at set moments, each
 * object's active state, scale, position, angle and alpha. Block i holds what the i-th command
 * printed, so the time of a show is the sum of the waits before it, as added up below; sounds are
 * read from the block of the call that starts an animation.
 */
using Xunit;
using static Example;

public class AnimationTests
{
    [Theory]
    [InlineData("false", "Relax", "Time")]
    [InlineData("true", "Time", "Relax")]
    public void LevelIntroFadesTheModesObjectsInAndHidesThem(string isOnTime, string mode, string otherMode)
    {
        // Shows fall at 0.1 s (block 3), 0.9 s (block 5) and 2.7 s (block 7); isOnTime chooses
        // which of the Time and Relax panels opens while the other stays off.
        string[] o = Run("call AnimationHandler StartLevelPlay 3 " + isOnTime + "; wait 0.1; show StartMenu; wait 0.8; show StartMenu; wait 1.8; show StartMenu");
        Assert.Contains("SFXPlayer: PlayOneShot CountDown", o[1]);
        // Before the 0.2 s delay the panel is on but clear, and the countdown items are at 0.
        Assert.EndsWith("alpha 0", Seen(o[3], mode + "Panel"));
        Assert.Contains("scale (0, 0)", Seen(o[3], "StartLevel0"));
        foreach (string name in new[] { "Panel", "Header", "HeaderText", "Text" })
            Assert.Contains("active, scale (1, 1), position (0, 0), angle 0, alpha 1", Seen(o[5], mode + name));
        Assert.EndsWith("text \"Level 3\"", Seen(o[5], mode + "Text"));
        Assert.StartsWith(otherMode + "Panel: inactive", Seen(o[5], otherMode + "Panel"));
        // At 0.9 s the first item has shrunk to 0.8 and hidden, and the second one is shrinking.
        Assert.StartsWith("StartLevel0: inactive, scale (0.8, 0.8)", Seen(o[5], "StartLevel0"));
        Assert.StartsWith("StartLevel1: active, scale (1.72, 1.72)", Seen(o[5], "StartLevel1"));
        // By 2.7 s the mode panel has closed and the third countdown item has ended the same way
        // as the first.
        Assert.StartsWith(mode + "Panel: inactive", Seen(o[7], mode + "Panel"));
        Assert.StartsWith("StartLevel2: inactive, scale (0.8, 0.8)", Seen(o[7], "StartLevel2"));
    }

    [Fact]
    public void LevelTransitionIsQuickerAndPlaysOnlyTheLastCountdownItem()
    {
        // Shows fall at 0.5 s (block 3) and 1.2 s (block 5); a transition sounds CountDownGo, and
        // by 0.5 s the first countdown item is already off while the third runs.
        string[] o = Run("call AnimationHandler LevelTransition 4 true; wait 0.5; show StartMenu; wait 0.7; show StartMenu");
        Assert.Contains("SFXPlayer: PlayOneShot CountDownGo", o[1]);
        Assert.EndsWith("alpha 1", Seen(o[3], "TimePanel"));
        Assert.EndsWith("text \"Level 4\"", Seen(o[3], "TimeText"));
        Assert.StartsWith("StartLevel0: inactive", Seen(o[3], "StartLevel0"));
        Assert.StartsWith("StartLevel2: active", Seen(o[3], "StartLevel2"));
        Assert.StartsWith("TimePanel: inactive", Seen(o[5], "TimePanel"));
    }

    [Fact]
    public void LevelClearOpensTheMenuTurnsTheStarsAndClosesAfterTwoSeconds()
    {
        // Shows fall at 0.5 s (blocks 3 and 4), 2.1 s (block 6) and 2.4 s (block 8).
        string[] o = Run("call AnimationHandler ClearLevelPlay; wait 0.5; show ClearMessage; show ClearMenu; wait 1.6; show ClearMenu; wait 0.3; show ClearMenu");
        Assert.Contains("SFXPlayer: PlayOneShot ClearLevel", o[1]);
        Assert.StartsWith("ClearMessage: active", Seen(o[3], "ClearMessage"));
        Assert.EndsWith("alpha 0", Seen(o[3], "ClearMessage"));
        Assert.StartsWith("ClearMenu: active, scale (1, 1)", Seen(o[4], "ClearMenu"));
        Assert.StartsWith("Stars0: active, scale (1, 1), position (0, 0), angle 90", Seen(o[4], "Stars0"));
        // At 2.1 s the menu is closing and the stars have turned to 180 and hidden.
        Assert.StartsWith("ClearMenu: active, scale (0.667, 1)", Seen(o[6], "ClearMenu"));
        Assert.StartsWith("Stars2: inactive, scale (1, 1), position (0, 0), angle 180", Seen(o[6], "Stars2"));
        // By 2.4 s the menu has closed to zero width, keeping its height of 1, and is off.
        Assert.StartsWith("ClearMenu: inactive, scale (0, 1)", Seen(o[8], "ClearMenu"));
    }

    [Fact]
    public void StarsTurnAFullCircleAndFromANegativeAngle()
    {
        // Stars0 is set to turn 0 to 360 and Stars1 -90 to 0 before ClearLevelPlay starts; shows
        // fall at 0.5 s (block 5) and 1.6 s (block 7).
        string[] o = Run("call Stars0 SetRotationChange 1 0 0.5 0 360; call Stars1 SetRotationChange 1 0 0.5 -90 0; "
            + "call AnimationHandler ClearLevelPlay; wait 0.5; show ClearMenu; wait 1.1; show ClearMenu");
        // Halfway, -90 to 0 stands at -45, which reads back as 315.
        Assert.StartsWith("Stars1: active, scale (1, 1), position (0, 0), angle 315", Seen(o[5], "Stars1"));
        Assert.StartsWith("Stars0: inactive", Seen(o[7], "Stars0"));
    }

    [Fact]
    public void ShuffleShowsTheCardsGathersTheBacksOnCardZeroAndSpreadsThemBack()
    {
        // Shows fall at 0.1, 1, 3.45 and 3.8 s (blocks 3, 5, 8 and 10); the clicks on CardsOpen1
        // at 1, 3.8 and 3.9 s are blocks 6, 11 and 13.
        string[] o = Run("call AnimationHandler ShuffleCard; wait 0.1; show GachaMenuOpen; wait 0.9; show GachaMenuOpen; click CardsOpen1; "
            + "wait 2.45; show GachaMenuClosed; wait 0.35; show GachaMenuClosed; click CardsOpen1; wait 0.1; click CardsOpen1");
        Assert.Contains("scale (0, 0)", Seen(o[3], "CardsOpen3"));
        Assert.StartsWith("CardsOpen3: active, scale (1, 1)", Seen(o[5], "CardsOpen3"));
        // No card opens during the shuffle.
        Assert.Equal("CardsOpen1 is not interactable\n", o[6]);
        Assert.DoesNotContain("Button", o[6]);
        // At 3.45 s every back stands on card 0; the three cards came from each side.
        for (int i = 0; i < 4; i++)
            Assert.StartsWith("CardsClosed" + i + ": active, scale (1, 1), position (0, 0)", Seen(o[8], "CardsClosed" + i));
        // By 3.8 s the backs of cards 1 to 3 are back at their own spread places.
        Assert.StartsWith("CardsClosed1: active, scale (1, 1), position (-200, 100)", Seen(o[10], "CardsClosed1"));
        Assert.StartsWith("CardsClosed2: active, scale (1, 1), position (200, 100)", Seen(o[10], "CardsClosed2"));
        Assert.StartsWith("CardsClosed3: active, scale (1, 1), position (0, -150)", Seen(o[10], "CardsClosed3"));
        Assert.Equal("CardsOpen1 is not interactable\n", o[11]);
        // At 3.9 s the click prints nothing, so the card no longer refuses it.
        Assert.Equal("", o[13]);
    }

    [Fact]
    public void ABackCutShortWhileGatheringStillSpreadsBackToItsPlace()
    {
        // Card 1's back hides at about 3.33 s, before its move right onto card 0 ends at 3.4 s.
        string[] o = Run("call AnimationHandler ShuffleCard; wait 3.12; call AnimationHandler OpenCard 1; wait 0.8; show CardsClosed1");
        // OpenCard 1 comes at 3.12 s, and the show at 3.92 s finds the back flipped to zero width
        // at its spread place, not on card 0.
        Assert.StartsWith("CardsClosed1: active, scale (0, 1), position (-200, 100)", Seen(o[5], "CardsClosed1"));
    }

    [Fact]
    public void OpeningACardFlipsItFirstThenTheOthersAndClosesEverything()
    {
        // Card 1 is clicked at 4 s; shows fall at 4.35 s (block 5), 4.85 s (block 7) and 7.15 s
        // (blocks 9 and 10).
        string[] o = Run("call AnimationHandler ShuffleCard; wait 4; click CardsOpen1; wait 0.35; show GachaMenuClosed; wait 0.5; show GachaMenuClosed; wait 2.3; show GachaMenuOpen; show BonusLabel");
        Assert.StartsWith("CardsClosed1: inactive", Seen(o[5], "CardsClosed1"));
        Assert.StartsWith("CardsClosed2: active", Seen(o[5], "CardsClosed2"));
        Assert.StartsWith("CardsClosed2: inactive", Seen(o[7], "CardsClosed2"));
        Assert.StartsWith("GachaMenuOpen: inactive", Seen(o[9], "GachaMenuOpen"));
        // By 7.15 s the open menu is off and the bonus label has closed to zero width.
        Assert.StartsWith("BonusLabel: inactive, scale (0, 1)", Seen(o[10], "BonusLabel"));
    }

    [Fact]
    public void TimesUpShowsTheMenuAndScalesTheMessage()
    {
        // Showing TimeUpMenu at 0.25 s also lists its TimeUpMessage, which is at double size then
        // and back to 1 by 0.75 s.
        string[] o = Run("call AnimationHandler TimesUpPlay; wait 0.25; show TimeUpMenu; wait 0.5; show TimeUpMessage");
        Assert.StartsWith("TimeUpMenu: active", Seen(o[3], "TimeUpMenu"));
        Assert.StartsWith("TimeUpMessage: active, scale (2, 2)", Seen(o[3], "TimeUpMessage"));
        Assert.StartsWith("TimeUpMessage: active, scale (1, 1)", Seen(o[5], "TimeUpMessage"));
    }
}
