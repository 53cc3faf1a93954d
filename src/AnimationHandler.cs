/*
 * Drives the UI animation sequences for starting a level, clearing it, the card-picking bonus menu
 * and running out of time. It does this by setting values on per-object animation components
 * (ObjectAlphaChange, ObjectSizeChange, ObjectPositionChange, ObjectRotationChange) and calling
 * their Play methods. Start hides every assigned element and caches the card texts, so it must run
 * before any public sequence method. Multi-step sequences are timed by coroutines that wait a
 * fixed number of seconds and then reconfigure and replay the same components. CardsOpen,
 * CardsClosed and the cached CardText array are parallel and are indexed the same way.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimationHandler : MonoBehaviour
{
  [Header("Start Level")]
  public GameObject StartMenu;
  public GameObject RelaxPanel;
  public GameObject RelaxHeader;
  public Text RelaxHeaderText;
  public GameObject TimePanel;
  public GameObject TimeHeader;
  public Text TimeHeaderText;
  public GameObject[] StartLevel;

  [Header("Clear Level")]
  public GameObject ClearMessage;
  public GameObject ClearMenu;
  public GameObject[] Stars;

  [Header("Gacha Menu")]
  public GameObject GachaMenuOpen;
  public GameObject GachaMenuClosed;
  public GameObject BonusLabel;
  /// <summary>
  /// Every card loop indexes CardsOpen and CardsClosed with the same i, so CardsClosed needs at
  /// least as many entries as CardsOpen.
  /// </summary>
  public GameObject[] CardsOpen;
  public GameObject[] CardsClosed;

  [Header("Time's Up Menu")]
  public GameObject TimeUpMenu;
  public GameObject TimeUpMessage;

  private AudioManager _audioManager;

  private Text RelaxText;
  private Text TimeText;
  /// <summary>
  /// Filled in Start with one Text per CardsOpen entry, found among the card's children even while
  /// they are inactive.
  /// </summary>
  private Text[] CardText;
  /// <summary>
  /// Anchored positions of the closed cards, taken in ShuffleCard before they slide onto card 0 so
  /// that ChangeCloseVariable can move them back; index 0 is never written.
  /// </summary>
  private Vector2[] CardsStartPosition; //for position animation

  void Start()
  {
    // Looked up once here; the sequence methods call it without a null check.
    _audioManager = FindObjectOfType<AudioManager>();

    //start level init
    if (StartMenu != null) {
      StartMenu.SetActive(false);
      for (int i = 0; i < StartLevel.Length; i++) {
        StartLevel[i].SetActive(false);
      }
    }

    if (RelaxPanel != null) {
      RelaxPanel.SetActive(false);
    }
    if (RelaxHeader != null) {
      RelaxHeader.SetActive(false);
    }
    if (RelaxHeaderText != null) {
      RelaxHeaderText.gameObject.SetActive(false);
    }

    if (TimePanel != null) {
      TimePanel.SetActive(false);
    }
    if (TimeHeader != null) {
      TimeHeader.SetActive(false);
    }
    if (TimeHeaderText != null) {
      TimeHeaderText.gameObject.SetActive(false);
    }

    //clear level init
    if (ClearMessage != null) {
      ClearMessage.SetActive(false);
    }

    if (ClearMenu != null) {
      ClearMenu.SetActive(false);
      for (int i = 0; i < Stars.Length; i++) {
        Stars[i].SetActive(false);
      }
    }

    //gacha menu init
    if (GachaMenuOpen != null) {
      CardText = new Text[CardsOpen.Length];
      CardsStartPosition = new Vector2[CardsOpen.Length];
      for (int i = 0; i < CardText.Length; i++) {
        CardText[i] = CardsOpen[i].GetComponentInChildren<Text>(true);
        CardText[i].gameObject.SetActive(false);
        CardsOpen[i].SetActive(false);
        CardsClosed[i].SetActive(false);
      }
      GachaMenuOpen.SetActive(false);
      GachaMenuClosed.SetActive(false);
      BonusLabel.SetActive(false);
    }
  }

  /// <summary>
  /// Shows the level intro. The relax or timed panel set fades from alpha 0 to 1 over 0.3 s after a
  /// 0.2 s delay and is disabled 2 s after the fade ends. Meanwhile the StartLevel elements play
  /// size changes with staggered delay arguments.
  /// </summary>
  public void StartLevelPlay(int _level, bool _isOnTime) //start new level
  {
    float delaytime = 0.3f;
    StartMenu.SetActive(true);

    _audioManager.PlayCountdown();

    if (!_isOnTime) {
      //set alpha change to text and background
      RelaxPanel.GetComponent<ObjectAlphaChange>().SetAlphaChange(0.3f, 0.2f, 2f, 0, 1, true);
      RelaxHeader.GetComponent<ObjectAlphaChange>().SetAlphaChange(0.3f, 0.2f, 2f, 0, 1, true);
      RelaxHeaderText.GetComponent<ObjectAlphaChange>().SetAlphaChange(0.3f, 0.2f, 2f, 0, 1, true);
      //play animation
      RelaxPanel.GetComponent<ObjectAlphaChange>().Play();
      RelaxHeader.GetComponent<ObjectAlphaChange>().Play();
      RelaxHeaderText.GetComponent<ObjectAlphaChange>().Play();

      // Takes the first Text under the panel as the level caption; it gets the same fade as the
      // panel before its text is set.
      RelaxText = RelaxPanel.GetComponentInChildren<Text>();
      RelaxText.GetComponent<ObjectAlphaChange>().SetAlphaChange(0.3f, 0.2f, 2f, 0, 1, true);
      RelaxText.GetComponent<ObjectAlphaChange>().Play();
      RelaxText.text = "Level " + _level;
    }
    else {
      //set alpha change to text and background
      TimePanel.GetComponent<ObjectAlphaChange>().SetAlphaChange(0.3f, 0.2f, 2, 0, 1, true);
      TimeHeader.GetComponent<ObjectAlphaChange>().SetAlphaChange(0.3f, 0.2f, 2, 0, 1, true);
      TimeHeaderText.GetComponent<ObjectAlphaChange>().SetAlphaChange(0.3f, 0.2f, 2, 0, 1, true);
      //play animation
      TimePanel.GetComponent<ObjectAlphaChange>().Play();
      TimeHeader.GetComponent<ObjectAlphaChange>().Play();
      TimeHeaderText.GetComponent<ObjectAlphaChange>().Play();

      TimeText = TimePanel.GetComponentInChildren<Text>();
      TimeText.GetComponent<ObjectAlphaChange>().SetAlphaChange(0.3f, 0.2f, 2f, 0, 1, true);
      TimeText.GetComponent<ObjectAlphaChange>().Play();
      TimeText.text = "Level " + _level;
    }

    // The delay argument grows by 0.5 per element, so with three elements it is 0.3, 0.8 and 1.3.
    for (int i = 0; i < StartLevel.Length; i++) {
      StartLevel[i].GetComponent<ObjectSizeChange>().SetSizeChange(0.5f, delaytime, 0, new Vector2(2, 2), new Vector2(0.8f, 0.8f));
      delaytime += 0.5f;
      StartLevel[i].GetComponent<ObjectSizeChange>().Play();
    }

    // StartMenu's own fade runs with whatever values its component already holds, since none are
    // set here.
    StartMenu.GetComponent<ObjectAlphaChange>().Play();
  }

  public void ClearLevelPlay() //fading backgound
  {
    ClearMessage.SetActive(true);
    ClearMenu.SetActive(true);

    _audioManager.PlayClearLevel();

    // After a 0.1 s delay, alpha goes from 0.001 down to 0 over 0.1 s, and the message is disabled
    // 2.3 s after the fade ends.
    ClearMessage.GetComponent<ObjectAlphaChange>().SetAlphaChange(0.1f, 0.1f, 2.3f, 0.001f, 0, true);
    ClearMessage.GetComponent<ObjectAlphaChange>().Play();

    // ClearMenu is scaled from (0,1) to one now and, through ChangeClearVariable, scaled back 2 s
    // later with start and target swapped.
    ClearMenu.GetComponent<ObjectSizeChange>().SetSizeChange(0.3f, 0, 0, new Vector2(0, 1), Vector2.one, false); 
    ClearMenu.GetComponent<ObjectSizeChange>().Play();

    for (int i = 0; i < Stars.Length; i++) {
      Stars[i].SetActive(true);
      Stars[i].GetComponent<ObjectRotationChange>().Play();
    }
    //change back the variable
    StartCoroutine(ChangeClearVariable());
  }

  private System.Collections.IEnumerator ChangeClearVariable()
  {
    yield return new WaitForSeconds(2);

    ClearMenu.GetComponent<ObjectSizeChange>().SetSizeChange(0.3f, 0, 0, Vector2.one, new Vector2(0, 1), true);
    ClearMenu.GetComponent<ObjectSizeChange>().Play();
  }

  /// <summary>
  /// Coroutines started at the end rerun the card animations at 2.7, 3.5 and 3.8 s and enable the
  /// card buttons at 3.9 s, so the whole sequence depends on these fixed timings.
  /// </summary>
  public void ShuffleCard() //run animation card inside menu
  {
    float delaytime = 0f;
    int[] nums = new int[CardsOpen.Length];

    GachaMenuOpen.SetActive(true);
    GachaMenuClosed.SetActive(true);
    BonusLabel.SetActive(true);

    // Fades GachaMenuOpen from alpha 0 to 0.0001 over 0.3 s; because the hide flag is false, it
    // stays active afterwards.
    GachaMenuOpen.GetComponent<ObjectAlphaChange>().SetAlphaChange(0.3f, 0, 0, 0, 0.0001f, false);
    GachaMenuOpen.GetComponent<ObjectAlphaChange>().Play();

    BonusLabel.GetComponent<ObjectSizeChange>().SetSizeChange(0.3f, 0, 0, new Vector2(0, 1), Vector2.one, false);
    BonusLabel.GetComponent<ObjectSizeChange>().Play();

    // Each index is picked exactly once. nums marks used indexes with 1, and the do-while redraws
    // until it hits an unused one, so the cards are visited in a random permutation. The loop
    // always ends because there are exactly as many passes as indexes.
    int rand; //generate random number
    for (int i = 0; i < CardsOpen.Length; i++) {
      do {
        rand = UnityEngine.Random.Range(0, nums.Length);
      }
      while (nums[rand] == 1);

      nums[rand] = 1;

      // Buttons stay non-interactive until DelayedInteract re-enables them at 3.9 s.
      CardsOpen[rand].GetComponent<Button>().interactable = false;
      CardsOpen[rand].SetActive(true);
      CardText[rand].gameObject.SetActive(true);
      CardsOpen[rand].GetComponent<ObjectSizeChange>().SetSizeChange(0.3f, 0.2f + delaytime, 0, new Vector2(0, 1), Vector2.one, false);
      CardText[rand].GetComponent<ObjectSizeChange>().SetSizeChange(0.3f, 0.2f + delaytime, 0, new Vector2(0, 1), Vector2.one, false);
      CardsOpen[rand].GetComponent<ObjectSizeChange>().Play();
      CardText[rand].GetComponent<ObjectSizeChange>().Play();

      // The delay argument grows 0.05 per card in shuffled order, for example 0.2, 0.25 and 0.3
      // for three cards, so cards pop in one after another in random order.
      delaytime += 0.05f;
    }

    for (int i = 0; i < CardsOpen.Length; i++) {
      StartCoroutine(ChangeCardVariable(2.7f, Vector2.one, new Vector2(0, 1)));

      CardsClosed[i].SetActive(true);
      CardsClosed[i].GetComponent<ObjectSizeChange>().SetSizeChange(0.2f, 2.8f, 0, new Vector2(0, 1), Vector2.one, false);
      CardsClosed[i].GetComponent<ObjectSizeChange>().Play();

      // Card 0 is the spot the other closed cards move to, so its position is neither recorded nor
      // changed.
      if (i != 0) {
        // Saved before the move so that ChangeCloseVariable can return the card here.
        CardsStartPosition[i] = CardsClosed[i].GetComponent<RectTransform>().anchoredPosition;
        CardsClosed[i].GetComponent<ObjectPositionChange>().SetPositionChange(0.3f, 3.1f, 0, CardsClosed[i].GetComponent<RectTransform>().anchoredPosition, CardsClosed[0].GetComponent<RectTransform>().anchoredPosition);
        CardsClosed[i].GetComponent<ObjectPositionChange>().Play(i);
      }
    }

    StartCoroutine(ChangeCloseVariable(3.5f));
    StartCoroutine(ChangeCardVariable(3.8f, new Vector2(0, 1), Vector2.one));
    StartCoroutine(DelayedInteract(3.9f)); //make button interactable
  }

  /// <summary>
  /// Plays the reveal for the chosen card first. At 0.5 s ChangeOpenVariable reveals the other
  /// cards, and at 2 s ChangeEndVariable shrinks all cards and the bonus label and fades the open
  /// menu out. selectedIndex must be valid for both card arrays.
  /// </summary>
  public void OpenCard(int selectedIndex) //run animation when opening card, and card not selected
  {
    GachaMenuOpen.SetActive(true);
    BonusLabel.SetActive(true);

    CardsClosed[selectedIndex].GetComponent<ObjectSizeChange>().SetSizeChange(0.2f, 0, 0, Vector2.one, new Vector2(0, 1), true);
    CardsOpen[selectedIndex].GetComponent<ObjectSizeChange>().SetSizeChange(0.2f, 0.2f, 2.5f, new Vector2(0, 1), Vector2.one, true);
    CardsClosed[selectedIndex].GetComponent<ObjectSizeChange>().Play();
    CardsOpen[selectedIndex].GetComponent<ObjectSizeChange>().Play();

    StartCoroutine(ChangeOpenVariable(0.5f, selectedIndex));
    StartCoroutine(ChangeEndVariable(2));
  }

  /// <summary>
  /// Shorter variant of StartLevelPlay: panel fades start without delay and hide 0.8 s after
  /// finishing. Only the last StartLevel element is animated, so StartLevel must not be empty.
  /// </summary>
  public void LevelTransition(int _level, bool _isOnTime) //transition after level is cleared
  {
    StartMenu.SetActive(true);

    _audioManager.PlayCountDownGo();

    if (!_isOnTime) {
      RelaxPanel.GetComponent<ObjectAlphaChange>().SetAlphaChange(0.3f, 0, 0.8f, 0, 1, true);
      RelaxHeader.GetComponent<ObjectAlphaChange>().SetAlphaChange(0.3f, 0, 0.8f, 0, 1, true);
      RelaxHeaderText.GetComponent<ObjectAlphaChange>().SetAlphaChange(0.3f, 0, 0.8f, 0, 1, true);
      RelaxPanel.GetComponent<ObjectAlphaChange>().Play();
      RelaxHeader.GetComponent<ObjectAlphaChange>().Play();
      RelaxHeaderText.GetComponent<ObjectAlphaChange>().Play();

      RelaxText = RelaxPanel.GetComponentInChildren<Text>();
      RelaxText.GetComponent<ObjectAlphaChange>().SetAlphaChange(0.3f, 0, 0.8f, 0, 1, true);
      RelaxText.GetComponent<ObjectAlphaChange>().Play();
      RelaxText.text = "Level " + _level;
    }
    else {
      TimePanel.GetComponent<ObjectAlphaChange>().SetAlphaChange(0.3f, 0, 0.8f, 0, 1, true);
      TimeHeader.GetComponent<ObjectAlphaChange>().SetAlphaChange(0.3f, 0, 0.8f, 0, 1, true);
      TimeHeaderText.GetComponent<ObjectAlphaChange>().SetAlphaChange(0.3f, 0, 0.8f, 0, 1, true);
      TimePanel.GetComponent<ObjectAlphaChange>().Play();
      TimeHeader.GetComponent<ObjectAlphaChange>().Play();
      TimeHeaderText.GetComponent<ObjectAlphaChange>().Play();

      TimeText = TimePanel.GetComponentInChildren<Text>();
      TimeText.GetComponent<ObjectAlphaChange>().SetAlphaChange(0.3f, 0, 0.8f, 0, 1, true);
      TimeText.GetComponent<ObjectAlphaChange>().Play();
      TimeText.text = "Level " + _level;
    }

    StartLevel[StartLevel.Length - 1].GetComponent<ObjectSizeChange>().SetSizeChange(0.2f, 0.75f, 0.1f, new Vector2(1.5f, 1.5f), new Vector2(0.8f, 0.8f));
    StartLevel[StartLevel.Length - 1].GetComponent<ObjectSizeChange>().Play();
    StartMenu.GetComponent<ObjectAlphaChange>().Play();
  }

  public void TimesUpPlay() //when time's out
  {
    // TimeUpMessage's size change plays with whatever values its component already holds.
    TimeUpMenu.SetActive(true);
    TimeUpMessage.SetActive(true);
    TimeUpMessage.GetComponent<ObjectSizeChange>().Play();
  }

  private System.Collections.IEnumerator ChangeOpenVariable(float delay, int selectedIndex)
  {
    yield return new WaitForSeconds(delay);

    for (int i = 0; i < CardsOpen.Length; i++) {
      // Skipped because OpenCard already animated the selected card.
      if (i == selectedIndex) {
        continue;
      }

      CardsClosed[i].GetComponent<ObjectSizeChange>().SetSizeChange(0.2f, 0, 0, Vector2.one, new Vector2(0, 1), true);
      CardsOpen[i].GetComponent<ObjectSizeChange>().SetSizeChange(0.2f, 0.2f, 0, new Vector2(0, 1), Vector2.one, false);
      CardText[i].GetComponent<ObjectSizeChange>().SetSizeChange(0.2f, 0.2f, 0, new Vector2(0, 1), Vector2.one, false);
      CardsClosed[i].GetComponent<ObjectSizeChange>().Play();
      CardsOpen[i].GetComponent<ObjectSizeChange>().Play();
      CardText[i].GetComponent<ObjectSizeChange>().Play();
    }
  }

  private System.Collections.IEnumerator ChangeEndVariable(float delay)
  {
    yield return new WaitForSeconds(delay);

    for (int i = 0; i < CardsOpen.Length; i++) {
      BonusLabel.GetComponent<ObjectSizeChange>().SetSizeChange(1, 0, 0, Vector2.one, new Vector2(0, 1), true);
      BonusLabel.GetComponent<ObjectSizeChange>().Play();

      CardsOpen[i].GetComponent<ObjectSizeChange>().SetSizeChange(0.2f, 0, 0, Vector2.one, new Vector2(0, 1), true);
      CardText[i].GetComponent<ObjectSizeChange>().SetSizeChange(0.2f, 0, 0, Vector2.one, new Vector2(0, 1), true);
      CardsOpen[i].GetComponent<ObjectSizeChange>().Play();
      CardText[i].GetComponent<ObjectSizeChange>().Play();
      // Fades GachaMenuOpen from 0.0001 to 0 over 1 s; the component then deactivates it at once,
      // since the hide delay is 0.
      GachaMenuOpen.GetComponent<ObjectAlphaChange>().SetAlphaChange(1f, 0, 0, 0.0001f, 0, true);
      GachaMenuOpen.GetComponent<ObjectAlphaChange>().Play();
    }
  }

  /// <summary>
  /// ShuffleCard uses this both to shrink every open card and its text (one to (0,1)) and to regrow
  /// them ((0,1) to one).
  /// </summary>
  private System.Collections.IEnumerator ChangeCardVariable(float delay, Vector2 start, Vector2 target)
  {
    yield return new WaitForSeconds(delay);

    for (int i = 0; i < CardsOpen.Length; i++) {
      CardsOpen[i].GetComponent<ObjectSizeChange>().SetSizeChange(0.2f, 0, 0, start, target, false);
      CardText[i].GetComponent<ObjectSizeChange>().SetSizeChange(0.2f, 0, 0, start, target, false);
      CardsOpen[i].GetComponent<ObjectSizeChange>().Play();
      CardText[i].GetComponent<ObjectSizeChange>().Play();
    }
  }

  private System.Collections.IEnumerator DelayedInteract(float delay) //make button clickable once animation finishes
  {
    yield return new WaitForSeconds(delay);

    for (int i = 0; i < CardsOpen.Length; i++) {
      CardsOpen[i].GetComponent<Button>().interactable = true;
    }
  }

  private System.Collections.IEnumerator ChangeCloseVariable(float delay)
  {
    yield return new WaitForSeconds(delay);

    for (int i = 0; i < CardsOpen.Length; i++) {
      // Card 0 never moved, so it is skipped. The others go from card 0's current anchored
      // position back to the positions stored in ShuffleCard, which must have run first.
      if (i == 0) {
        continue;
      }

      CardsClosed[i].GetComponent<ObjectPositionChange>().SetPositionChange(0.2f, 0, 0, CardsClosed[0].GetComponent<RectTransform>().anchoredPosition, CardsStartPosition[i]);
      CardsClosed[i].GetComponent<ObjectPositionChange>().Play(i);
    }
  }
}
