/*
 * Plays the game's music and sound effects through two Unity AudioSources assigned in the
 * Inspector: one for background music and one for short effects. Each public Play, Pause or Stop
 * method passes its clip to one private helper per kind, so callers choose a track by method
 * rather than by clip. The music helpers assign the clip to the music source before acting on it.
 * Effects are layered with PlayOneShot and are skipped when the stored mute setting is nonzero.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
    [Header("BGM")] public AudioSource BGMPlayer;
    public AudioClip MainMenuMusic;
    public AudioClip RelaxGameMusic;
    public AudioClip TimeGameMusic;

    [Header("SFX")] public AudioSource SFXPlayer;
    public AudioClip CountDown;
    public AudioClip CountDownGo;
    public AudioClip ClearLevel;
    public AudioClip ButtonPressed;
    public AudioClip PauseGame;
    public AudioClip UseHint;
    public AudioClip UseShuffle;
    public AudioClip[] TileMatched;
    public AudioClip TimeUp;
    public AudioClip GameOver;
    public AudioClip CardShuffle;
    public AudioClip CardTap;

    #region BGM

    //Base function to play BGM
    private void PlayBGM(AudioClip _audio) {
        BGMPlayer.clip = _audio;
        // When the source already reports playing, UnPause is called instead of Play, so Play is
        // not called a second time on a running source.
        if (!BGMPlayer.isPlaying) {
            BGMPlayer.Play();
        }
        else
        {
            BGMPlayer.UnPause();
        }
    }

    //Base function to pause BGM
    private void PauseBGM(AudioClip _audio) {
        BGMPlayer.clip = _audio;
        BGMPlayer.Pause();
    }

    //Base function to stop BGM
    private void StopBGM(AudioClip _audio) {
        BGMPlayer.clip = _audio;
        BGMPlayer.Stop();
    }

    //BGM lobby
    public void PlayMainMenu() {
        PlayBGM(MainMenuMusic);
    }

    public void PauseMainMenu() {
        PauseBGM(MainMenuMusic);
    }
    
    //BGM game relax
    public void PlayRelaxGame() {
        PlayBGM(RelaxGameMusic);
    }

    public void PauseRelaxGame() {
        PauseBGM(RelaxGameMusic);
    }

    public void StopRelaxGame() {
        StopBGM(RelaxGameMusic);
    }
    
    //BGM game time
    public void PlayTimeGame() {
        PlayBGM(TimeGameMusic);
    }

    public void PauseTimeGame() {
        PauseBGM(TimeGameMusic);
    }
    
    public void StopTimeGame() {
        StopBGM(TimeGameMusic);
    }

    #endregion

    #region SFX

    //Base function play sound effect
    private void PlaySFX(AudioClip _audio) {
        // PlayerPrefs.GetInt returns 0 for a missing key, so effects play until "IsMute" is saved
        // as nonzero; the music methods do not check this setting.
        if (PlayerPrefs.GetInt("IsMute") == 0) {
            SFXPlayer.PlayOneShot(_audio);
        }
    }

    //Sound effet in game
    public void PlayCountdown() {
        PlaySFX(CountDown);
    }

    public void PlayCountDownGo() {
        PlaySFX(CountDownGo);
    }

    public void PlayClearLevel() {
        PlaySFX(ClearLevel);
    }

    public void PlayButtonPressed() {
        PlaySFX(ButtonPressed);
    }

    public void PlayPauseGame() {
        PlaySFX(PauseGame);
    }

    public void PlayUseHint() {
       PlaySFX(UseHint);
    }
    
    public void PlayUseShuffle() {
       PlaySFX(UseShuffle);
    }

    public void PlayTileMatched() {
        // Random.Range with int arguments excludes the upper bound, so any index from 0 to Length
        // - 1 can be picked; the array needs at least one clip.
        PlaySFX(TileMatched[Random.Range(0, TileMatched.Length)]);
    }

    public void PlayTimeUp() {
        PlaySFX(TimeUp);
    }

    public void PlayGameOver() {
        PlaySFX(GameOver);
    }

    public void PlayCardShuffle() {
        PlaySFX(CardShuffle);
    }

    public void PlayCardTap() {
        PlaySFX(CardTap);
    }

    #endregion
}
