// Builds the example's one scene in code, with every field that the scripts read assigned as
// Unity's inspector would. Objects are named after the field that holds them.
using System.Linq;
using SellaVan;
using SellaVan.UI;
using UnityEngine;
using UnityEngine.UI;

static class Scene
{
    /// <summary>
    /// Every button's colour states use opaque white, so the tint leaves its graphic unchanged.
    /// </summary>
    static readonly Color White = new Color(1, 1, 1, 1);

    /// <summary>
    /// With popupInScene the popup is placed in the scene as PopupInstance; else it is a prefab
    /// kept out of the scene, which the first ShowPopup instantiates under Canvas.
    /// </summary>
    public static void Build(bool popupInScene)
    {
        // Creation order sets the order of Engine.Scene. FindObjectOfType and Find search in that
        // order, and Awake, Start and Update run in it.
        GameObject canvas = Obj("Canvas", null);
        BuildAudio();
        BuildMainMenu(canvas);
        // RateNow opens this address.
        Obj("RateManager", null).AddComponent<RateManager>().StoreUrl = "https://example.com/store/rate-this-game";

        GeneralPopup host = Obj("GeneralPopup", null).AddComponent<GeneralPopup>();
        // With a null parent the popup becomes a root object rather than a child of Canvas.
        GameObject popup = BuildPopup(popupInScene ? canvas : null);
        if (popupInScene)
            host.PopupInstance = popup;
        else
        {
            host.PopupPrefab = popup;
            // Must follow BuildPopup: each new GameObject enters the scene when it is constructed,
            // and this removes the popup and its children. Until ShowPopup instantiates it, Find,
            // Awake and Update skip it.
            Engine.KeepOutOfScene(popup);
        }

        // Animations and board come after the popup, so their objects follow it in scene order.
        BuildAnimations(canvas);
        BuildBoard(canvas);
    }

    static void BuildAudio()
    {
        AudioManager audio = Obj("AudioManager", null).AddComponent<AudioManager>();
        audio.BGMPlayer = Obj("BGMPlayer", audio.gameObject).AddComponent<AudioSource>();
        audio.SFXPlayer = Obj("SFXPlayer", audio.gameObject).AddComponent<AudioSource>();
        // Each public AudioClip field gets a clip named after itself, so a clip field added to
        // AudioManager is filled with no change here.
        foreach (var field in typeof(AudioManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            field.SetValue(audio, new AudioClip { name = field.Name });
        // TileMatched is an array, so the loop above skips it and it gets three clips here,
        // TileMatched0 to TileMatched2.
        audio.TileMatched = Enumerable.Range(0, 3).Select(i => new AudioClip { name = "TileMatched" + i }).ToArray();
    }

    static void BuildMainMenu(GameObject canvas)
    {
        // Buttons of a submenu are children of its panel. Hiding the panel hides them too, and
        // Click then reports them not active.
        MainMenuManager menu = Obj("MainMenuManager", canvas).AddComponent<MainMenuManager>();
        menu.PlayButton = Btn("PlayButton", canvas);
        menu.GooglePlayButton = Btn("GooglePlayButton", canvas);
        menu.GooglePlayMenu = Panel("GooglePlayMenu", canvas);
        menu.LeaderboardButton = Btn("LeaderboardButton", menu.GooglePlayMenu);
        menu.AchievementButton = Btn("AchievementButton", menu.GooglePlayMenu);
        menu.LogoutButton = Btn("LogoutButton", menu.GooglePlayMenu);
        menu.DifficultyMenu = Panel("DifficultyMenu", canvas);
        menu.RelaxEasyButton = Btn("RelaxEasyButton", menu.DifficultyMenu);
        menu.RelaxHardButton = Btn("RelaxHardButton", menu.DifficultyMenu);
        menu.RelaxContinueButton = Btn("RelaxContinueButton", menu.DifficultyMenu);
        menu.TimeEasyButton = Btn("TimeEasyButton", menu.DifficultyMenu);
        menu.TimeHardButton = Btn("TimeHardButton", menu.DifficultyMenu);
        menu.TimeContinueButton = Btn("TimeContinueButton", menu.DifficultyMenu);
        menu.ConfirmationMenu = Panel("ConfirmationMenu", canvas);
        menu.NewGameConfirmation = Btn("NewGameConfirmation", menu.ConfirmationMenu);
        menu.ContinueConfirmation = Btn("ContinueConfirmation", menu.ConfirmationMenu);
        menu.HelpMenu = Panel("HelpMenu", canvas);
        menu.HelpButton = Btn("HelpButton", canvas);
        menu.QuitConfirmationMenu = Panel("QuitConfirmationMenu", canvas);
        menu.QuitButton = Btn("QuitButton", menu.QuitConfirmationMenu);
        menu.RateMenu = Panel("RateMenu", canvas);
        menu.RateNowButton = Btn("RateNowButton", menu.RateMenu);
        menu.RateLaterButton = Btn("RateLaterButton", menu.RateMenu);
        menu.NoRateButton = Btn("NoRateButton", menu.RateMenu);
        menu.HiScoreText = Txt("HiScoreText", canvas, "");
        menu.LastTryText = Txt("LastTryText", canvas, "");
        menu.SoundButton = Btn("SoundButton", canvas);
        // The sound-off icon is a child of the sound button, so it hides with it.
        menu.SoundOffIcon = Panel("SoundOffIcon", menu.SoundButton.gameObject);
    }

    static GameObject BuildPopup(GameObject parent)
    {
        // The fields are assigned before the first Step, when UIGeneralPopup's Awake adds its
        // button listeners. For a prefab, Instantiate points these fields at the clone's parts
        // before waking it.
        GameObject popup = Panel("Popup", parent);
        UIGeneralPopup ui = popup.AddComponent<UIGeneralPopup>();
        ui.TitleText = Txt("TitleText", popup, "");
        ui.ContentText = Txt("ContentText", popup, "");
        ui.PositiveButton = Btn("PositiveButton", popup);
        ui.PositiveButtonText = Txt("PositiveButtonText", ui.PositiveButton.gameObject, "");
        ui.NegativeButton = Btn("NegativeButton", popup);
        // No field holds this label, so its text stays "Cancel"; the positive label is set by each
        // Show.
        Txt("NegativeButtonText", ui.NegativeButton.gameObject, "Cancel");
        return popup;
    }

    static void BuildAnimations(GameObject canvas)
    {
        // With adds the component and returns the same object, so each handler field holds an
        // object that carries its tween component.
        AnimationHandler handler = Obj("AnimationHandler", canvas).AddComponent<AnimationHandler>();
        handler.StartMenu = With<ObjectAlphaChange>(Panel("StartMenu", canvas));
        // Only the start menu's fade is given settings here; the other alpha components keep their
        // defaults.
        handler.StartMenu.GetComponent<ObjectAlphaChange>().SetAlphaChange(0.3f, 0, 2.5f, 0, 0.8f, true);
        handler.RelaxPanel = With<ObjectAlphaChange>(Panel("RelaxPanel", handler.StartMenu));
        With<ObjectAlphaChange>(Txt("RelaxText", handler.RelaxPanel, "").gameObject);
        handler.RelaxHeader = With<ObjectAlphaChange>(Panel("RelaxHeader", handler.StartMenu));
        handler.RelaxHeaderText = With<ObjectAlphaChange>(Txt("RelaxHeaderText", handler.RelaxHeader, "Relax").gameObject).GetComponent<Text>();
        handler.TimePanel = With<ObjectAlphaChange>(Panel("TimePanel", handler.StartMenu));
        With<ObjectAlphaChange>(Txt("TimeText", handler.TimePanel, "").gameObject);
        handler.TimeHeader = With<ObjectAlphaChange>(Panel("TimeHeader", handler.StartMenu));
        handler.TimeHeaderText = With<ObjectAlphaChange>(Txt("TimeHeaderText", handler.TimeHeader, "Time Attack").gameObject).GetComponent<Text>();
        // Each countdown item hides as soon as it has shrunk, making way for the next.
        handler.StartLevel = Enumerable.Range(0, 3).Select(i => With<ObjectSizeChange>(Panel("StartLevel" + i, handler.StartMenu))).ToArray();
        // Marks every countdown item, so each one hides after shrinking.
        foreach (GameObject item in handler.StartLevel)
            item.GetComponent<ObjectSizeChange>().IsHide = true;

        handler.ClearMessage = With<ObjectAlphaChange>(Panel("ClearMessage", canvas));
        handler.ClearMenu = With<ObjectSizeChange>(Panel("ClearMenu", canvas));
        // Three stars under ClearMenu, all given the same rotation settings.
        handler.Stars = Enumerable.Range(0, 3).Select(i => With<ObjectRotationChange>(Panel("Stars" + i, handler.ClearMenu))).ToArray();
        foreach (GameObject star in handler.Stars)
            star.GetComponent<ObjectRotationChange>().SetRotationChange(1, 0, 0.5f, 0, 180);

        // Card 0 sits in the middle; the others gather on it from each side and spread back.
        Vector2[] places = { new Vector2(0, 0), new Vector2(-200, 100), new Vector2(200, 100), new Vector2(0, -150) };
        handler.GachaMenuOpen = With<ObjectAlphaChange>(Panel("GachaMenuOpen", canvas));
        handler.GachaMenuClosed = Panel("GachaMenuClosed", canvas);
        handler.BonusLabel = With<ObjectSizeChange>(Panel("BonusLabel", canvas));
        // Both arrays are sized from places, so there are four open and four closed cards.
        handler.CardsOpen = new GameObject[places.Length];
        handler.CardsClosed = new GameObject[places.Length];
        for (int i = 0; i < places.Length; i++)
        {
            // A copy of i for the listener: the lambda would otherwise see i after the loop ends,
            // which is 4, and pass an index past the last card.
            int index = i;
            Button open = Btn("CardsOpen" + i, handler.GachaMenuOpen);
            open.onClick.AddListener(() => handler.OpenCard(index));
            handler.CardsOpen[i] = With<ObjectSizeChange>(open.gameObject);
            With<ObjectSizeChange>(Txt("CardText" + i, open.gameObject, "Bonus").gameObject);
            // The nested With calls give each closed card both a size and a position component.
            handler.CardsClosed[i] = With<ObjectPositionChange>(With<ObjectSizeChange>(Panel("CardsClosed" + i, handler.GachaMenuClosed)));
            // The open card and the closed card with the same index start at the same place.
            handler.CardsOpen[i].transform.anchoredPosition = handler.CardsClosed[i].transform.anchoredPosition = places[i];
        }

        handler.TimeUpMenu = Panel("TimeUpMenu", canvas);
        handler.TimeUpMessage = With<ObjectSizeChange>(Panel("TimeUpMessage", handler.TimeUpMenu));
        handler.TimeUpMessage.GetComponent<ObjectSizeChange>().SetSizeChange(0.5f, 0, 0, new Vector2(3, 3), Vector2.one, false);
        // Deactivated last, after its child is made, so its behaviours don't wake on the first
        // Step and only wake when it is shown.
        handler.TimeUpMenu.SetActive(false);
    }

    static void BuildBoard(GameObject canvas)
    {
        GameObject board = Obj("Board", canvas);
        // Three sprites, Tile1 to Tile3, shared by every card as its ImageArray.
        Sprite[] types = Enumerable.Range(1, 3).Select(i => new Sprite { name = "Tile" + i }).ToArray();
        // A 2 by 3 board of six cards named from x then y. For example, x=1, y=2 gives Card12, the
        // name that click and show use.
        for (int x = 0; x < 2; x++)
        {
            for (int y = 0; y < 3; y++)
            {
                Button trigger = Btn("Card" + x + y, board);
                Card card = trigger.gameObject.AddComponent<Card>();
                card.Trigger = trigger;
                card.XCoordinate = x;
                card.YCoordinate = y;
                card.hintColor = new Color(1, 1, 0, 1);
                card.ImageArray = types;
                card.Body = Panel("Body", trigger.gameObject);
                card.CardImage = Panel("CardImage", card.Body);
                card.SelectedImage = Panel("SelectedImage", trigger.gameObject);
                // Prints the coordinates the card reports, so the transcript shows which tile was
                // tapped.
                card.OnClick = (cardX, cardY) => System.Console.WriteLine("tile tapped: " + cardX + "," + cardY);
            }
        }
    }

    static GameObject Obj(string name, GameObject parent)
    {
        var created = new GameObject(name);
        // A null parent leaves the object as a root of the scene.
        created.transform.SetParent(parent?.transform);
        return created;
    }

    static GameObject Panel(string name, GameObject parent)
    {
        GameObject panel = Obj(name, parent);
        // Every panel carries an Image, so Show reports its alpha and any sprite.
        panel.AddComponent<Image>();
        return panel;
    }

    static Button Btn(string name, GameObject parent)
    {
        Button button = Panel(name, parent).AddComponent<Button>();
        // A colour multiplier of 1 keeps the white tint from scaling the colours.
        button.colors = new ColorBlock { normalColor = White, highlightedColor = White, pressedColor = White, colorMultiplier = 1 };
        return button;
    }

    static Text Txt(string name, GameObject parent, string text)
    {
        Text label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Returns the object rather than the component, so calls can nest and several components can
    /// be added to one object.
    /// </summary>
    static GameObject With<T>(GameObject target) where T : Component, new()
    {
        target.AddComponent<T>();
        return target;
    }
}
