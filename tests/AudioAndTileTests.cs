/*
 * Checks the audio manager's logged calls on the BGMPlayer and SFXPlayer sources, and one tile,
 * Card12, through the host's call, click and show commands. The sound effects test writes IsMute
 * into the prefs file first to choose whether effects are heard.
 */
using Xunit;
using static Example;

public class AudioAndTileTests
{
    [Fact]
    public void MusicSourceFollowsPlayPauseAndStop()
    {
        // Block 0 is start-up, which already plays the menu music; the nine calls fill blocks 1 to
        // 9 in order, and resuming the paused time music logs Play, not UnPause.
        string[] o = Run("call AudioManager PauseMainMenu; call AudioManager PlayRelaxGame; call AudioManager PauseRelaxGame; call AudioManager StopRelaxGame; "
            + "call AudioManager PlayTimeGame; call AudioManager PauseTimeGame; call AudioManager PlayTimeGame; call AudioManager StopTimeGame; call AudioManager PlayMainMenu");
        Assert.Contains("BGMPlayer: Play, clip MainMenuMusic, playing True", o[0]);
        Assert.Contains("BGMPlayer: Pause, clip MainMenuMusic, playing False", o[1]);
        Assert.Contains("BGMPlayer: Play, clip RelaxGameMusic, playing True", o[2]);
        Assert.Contains("BGMPlayer: Pause, clip RelaxGameMusic, playing False", o[3]);
        Assert.Contains("BGMPlayer: Stop, clip RelaxGameMusic, playing False", o[4]);
        Assert.Contains("BGMPlayer: Play, clip TimeGameMusic, playing True", o[5]);
        Assert.Contains("BGMPlayer: Pause, clip TimeGameMusic, playing False", o[6]);
        Assert.Contains("BGMPlayer: Play, clip TimeGameMusic, playing True", o[7]);
        Assert.Contains("BGMPlayer: Stop, clip TimeGameMusic, playing False", o[8]);
        Assert.Contains("BGMPlayer: Play, clip MainMenuMusic, playing True", o[9]);
    }

    [Theory]
    [InlineData("IsMute=0", true)]
    [InlineData("IsMute=1", false)]
    public void SoundEffectsPlayUnlessMuted(string prefs, bool heard)
    {
        // Before each colon is the suffix of the AudioManager method, after it the clip that
        // PlayOneShot names; they can differ, as Countdown plays CountDown.
        string[] effects = { "Countdown:CountDown", "CountDownGo:CountDownGo", "ClearLevel:ClearLevel", "ButtonPressed:ButtonPressed", "PauseGame:PauseGame",
            "UseHint:UseHint", "UseShuffle:UseShuffle", "TileMatched:TileMatched", "TimeUp:TimeUp", "GameOver:GameOver", "CardShuffle:CardShuffle", "CardTap:CardTap" };
        string[] o = Run(string.Join(";", System.Array.ConvertAll(effects, e => "call AudioManager Play" + e.Split(':')[0])), Folder(prefs));
        for (int i = 0; i < effects.Length; i++)
        {
            // When muted, a call prints nothing at all, so its block is empty.
            if (heard)
                Assert.StartsWith("SFXPlayer: PlayOneShot " + effects[i].Split(':')[1], o[i + 1]);
            else
                Assert.Equal("", o[i + 1]);
        }
    }

    [Fact]
    public void TileReportsItsPlaceAndShowsItsState()
    {
        // The click is block 1, and the shows are blocks 4, 6 and 9: after SetType and selecting,
        // after Hide, and after Show with the selection cleared.
        string[] o = Run("click Card12; call Card12 SetType 2; call Card12 SetSelected true; show Card12; call Card12 Hide; show Card12; call Card12 Show; call Card12 SetSelected false; show Card12");
        Assert.Equal("tile tapped: 1,2\n", o[1]);
        Assert.EndsWith("sprite Tile2", Seen(o[4], "CardImage"));
        Assert.StartsWith("SelectedImage: active", Seen(o[4], "SelectedImage"));
        Assert.StartsWith("Body: inactive", Seen(o[6], "Body"));
        Assert.StartsWith("Body: active", Seen(o[9], "Body"));
        Assert.StartsWith("SelectedImage: inactive", Seen(o[9], "SelectedImage"));
    }

    [Fact]
    public void HintBlinksEveryHalfSecondUntilStopped()
    {
        // Shows fall at 0.25, 0.75 and 1.25 s while blinking, then at 2.25 and 3.25 s after
        // DeactiveHint; had the half-second blink gone on, 2.25 s would be yellow again, so white
        // there shows it stopped.
        string[] o = Run("call Card12 ActiveHint; wait 0.25; show Card12; wait 0.5; show Card12; wait 0.5; show Card12; call Card12 DeactiveHint; wait 1; show Card12; wait 1; show Card12");
        Assert.EndsWith("colour (1, 1, 0, 1)", Seen(o[3], "Card12"));
        Assert.EndsWith("colour (1, 1, 1, 1)", Seen(o[5], "Card12"));
        Assert.EndsWith("colour (1, 1, 0, 1)", Seen(o[7], "Card12"));
        Assert.EndsWith("colour (1, 1, 1, 1)", Seen(o[10], "Card12"));
        Assert.EndsWith("colour (1, 1, 1, 1)", Seen(o[12], "Card12"));
    }
}
