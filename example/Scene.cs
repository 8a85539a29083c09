// The host's part: builds the game's scene in code, the way its scene file would hold it, with blank
// named sprites and clips standing for the art, and the buttons wired as the scene wires them.
using Com.LuisPedroFonseca.ProCamera2D;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using ZXing;

public class Scene {
    public CanvasGroup gameUI;
    public Camera cam;
    public FadeOnStart fade;
    public SettingsSlide settings;
    public SetDifficultyButton difficulty;
    public SetSizeButton size;
    public ToggleEights eights;
    public Button newGame;
    public SlideIn slideIn;
    public SlideInOnWin winPanel;
    public TogglePanel togglePanel;
    public VibratePrefs vibrate;
    public ZoomReset zoomReset;
    public SlideOnZoom menuSlide;
    public TrailRunner trail;
    public ResetBoardOnScan scanner;
    public DeviceCameraController deviceCamera;
    public SoundEffects sound;
    public Setup setup;

    /// <summary>
    /// The position is set before the parent, so it becomes the offset from the parent: "System
    /// Settings" at 100 under "Menu" at -400 ends up at x -300.
    /// </summary>
    static GameObject Make(string name, float x, float y, Transform parent = null) {
        GameObject go = new GameObject(name);
        go.transform.localPosition = new Vector3(x, y, 0);
        go.transform.parent = parent;
        return go;
    }

    /// <summary>
    /// A component type that names others with [RequireComponent] brings those onto the object
    /// first.
    /// </summary>
    static T Make<T>(string name, float x, float y, Transform parent = null) where T : Component {
        return Make(name, x, y, parent).AddComponent<T>();
    }

    static Button MakeButton(string name, float x, float y, UnityAction onClick, Transform parent = null) {
        Button button = Make<Button>(name, x, y, parent);
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// Blank sprites carry only a name, which is what the printed screen shows.
    /// </summary>
    static Sprite Art(string name) {
        return new Sprite { name = name };
    }

    /// <summary>
    /// Host has not started while this runs, so no Awake or Start happens here; every field wired
    /// below is in place when the first frame wakes the components in creation order.
    /// </summary>
    public Scene() {
        Transform canvas = Make<Canvas>("Canvas", 0, 0).transform;
        gameUI = Make<CanvasGroup>("Game UI", 0, 0, canvas);
        Transform ui = gameUI.transform;
        Make<EventSystem>("EventSystem", 0, 0);

        GameObject camera = Make("Main Camera", 0, 0);
        // The camera sits at z -10, unlike the rest of the scene at z 0.
        camera.transform.localPosition = new Vector3(0, 0, -10);
        cam = camera.AddComponent<Camera>();
        ProCamera2D proCam = camera.AddComponent<ProCamera2D>();
        camera.AddComponent<ProCamera2DPanAndZoom>();
        // Fit-to-targets starts off, so the coins that Setup adds as targets move nothing until a
        // script enables it.
        camera.AddComponent<ProCamera2DZoomToFitTargets>().enabled = false;

        fade = Make<FadeOnStart>("Fade", 0, 0, canvas);

        settings = Make<SettingsSlide>("Menu", -400, 0, ui);
        settings.systemSettingsButton = MakeButton("System Settings", 100, 300, () => settings.SystemSettings(), settings.transform);
        settings.tutorialButton = MakeButton("Tutorial", 200, 300, () => settings.Tutorial(), settings.transform);
        settings.qrButton = MakeButton("QR", 300, 300, () => settings.QR(), settings.transform);
        settings.gameSettingsButton = MakeButton("Game Settings", 400, 300, () => settings.GameSettings(), settings.transform);
        // The blocker is a half-black button over the game UI; a tap on it closes the menu, as a
        // tap on the logo does.
        settings.gameBlocker = MakeButton("Blocker", 0, 0, () => settings.CloseIfOpen(), ui).gameObject.AddComponent<Image>();
        settings.gameBlocker.color = new Color(0, 0, 0, 0.5f);
        settings.melreliaLogo = MakeButton("Logo", 0, 800, () => settings.CloseIfOpen(), ui);
        settings.menuOptions = Make<Image>("Menu Options", 800, 0, ui);
        // Only the height is given; the other parts of the rect stay zero.
        settings.menuOptions.rectTransform.rect = new Rect { height = 600 };
        Transform menu = settings.menuOptions.transform;
        Button menuButton = MakeButton("Menu Button", -480, 900, () => settings.Toggle(), ui);
        // The menu button gets SlideOnZoom, so it can react to the zoom events of
        // ProCamera2DPanAndZoom.
        menuSlide = menuButton.gameObject.AddComponent<SlideOnZoom>();

        difficulty = Make<SetDifficultyButton>("Difficulty", 0, 200, menu);
        difficulty.gameObject.AddComponent<Image>();
        difficulty.gameObject.AddComponent<Button>().onClick.AddListener(() => difficulty.ChangeDifficulty());
        difficulty.easy = Art("easy");
        difficulty.medium = Art("medium");
        difficulty.hard = Art("hard");
        difficulty.inGameEasy = Art("in-game easy");
        difficulty.inGameMedium = Art("in-game medium");
        difficulty.inGameHard = Art("in-game hard");
        difficulty.lockImage = Art("lock");
        // The in-game difficulty image hangs under Game UI and not under the menu, so it stays
        // with the game screen.
        difficulty.otherImage = Make<Image>("In-Game Difficulty", -300, 900, ui);
        difficulty.winCount = Make<TextMeshProUGUI>("Win Count", 0, 150, menu);
        difficulty.unlockCount = Make<TextMeshProUGUI>("Unlock Count", 0, 220, menu);
        difficulty.outOfUnlockCount = Make<TextMeshProUGUI>("Out Of Unlock Count", 0, 180, menu);
        difficulty.mediumUnlockCount = 3;
        difficulty.hardUnlockCount = 3;

        size = Make<SetSizeButton>("Size", 0, 50, menu);
        size.gameObject.AddComponent<Image>();
        size.gameObject.AddComponent<Button>().onClick.AddListener(() => size.ChangeSize());
        size.small = Art("small");
        size.medium = Art("medium size");
        size.inGameSmall = Art("in-game small");
        size.inGameMedium = Art("in-game medium size");
        size.otherImage = Make<Image>("In-Game Size", -200, 900, ui);
        size.mediumUnlockCount = 0;

        eights = Make<ToggleEights>("Eights", 0, -100, menu);
        // Unlike the buttons above, this Button is not added here but looked up on the object that
        // ToggleEights was added to.
        eights.GetComponent<Button>().onClick.AddListener(() => eights.ToggleGameMode());
        eights.hexImage = Art("hex");
        eights.octImage = Art("oct");
        eights.eightsUnlockCount = 10;

        // New Game starts Setup's fade and new board, then closes the menu.
        newGame = MakeButton("New Game", 0, -250, () => { setup.NewGame(); settings.CloseIfOpen(); }, menu);
        // Size and difficulty share the New Game button and each hold the other.
        size.newGameButton = newGame;
        difficulty.newGameButton = newGame;
        size.difficultyButton = difficulty;
        difficulty.setSizeButton = size;

        vibrate = Make<VibratePrefs>("Vibrate Settings", 0, 500, menu);
        vibrate.toggle = Make<Toggle>("Vibrate", 0, 450, menu);
        // The toggle passes its new value to Mute whenever a tap flips it.
        vibrate.toggle.onValueChanged.AddListener(mute => vibrate.Mute(mute));
        ShowWhenTutorialComplete tutorial = Make<ShowWhenTutorialComplete>("Exit Tutorial", 0, -650, menu);
        tutorial.gameObject.AddComponent<Button>().onClick.AddListener(() => tutorial.ExitTutorial());
        // The tutorial text gets a TextMeshProUGUI, so its hint appears on the printed screen.
        Make<TutorialText>("Tutorial Text", 0, -600, menu).gameObject.AddComponent<TextMeshProUGUI>().text = "Tap a dark coin to light it.";

        scanner = Make<ResetBoardOnScan>("Scanner", 0, 900, menu);
        scanner.gameObject.AddComponent<Button>().onClick.AddListener(() => scanner.ToggleScanner());
        // The scanner gets the menu's SettingsSlide.
        scanner.options = settings;
        scanner.scanScreen = Make("Scan Screen", 0, 0, canvas);
        scanner.scanScreen1 = Make("Scan Frame", 0, 0, canvas);
        deviceCamera = Make<DeviceCameraController>("Device Camera", 0, 0);
        // The decoder is looked up on the scanner's object, not added here, and reads its frames
        // from the root-level device camera that HoldCode fills.
        scanner.GetComponent<QRCodeDecodeController>().e_DeviceController = deviceCamera;

        winPanel = Make<SlideInOnWin>("Win Panel", 0, 0, ui);
        winPanel.tweenTime = 0.3f;
        winPanel.xOffPosition = 1200;
        slideIn = Make<SlideIn>("Slide In", 0, -800, ui);
        slideIn.tweenTime = 0.3f;
        // The panel starts 800 below centre, and its off position lies 1200 below.
        slideIn.yOffPosition = -1200;
        slideIn.gameObject.AddComponent<Button>().onClick.AddListener(() => slideIn.Toggle());
        togglePanel = Make<TogglePanel>("Panel Button", 480, -900, ui);
        togglePanel.gameObject.AddComponent<Button>().onClick.AddListener(() => togglePanel.Toggle());
        togglePanel.panel = Make("Panel", 0, 0, ui);
        // The panel starts inactive, so Find and the printed screen miss it until something
        // activates it.
        togglePanel.panel.SetActive(false);
        togglePanel.blockingPanel = Make<Image>("Panel Blocker", 0, 0, ui);
        togglePanel.blockingPanel.color = new Color(0, 0, 0, 0.5f);

        zoomReset = Make<ZoomReset>("Zoom Reset", 480, 900, ui);
        zoomReset.GetComponent<Button>().onClick.AddListener(() => zoomReset.ResetCamera());
        zoomReset.proCam = proCam;
        // The trail, like the coins, stays outside the canvas, in the camera's space.
        trail = Make<TrailRunner>("Trail", 0, 0);

        sound = Make<SoundEffects>("Sound Effects", 0, 0);
        // Program reads this AudioSource to print the last sound, and SoundEffects plays every
        // clip through it.
        sound.source = sound.gameObject.AddComponent<AudioSource>();
        vibrate.sfx = sound;
        sound.click = new AudioClip { name = "click" };
        sound.openSlider = new AudioClip { name = "open" };
        sound.closeSlider = new AudioClip { name = "close" };

        // Setup's object comes last, so that every other Start has run before its first board.
        setup = Make<Setup>("Setup", 0, 0);
        setup.proCam = proCam;
        setup.trailRunner = trail;
        setup.winPanel = winPanel;
        setup.fadeOnStart = fade;
        setup.difficultyButton = difficulty;
        setup.sizeButton = size;
        setup.eightsButton = eights;
        // With one palette and colorPaletteIndex left at 0, FlowLine and SoundEffects always read
        // this one; highlightedColor keeps its default.
        ColorPalette palette = new ColorPalette { name = "Dusk" };
        palette.onCoinColor = new Color(1, 0.8f, 0.2f);
        palette.offCoinColor = new Color(0.2f, 0.2f, 0.3f);
        palette.backgroundColor = new Color(0.1f, 0.1f, 0.15f);
        // Coins pick notes by index modulo 5: coin 7 takes notes[2], 4 semitones, so its sound
        // plays at pitch 2^(4/12), about 1.26.
        palette.scale = new Scale { notes = new int[] { 0, 2, 4, 7, 9 } };
        setup.colorPalettes = new ColorPalette[] { palette };
        // Scanner and eights button are handed Setup only after it exists, since it is made last.
        scanner.setup = setup;
        eights.setup = setup;
    }

    /// <summary>
    /// Holds a QR code of the text in front of the device camera.
    /// </summary>
    public void HoldCode(string text) {
        // The code is rendered as 200 by 200 pixel data, four bytes a pixel, which the decoder
        // reads back as BGRA32.
        BarcodeWriterPixelData writer = new BarcodeWriterPixelData { Format = BarcodeFormat.QR_CODE };
        writer.Options.Width = 200;
        writer.Options.Height = 200;
        ZXing.Rendering.PixelData code = writer.Write(text);
        // Width and height come from the rendered code, so they always match the byte count; the
        // decoder finds the frame on its next Update while it is working and the camera's object
        // is active.
        deviceCamera.pixels = code.Pixels;
        deviceCamera.width = code.Width;
        deviceCamera.height = code.Height;
    }
}
