/*
 * Runs the game's user interface from one MonoBehaviour. Awake registers the instance in Globals.
 * Update and LateUpdate then drive controller detection, the fullscreen and window-size handling,
 * the mouse-lock toggle and the FPS readout each frame. Panels open through DisplayPanel,
 * DisplayPanelArgs and DisplayModalInfo, which set GUI_PanelOpen and currOpenPanel, while
 * ModalShow and ModalHide keep a counted stack of sibling positions for one shared fade image. The
 * teleport coroutines unload or additively load the world scene around a particle fade, and on the
 * ship AnimateBackpack tallies new items before a chain of checks, gated by a MessageDisplayed
 * flag, picks dialogues. Input queries resolve a binding in SettingsKeyBindings against keyboard,
 * mouse and controller, and compare the current axes with the previous-frame values stored in
 * LateUpdate to find presses and releases.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using static DataStoreDB.DataFields;
using Cinemachine;

/// <summary>
/// Awake overwrites Globals.GUIController with whichever instance wakes, so the scene is expected
/// to hold exactly one of these; other scripts reach every panel, input helper and teleport routine
/// through that shared reference.
/// </summary>
public class GUIController : MonoBehaviour
{
    // These are stored at runtime as a giant array, avoiding the ToString everywhere.
    public static string[] stringInts = new string[3000];

    // Many Panels.
    public GameObject _MainMenu;
    public GameObject _TheHud;
    public GameObject _EscMenu;
    /// <summary>
    /// Can start out null. DisplayPanel("COMPUTER") instantiates the prefab from Resources the
    /// first time and only reactivates it on later calls; TeleportToWorld deactivates it before the
    /// world scene loads.
    /// </summary>
    public GameObject _Computer;
    /// <summary>
    /// Root of the InfoBox that DisplayModalInfo fills with the message, buttons and callbacks; the
    /// root object itself is what DisplayModalInfo returns.
    /// </summary>
    public GameObject _InfoBox;
    public GameObject _Packet;
    public MainMenuSettings _Settings;
    public GameObject _KeyBindings;
    public GameObject _KeyBindSet;
    public GameObject _GDPR_Testing;
    public GameObject _GDPR_DEMO;
    public GameObject _DEMO;
    public GameObject _ModalFade;
    /// <summary>
    /// FPS label used while no game is loaded (CurrGameID == -1); inside a game Update writes the
    /// ship computer's own label instead, and its parent object is shown only when the FPS setting
    /// is on.
    /// </summary>
    public TextMeshProUGUI GUI_FPS;
    public GameObject ScreenScalerUI;
    public Statistics _Statistics;
    /// <summary>
    /// While this dialogue object is active in the hierarchy, DisplayPanelArgs returns at once, so
    /// MSG_DIALOGUE and GDPR requests made then are dropped rather than queued.
    /// </summary>
    public GameObject _ShipDialogue;
    public EndCredits _EndCredits;
    public GameObject _GameDifficulty;
    public GameObject _DevConsole;
    public GameObject FocusRect;
    public GameObject _MiniMapHelp;
    public AchievementsWindow _Achievements;
    public WorldMap _WorldMap;
    public WorldMapHelp _WorldMapHelp;

    // Disables mouse interation when the mouse is locked.
    public GameObject MouseDisable;

    public GameObject DemoWatermark;
    /// <summary>
    /// Collects every line passed to BadErrorAdd; an empty text is how BadErrorAdd knows that no
    /// error has been shown yet.
    /// </summary>
    public TextMeshProUGUI BadError1;
    /// <summary>
    /// Header label written once, on the first error, together with activating both labels.
    /// </summary>
    public TextMeshProUGUI BadError2;
    public GameObject ClickToCloseError;

    // Prefabs.
    public GameObject prefabMiniMapFlashingChest;
    public GameObject prefabMiniMapFlashingGrave;
    public GameObject prefabMiniMapIconsItem;
    public GameObject prefabMiniMapIconsItemTitle;
    public GameObject prefabWorldMapIconsItem;
    public GameObject prefabWorldMapIconsItemTitle;

    // Demo Text.
    public GameObject DEMO_Links;
    public GameObject DEMO_SocialMedia;

    // Images.
    public Sprite[] MainBackgrounds;
    public Texture2D[] PanelBackgrounds;
    public Sprite[] AchievementIcons;
    public Sprite[] AchievementIconsGray;

    // Controller Button Images.
    public ControllerButtonImg[] ControllerButtonImgs;

    // The buttons I want to change based on what type of controller (if any) is plugged in.
    [System.Serializable]
    public class ControllerButtonImg
    {
        /// <summary>
        /// One sprite per button group. ControllerButtonImgs is indexed by controller type, and
        /// ChkForController copies TheImage[ee] of the detected type onto every image in
        /// ControllerButtons[ee].
        /// </summary>
        public Sprite[] TheImage;
    }
    /// <summary>
    /// Flag per button group and per image, passed to ControllerButtonController.SetButtonState
    /// while a controller is active. The 11 by 10 shape must cover every [ee, ww] pair in
    /// ControllerButtons, or the lookup in ChkForController throws.
    /// </summary>
    public bool[,] ControllerButtonsUsed = new bool[11, 10];
    /// <summary>
    /// Groups of on-screen controller button images. Group ee takes sprite ee of the current
    /// layout, and ConsoleButtonsUnParent moves any image that sits under the ship computer to
    /// ControllerButtonHolder before the computer is destroyed.
    /// </summary>
    public ControllerButton[] ControllerButtons;

    [System.Serializable]
    public class ControllerButton
    {
        public GameObject[] TheButton;
    }

    /// <summary>
    /// One binding: a KeyCode (0 means none), a mouse button (-1 none; -2 is read as the scroll
    /// wheel by InputCheckDown), a controller button id and an optional modifier button id, where
    /// both controller fields use -1 for unmapped.
    /// </summary>
    public class KeyBindingData
    {
        public KeyCode KeyCode;
        public int MouseButton;
        public int ControllerButton;
        public int ControllerButtonMod;
    }

    // Key bind actions (index into SettingsKeyBindings) and controller buttons (Consts.CONTROLLERS.BUTTON).
    public static class KEY_BINDING
    {
        /// <summary>
        /// Binding index of the statistics action; AnimateBackpack asks the key bindings panel for
        /// its key description to put into the demo completion text.
        /// </summary>
        public const int ACTION_MENU_PG_STATS = (int)KeyBindings.Control.STATISTICS;
        /// <summary>
        /// Binding index that Update checks with InputCheckDown to flip the LockMouse setting.
        /// </summary>
        public const int ACTION_MOUSE_LOCK = 23;

        /// <summary>
        /// Value of ControllerButton or ControllerButtonMod that means no controller button.
        /// InputCheckDown and InputCheckUp skip controller handling for such bindings, and
        /// CheckModButton treats such a modifier as absent.
        /// </summary>
        public const int CONTROLLER_BUTTON_NOT_MAPPED = -1;
        /// <summary>
        /// These constants reuse the Consts button ids, so a binding's ControllerButton value can
        /// be matched directly in the switch statements. The same value indexes
        /// controllerButtonEaten, which has 24 slots, so every id used there must stay below 24.
        /// </summary>
        public const int JOYSTICK_BUTTON_0 = Consts.CONTROLLERS.BUTTON.A;
        public const int JOYSTICK_BUTTON_1 = Consts.CONTROLLERS.BUTTON.B;
        public const int CONTROLLER_DPAD_DOWN = Consts.CONTROLLERS.BUTTON.DPAD_D;
        public const int CONTROLLER_DPAD_L = Consts.CONTROLLERS.BUTTON.DPAD_L;
        public const int CONTROLLER_DPAD_R = Consts.CONTROLLERS.BUTTON.DPAD_R;
        public const int CONTROLLER_DPAD_UP = Consts.CONTROLLERS.BUTTON.DPAD_U;
        public const int JOYSTICK_BUTTON_7 = Consts.CONTROLLERS.BUTTON.LB;
        public const int CONTROLLER_LTRIGGER = Consts.CONTROLLERS.BUTTON.LT;
        public const int JOYSTICK_BUTTON_9 = Consts.CONTROLLERS.BUTTON.RB;
        public const int CONTROLLER_RTRIGGER = Consts.CONTROLLERS.BUTTON.RT;
        public const int CONTROLLER_LEFT_STICK_BUTTON = Consts.CONTROLLERS.BUTTON.STICK_L;
        public const int CONTROLLER_LEFT_STICK_DOWN = Consts.CONTROLLERS.BUTTON.STICK_LD;
        public const int CONTROLLER_LEFT_STICK_L = Consts.CONTROLLERS.BUTTON.STICK_LL;
        public const int CONTROLLER_LEFT_STICK_R = Consts.CONTROLLERS.BUTTON.STICK_LR;
        public const int CONTROLLER_LEFT_STICK_UP = Consts.CONTROLLERS.BUTTON.STICK_LU;
        public const int CONTROLLER_RIGHT_STICK_BUTTON = Consts.CONTROLLERS.BUTTON.STICK_R;
        public const int CONTROLLER_RIGHT_STICK_DOWN = Consts.CONTROLLERS.BUTTON.STICK_RD;
        public const int CONTROLLER_RIGHT_STICK_L = Consts.CONTROLLERS.BUTTON.STICK_RL;
        public const int CONTROLLER_RIGHT_STICK_R = Consts.CONTROLLERS.BUTTON.STICK_RR;
        public const int CONTROLLER_RIGHT_STICK_UP = Consts.CONTROLLERS.BUTTON.STICK_RU;
        public const int JOYSTICK_BUTTON_21 = Consts.CONTROLLERS.BUTTON.X;
        public const int JOYSTICK_BUTTON_22 = Consts.CONTROLLERS.BUTTON.Y;
        public const int JOYSTICK_BUTTON_23 = Consts.CONTROLLERS.BUTTON.BACK;
    }

    public static class CONTROLLER_AXISES
    {
        /// <summary>
        /// Axis ids. InputControllerGetAxis uses them as indexes into the Xbox or PS4 name table to
        /// get the input manager axis name, and chooses the dead zone setting from them.
        /// </summary>
        public const int C_DPAD_H = Consts.CONTROLLERS.UNITY_INPUT_NAMES.AXIS_TYPES.DPAD_H;
        public const int C_DPAD_V = Consts.CONTROLLERS.UNITY_INPUT_NAMES.AXIS_TYPES.DPAD_V;
        public const int C_LEFT_H = Consts.CONTROLLERS.UNITY_INPUT_NAMES.AXIS_TYPES.STICK_LH;
        public const int C_LEFT_V = Consts.CONTROLLERS.UNITY_INPUT_NAMES.AXIS_TYPES.STICK_LV;
        public const int C_RIGHT_H = Consts.CONTROLLERS.UNITY_INPUT_NAMES.AXIS_TYPES.STICK_RH;
        public const int C_RIGHT_V = Consts.CONTROLLERS.UNITY_INPUT_NAMES.AXIS_TYPES.STICK_RV;
        public const int C_LTRIGGER = Consts.CONTROLLERS.UNITY_INPUT_NAMES.AXIS_TYPES.TRIGGER_L;
        public const int C_RTRIGGER = Consts.CONTROLLERS.UNITY_INPUT_NAMES.AXIS_TYPES.TRIGGER_R;
    }

    public static class CURSOR_DIRECTION_NAV
    {
        public const int UP = Consts.CONTROLLERS.BUTTONS_UI.DIRECTION.UP;
        public const int DOWN = Consts.CONTROLLERS.BUTTONS_UI.DIRECTION.DOWN;
        public const int LEFT = Consts.CONTROLLERS.BUTTONS_UI.DIRECTION.LEFT;
        public const int RIGHT = Consts.CONTROLLERS.BUTTONS_UI.DIRECTION.RIGHT;
    }

    // Buttons of InputNavUI_GetController (Consts.CONTROLLERS.BUTTONS_UI).
    public static class NAV_BUTTON
    {
        /// <summary>
        /// Menu button ids read by InputNavUI_GetController. That switch reads START through
        /// JOYSTICK_BUTTON_7, HOME through JOYSTICK_BUTTON_9 and L1 through JOYSTICK_BUTTON_23,
        /// while DPAD and AXIS_H_OR_V take a direction argument instead of a button.
        /// </summary>
        public const int A = Consts.CONTROLLERS.BUTTONS_UI.A;
        public const int B = Consts.CONTROLLERS.BUTTONS_UI.B;
        public const int X = Consts.CONTROLLERS.BUTTONS_UI.X;
        public const int Y = Consts.CONTROLLERS.BUTTONS_UI.Y;
        public const int START = Consts.CONTROLLERS.BUTTONS_UI.LB;
        public const int HOME = Consts.CONTROLLERS.BUTTONS_UI.RB;
        public const int DPAD = Consts.CONTROLLERS.BUTTONS_UI.DPAD;
        public const int AXIS_H_OR_V = Consts.CONTROLLERS.BUTTONS_UI.STICK;
        public const int L1 = Consts.CONTROLLERS.BUTTONS_UI.BACK;
    }

    /// <summary>
    /// Aliases from shoulder and menu names to Consts button ids.
    /// </summary>
    public enum XBOX_CONTROLLER_BUTTON
    {
        LEFTSHOULD = Consts.CONTROLLERS.BUTTON.LB,
        RIGHTSHOULD = Consts.CONTROLLERS.BUTTON.RB,
        START = Consts.CONTROLLERS.BUTTON.Y,
        SELECT = Consts.CONTROLLERS.BUTTON.BACK
    }

    // Cursor types (CurrCursorType), index into the cursor texture arrays by size.
    public static class CRS
    {
        /// <summary>
        /// Cursor kinds. Each value is a case in ReSetCursorType that selects a texture and hotspot
        /// array, and the HudCursorSize setting then indexes within that array.
        /// </summary>
        public const int POINTER = 0;
        public const int HAIR = 1;
        public const int HAND = 2;
        public const int CROSSHAIRMINING = 3;
        public const int RESIZEHOR = 4;
        public const int RESIZEVER = 5;
        public const int RESIZEBOTH = 6;
    }

    public static class CURSOR_TYPES
    {
        public const int NORMAL = CRS.POINTER;
    }

    /// <summary>
    /// Only size 0 has a name here. ReSetCursorType sets size 0 with CursorMode.Auto and forces the
    /// software cursor for every other size.
    /// </summary>
    public enum CRS_SIZES
    {
        NORMAL = 0
    }

    // Utils.GetOStype()
    public enum OS_TYPE
    {
        /// <summary>
        /// Compared with Utils.GetOStype(). The OSX value triggers the extra cursor refresh steps
        /// in SetCursorVisible and ReSetCursorType.
        /// </summary>
        WINDOWS = 0,
        LINUX = 1,
        OSX = 2
    }

    // msgType of FormatBold.
    public static class PIRATE_DIALOGUE
    {
        /// <summary>
        /// msgType values for FormatBold: SAD uses the first tag, HAPPY and NORMAL share the orange
        /// tag, URGENT uses the large tag, and any other value makes FormatBold return an empty
        /// string.
        /// </summary>
        public const int MSG_TYPE_HAPPY = 0;
        public const int MSG_TYPE_NORMAL = 1;
        public const int MSG_TYPE_SAD = 2;
        public const int MSG_TYPE_URGENT = 3;
    }

    public static class PANELS
    {
        /// <summary>
        /// Names that DisplayPanelArgs and DisplayPanel recognise; those switches compare against
        /// string literals with the same text, so a renamed constant would no longer match them.
        /// </summary>
        public const string MSG_DIALOGUE = "MSG_DIALOGUE";
        public const string WORLD_MAP_HELP = "WORLD_MAP_HELP";
    }

    // UI Materials.
    public Material MatGradientUI;
    public Material MatGradientUIDark;
    public Material MatGradientUILight;
    public Material MatGradientUIRansom;
    public Material MatGradientUIRansomLight;
    public Material MatGradientUIGameDiff;
    public Material MatGradientUIWheel;
    public Material MatGradientUIWheelDark;
    public Material MatGradientUIWheelLight;
    public Material MatFadePartUIRansomFossil;
    public Material MatGradientUIItemsToken;
    public Material MatGradientUIItemsTokenLight;
    public Material MatGradientUIItemsUnits;
    public Material MatGradientUIItemsUnitsLight;

    /// <summary>
    /// Full-screen image animated by Fade, FadeCO and FadeInstant. QuitGame reads its alpha to
    /// decide whether it must fade to black before quitting.
    /// </summary>
    public Image _ScreenFade;
    public Canvas mainCanvas;
    /// <summary>
    /// Enabled by every DisplayPanel and DisplayPanelArgs call; ReallyLoadGame disables it while
    /// game data loads, and DisplayPanel("COMPUTER") turns it back on.
    /// </summary>
    public Camera guiCamera;
    /// <summary>
    /// Particle camera shown at the end of TeleportStart's setup and hidden after the arrival fade
    /// in TeleportToShipCO. LoadScene also hands it to the LevelController after the world scene
    /// loads.
    /// </summary>
    public GameObject TeleportParticleCamera;
    /// <summary>
    /// RawImage that shows the particle render texture; its colour alpha is the teleport fade,
    /// running 0 to 1 in TeleportStart and 1 to 0 in TeleportToShipCO.
    /// </summary>
    public GameObject TeleportParticleRenderTexture;
    /// <summary>
    /// Gets a new RenderTexture at the configured resolution on each teleport, after its previous
    /// target texture has been released.
    /// </summary>
    public Camera TeleportParticleRenderCamera;
    /// <summary>
    /// One of three particle sets. TeleportStart activates exactly one of normal, the set for the
    /// special level route, or death, and turns the other two off.
    /// </summary>
    public GameObject TeleportParticleNormal;
    /// <summary>
    /// Its root ParticleSystem and each direct child's main module are cached in Awake so that
    /// VaryTeleporterParticleSpeed can change their simulation speeds.
    /// </summary>
    public GameObject TeleportParticleTerrator;
    public GameObject TeleportParticleDeath;

    /// <summary>
    /// The text lines and the dots are all recoloured per teleport kind in TeleportStart, and
    /// TeleportTextContainer fades them together with the particles.
    /// </summary>
    public TextMeshProUGUI TeleportText1;
    public TextMeshProUGUI TeleportText2;
    public TextMeshProUGUI TeleportTextDots;

    public CanvasGroup TeleportTextContainer;
    /// <summary>
    /// Gets a counter maximum in TeleportStart (71 for trips down, 5 otherwise) and debug steps 1
    /// to 6 from the teleport coroutines.
    /// </summary>
    public TeleportTextAnimate TeleportTextAnimate;

    // Optimal FPS caching ---------------------
    private WaitForEndOfFrame _waitForEndOfFrame = new WaitForEndOfFrame();
    /// <summary>
    /// Game id that LoadGameFromID keeps for ReallyLoadGame, which runs only after both fade
    /// callbacks have arrived; -1 until a load is requested.
    /// </summary>
    private int gameToLoad = -1;
    /// <summary>
    /// FPS value last written to a label; Update rewrites the label only when a new count differs
    /// from it, but records stats every second either way.
    /// </summary>
    private int _FpsCountLast = -1;

    // Sibling positions of the modal fade for each modal level.
    private int[] ModalPosition = new int[10];

    // Clear out the MiniMap.
    public Texture2D MiniMapClearTexture;
    /// <summary>
    /// One colour per texel of MiniMapClearTexture, all set to UNSEEN by CreateMiniMapSprite, so
    /// its length is always width × height of that texture.
    /// </summary>
    public Color32[] MiniMapClearColors;

    // Previous frame values of the controller axes.
    public Vector2 controllerPrevDPAD = Vector2.zero;
    public Vector2 controllerPrevStickLeft = Vector2.zero;
    public Vector2 controllerPrevStickRight = Vector2.zero;
    /// <summary>
    /// Trigger values are stored with x as the left trigger and y as the right, matching the order
    /// of the Vector2 built in LateUpdate.
    /// </summary>
    public Vector2 controllerPrevTrigger = Vector2.zero;
    /// <summary>
    /// Callbacks run by ChkForController each time the plugged-in or enabled state changes. Each is
    /// also run once when added, and a delegate added twice runs twice per change.
    /// </summary>
    private List<System.Action> controllerPluginDelegateList = new List<System.Action>();

    // So we know when we are with a modal or not.
    public bool GUI_PanelOpen = true;

    // Debug timers
    private float teleportDebugStartTime = 0f;
    /// <summary>
    /// Unscaled times; LogData reports both as durations since teleportDebugStartTime, so they only
    /// make sense after a teleport has started.
    /// </summary>
    private float teleportDebugFinishedLoadTime = 0f;
    public float teleportDebugFinishedLoadLevelTime = 0f;

    /// <summary>
    /// Panel name and window saved by QuitGame or QuitGameEndGame, read later by ReallyQuitGameCO
    /// once any fade has finished.
    /// </summary>
    private string gui_to_goto;
    private GameObject gui_to_close;
    /// <summary>
    /// Frames counted in the current one-second window; _FpsDur holds the unscaled time the window
    /// has covered so far.
    /// </summary>
    private int _FpsCount = 0;
    private float _FpsDur = 0f;
    // Goes to 2 because we always fade out the music as well.
    private int FadeOuts = 0;
    /// <summary>
    /// Number of open modals. ModalShow increments it and ModalHide decrements it, and it indexes
    /// ModalPosition, so it has to stay within 0..9 for the array accesses to work.
    /// </summary>
    private int ModalLevels = 0;
    /// <summary>
    /// A 2x2 texture made once in Awake. ClearUpReferences assigns it to every atlas material
    /// before the world scene unloads, so those materials no longer hold the world's textures.
    /// </summary>
    private Texture2D emptyTex;
    /// <summary>
    /// While true, most input queries in this class return false straight away; TeleportToShipCO
    /// clears it at its start.
    /// </summary>
    public bool WaitForKeyUp = false;

    /// <summary>
    /// Parent that ConsoleButtonsUnParent moves controller button images to before the ship
    /// computer is destroyed, keeping their local transform values.
    /// </summary>
    public GameObject ControllerButtonHolder;
    public GameObject UIHighlighterContainer;
    public UIHighlighter[] UIHighlighters;

    // Teleport Particle stuff
    private ParticleSystem.MainModule[] TeleportParticleMainTerrator;

    // Cursor ---------------------
    private int prevControllerState = -1;
    /// <summary>
    /// prevControllerState and this flag both start at -1, a value no 0 or 1 state equals, so the
    /// first ChkForController call always runs the full refresh, and afterwards they hold the state
    /// seen at the last refresh.
    /// </summary>
    private int prevControllerEneabledFlag = -1;
    /// <summary>
    /// Cursor visibility captured when the application loses focus and given back to
    /// SetCursorVisible when focus returns.
    /// </summary>
    private bool saveCursorVis = false;
    /// <summary>
    /// Per controller button id, the unscaled time at which a press or release of it was last
    /// consumed. A later check in the same frame finds the same time and is refused, so one press
    /// drives only one action.
    /// </summary>
    private float[] controllerButtonEaten = new float[24];
    /// <summary>
    /// Every modifier button used by any binding, rebuilt by FindAllControllerModButtons; a button
    /// appears once for each binding that uses it, so duplicates are possible and harmless for the
    /// any-held scan.
    /// </summary>
    List<int> AllControllerModButtons = new List<int>();

    /// <summary>
    /// Indexed by action number; every binding-based input check reads entry inputType, so
    /// inputType must be within the array.
    /// </summary>
    public KeyBindingData[] SettingsKeyBindings;
    /// <summary>
    /// Current CRS value. SetCursorType does nothing when asked for this same value, and
    /// SetCursorTypeForce puts -1 here first to force a refresh.
    /// </summary>
    public int CurrCursorType;

    [Header("Inventory Constants")]
    public Color OrangeDarkColor;
    public Color OrangeMediumColor;
    public Color OrangeLightColor;
    public Color BackgroundLightColor;
    public Color BackgroundDarkColor;
    public Color BackgroundVeryDarkColor;
    public Color FossilFillLightColor;
    public Color FossilFillDarkColor;
    public Color FossilFillAmtWhiteLightColor;
    public Color FossilFillAmtWhiteDarkColor;
    public Color FossilOutlineAmtColor;
    public Color GreenColor;
    public Color GreenDisabledColor;
    public Color GreenDisabledColor2;
    public Color GreenHudOutlineColor;
    public Color OrangeDisabledColor;
    public Color ButtonDisableColor;
    public Color ButtonDisableColor2;
    public Color BackgroundNewMsgLightColor;
    public Color BackgroundNewMsgDarkColor;
    public Color PirateTextLightColor;
    public Color PirateTextDarkColor;
    public Color GameDiffSelectedColor;
    public Color DeviceAlertEmptyLightColor;
    public Color DeviceAlertEmptyDarkColor;
    public Color TeleporterLockedButtonTextColor;
    public Color TeleporterLockedButtonTextLightColor;
    public Color TeleportTextColorTerratorLevel;
    public Color AchievementTextGrey;
    public Color AchievementTextGreyHighlight;
    public Color TextWarningDark;
    public Color TeleportDeathColor;
    public Color KeyBindingControllerPanelDisabledColor;
    public Sprite Outline2px;
    public Sprite Outline5px;
    public Sprite TabOutline2px;
    public Sprite TabOutline5px;
    public Sprite ArrowOutline2px;
    public Sprite ArrowOutline5px;
    public Sprite CircleOutline2px;
    public Sprite CircleOutline5px;
    public Sprite Circle2Outline2px;
    public Sprite Circle2Outline5px;
    public Texture2D UnknownIconOffsetBottom;
    public Texture2D UnknownIconOffsetInv;
    public Texture2D UnknownIconOffsetCenter;
    public Texture2D UnknownIconOffsetToken;
    public Sprite TerratorTrackDot;
    public Material MatGreyScale;
    /// <summary>
    /// Start of the one-second warm-up in Update; it is reset while it is 0 or while time is
    /// paused, so the warm-up restarts after each pause.
    /// </summary>
    private float fpsStartTime;
    public Texture2D IconAtlas;
    public Sprite EntityIconGoodLarge;
    public Sprite EntityIconBadLarge;
    public Sprite EntityIconRelicLarge;
    /// <summary>
    /// Rebuilt by SetStandardKeyFlags; each flag is true when at least one binding uses that
    /// navigation key.
    /// </summary>
    public StandardKeyReMapped IsStandardKeyRemapped;

    // Cursors ---------------------
    public Texture2D[] CursorPointer = new Texture2D[5];
    /// <summary>
    /// Cursor textures and hotspots are paired by index: entry n of each array belongs to
    /// HudCursorSize n, and five sizes fit in each array.
    /// </summary>
    public Vector2[] CursorPointerHS = new Vector2[5];
    public Texture2D[] CursorHand = new Texture2D[5];
    public Vector2[] CursorHandHS = new Vector2[5];
    public Texture2D[] CursorResizeHor = new Texture2D[5];
    public Vector2[] CursorResizeHorHS = new Vector2[5];
    public Texture2D[] CursorResizeVer = new Texture2D[5];
    public Vector2[] CursorResizeVerHS = new Vector2[5];
    public Texture2D[] CursorResizeBoth = new Texture2D[5];
    public Vector2[] CursorResizeBothHS = new Vector2[5];
    public Texture2D[] CursorCrosshair = new Texture2D[5];
    public Vector2[] CursorCrosshairHS = new Vector2[5];
    public Texture2D[] CursorCrosshairMining = new Texture2D[5];
    public Vector2[] CursorCrosshairMiningHS = new Vector2[5];

    /// <summary>
    /// Applies the requested visibility after two overrides: the key bindings panel always shows
    /// the cursor, and otherwise an active controller with ControllerHideCursor set hides it.
    /// MouseDisable is shown exactly when the cursor is hidden, and on OSX a visible cursor has its
    /// image applied again through ReSetCursorType.
    /// </summary>
    public void SetCursorVisible(bool vis)
    {
        bool useVis = vis;

        // Always cursor on KEY_BINDINGS for now.
        if (currOpenPanel == "KEY_BINDINGS")
        {
            useVis = true;
        }
        else if ((Globals.DataStoreGeneral.IsControllerActive() && Globals.DataStoreGeneral.Settings.ControllerHideCursor))
        {
            // The controller setting wins over vis == true, so a request to show the cursor can
            // still end with it hidden.
            useVis = false;
        }

        Cursor.visible = useVis;
        // MouseDisable is always the inverse of the final visibility, so mouse interaction is
        // blocked whenever the cursor is hidden.
        MouseDisable.SetActive(!useVis);

        // The image is re-applied on OSX only when the cursor ends up visible.
        if (useVis && Utils.GetOStype() == (int)OS_TYPE.OSX)
        {
            ReSetCursorType();
        }
    }

    /// <summary>
    /// Picks the texture and hotspot for CurrCursorType at index HudCursorSize; a type with no case
    /// leaves the texture null and the hotspot at zero, and those are passed to SetCursor as they
    /// are. HudCursorSize must be within the five entries of each array.
    /// </summary>
    private void ReSetCursorType()
    {
        Texture2D tmpCursor = null;
        Vector2 tmpSpot = Vector2.zero;

        switch (CurrCursorType)
        {
            case CRS.POINTER:
                tmpCursor = CursorPointer[Globals.DataStoreGeneral.Settings.HudCursorSize];
                tmpSpot = CursorPointerHS[Globals.DataStoreGeneral.Settings.HudCursorSize];
                break;
            case CRS.HAND:
                tmpCursor = CursorHand[Globals.DataStoreGeneral.Settings.HudCursorSize];
                tmpSpot = CursorHandHS[Globals.DataStoreGeneral.Settings.HudCursorSize];
                break;
            case CRS.HAIR:
                tmpCursor = CursorCrosshair[Globals.DataStoreGeneral.Settings.HudCursorSize];
                tmpSpot = CursorCrosshairHS[Globals.DataStoreGeneral.Settings.HudCursorSize];
                break;
            case CRS.CROSSHAIRMINING:
                tmpCursor = CursorCrosshairMining[Globals.DataStoreGeneral.Settings.HudCursorSize];
                tmpSpot = CursorCrosshairMiningHS[Globals.DataStoreGeneral.Settings.HudCursorSize];
                break;
            case CRS.RESIZEHOR:
                tmpCursor = CursorResizeHor[Globals.DataStoreGeneral.Settings.HudCursorSize];
                tmpSpot = CursorResizeHorHS[Globals.DataStoreGeneral.Settings.HudCursorSize];
                break;
            case CRS.RESIZEVER:
                tmpCursor = CursorResizeVer[Globals.DataStoreGeneral.Settings.HudCursorSize];
                tmpSpot = CursorResizeVerHS[Globals.DataStoreGeneral.Settings.HudCursorSize];
                break;
            case CRS.RESIZEBOTH:
                tmpCursor = CursorResizeBoth[Globals.DataStoreGeneral.Settings.HudCursorSize];
                tmpSpot = CursorResizeBothHS[Globals.DataStoreGeneral.Settings.HudCursorSize];
                break;
        }

        // Size 0 uses CursorMode.Auto; every other size forces the software cursor, which draws
        // the larger textures.
        if (Globals.DataStoreGeneral.Settings.HudCursorSize == (int)CRS_SIZES.NORMAL)
        {
            Cursor.SetCursor(tmpCursor, tmpSpot, CursorMode.Auto);
            // On OSX a visible cursor is hidden and shown again within the same call after the
            // image changes.
            if (Utils.GetOStype() == (int)OS_TYPE.OSX && Cursor.visible)
            {
                Cursor.visible = false;
                Cursor.visible = true;
            }
        }
        else
        {
            Cursor.SetCursor(tmpCursor, tmpSpot, CursorMode.ForceSoftware);
        }
    }

    /// <summary>
    /// Setting CurrCursorType to -1 makes SetCursorType see a change, so the textures are
    /// re-applied even when the type is already current.
    /// </summary>
    public void SetCursorTypeForce(int type)
    {
        CurrCursorType = -1;
        SetCursorType(type);
    }

    /// <summary>
    /// Skips SetCursor when the type is unchanged, so callers can request the same cursor every
    /// frame at no cost.
    /// </summary>
    public void SetCursorType(int type)
    {
        if (type != CurrCursorType)
        {
            CurrCursorType = type;
            ReSetCursorType();
        }
    }

    /// <summary>
    /// Runs when the object loads: registers this instance in Globals, fills stringInts, makes the
    /// placeholder texture and caches the particle modules used by VaryTeleporterParticleSpeed.
    /// </summary>
    private void Awake()
    {
        // Store a reference to this object so others can get to it.
        Globals.GUIController = this;

        // Store all the stringized numbers.
        for (int qq = 0; qq < stringInts.Length; qq++)
        {
            // Index n holds n's decimal text for n from 0 to 2999, e.g. stringInts[57] is "57";
            // the FPS code reads this array and clamps its index to Length - 1.
            stringInts[qq] = qq.ToString();
        }

        // Store 1 instance.
        emptyTex = new Texture2D(2, 2);

        // -1 lets the first ChkForController call run without waiting for the one-second interval.
        lastControllerChkTime = -1;

        // Setup reference to all the secondary teleport anims
        TeleportParticleMainTerrator = new ParticleSystem.MainModule[Globals.GUIController.TeleportParticleTerrator.transform.childCount + 1];
        // Slot 0 holds the root's main module and slots 1..childCount the direct children in
        // order, so the array length is childCount + 1 and the last slot belongs to the last
        // child.
        TeleportParticleMainTerrator[0] = Globals.GUIController.TeleportParticleTerrator.GetComponent<ParticleSystem>().main;
        for (int qq = 0; qq < Globals.GUIController.TeleportParticleTerrator.transform.childCount; qq++)
        {
            // Every direct child needs a ParticleSystem, because the main module is read from
            // GetComponent's result without a check.
            TeleportParticleMainTerrator[qq+1] = Globals.GUIController.TeleportParticleTerrator.transform.GetChild(qq).GetComponent<ParticleSystem>().main;
        }
    }

    /// <summary>
    /// Builds a point-filtered RGBA texture with five texels per level cell on each axis and a
    /// matching colour array filled with UNSEEN. E.g. a 100x60 level gives a 500x300 texture and
    /// 150000 colours. LevelController.CurrInfo must already hold the level size.
    /// </summary>
    public void CreateMiniMapSprite()
    {
        MiniMapClearTexture = new Texture2D(Globals.LevelController.CurrInfo.levelSizeWidth * 5, Globals.LevelController.CurrInfo.levelSizeHeight * 5, TextureFormat.RGBA32, false);
        MiniMapClearTexture.filterMode = FilterMode.Point;
        MiniMapClearColors = new Color32[Globals.LevelController.CurrInfo.levelSizeWidth * 5 * Globals.LevelController.CurrInfo.levelSizeHeight * 5];
        // The loop variable y walks the flat array one entry at a time, not row by row.
        for (int y = 0; y < MiniMapClearColors.Length; y += 1)
        {
            MiniMapClearColors[y] = Consts.MINI_MAP_COLORS.UNSEEN;
        }
    }

    /// <summary>
    /// LateUpdate runs after every Update, so during the next frame's Update these fields hold the
    /// previous frame's axes; the Down and Up checks compare them with the live axes to find edges.
    /// Nothing is stored until game data has started.
    /// </summary>
    private void LateUpdate()
    {
        //-----------------------------------------------------
        // Store the last value of the Controller Axises
        //-----------------------------------------------------
        if (Globals.DataStoreDB.DataGameStarted)
        {
            // Each value goes through InputControllerGetAxis, so dead zones apply and every stored
            // value is 0 while no controller is active.
            controllerPrevDPAD = new Vector2(InputControllerGetAxis(CONTROLLER_AXISES.C_DPAD_H), InputControllerGetAxis(CONTROLLER_AXISES.C_DPAD_V));
            controllerPrevStickLeft = new Vector2(InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_H), InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_V));
            controllerPrevStickRight = new Vector2(InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_H), InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_V));
            controllerPrevTrigger = new Vector2(InputControllerGetAxis(CONTROLLER_AXISES.C_LTRIGGER), InputControllerGetAxis(CONTROLLER_AXISES.C_RTRIGGER));
        }
    }

    /// <summary>
    /// Unscaled time of the last full joystick scan; -1 until the first scan.
    /// </summary>
    private float lastControllerChkTime;

    /// <summary>
    /// Called from Update every frame but scans joysticks at most once a second, unless the
    /// ControllerEnabled setting changed or no scan has run yet. It updates ControllerPluggedIn,
    /// opens the pause menu when a controller is unplugged during a game, resets axes on any plug
    /// change, and only when the plugged or enabled state differs from the stored state does it
    /// detect the type, swap sprites, set button states, run callbacks and request the cursor.
    /// </summary>
    public void ChkForController()
    {
        bool allowed = false;
        bool prevControllerPluggedInFlag = Globals.DataStoreGeneral.ControllerPluggedIn;

        // A change of the enabled setting forces a scan in this frame, bypassing the one-second
        // wait.
        if ((Globals.DataStoreGeneral.Settings.ControllerEnabled ? 1 : 0) != prevControllerEneabledFlag)
        {
            allowed = true;
        }

        // E.g. last scan at 10.2s and now 11.0s: 0.8 is not over 1, so no scan happens unless
        // another condition allowed it.
        if (lastControllerChkTime == -1 || prevControllerState == -1 || Time.unscaledTime - lastControllerChkTime > 1f)
        {
            allowed = true;
        }

        // Only check once a second.
        if (!allowed)
        {
            return;
        }

        lastControllerChkTime = Time.unscaledTime;

        //-----------------------------------------------------
        // Check for any controller plugged in.
        //-----------------------------------------------------
        if (Input.GetJoystickNames().Length != 0)
        {
            // Starts from false and sets true for any non-empty joystick name, so a list holding
            // only empty names counts as no controller.
            Globals.DataStoreGeneral.ControllerPluggedIn = false;
            for (int qq = 0; qq < Input.GetJoystickNames().Length; qq++)
            {
                if (Input.GetJoystickNames()[qq] != "")
                {
                    Globals.DataStoreGeneral.ControllerPluggedIn = true;
                }
            }
        }
        else
        {
            Globals.DataStoreGeneral.ControllerPluggedIn = false;
        }

        //-----------------------------------------------------
        // PAUSE GAME
        //-----------------------------------------------------
        if (prevControllerPluggedInFlag && !Globals.DataStoreGeneral.ControllerPluggedIn && Globals.DataStoreGeneral.CurrGameID != -1)
        {
            // Don't open the pause menu if the game is paused.
            if (Time.timeScale != 0 && !GUI_PanelOpen)
            {
                // With no world loaded the escape menu opens directly; in a world DisplayIngameGUI
                // pauses the level first.
                if (Globals.DataStoreGeneral.CurrWorldID == -1)
                {
                    Globals.GUIController.DisplayPanel("ESC_MENU");
                }
                else
                {
                    Globals.GUIController.DisplayIngameGUI("ESC_MENU");
                }
            }
        }

        //-----------------------------------------------------
        // Inputs need to be cleared out to avoid jumping when
        // you disconnect the controller and the keyboard reads what
        // the controller was at last.
        // Only reset when a controller was plugged in /  out.
        //-----------------------------------------------------
        if (prevControllerPluggedInFlag != Globals.DataStoreGeneral.ControllerPluggedIn)
        {
            Input.ResetInputAxes();
        }

        //-----------------------------------------------------
        // Early return -> No change in controller plug in or settings changed.
        //-----------------------------------------------------
        if ((Globals.DataStoreGeneral.ControllerPluggedIn ? 1 : 0) == prevControllerState && (Globals.DataStoreGeneral.Settings.ControllerEnabled ? 1 : 0) == prevControllerEneabledFlag)
        {
            return;
        }


        //-----------------------------------------------------
        // Controller detected.
        //-----------------------------------------------------
        for (int qq = 0; qq < Input.GetJoystickNames().Length; qq++)
        {
            // Every non-empty name repeats the type detection and sprite swap, so with several
            // controllers the last non-empty entry decides the layout.
            if (Input.GetJoystickNames()[qq] != "")
            {
                // Defaults to the Xbox layout; a name containing "playstation" or "wireless
                // controller", compared in lower case, switches to PS4.
                Globals.DataStoreGeneral.ControllerType = Consts.CONTROLLERS.TYPE_XBOX;
                if (Input.GetJoystickNames()[qq].ToLower().IndexOf("playstation") >= 0 || Input.GetJoystickNames()[qq].ToLower().IndexOf("wireless controller")>=0)
                {
                    Globals.DataStoreGeneral.ControllerType = Consts.CONTROLLERS.TYPE_PS4;
                    // The -ps4ta command-line flag makes InputControllerGetAxis read the PS4
                    // triggers as axes rescaled to 0..1 instead of as buttons.
                    Globals.DataStoreGeneral.ControllerPS4ForceTriggerAxis = Utils.ChkCommandLineArg("-ps4ta");
                }

                // Override from command line
                if (Utils.ChkCommandLineArg("-xbox"))
                {
                    // The -xbox and -ps4 flags override detection; when both are given, -ps4 wins
                    // because it is checked last.
                    Globals.DataStoreGeneral.ControllerType = Consts.CONTROLLERS.TYPE_XBOX;
                }
                if (Utils.ChkCommandLineArg("-ps4"))
                {
                    Globals.DataStoreGeneral.ControllerType = Consts.CONTROLLERS.TYPE_PS4;
                    Globals.DataStoreGeneral.ControllerPS4ForceTriggerAxis = Utils.ChkCommandLineArg("-ps4ta");
                }

                // Set all the UI Controller Button Images.
                for (int ee = 0; ee < ControllerButtons.Length; ee++)
                {
                    for (int ww = 0; ww < ControllerButtons[ee].TheButton.Length; ww++)
                    {
                        // Sprite ee of the chosen layout goes to every image instance in group ee.
                        ControllerButtons[ee].TheButton[ww].GetComponent<Image>().sprite = ControllerButtonImgs[Globals.DataStoreGeneral.ControllerType].TheImage[ee];
                    }
                }
            }
        }

        // Direct access of each button.
        for (int ee = 0; ee < ControllerButtons.Length; ee++)
        {
            for (int ww = 0; ww < ControllerButtons[ee].TheButton.Length; ww++)
            {
                // The state controller sits on the image's parent; images whose parent has none
                // are skipped.
                ControllerButtonController myController = ControllerButtons[ee].TheButton[ww].transform.parent.GetComponent<ControllerButtonController>();
                if (myController)
                {
                    if (Globals.DataStoreGeneral.IsControllerActive())
                    {
                        // With a controller active, the flag from ControllerButtonsUsed decides
                        // each button's state; otherwise every button is set off.
                        myController.SetButtonState(ControllerButtonsUsed[ee, ww], ee, ww);
                    }
                    else
                    {
                        myController.SetButtonState(false, ee, ww);
                    }
                }
            }
        }

        // Registered callbacks run in the order they were added, after the sprites and button
        // states are updated.
        foreach (System.Action d in controllerPluginDelegateList)
        {
            d();
        }

        // Goes through SetCursorVisible, which still hides the cursor when a controller is active
        // and ControllerHideCursor is set.
        SetCursorVisible(true);

        // Storing the new states makes later calls leave at the early return until a plug change
        // or a setting change.
        prevControllerState = (Globals.DataStoreGeneral.ControllerPluggedIn ? 1 : 0);
        prevControllerEneabledFlag = (Globals.DataStoreGeneral.Settings.ControllerEnabled ? 1 : 0);
    }


    /// <summary>
    /// So objects can get informed when a plugin is / is not available.
    /// </summary>
    /// <param name="d"></param>
    /// <param name="add"></param>
    public void ControllerPluginDelegate(System.Action d, bool add)
    {
        // Adding runs the callback once immediately so it can match the current state; removing
        // takes out the first matching entry and does not run it.
        if (add)
        {
            controllerPluginDelegateList.Add(d);
            d();
        }
        else
        {
            controllerPluginDelegateList.Remove(d);
        }
    }

    /// <summary>
    /// Replaces the clip on sound slot s with a clip from Resources, and restarts it through
    /// PlaySound only if the slot was playing before the swap.
    /// </summary>
    void DEBUG_SetMusic(int s, string soundFile)
    {
        // This just sets the sounds audioclip
        bool isPlaying = Globals.SoundController.Audio[s].isPlaying;
        Globals.SoundController.Audio[s].clip = (Resources.Load(soundFile) as AudioClip);
        if (isPlaying)
        {
            Globals.SoundController.PlaySound(s);
        }
    }

    /// <summary>
    /// True on the frame D goes down while either Control key is held, and only when
    /// DevConsoleAvialable is set.
    /// </summary>
    public bool DevConsoleKeyPress()
    {
        return ((Globals.DataStoreGeneral.DevConsoleAvialable) && ((Input.GetKey(KeyCode.RightControl) || Input.GetKey(KeyCode.LeftControl)) && Input.GetKeyDown(KeyCode.D)));
    }

    /// <summary>
    /// Does nothing until the settings have been read (VersionNum non-zero) and game data has
    /// started. Then, each frame: the controller check, Alt+Enter or window-resize handling, the
    /// mouse-lock toggle and, after a one-second warm-up, FPS counting while no world is loaded.
    /// </summary>
    private void Update()
    {
        //-----------------------------------------------------
        // first settings data master page read, to set the aspect ratio, has not returned.
        //-----------------------------------------------------
        if (Globals.DataStoreGeneral.Settings.VersionNum == 0 || !Globals.DataStoreDB.DataGameStarted)
        {
            return;
        }

        ChkForController();

        //-----------------------------------------------------
        // Window Mode Key
        //-----------------------------------------------------
        if ((Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt) || Input.GetKey(KeyCode.AltGr)) && Input.GetKeyDown(KeyCode.Return))
        {
            // Alt+Enter toggles between full screen at the screen's maximum resolution and a
            // window at half that size on each axis; e.g. a 2560x1440 maximum gives a 1280x720
            // window. An open settings panel gets SetWindowedMode(false) afterwards.
            if (Globals.DataStoreGeneral.Settings.AreWeWindowed())
            {
                Globals.DataStoreGeneral.Settings.WindowMode = Consts.SCREEN.WINSIZE_MODE_FULL;
                Globals.DataStoreGeneral.Settings.Resolution = new Vector2(Globals.DataStoreGeneral.MaxResolutionForScreen().x, Globals.DataStoreGeneral.MaxResolutionForScreen().y);
            }
            else
            {
                Globals.DataStoreGeneral.Settings.WindowMode = Consts.SCREEN.WINSIZE_MODE_WINDOW;
                Globals.DataStoreGeneral.Settings.Resolution = new Vector2(Globals.DataStoreGeneral.MaxResolutionForScreen().x / 2, Globals.DataStoreGeneral.MaxResolutionForScreen().y / 2);
            }
            Globals.DataStoreGeneral.SaveSettings();
            Globals.DataStoreGeneral.ApplyScreenResChange();
            if (_Settings.gameObject.activeSelf)
            {
                _Settings.SetWindowedMode(false);
            }
        }
        else if (Globals.DataStoreGeneral.Settings.AreWeWindowed())
        {
            // In window mode a size that no longer equals the stored resolution, such as after a
            // drag-resize, becomes the stored resolution and is applied and saved; this comparison
            // runs every frame.
            if (Screen.width != Globals.DataStoreGeneral.Settings.Resolution.x || Screen.height != Globals.DataStoreGeneral.Settings.Resolution.y)
            {
                Globals.DataStoreGeneral.Settings.Resolution = new Vector2(Screen.width, Screen.height);
                Globals.DataStoreGeneral.ApplyScreenResChange();
                Globals.DataStoreGeneral.SaveSettings();
                if (_Settings.gameObject.activeSelf)
                {
                    _Settings.SetWindowedMode(false);
                }
            }
        }

        //-----------------------------------------------------
        // Check for the key codes to turn mouse lock on / off
        //-----------------------------------------------------
        if (Globals.GUIController.InputCheckDown(KEY_BINDING.ACTION_MOUSE_LOCK))
        {
            // The table write carries only LockMouse, as 1 or 0; the other SettingsData fields
            // keep their defaults in the object passed.
            Globals.DataStoreGeneral.Settings.LockMouse = !Globals.DataStoreGeneral.Settings.LockMouse;
            Globals.DataStoreDB.TableUpdateData(Consts.DB_INFO.Tables.SettingsData, new SettingsData() { LockMouse = Globals.DataStoreGeneral.Settings.LockMouse ? 1 : 0 }, -1, -1);
        }

        // For weird star strange extra frame count during intiial start
        if (fpsStartTime == 0 || Time.timeScale == 0)
        {
            // Moving the start forward while paused restarts the warm-up second after every pause.
            fpsStartTime = Time.time;
        }

        // No frames are counted during the first second after start or unpause; returning here
        // ends this Update early.
        if (Time.time - fpsStartTime <= 1)
        {
            return;
        }
        //-----------------------------------------------------
        // Game FPS
        //-----------------------------------------------------
        if (Globals.DataStoreGeneral.CurrWorldID == -1)
        {
            // Frames are counted only while no world is loaded, i.e. on the ship or in the menus.
            _FpsCount += 1;
            _FpsDur += Time.deltaTime;
            // Once more than a second has passed, the frames counted become that second's FPS;
            // e.g. 58 frames in 1.01s reports 58, and the extra 0.01s carries into the next
            // window.
            if (_FpsDur > 1)
            {
                if (_FpsCount != _FpsCountLast)
                {
                    // Counts of 3000 or more are clamped to 2999 so stringInts can be indexed, and
                    // the clamped value is what the stats receive.
                    if (_FpsCount >= stringInts.Length)
                    {
                        _FpsCount = stringInts.Length - 1;
                    }
                    if (Globals.DataStoreGeneral.Settings.GraphicsFPS)
                    {
                        // With no game loaded the menu label shows the value; inside a game the
                        // ship computer's label does.
                        if (Globals.DataStoreGeneral.CurrGameID == -1)
                        {
                            GUI_FPS.text = stringInts[_FpsCount];
                        }
                        else
                        {
                            Globals.ShipComputer.GUI_FPS_AI.text = stringInts[_FpsCount];
                        }
                    }
                }

                // FPS Stats:
                Globals.DataStoreStats.fpsSeconds += 1;
                // These totals feed LogData and are reset in TeleportToShipCO, where fpsMin is set
                // to 9999 so the first sample here replaces it.
                Globals.DataStoreStats.fpsTotal += _FpsCount;
                if (Globals.DataStoreStats.fpsMax < _FpsCount)
                {
                    Globals.DataStoreStats.fpsMax = _FpsCount;
                }
                if (Globals.DataStoreStats.fpsMin > _FpsCount)
                {
                    Globals.DataStoreStats.fpsMin = _FpsCount;
                }

                // Remembering the published value lets the next second skip rewriting an unchanged
                // label.
                _FpsCountLast = _FpsCount;
                _FpsCount = 0;
                // Subtracting one second instead of zeroing keeps the overshoot, so the windows
                // stay aligned to real time.
                _FpsDur -= 1;
            }
        }


    }

    #region Panel Work
    /// <summary>
    /// Shorter overloads forward to the full DisplayModalInfo, passing false for varWidth and chain
    /// and -1 for msgID unless given.
    /// </summary>
    public void DisplayModalInfo(string msg, string[] buttonText, System.Action[] buttonCallbacks, int dButton, int cButton, int msgType, int msgID) { DisplayModalInfo(msg, buttonText, buttonCallbacks, dButton, cButton, msgType, false, false, msgID); }
    public void DisplayModalInfo(string msg, string[] buttonText, System.Action[] buttonCallbacks, int dButton, int cButton, int msgType) { DisplayModalInfo(msg, buttonText, buttonCallbacks, dButton, cButton, msgType, false, false, -1); }
    public void DisplayModalInfo(string msg, string[] buttonText, System.Action[] buttonCallbacks, int dButton, int cButton, int msgType, bool varWidth) { DisplayModalInfo(msg, buttonText, buttonCallbacks, dButton, cButton, msgType, varWidth, false, -1); }
    public void DisplayModalInfo(string msg, string[] buttonText, System.Action[] buttonCallbacks, int dButton, int cButton, int msgType, bool varWidth, bool chain) { DisplayModalInfo(msg, buttonText, buttonCallbacks, dButton, cButton, msgType, varWidth, chain, -1); }

    // Popup info
    public GameObject DisplayModalInfo(string msg, string[] buttonText, System.Action[] buttonCallbacks, int dButton = 0, int cButton = 0, int msgType = 0, bool varWidth = false, bool chain = false, int msgID = -1)
    {
        // In a world, opening a box first stops mining and holds the player's position for a
        // frame; on the ship PanelInGame does nothing.
        PanelInGame();

        // GUI_PanelOpen stays set until something calls PanelClosed; currOpenPanel is not changed
        // here.
        GUI_PanelOpen = true;
        SetCursorType(CRS.POINTER);

        _InfoBox.GetComponent<InfoBox>().OpenWindow(msg, buttonText, buttonCallbacks, dButton, cButton, msgType, varWidth, chain, msgID);
        // The InfoBox root is returned so the caller keeps a handle to the window it opened.
        return _InfoBox;
    }

    /// <summary>
    /// Both overloads go through InputNavUI_GetKeyDown with Return, whose Return case reads
    /// keyboard Return and keypad Enter only.
    /// </summary>
    public bool KeyBoardMouseClick(bool noController) { return InputNavUI_GetKeyDown(KeyCode.Return, noController); }
    public bool KeyBoardMouseClick() { return InputNavUI_GetKeyDown(KeyCode.Return); }
    /// <summary>
    /// Missing text arguments are passed on as empty strings.
    /// </summary>
    public void DisplayPanelArgs(string panel, int msg) { DisplayPanelArgs(panel, msg, "", "", ""); }
    public void DisplayPanelArgs(string panel, int msg, string arg1) { DisplayPanelArgs(panel, msg, arg1, "", ""); }
    public void DisplayPanelArgs(string panel, int msg, string arg1, string arg2) { DisplayPanelArgs(panel, msg, arg1, arg2, ""); }
    /// <summary>
    /// Opens a panel that needs a message number and up to three text arguments. Unknown names
    /// still enable the GUI camera but open nothing, and unlike DisplayPanel this never changes
    /// currOpenPanel, so IsPanelOpen does not see these panels.
    /// </summary>
    public void DisplayPanelArgs(string panel, int msg, string arg1, string arg2, string arg3)
    {
        if (_ShipDialogue.activeInHierarchy)
        {
            return;
        }
        // The camera is enabled before the switch, even for a name that matches no case.
        guiCamera.enabled = true;

        switch (panel)
        {
            // MSG_DIALOGUE passes msg as the dialogue number along with all three text arguments.
            case "MSG_DIALOGUE":
                GUI_PanelOpen = true;
                SetCursorType(CRS.POINTER);
                _ShipDialogue.GetComponent<ShipDialogue>().OpenWindow(msg, arg1, arg2, arg3);
                break;

            // The GDPR panels use only arg1; msg, arg2 and arg3 are ignored.
            case "GDPR_TESTING":
                GUI_PanelOpen = true;
                SetCursorType(CRS.POINTER);
                _GDPR_Testing.GetComponent<GDPR_Testing>().OpenWindow(arg1);
                break;

            case "GDPR_DEMO":
                GUI_PanelOpen = true;
                SetCursorType(CRS.POINTER);
                _GDPR_DEMO.GetComponent<GDPR_DEMO>().OpenWindow(arg1);
                break;
        }
    }


    /// <summary>
    /// Only in a world (CurrWorldID not -1): stops any mining and calls SetWaitOneFramePos on the
    /// player before a panel covers the game.
    /// </summary>
    private void PanelInGame()
    {
        if (Globals.DataStoreGeneral.CurrWorldID != -1)
        {
            Globals.Blocks.StopMine();
            Globals.PlayerController.SetWaitOneFramePos();
        }

    }

    /// <summary>
    /// True only while the open flag is set and the last name given to DisplayPanel equals panel
    /// exactly.
    /// </summary>
    public bool IsPanelOpen(string panel)
    {
        return GUI_PanelOpen && currOpenPanel == panel;
    }

    /// <summary>
    /// Name from the last DisplayPanel call, cleared by PanelClosed; SetCursorVisible reads it to
    /// keep the cursor shown on KEY_BINDINGS.
    /// </summary>
    private string currOpenPanel = "";

    /// <summary>
    /// Records the name before the switch, so any name, including MAIN_MENU and COMPUTER, becomes
    /// currOpenPanel. Most cases set GUI_PanelOpen and the pointer cursor and then open the panel's
    /// window; MAIN_MENU and COMPUTER leave GUI_PanelOpen as it was, and an unknown name only
    /// enables the GUI camera.
    /// </summary>
    public void DisplayPanel(string panel)
    {
        PanelInGame();

        guiCamera.enabled = true;
        currOpenPanel = panel;

        // ShipInventory can be absent, e.g. in the main menu, so it is tested before its relic
        // sound is stopped.
        if (Globals.ShipInventory)
        {
            Globals.ShipInventory.StopRelicSound();
        }

        switch (panel)
        {
            // Shows the FPS label's parent only when the FPS setting is on, sets the pointer
            // cursor, shows the menu and fades in the ship music.
            case "MAIN_MENU":
                ((TMP_Text)GUI_FPS).transform.parent.gameObject.SetActive(Globals.DataStoreGeneral.Settings.GraphicsFPS);
                SetCursorType(CRS.POINTER);
                _MainMenu.GetComponent<MainMenu>().ShowMenu();
                Globals.SoundController.PlaySoundFadeInFirst(SoundController.SND.MUSIC_LEVEL_05_SHIP, 0.25f);
                break;
            case "ESC_MENU":
                GUI_PanelOpen = true;
                SetCursorType(CRS.POINTER);
                _EscMenu.GetComponent<EscMenu>().OpenWindow();
                break;
            case "GAME_DIFFICULTY":
                GUI_PanelOpen = true;
                SetCursorType(CRS.POINTER);
                _GameDifficulty.GetComponent<GameDifficulty>().OpenWindow();
                break;

            case "DEV_CONSOLE":
                GUI_PanelOpen = true;
                SetCursorType(CRS.POINTER);
                _DevConsole.GetComponent<DevConsole>().OpenWindow();
                break;

            case "STATS":
                GUI_PanelOpen = true;
                SetCursorType(CRS.POINTER);
                _Statistics.GetComponent<Statistics>().OpenWindow();
                break;
            case "DEMO":
                GUI_PanelOpen = true;
                SetCursorType(CRS.POINTER);
                _DEMO.GetComponent<DEMO>().OpenWindow();
                break;
            case "ACHIEVEMENTS":
                GUI_PanelOpen = true;
                SetCursorType(CRS.POINTER);
                _Achievements.OpenWindow();
                break;
            case "WORLD_MAP":
                GUI_PanelOpen = true;
                SetCursorType(CRS.POINTER);
                _WorldMap.OpenWindow();
                break;
            case "WORLD_MAP_HELP":
                GUI_PanelOpen = true;
                SetCursorType(CRS.POINTER);
                _WorldMapHelp.OpenWindow();
                break;
            case "PACKET":
                GUI_PanelOpen = true;
                SetCursorType(CRS.POINTER);
                _Packet.GetComponent<Packet>().OpenWindow();
                break;
            case "KEY_BINDINGS":
                GUI_PanelOpen = true;
                SetCursorType(CRS.POINTER);
                _KeyBindings.GetComponent<KeyBindings>().OpenWindow(false);
                break;
            case "KEY_BIND_SET":
                GUI_PanelOpen = true;
                SetCursorType(CRS.POINTER);
                _KeyBindSet.GetComponent<KeyBindSet>().OpenWindow();
                break;
            case "MINI_MAP_HELP":
                GUI_PanelOpen = true;
                SetCursorType(CRS.POINTER);
                _MiniMapHelp.GetComponent<MiniMapHelp>().OpenWindow();
                break;
            case "COMPUTER":
                SetCursorType(CRS.POINTER);
                // The first use instantiates the prefab under ScreenScalerUI as the first sibling,
                // which draws it behind the other UI; later uses reactivate it and call EnableShip
                // instead.
                if (_Computer == null)
                {
                    _Computer = Instantiate(Resources.Load("Prefabs/Computer") as GameObject);
                    _Computer.transform.SetParent(ScreenScalerUI.transform, false);
                    _Computer.transform.SetAsFirstSibling();
                }
                else
                {
                    _Computer.SetActive(true);
                    _Computer.GetComponent<ShipComputer>().EnableShip();
                }
                break;

        }
    }

    /// <summary>
    /// Clears both the open flag and the name, undoing what DisplayPanel and DisplayModalInfo set;
    /// TeleportToWorld and ReallyLoadGame call it too.
    /// </summary>
    public void PanelClosed()
    {
        GUI_PanelOpen = false;
        currOpenPanel = "";
    }


    /// <summary>
    /// dir 1 makes the fade fully opaque and active; every other value makes it transparent and
    /// inactive.
    /// </summary>
    public void FadeInstant(int dir)
    {
        Color tmpColor = _ScreenFade.color;
        if (dir == 1)
        {
            tmpColor.a = 1.0f;
            _ScreenFade.color = tmpColor;
            _ScreenFade.gameObject.SetActive(true);
        }
        else
        {
            tmpColor.a = 0.0f;
            _ScreenFade.color = tmpColor;
            _ScreenFade.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Sets the starting alpha for the direction (0 for dir 1, 1 for anything else) and starts
    /// FadeCO. FadeCO only moves alpha for -1 or 1, so another dir ends at once with the fade
    /// opaque.
    /// </summary>
    public void Fade(int dir, float dur, System.Action callback = null)
    {
        if (dir == 1)
        {
            Color tmpColor = _ScreenFade.color;
            tmpColor.a = 0.0f;
            _ScreenFade.color = tmpColor;
            _ScreenFade.gameObject.SetActive(true);
        }
        else
        {
            Color tmpColor = _ScreenFade.color;
            tmpColor.a = 1.0f;
            _ScreenFade.color = tmpColor;
            _ScreenFade.gameObject.SetActive(true);
        }

        StartCoroutine(FadeCO(dir, dur, callback));
    }

    /// <summary>
    /// Each frame adds dir × unscaledDeltaTime / dur to alpha, so the fade runs in real time even
    /// while timeScale is 0; e.g. dur 0.5 at 60 FPS steps about 0.033 per frame and takes about 30
    /// frames.
    /// </summary>
    private IEnumerator FadeCO(int dir, float dur, System.Action callback)
    {

        Color fadeCol = _ScreenFade.color;
        while ((dir == -1 && fadeCol.a > 0) || (dir == 1 && fadeCol.a < 1))
        {
            fadeCol.a += dir * (Time.unscaledDeltaTime / dur);
            _ScreenFade.color = fadeCol;
            // The cached WaitForEndOfFrame object is reused, so the loop allocates nothing per
            // frame.
            yield return _waitForEndOfFrame;
        }

        // The last step usually overshoots, so alpha is snapped to 0 or 1; fading out also
        // deactivates the image, fading in leaves it active.
        if (dir == -1)
        {
            fadeCol.a = 0;
            _ScreenFade.color = fadeCol;
            _ScreenFade.gameObject.SetActive(false);
        }
        else
        {
            fadeCol.a = 1;
            _ScreenFade.color = fadeCol;
        }

        //Trigger CallBack to toggle state
        if (callback != null)
        {
            // The callback runs after the snap, so it sees the final alpha.
            callback();
        }
    }

    /// <summary>
    /// Builds one pipe-separated line: serial key, stats for the current world, general data, the
    /// two load durations, game and world ids, FPS total, minimum, maximum and seconds, then
    /// achievement data.
    /// </summary>
    private string LogData()
    {
        return Globals.DataStoreGeneral.Settings.SerialKey + "|" + Globals.DataStoreStats.GetData(Globals.DataStoreGeneral.CurrWorldID) + "|" + Globals.DataStoreGeneral.GetData() + "|" + (teleportDebugFinishedLoadTime - teleportDebugStartTime) + "|" + (teleportDebugFinishedLoadLevelTime - teleportDebugStartTime) + "|" + Globals.DataStoreGeneral.CurrGameID + "|" + Globals.DataStoreGeneral.CurrWorldID + "|" + Globals.DataStoreStats.fpsTotal + "|" + Globals.DataStoreStats.fpsMin + "|" + Globals.DataStoreStats.fpsMax + "|" + Globals.DataStoreStats.fpsSeconds + "|" + Globals.Achievements.GetAchievementsData();
    }

    /// <summary>
    /// Shared start of both teleport directions: toWorld means a trip down, toTerratorLevel the
    /// special level route, and deathType -1 a normal teleport while any other value is a death. It
    /// may upload stats, then prepares the render texture, picks text, colour, sound and particle
    /// set, and fades particles and text in over about one real second.
    /// </summary>
    private IEnumerator TeleportStart(bool toWorld, bool toTerratorLevel, int deathType)
    {
        //------------------------------------------------------
        // Log sometimes when we teleport
        //------------------------------------------------------
        if (Consts.ENV_ALPHA)
        {
            // Alpha builds upload a TYPE5 line with the spawn position for a trip down or to the
            // special level, and a TYPE6 line with death type, body position, grave count and
            // boss-area state otherwise; both then log item stats.
            if (toWorld || toTerratorLevel)
            {
                Vector2 SpawnPos = Vector2.zero;
                // If several records come back, the last one's spawn point is logged; no record
                // leaves it at zero.
                foreach (GameWorldData tmpLevelChunkData in Globals.DataStoreDB.ReadDataFile(Consts.DB_INFO.Tables.GameWorldData, null, Globals.DataStoreGeneral.CurrGameID, Globals.DataStoreGeneral.CurrWorldID))
                {
                    SpawnPos = new Vector2((float)tmpLevelChunkData.SpawnPosX.Value, (int)tmpLevelChunkData.SpawnPosY.Value);
                }

                // Going down
                Globals.StatsServer.UploadStats("TYPE5|" + LogData() + "|" + SpawnPos.ToString("F6") + "|" + toTerratorLevel.ToString());

                // Items added
                Globals.DataStoreInventory.LogItemStats();
            }
            else
            {
                Globals.StatsServer.UploadStats("TYPE6|" + LogData() + "|" + deathType + "|" + Globals.PlayerController.PlayerInfo.TheBody.transform.position.ToString("F6") + "|" + Globals.PhysObjectController.NumActGraves() + ":" + (Globals.LevelController.TerratorSpawner.IsPlayerInBossArea() ? 1 : 0) + ":" + Globals.LevelController.TerratorSpawner.TerratorsActive);
                Globals.DataStoreInventory.LogItemStats();
            }
        }

        //------------------------------------------------------
        // teleport Anim
        //------------------------------------------------------
        teleportDebugStartTime = Time.unscaledTime;

        // The cursor stays hidden for the whole teleport; TeleportToShipCO shows it again when the
        // ship is ready.
        SetCursorVisible(false);

        Color fadeCol = new Color(1, 1, 1, 0);
        RawImage theEffect = TeleportParticleRenderTexture.GetComponent<RawImage>();

        // The old target texture is released before a new one is created, so repeated teleports do
        // not keep the previous render buffers.
        if (TeleportParticleRenderCamera.targetTexture != null)
        {
            TeleportParticleRenderCamera.targetTexture.Release();
        }
        // Sized to the configured resolution with a 24-bit depth buffer, so a resolution change
        // since the last teleport is picked up here.
        TeleportParticleRenderCamera.targetTexture = new RenderTexture((int)Globals.DataStoreGeneral.Settings.Resolution.x, (int)Globals.DataStoreGeneral.Settings.Resolution.y, 24);
        theEffect.texture = TeleportParticleRenderCamera.targetTexture;

        // The effect and the text both start transparent and fade in together in the loop below.
        theEffect.color = fadeCol;
        TeleportTextContainer.alpha = 0;

        // TextCol starts as a copy of the fade colour and every branch below replaces it.
        Color TextCol = new Color(fadeCol.r, fadeCol.g, fadeCol.b, fadeCol.a);

        string debugTeleportString = "";
        bool debugBox = false;
        // A trip down names the destination, a return says the ship, the special level route
        // overrides both, and a death gets its own line.
        if (deathType == -1)
        {
            if (toWorld)
            {
                // CurrWorldID indexes the planet descriptions here, so it must already hold the
                // destination when a trip down starts.
                debugTeleportString = "Teleporting Alien to " + Consts.INVENT.ITEM_PLANET_TEXT.DESC[Globals.DataStoreGeneral.CurrWorldID] + ".";
                debugBox = true;
            }
            else
            {
                debugTeleportString = "Teleporting Alien to the ship.";
            }
            if (toTerratorLevel)
            {
                if (Globals.DataStoreGeneral.AuraTeleportedFrom == Consts.WORLDS.AURA_EDGE)
                {
                    debugTeleportString = "Teleporting Alien somewhere.";
                }
                else
                {
                    debugTeleportString = "Teleporting Alien out of here.";
                }
                debugBox = false;
            }
        }
        else
        {
            debugTeleportString = "Convincing another Alien it's their turn.";
        }

        TeleportText1.text = debugTeleportString;
        // The longer second line appears only for a trip down (debugBox true) to a world whose
        // NumTimesTeleportedUp count is non-zero; deaths, returns, the special route and first
        // visits get the short line.
        if (deathType != -1 || !debugBox || Globals.DataStoreStats.NumTimesTeleportedUp[Globals.DataStoreGeneral.CurrWorldID] == 0)
        {
            TeleportText2.text = "Please wait.";
        }
        else
        {
            TeleportText2.text = "Locking onto position, please wait.";
        }

        if (deathType == -1)
        {
            // Trips down and the special route set the counter maximum to 71, returns to 5; deaths
            // also use 5 in the else branch.
            if (toWorld || toTerratorLevel)
            {
                TeleportTextAnimate.SetDebugCounterMax(71);
            }
            else
            {
                TeleportTextAnimate.SetDebugCounterMax(5);
            }

            Globals.SoundController.PlaySound(SoundController.SND.LOOP_TELEPORT_UP);

            // The special route uses its own text colour, its own particle set and a random pitch
            // on the loop sound; other normal teleports use the orange text and the normal
            // particles.
            if (toTerratorLevel)
            {
                TextCol = TeleportTextColorTerratorLevel;
                TeleportText1.color = TextCol;
                TeleportText2.color = TextCol;
                TeleportTextDots.color = TextCol;
                TeleportTextAnimate.theCounter.GetComponent<TextMeshProUGUI>().color = TextCol;

                TeleportParticleTerrator.SetActive(true);
                TeleportParticleNormal.SetActive(false);
                TeleportParticleDeath.SetActive(false);
                // Normal and special particle views use orthographic size 1; the death view widens
                // to 3.
                TeleportParticleRenderCamera.orthographicSize = 1.0f;

                Globals.SoundController.ChangePitchRandom(SoundController.SND.LOOP_TELEPORT_UP);
            }
            else
            {
                TextCol = OrangeLightColor;
                TeleportText1.color = TextCol;
                TeleportText2.color = TextCol;
                TeleportTextDots.color = TextCol;
                TeleportTextAnimate.theCounter.GetComponent<TextMeshProUGUI>().color = TextCol;

                TeleportParticleNormal.SetActive(true);
                TeleportParticleTerrator.SetActive(false);
                TeleportParticleDeath.SetActive(false);
                TeleportParticleRenderCamera.orthographicSize = 1.0f;
            }
        }
        else
        {
            TeleportTextAnimate.SetDebugCounterMax(5);

            Globals.SoundController.PlaySound(SoundController.SND.LOOP_DEATH);

            TextCol = TeleportDeathColor;
            TeleportText1.color = TextCol;
            TeleportText2.color = TextCol;
            TeleportTextDots.color = TextCol;
            TeleportTextAnimate.theCounter.GetComponent<TextMeshProUGUI>().color = TextCol;

            TeleportParticleNormal.SetActive(false);
            TeleportParticleTerrator.SetActive(false);
            TeleportParticleDeath.SetActive(true);
            TeleportParticleRenderCamera.orthographicSize = 3.0f;
        }

        // The particle camera turns on only after the particle set has been chosen.
        TeleportParticleCamera.SetActive(true);

        // alpha grows by unscaledDeltaTime and is clamped to 1, so the fade-in takes about one
        // real second regardless of timeScale; yielding first keeps the first frame at alpha 0.
        while (fadeCol.a < 1.0f)
        {
            yield return null;

            fadeCol.a += Time.unscaledDeltaTime;
            fadeCol.a = Mathf.Clamp01(fadeCol.a);

            theEffect.color = fadeCol;
            TeleportTextContainer.alpha = fadeCol.a;
        }

    }


    /// <summary>
    /// Starts the return coroutine on this object and returns at once.
    /// </summary>
    public void TeleportToShip(GameObject modalToClose, int deathType, bool secretTeleporter)
    {
        StartCoroutine(TeleportToShipCO(modalToClose, deathType, secretTeleporter));
    }

    /// <summary>
    /// Points every atlas material at the 2x2 placeholder before the world scene unloads, except
    /// the main texture of the PFX atlas slot, then releases sprite handles and clears mesh
    /// references, so the later UnloadUnusedAssets can free the world's textures.
    /// </summary>
    private void ClearUpReferences()
    {
        // All five atlas arrays are read with the same qq, so each must be at least as long as
        // SpriteAtlas.
        for (int qq = 0; qq < Globals.LevelController.SpriteAtlas.Length; qq++)
        {
            if (qq != Consts.WORLDS.PFX_ATLAS_INDEX)
            {
                if (Globals.LevelController.SpriteAtlas[qq])
                {
                    Globals.LevelController.SpriteAtlas[qq].mainTexture = emptyTex;
                }
            }
            if (Globals.LevelController.SpriteAtlasEmis[qq])
            {
                Globals.LevelController.SpriteAtlasEmis[qq].mainTexture = emptyTex;
                // The ATLAS_INDEX emission material also has its _EmisTex slot cleared.
                if (qq == Consts.WORLDS.ATLAS_INDEX)
                {
                    Globals.LevelController.SpriteAtlasEmis[qq].SetTexture("_EmisTex", emptyTex);
                }
            }
            if (Globals.LevelController.SpriteAtlasUnlit[qq])
            {
                Globals.LevelController.SpriteAtlasUnlit[qq].mainTexture = emptyTex;
            }
            if (Globals.LevelController.SpriteAtlasColor[qq])
            {
                Globals.LevelController.SpriteAtlasColor[qq].mainTexture = emptyTex;
            }
            if (Globals.LevelController.SpriteAtlasFlash[qq])
            {
                Globals.LevelController.SpriteAtlasFlash[qq].mainTexture = emptyTex;
            }
        }

        Globals.LevelController.ReleaseAllSpriteHandles();

        // sharedMaterial is changed, so every renderer using that material loses the texture too.
        Globals.LevelController.theBackgroundFar.transform.GetChild(0).GetComponent<MeshRenderer>().sharedMaterial.mainTexture = emptyTex;

        Globals.Blocks.ClrMeshReferences();
        Globals.PhysBlockController.ClrMeshReferences();
    }

    /// <summary>
    /// Return to the ship: close modals, disable the ship screen, fade sounds, run TeleportStart,
    /// hide the HUD, clear references and unload the world scene, reset FPS stats. A secret
    /// teleporter instead loads a new world scene and stops. Otherwise panels are rebuilt, the
    /// computer shown, at least three real seconds enforced, the particles faded out, panels
    /// restored and AnimateBackpack started.
    /// </summary>
    public IEnumerator TeleportToShipCO(GameObject modalToClose, int deathType, bool secretTeleporter)
    {
        // Clearing WaitForKeyUp lets the input checks answer again.
        WaitForKeyUp = false;

        //------------------------------------------------------
        // Close the GUI's
        //------------------------------------------------------
        if (modalToClose != null)
        {
            // The given window is hidden and one modal level popped for it.
            modalToClose.SetActive(false);
            ModalHide();
        }

        //------------------------------------------------------
        // Close any modal GUI's that was open
        //------------------------------------------------------
        if (ModalLevels != 0)
        {
            // Pops one more modal level if any are still open.
            ModalHide();
        }

        // ScreenDisable stays active until AnimateBackpack has finished its animations.
        Globals.ShipComputer.ScreenDisable.SetActive(true);
        Globals.SoundController.FadeOut(Globals.SoundController.CurrMusic, 0.25f, null, false);
        Globals.SoundController.FadeAll();
        // Waits for TeleportStart's fade-in before timing starts.
        yield return StartCoroutine(TeleportStart(false, secretTeleporter, deathType));
        // Start point for the minimum three-second wait further down.
        float startTeleport = Time.unscaledTime;

        //------------------------------------------------------
        // Disable Level
        //------------------------------------------------------
        _TheHud.GetComponent<GUI_Hud>().HUDActive(false);

        //------------------------------------------------------
        // Clean up References
        //------------------------------------------------------
        ClearUpReferences();

        // Debug steps 1 to 6 mark progress through this sequence.
        TeleportTextAnimate.SetDebugCounter(1);

        //------------------------------------------------------
        // Close down the level and switch to the Ship.
        //------------------------------------------------------
        AsyncOperation asyncUnLoad = SceneManager.UnloadSceneAsync("sceneWorld");
        // Polls once per frame until the world scene has unloaded.
        while (!asyncUnLoad.isDone)
        {
            yield return null;
        }
        TeleportTextAnimate.SetDebugCounter(2);
        teleportDebugFinishedLoadTime = Time.unscaledTime;

        // Reset FPS Data
        Globals.DataStoreStats.fpsTotal = 0;
        // fpsMin starts high so Update's first sample becomes the minimum.
        Globals.DataStoreStats.fpsMax = 0;
        Globals.DataStoreStats.fpsMin = 9999;
        Globals.DataStoreStats.fpsSeconds = 0;



        // Secret teleporter: the level flag is true only when Aura was left from AURA_EDGE, then
        // the world scene is loaded again and this coroutine ends, skipping every ship arrival
        // step below.
        if (secretTeleporter)
        {
            if (Globals.DataStoreGeneral.AuraTeleportedFrom == Consts.WORLDS.AURA_EDGE)
            {
                Globals.DataStoreGeneral.IsTerratorLevel = true;
            }
            else
            {
                Globals.DataStoreGeneral.IsTerratorLevel = false;
            }

            yield return StartCoroutine(LoadScene());
            yield break;
        }


        // From here no world is current, which also switches Update's FPS counting back on.
        Globals.DataStoreGeneral.CurrWorldID = -1;

        // Network and customize panels stay off until the arrival fade has finished.
        Globals.ShipNetwork.gameObject.SetActive(false);
        Globals.ShipCustomize.gameObject.SetActive(false);

        // One frame passes before the ship panels are selected.
        yield return null;
        TeleportTextAnimate.SetDebugCounter(3);

        //------------------------------------------------------
        // Goto correct screen on shipComputer
        //------------------------------------------------------
        if (deathType == -1)
        {

            // Tutorial stage 0 completed: the inventory panel is unlocked and wheel access
            // refreshed. With the inventory unlocked, a normal return hides the teleporter and
            // selects the inventory panel, while a death return hides the inventory instead.
            if (Globals.DataStoreGeneral.TutorialStage == 0 && Globals.DataStoreGeneral.TutorialCompletedStage)
            {
                Globals.DataStoreGeneral.PanelInventoryLocked = false;
                Globals.ShipComputer.SetWheelAccess();
            }
            if (!Globals.DataStoreGeneral.PanelInventoryLocked)
            {
                Globals.ShipTeleporter.gameObject.SetActive(false);
                Globals.ShipComputer.TheWheelController.SelectPanel(Consts.SHIP.COMPUTER_INVENTORY, false, null);
            }
        }
        else
        {
            Globals.ShipInventory.gameObject.SetActive(false);
        }

        yield return null;

        //------------------------------------------------------
        // Display the correct panel for the cutscene.
        //------------------------------------------------------
        this.DisplayPanel("COMPUTER");
        // Time at which the ship is ready, reported by LogData.
        teleportDebugFinishedLoadLevelTime = Time.unscaledTime;
        TeleportTextAnimate.SetDebugCounter(4);

        //------------------------------------------------------
        // Wait for the waiting period for the death animations
        //------------------------------------------------------
        if (((Time.unscaledTime - startTeleport) < 3f))
        {
            // Waits only for whatever remains of three seconds; e.g. after 1.2s it waits another
            // 1.8s of real time, and after 3s or more it does not wait.
            yield return new WaitForSecondsRealtime(3f - (Time.unscaledTime - startTeleport));
        }
        TeleportTextAnimate.SetDebugCounter(5);

        //------------------------------------------------------
        // First reset the teleporter and set the colors.
        //------------------------------------------------------
        Globals.ShipTeleporter.SetBackColor();

        // Only a normal return swaps the upward loop for the completion sound; the downward loop
        // fades in for deaths as well.
        if (deathType == -1)
        {
            Globals.SoundController.StopSound(SoundController.SND.LOOP_TELEPORT_UP);
            Globals.SoundController.PlaySound(SoundController.SND.LOOP_TELEPORT_COMPLETE);
        }
        Globals.SoundController.PlaySoundFadeIn(SoundController.SND.LOOP_TELEPORT_DOWN, 0.1f);


        // The arrival fade runs the other way, from fully visible to transparent over about one
        // real second.
        Color fadeCol = new Color(1, 1, 1, 1);
        RawImage theEffect = TeleportParticleRenderTexture.GetComponent<RawImage>();

        theEffect.color = fadeCol;
        TeleportTextContainer.alpha = 1;

        while (fadeCol.a > 0.0f)
        {
            fadeCol.a -= Time.unscaledDeltaTime;
            fadeCol.a = Mathf.Clamp01(fadeCol.a);
            theEffect.color = fadeCol;
            TeleportTextContainer.alpha = fadeCol.a;
            yield return null;
        }

        TeleportTextAnimate.SetDebugCounter(6);
        // The particle camera is turned off; its render texture stays assigned until the next
        // TeleportStart releases it.
        TeleportParticleCamera.SetActive(false);

        // Restores normal game speed on arrival.
        Time.timeScale = 1;


        //------------------------------------------------------
        // Bring the ship panels back before animating the backpack
        //------------------------------------------------------
        Globals.ShipNetwork.gameObject.SetActive(true);
        Globals.ShipCustomize.gameObject.SetActive(true);
        Globals.ShipTeleporter.gameObject.SetActive(true);
        Globals.ShipInventory.gameObject.SetActive(true);

        // Shows the cursor that TeleportStart hid, subject to the controller setting.
        SetCursorVisible(true);

        // Tab 4's list is put back to the top before the selected planet's item is scrolled into
        // view.
        Globals.ShipInventory.TabScrollViews[4].ScrollViewContent.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);

        // Fix the fact that the nav may now be elsewhere.
        int newPos = 0;
        // Finds the last item of type 20 whose distribution bit for the selected planet is set;
        // the position stays 0 if none matches.
        for (int q = 0; q < Globals.DataStoreInventory.GetItemsCount(20); q++)
        {
            if (Utils.IsBitSet(Globals.DataStoreInventory.GetItem(20, q).ItemDistribution, Globals.ShipTeleporter.SelectedPlanetID))
            {
                newPos = q;
            }
        }
        Globals.ShipInventory.TabScrollViews[4].ScrollItemIntoView(newPos, 1);

        // Started as its own coroutine, so TeleportToShipCO ends here without waiting for the
        // backpack.
        StartCoroutine(AnimateBackpack(deathType));
    }

    /// <summary>
    /// Runs after arrival. One pass over every inventory type gathers flags (new items, tokens,
    /// fossils, ransom state, buildable upgrades) and starts one backpack animation per new item.
    /// After all animations end, the ship panels are refreshed and a series of checks picks
    /// dialogues; each sets MessageDisplayed and most later ones require it false, so earlier
    /// checks win. It ends by unloading assets, updating achievement totals and saving.
    /// </summary>
    private IEnumerator AnimateBackpack(int deathType)
    {
        //------------------------------------------------------
        // Get the booleans for the ship in their right state before animating.
        // This determines the dialog shown.
        //------------------------------------------------------
        bool gotToken = false;
        bool finalTokenForPlanet = false;
        bool gotWowium = false;
        bool gotFossil = false;
        bool gotRansomItems = false;
        bool gotItems = false;
        bool gotInvItems = false;
        // Running total, over type 4 items with no pirate list group, of how many were found on
        // the selected planet; gathered only on Metis and Aura.
        int totalArtefactNonRansom = 0;
        bool gotArtefactNonRansom = false;
        // Highest per-item Tartarus found count among type 3 items whose FossilAnimal is 4.
        int maxHingleBingleFossilItems = 0;
        bool gotHingleBingleFossilItem = false;
        bool gotSkyTrainFossilItem = false;
        bool gotWoodHerringFossilItem = false;
        bool customizeUpgradeOneOnlyNeedsEnergy = false;
        bool customizeUpgradeLockJawGotAllItems = false;
        bool customizeUpgradeGlobspitterGotAllItems = false;
        // First upgrade found that can be built right now; the build nags preselect it in the
        // customize panel. -1 when none.
        int customizeUpgradeToSelectType = -1;
        int customizeUpgradeToSelectID = -1;
        int customizeUpgradesReadyToBuild = 0;
        int customizeUpgradesAlreadyBuilt = 0;
        // True once some item on the selected planet has a non-zero world count, a negative
        // inventory count and fewer found than that count.
        bool ransomItemsLeftOnThisPlanet = false;
        // Any deathType other than -1 counts as a death.
        bool dead = false;
        if (deathType != -1)
        {
            dead = true;
        }
        for (int type = 0; type < Globals.DataStoreInventory.GetTypesCount(); type++)
        {
            // Only the buildable types are checked for upgrades.
            switch (type)
            {
                // Types 24 to 28: an unbuilt item with all materials counts as ready when energy
                // suffices; for types other than 24, lacking energy sets the only-needs-energy
                // flag and stops that type's scan. Items of type 24 at indexes 0 and 1 are never
                // counted.
                case 24:
                case 25:
                case 26:
                case 27:
                case 28:
                    for (int item = 0; item < Globals.DataStoreInventory.GetItemsCount(type); item++)
                    {
                        // The first two items of this type are skipped.
                        if (type == 24 && (item == 0 || item == 1))
                        {
                            continue;
                        }

                        // ItemInvCount 0 is treated as not built; any other value, negative
                        // included, counts as already built.
                        if (Globals.DataStoreInventory.GetItem(type, item).ItemInvCount == 0)
                        {
                            if (!Globals.DataStoreInventory.GotAllBuildMats(type, item, false))
                            {
                                // Missing materials skip the item, so it counts neither as ready
                                // nor as built.
                                continue;
                            }

                            if (Globals.DataStoreGeneral.CurrEnergy >= Globals.DataStoreInventory.GetEnergyNeeded(type, item))
                            {
                                customizeUpgradesReadyToBuild++;
                                // Only the first ready item is remembered; later ones just add to
                                // the count.
                                if (customizeUpgradeToSelectType == -1)
                                {
                                    customizeUpgradeToSelectType = type;
                                    customizeUpgradeToSelectID = item;
                                }
                            }

                            // The break leaves only the item loop, so the remaining items of this
                            // type are not counted at all.
                            if (type != 24 && Globals.DataStoreGeneral.CurrEnergy < Globals.DataStoreInventory.GetEnergyNeeded(type, item))
                            {
                                customizeUpgradeOneOnlyNeedsEnergy = true;
                                break;
                            }
                        }
                        else
                        {
                            customizeUpgradesAlreadyBuilt++;
                        }
                    }

                    if (type == 28)
                    {
                        // Item 3 of type 28 and item 5 of type 24 are checked for materials with
                        // the last argument true, apart from the loop above.
                        customizeUpgradeLockJawGotAllItems = Globals.DataStoreInventory.GotAllBuildMats(type, 3, true);
                    }

                    if (type == 24)
                    {
                        customizeUpgradeGlobspitterGotAllItems = Globals.DataStoreInventory.GotAllBuildMats(type, 5, true);
                    }
                    break;
            }

            // Section on the shop is not shown
            if (Globals.DataStoreInventory.IsTypeDisplayedInInv(type))
            {
                for (int item = 0; item < Globals.DataStoreInventory.GetItemsCount(type); item++)
                {
                    //----------------------------------------------------------
                    // New Item.
                    //----------------------------------------------------------
                    if (Globals.DataStoreInventory.GetItem(type, item).NewItems != 0)
                    {
                        // Any new item sets gotItems; types 29, 2, 9, 8, 4 and 3 also set
                        // gotInvItems, which the demo completion check needs.
                        gotItems = true;
                        if (type == 29 || type == 2 || type == 9 || type == 8 || type == 4 || type == 3)
                        {
                            gotInvItems = true;
                        }
                        // We can animate lots at once, it's okay. 
                        StartCoroutine(Globals.ShipComputer.ShipInvBackpack.DoAnim(type, item));

                        // Tokens got
                        if (type == 29)
                        {
                            // Matching the planet's LAST_TOKEN entry marks the final token, which
                            // later selects the tokens panel and plays the token animation.
                            gotToken = true;
                            if (item == Consts.INVENT.ITEM_NAMES.TELEPORTER_TOKENS.LAST_TOKEN[Globals.ShipTeleporter.SelectedPlanetID])
                            {
                                finalTokenForPlanet = true;
                            }
                        }

                        if (type == 17 && item == 4)
                        {
                            gotWowium = true;
                        }

                        if (type == 3)
                        {
                            gotFossil = true;
                        }

                        if (Globals.DataStoreInventory.GetItem(type, item).WasItemNeededForRansomBeforeTeleport)
                        {
                            // A new item flagged as needed for ransom marks that ransom items came
                            // back, which stops the ransom nags near the end.
                            gotRansomItems = true;
                        }

                        if (type == 2 && item == 13)
                        {
                            // Each return with new item 13 of type 2 adds one; the Tartarus nag 07
                            // checks for a total of three or more.
                            Globals.DataStoreGeneral.HelliumInBackpack++;
                        }
                    }

                    // Could have been ransomed off and no new item.
                    if (Globals.ShipTeleporter.SelectedPlanetID == Consts.WORLDS.WORLD_METIS || Globals.ShipTeleporter.SelectedPlanetID == Consts.WORLDS.WORLD_AURA)
                    {
                        // Only type 4 items with no pirate list group (-1) count here.
                        if (type == 4 && Globals.DataStoreInventory.GetItem(type, item).PirateListGroup == -1)
                        {
                            if (Globals.DataStoreInventory.GetItem(type, item).NewItems != 0)
                            {
                                gotArtefactNonRansom = true;
                            }
                            // The found count is added even when nothing is new, so the total
                            // covers the whole planet, not just this return.
                            totalArtefactNonRansom += Globals.DataStoreInventory.GetItem(type, item).GetWorldFound(Globals.ShipTeleporter.SelectedPlanetID);
                        }
                    }

                    if (Globals.ShipTeleporter.SelectedPlanetID == Consts.WORLDS.WORLD_TARTARUS && type == 3 && Globals.DataStoreInventory.GetItem(type, item).FossilAnimal == 3 && Globals.DataStoreInventory.GetItem(type, item).NewItems != 0)
                    {
                        gotSkyTrainFossilItem = true;
                    }

                    if (Globals.ShipTeleporter.SelectedPlanetID == Consts.WORLDS.WORLD_TARTARUS && type == 3 && Globals.DataStoreInventory.GetItem(type, item).FossilAnimal == 4)
                    {
                        if (Globals.DataStoreInventory.GetItem(type, item).NewItems != 0)
                        {
                            gotHingleBingleFossilItem = true;
                        }

                        // Hingle Bingle Fossils
                        if (Globals.DataStoreInventory.GetItem(type, item).GetWorldFound(Consts.WORLDS.WORLD_TARTARUS) > maxHingleBingleFossilItems)
                        {
                            maxHingleBingleFossilItems = Globals.DataStoreInventory.GetItem(type, item).GetWorldFound(Consts.WORLDS.WORLD_TARTARUS);
                        }
                    }

                    if (Globals.ShipTeleporter.SelectedPlanetID == Consts.WORLDS.WORLD_LELANTOS && type == 3 && Globals.DataStoreInventory.GetItem(type, item).FossilAnimal == 5 && Globals.DataStoreInventory.GetItem(type, item).NewItems != 0)
                    {
                        gotWoodHerringFossilItem = true;
                    }
                    // Stops checking once one item qualifies; the flag gates most ransom nags
                    // below.
                    if (!ransomItemsLeftOnThisPlanet)
                    {
                        if (Globals.DataStoreInventory.GetItem(type, item).GetWorldCount(Globals.ShipTeleporter.SelectedPlanetID) != 0 && Globals.DataStoreInventory.GetItem(type, item).ItemInvCount < 0 && Globals.DataStoreInventory.GetItem(type, item).GetWorldFound(Globals.ShipTeleporter.SelectedPlanetID) < Globals.DataStoreInventory.GetItem(type, item).GetWorldCount(Globals.ShipTeleporter.SelectedPlanetID))
                        {
                            ransomItemsLeftOnThisPlanet = true;
                        }
                    }
                }
            }
        }

        // Wait for all the backpack animations to finish.
        while (ShipInvBackpack.running != 0)
        {
            // ShipInvBackpack.running counts animations in progress; nothing continues until it is
            // back at 0.
            yield return null;
        }

        // The final token's count is 0 during the four refresh calls and set back to 1 after them,
        // so those panels are built as if the token were not held yet.
        if (finalTokenForPlanet)
        {
            Globals.DataStoreInventory.GetItem(29, Consts.INVENT.ITEM_NAMES.TELEPORTER_TOKENS.LAST_TOKEN[Globals.ShipTeleporter.SelectedPlanetID]).ItemInvCount = 0;
        }
        Globals.ShipCustomize.RefreshMaterialList();
        Globals.ShipCustomize.RefreshUpgradesCanBuild();
        Globals.ShipInventory.RefreshCurrItem();
        Globals.ShipTeleporter.RefreshTeleporterItems();
        if (finalTokenForPlanet)
        {
            Globals.DataStoreInventory.GetItem(29, Consts.INVENT.ITEM_NAMES.TELEPORTER_TOKENS.LAST_TOKEN[Globals.ShipTeleporter.SelectedPlanetID]).ItemInvCount = 1;
        }

        if (finalTokenForPlanet)
        {
            // Selects the tokens panel, waits for its callback to report the switch done, then
            // waits for the token animation coroutine to finish.
            bool animationDone = false;
            Globals.ShipComputer.TheWheelController.SelectPanel(Consts.SHIP.COMPUTER_MAP_MODE_TOKENS, true, () => animationDone = true);
            while (!animationDone)
            {
                yield return null;
            }
            yield return StartCoroutine(Globals.ShipTeleporter.PlanetTokens.GetComponent<ShipPlanetToken>().DoTokenAnim());
        }
        else
        {
            //------------------------------------------------------
            // Populate the tokens incase we just got one.
            //------------------------------------------------------
            Globals.ShipTeleporter.PlanetTokens.GetComponent<ShipPlanetToken>().PopulateTokens(Globals.ShipTeleporter.SelectedPlanetID);

            // The tokens wheel button is highlighted for a token only at tutorial stage 99.
            if (gotToken && Globals.DataStoreGeneral.TutorialStage == 99)
            {
                Globals.ShipComputer.TheWheelController.transform.GetChild(Consts.SHIP.COMPUTER_MAP_MODE_TOKENS).GetComponent<WheelButton>().SetEffect();
            }
        }

        //------------------------------------------------------
        // An upgrade can be built, highlight the build button on the terminal
        //------------------------------------------------------
        if (customizeUpgradesReadyToBuild > 0 && Globals.DataStoreGeneral.TutorialStage == 99)
        {
            Globals.ShipComputer.TheWheelController.transform.GetChild(Consts.SHIP.COMPUTER_CUSTOMIZE).GetComponent<WheelButton>().SetEffect();
        }

        // The ship screen takes input again before any dialogue opens.
        Globals.ShipComputer.ScreenDisable.SetActive(false);

        // Don't run the messages for the end of the game.
        if (!Globals.DataStoreInventory.IsGameComplete())
        {
            //------------------------------------------------------
            // Tutorial dialogs.
            //------------------------------------------------------
            bool MessageDisplayed = false;
            // Tutorial stage 0 completed: moves to stage 1, clears the completed flag, shows
            // dialogue 22 and issues four messages.
            if (Globals.DataStoreGeneral.TutorialStage == 0 && Globals.DataStoreGeneral.TutorialCompletedStage)
            {
                Globals.DataStoreGeneral.TutorialStage += 1;
                Globals.DataStoreGeneral.TutorialCompletedStage = false;
                Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 22);

                Globals.DataStorePirateMessages.IssueMsg(99, false, true);
                Globals.DataStorePirateMessages.IssueMsg(101, false, true);
                Globals.DataStorePirateMessages.IssueMsg(102, false, true);
                Globals.DataStorePirateMessages.IssueMsg(100, false, true);

                MessageDisplayed = true;
            }

            // A death at stage 1 after message 08 but before message 10 shows dialogue 23 and sets
            // flags 09 and 10, so this fires only once.
            if (dead)
            {
                if (Globals.DataStoreGeneral.TutorialStage == 1 && Globals.DataStoreGeneral.TutorialFirstStage01Message08 && !Globals.DataStoreGeneral.TutorialFirstStage01Message10)
                {
                    Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 23);
                    Globals.DataStorePirateMessages.IssueMsg(103, false, true);
                    MessageDisplayed = true;
                    Globals.DataStoreGeneral.TutorialFirstStage01Message09 = true;
                    Globals.DataStoreGeneral.TutorialFirstStage01Message10 = true;
                }
            }
            // Completing stage 1 unlocks the customization panel and moves to stage 2 with
            // dialogue 24.
            if (Globals.DataStoreGeneral.TutorialStage == 1 && Globals.DataStoreGeneral.TutorialCompletedStage)
            {
                Globals.DataStoreGeneral.PanelCustomizationLocked = false;
                Globals.ShipComputer.SetWheelAccess();

                Globals.DataStoreGeneral.TutorialStage += 1;
                Globals.DataStoreGeneral.TutorialCompletedStage = false;
                Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 24);

                Globals.DataStorePirateMessages.IssueMsg(104, false, true);
                Globals.DataStorePirateMessages.IssueMsg(105, false, true);

                MessageDisplayed = true;
            }

            //------------------------------------------------------
            // Pirate dialog.
            //------------------------------------------------------
            bool pirateListCompleted = Globals.DataStorePirateList.IsListComplete();
            // This branch ignores MessageDisplayed: a token brought back from Aura while all final
            // tokens are held always shows one dialogue, 75, 1 or 0, depending on whether the
            // pirate list is complete and whether 42 or 43 has already gone out.
            if (Globals.ShipTeleporter.SelectedPlanetID == Consts.WORLDS.WORLD_AURA && gotToken && Globals.DataStoreInventory.GotAllTokensForFinal())
            {
                if (pirateListCompleted && !Globals.DataStorePirateMessages.HasMsgBeenIssued(42) && !Globals.DataStorePirateMessages.HasMsgBeenIssued(43))
                {
                    Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 75);
                    Globals.DataStorePirateMessages.IssueMsg(116, false, true);
                    Globals.DataStorePirateMessages.IssueMsg(114, false, true);
                    Globals.DataStorePirateMessages.IssueMsg(115, false, true);
                }
                else if (pirateListCompleted)
                {
                    Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 1);
                    Globals.DataStorePirateMessages.IssueMsg(39, false, true);
                    Globals.DataStorePirateMessages.IssueMsg(41, false, true);
                }
                else
                {
                    Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 0);
                    Globals.DataStorePirateMessages.IssueMsg(39, false, true);
                    Globals.DataStorePirateMessages.IssueMsg(40, false, true);
                }

                MessageDisplayed = true;
            }
            else if (!Globals.DataStorePirateMessages.HasMsgBeenIssued(42) && !Globals.DataStorePirateMessages.HasMsgBeenIssued(43) && !Globals.DataStorePirateMessages.HasMsgBeenIssued(116))
            {
                // Otherwise, once the pirate list is complete and none of 42, 43 or 116 has been
                // issued, dialogue 2 or 3 is shown depending on the final tokens, and the message
                // issued then blocks this branch on later returns.
                if (pirateListCompleted)
                {
                    if (Globals.DataStoreInventory.GotAllTokensForFinal())
                    {
                        Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 2);
                        Globals.DataStorePirateMessages.IssueMsg(42, false, true);
                    }
                    else
                    {
                        Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 3);
                        Globals.DataStorePirateMessages.IssueMsg(43, false, true);
                    }
                    MessageDisplayed = true;
                }
            }

            //------------------------------------------------------
            // Wowium dialog.
            //------------------------------------------------------
            if (gotWowium)
            {
                // The Wowium dialogue runs even when another dialogue was already shown on this
                // return.
                ProcessWowium();
                MessageDisplayed = true;
            }

            //------------------------------------------------------
            // Demo only tells.
            //------------------------------------------------------
            if (!MessageDisplayed && Consts.ENV_DEMO)
            {
                // Demo: bringing back a token that makes exactly three Metis tokens sets the
                // netgun as primary and the auto gun as secondary and shows the completion box;
                // the box's OK callback restores the link hover colour changed just above.
                if (gotToken && Globals.DataStoreInventory.NumberOfTokensGot(Consts.WORLDS.WORLD_METIS, false) == 3)
                {
                    Globals.GUIController._InfoBox.GetComponent<InfoBox>().TheHyperLinks.hoverColor = Globals.GUIController.OrangeLightColor;

                    Globals.ShipCustomize.WeaponsSelect.SetItem(1);
                    Globals.ShipCustomize.WeaponsSelect.WeaponSetButton2.SetWeaponType();
                    Globals.ShipCustomize.InfoBuildButton.GetComponent<ShipCustInfoBuildButton>().AddWeapon((int)Consts.WEAPONS.INDEX.netgun);
                    Globals.ShipCustomize.WeaponsSelect.WeaponSetButton1.SetWeaponType();
                    Globals.DataStoreGeneral.Customize.CurrPrimaryGun = (int)Consts.WEAPONS.INDEX.netgun;
                    Globals.DataStoreGeneral.Customize.CurrSecondaryGun = (int)Consts.WEAPONS.INDEX.auto_gun;

                    Globals.GUIController.DisplayModalInfo("Well done! You've completed all 3 of the puzzles that are available in the Demo version.<br><br>You can return to the planet and continue to explore the content available. The automatic Netgun, one of several additional weapons in Something Ate my Alien, has been unlocked for you.<br><br>Why not give it a test and blast those enemies?<br><br>If you enjoyed the game, then please add us to your Steam Wish List with the link below.<br><br><color=#9AC171><size=55><link=\"https://store.steampowered.com/app/1047870/\">https://store.steampowered.com/app/1047870/</link></color></size>", new string[] { "OK" }, new System.Action[] { () => { Globals.GUIController._InfoBox.GetComponent<InfoBox>().TheHyperLinks.hoverColor = Globals.GUIController.GreenColor; } }, 0, 0, 0);
                    // So the final message doesn't play after this
                    Globals.DataStoreGeneral.DemoGotAllItems += 1;

                    // If this is the first run and you got lots of stuff, you might get both messages.
                    if (_Statistics.GotAllDemoItems())
                    {
                        // A run that has also found every demo item reaches 2 here, which the demo
                        // check below treats as finished.
                        Globals.DataStoreGeneral.DemoGotAllItems += 1;
                    }

                    MessageDisplayed = true;
                }

                if (!MessageDisplayed)
                {
                    // Otherwise, new inventory-type items plus all demo items and three Metis
                    // tokens show the all-items box instead.
                    if (gotInvItems && _Statistics.GotAllDemoItems() && Globals.DataStoreInventory.NumberOfTokensGot(Consts.WORLDS.WORLD_METIS, false) == 3)
                    {
                        Globals.GUIController._InfoBox.GetComponent<InfoBox>().TheHyperLinks.hoverColor = Globals.GUIController.OrangeLightColor;

                        // The statistics key description comes from the key bindings panel, so the
                        // text names the key currently bound.
                        string fsKey = Globals.GUIController._KeyBindings.GetComponent<KeyBindings>().GetActivityDesc((int)KEY_BINDING.ACTION_MENU_PG_STATS);
                        string tmpTxt = "Congratulations, you have found all collectable items in this demo!<br><br>You can keep playing this run to max out your other stats (pressing the " + fsKey + " for stats) or start a new run.<br><br>Thank you for playing \"Something Ate My Alien\"!<br><br><color=#9AC171><size=55><link=\"https://store.steampowered.com/app/1047870/\">https://store.steampowered.com/app/1047870/</link></color></size>";
                        Globals.GUIController.DisplayModalInfo(tmpTxt, new string[] { "OK" }, new System.Action[] { () => { Globals.GUIController._InfoBox.GetComponent<InfoBox>().TheHyperLinks.hoverColor = Globals.GUIController.GreenColor; } }, 0, 0, 0);

                        // So the final message doesn't play after this - no need for two messages
                        Globals.DataStoreGeneral.DemoGotAllItems += 1;

                        MessageDisplayed = true;
                    }
                }
            }

            //------------------------------------------------------
            // Skip the further messages once the demo is complete.
            //------------------------------------------------------
            if (Consts.ENV_DEMO && Globals.DataStoreGeneral.DemoGotAllItems > 1)
            {
                MessageDisplayed = true;
            }

            //------------------------------------------------------
            // All 10 tokens for world.
            //------------------------------------------------------
            if (!MessageDisplayed)
            {
                // A token that makes ten for this planet shows dialogue 28 + planet id and issues
                // message 110 + planet id; e.g. planet id 2 gives dialogue 30 and message 112.
                if (gotToken && Globals.DataStoreInventory.NumberOfTokensGot(Globals.ShipTeleporter.SelectedPlanetID, false) == 10)
                {
                    Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 28 + Globals.ShipTeleporter.SelectedPlanetID);
                    Globals.DataStorePirateMessages.IssueMsg(110 + Globals.ShipTeleporter.SelectedPlanetID, false, true);
                    MessageDisplayed = true;
                }
            }

            //------------------------------------------------------
            // More than 50% and less than 75% ransom items.
            //------------------------------------------------------
            float percentGot = ((float)(Globals.DataStorePirateList.GetRansomTotalItemsGot()) / (float)(Globals.DataStorePirateList.GetRansomTotalItems()) * 100);
            // percentGot = ransom items got / ransom total × 100; e.g. 30 of 50 gives 60, inside
            // this band. A total of 0 gives NaN or infinity, and neither band matches.
            if (!MessageDisplayed && percentGot > 50 && percentGot < 75 && !Globals.DataStorePirateMessages.HasMsgBeenIssued(63))
            {
                Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 15);
                Globals.DataStorePirateMessages.IssueMsg(63, false, true);
                MessageDisplayed = true;
            }

            //------------------------------------------------------
            // More than 75% and less than 100% ransom items.
            //------------------------------------------------------
            if (!MessageDisplayed && percentGot >= 75 && percentGot < 100 && !Globals.DataStorePirateMessages.HasMsgBeenIssued(64))
            {
                Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 16);
                Globals.DataStorePirateMessages.IssueMsg(64, false, true);
                MessageDisplayed = true;
            }

            //------------------------------------------------------
            // If died more than 3 times and not all upgrades bought.
            //------------------------------------------------------
            if (dead && !MessageDisplayed && Globals.DataStoreStats.TotalTimesDied() > 3 && UnityEngine.Random.Range(0, 6) == 0 && !Globals.DataStoreInventory.GotAllUpgrades())
            {
                // After more than three deaths and with upgrades missing, this shows on a 1 in 6
                // chance, since Random.Range(0, 6) returns 0..5.
                Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 17);
                Globals.DataStorePirateMessages.IssueMsg(65, false, true);
                MessageDisplayed = true;
            }

            //------------------------------------------------------
            // If fossils are present, 
            // after 2000 blocks on Metis, 
            // and no fosils have been given away, 
            // then suggest to give one away.
            //------------------------------------------------------
            if (!MessageDisplayed && !dead && gotFossil && Globals.ShipTeleporter.SelectedPlanetID == Consts.WORLDS.WORLD_METIS && !Globals.DataStorePirateMessages.HasMsgBeenIssued(66) && Globals.DataStoreStats.NumBlocksSeen[Consts.WORLDS.WORLD_METIS] > 2000 && Globals.DataStorePirateList.HaveWeGivenFossilAnimal(Consts.WORLDS.WORLD_METIS, false) == -1)
            {
                Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 18);
                Globals.DataStorePirateMessages.IssueMsg(66, false, true);
                MessageDisplayed = true;
            }
            // Both nags need ransom items left on this planet: fewer than 10 ransom items with
            // over 200 sellable finds, then fewer than 100 with over 700.
            if (ransomItemsLeftOnThisPlanet)
            {
                //------------------------------------------------------
                // Lots of items found but few ransom items.
                //------------------------------------------------------
                if (!MessageDisplayed && !dead && !Globals.DataStorePirateMessages.HasMsgBeenIssued(67) && Globals.DataStorePirateList.GetRansomTotalItemsGot() < 10 && Globals.DataStoreInventory.GetTotalsSellableItemsFound() > 200)
                {
                    Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 19);
                    Globals.DataStorePirateMessages.IssueMsg(67, false, true);
                    MessageDisplayed = true;
                }

                if (!MessageDisplayed && !dead && !Globals.DataStorePirateMessages.HasMsgBeenIssued(68) && Globals.DataStorePirateList.GetRansomTotalItemsGot() < 100 && Globals.DataStoreInventory.GetTotalsSellableItemsFound() > 700)
                {
                    Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 20);
                    Globals.DataStorePirateMessages.IssueMsg(68, false, true);
                    MessageDisplayed = true;
                }
            }

            // Planet nags need the tutorial door flag and an incomplete pirate list; within each
            // planet earlier checks take priority, and each nag fires once under its own flag.
            if (Globals.DataStoreGeneral.MsgPirateNagPassedTutorialDoor && !Globals.DataStorePirateList.IsListComplete())
            {
                //---------------------------------------
                // Metis Nags.
                //---------------------------------------
                if (Globals.ShipTeleporter.SelectedPlanetID == Consts.WORLDS.WORLD_METIS)
                {
                    if (!MessageDisplayed && !dead && ransomItemsLeftOnThisPlanet)
                    {
                        if (!MessageDisplayed && !Globals.DataStoreGeneral.MsgPirateNagMetis03)
                        {
                            // HaveWeGivenFossilAnimal returns -1 when nothing applies; any other
                            // value is used as the type 20 item to select.
                            int q = Globals.DataStorePirateList.HaveWeGivenFossilAnimal(Consts.WORLDS.WORLD_METIS, true);
                            if (q != -1)
                            {
                                Globals.ShipInventory.SelectItemFromType(20, q);
                                Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 41);
                                Globals.DataStoreGeneral.MsgPirateNagMetis03 = true;
                                MessageDisplayed = true;
                            }
                        }

                        if (!MessageDisplayed && !Globals.DataStoreGeneral.MsgPirateNagMetis02)
                        {
                            if (gotArtefactNonRansom && totalArtefactNonRansom >= 10)
                            {
                                Globals.ShipInventory.SelectItemFromType(4, 15);
                                Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 40);
                                Globals.DataStoreGeneral.MsgPirateNagMetis02 = true;
                                MessageDisplayed = true;
                            }
                        }

                        // More ransom items.
                        if (!MessageDisplayed && !Globals.DataStoreGeneral.MsgPirateNagMetis01 && Globals.DataStoreGeneral.MsgPirateNagMistyLastTeleportNon && Globals.DataStoreInventory.GetItem(8, 3).NewItems == 0 && Globals.DataStoreInventory.GetItem(8, 3).ItemInvCount < 0 && Globals.DataStoreInventory.GetItem(8, 3).GetWorldFound(Consts.WORLDS.WORLD_METIS) > 0)
                        {
                            Globals.ShipInventory.SelectItemFromType(8, 3);
                            Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 39);
                            Globals.DataStoreGeneral.MsgPirateNagMetis01 = true;
                            MessageDisplayed = true;
                        }
                        if (!MessageDisplayed && !Globals.DataStoreGeneral.MsgPirateNagMetis04 && Globals.DataStoreInventory.InBackpackAndTotal(2, 18, 2, 30))
                        {
                            Globals.ShipInventory.SelectItemFromType(2, 18);
                            Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 42);
                            Globals.DataStoreGeneral.MsgPirateNagMetis04 = true;
                            MessageDisplayed = true;
                        }
                        if (!MessageDisplayed && !Globals.DataStoreGeneral.MsgPirateNagMetis00 && Globals.DataStoreInventory.InBackpackAndTotal(2, 1, 2, 1))
                        {
                            Globals.ShipInventory.SelectItemFromType(2, 1);
                            Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 38);
                            Globals.DataStoreGeneral.MsgPirateNagMetis00 = true;
                            MessageDisplayed = true;
                        }
                    }

                    // Records whether item (8,3) had nothing new yet was already found on Metis;
                    // nag 01 above requires this from the previous return, so it needs two such
                    // returns in a row.
                    if (!Globals.DataStoreGeneral.MsgPirateNagMetis01)
                    {
                        if (Globals.DataStoreInventory.GetItem(8, 3).NewItems == 0 && Globals.DataStoreInventory.GetItem(8, 3).GetWorldFound(Consts.WORLDS.WORLD_METIS) > 0)
                        {
                            Globals.DataStoreGeneral.MsgPirateNagMistyLastTeleportNon = true;
                        }
                        else
                        {
                            Globals.DataStoreGeneral.MsgPirateNagMistyLastTeleportNon = false;
                        }
                    }

                    // Not limited to non-death returns: fires once after MsgStuckInCreebleWebTimes
                    // rises above 0.
                    if (!MessageDisplayed && !Globals.DataStoreGeneral.MsgAiNagMetis00 && Globals.DataStoreGeneral.MsgStuckInCreebleWebTimes > 0)
                    {
                        Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 69);
                        Globals.DataStoreGeneral.MsgAiNagMetis00 = true;
                        MessageDisplayed = true;
                    }
                }

                //---------------------------------------
                // Tartarus Nags.
                //---------------------------------------
                if (Globals.ShipTeleporter.SelectedPlanetID == Consts.WORLDS.WORLD_TARTARUS)
                {
                    if (!MessageDisplayed && !dead && ransomItemsLeftOnThisPlanet && !Globals.DataStoreGeneral.MsgPirateNagTartarus03)
                    {
                        // GivenQty == 1 on the pirate group of item (20,4) means exactly one has
                        // been handed over so far.
                        if (gotHingleBingleFossilItem && maxHingleBingleFossilItems > 1 && Globals.DataStorePirateList.GetGroup(Globals.DataStoreInventory.GetItem(20, 4).PirateListGroup).GivenQty == 1)
                        {
                            Globals.ShipInventory.SelectItemFromType(20, 4);
                            Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 46);
                            Globals.DataStoreGeneral.MsgPirateNagTartarus03 = true;
                            MessageDisplayed = true;
                        }
                    }

                    //------------------------------------------------------
                    // After dying on Tartarus twice.
                    //------------------------------------------------------
                    if (!MessageDisplayed && dead && !Globals.DataStoreGeneral.MsgPirateNagTartarus02 && Globals.DataStoreStats.NumTimesDied[Consts.WORLDS.WORLD_TARTARUS] >= 2)
                    {
                        // The wheel switches to the customize panel before the dialogue opens.
                        Globals.ShipComputer.TheWheelController.SelectPanel(Consts.SHIP.COMPUTER_CUSTOMIZE, true, null);
                        Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 45);
                        Globals.DataStoreGeneral.MsgPirateNagTartarus02 = true;
                        MessageDisplayed = true;
                    }

                    //------------------------------------------------------
                    // Items we need on Tartarus
                    //------------------------------------------------------
                    if (!MessageDisplayed && !dead && ransomItemsLeftOnThisPlanet)
                    {
                        if (!MessageDisplayed && !Globals.DataStoreGeneral.MsgPirateNagTartarus00 && Globals.DataStoreInventory.InBackpackAndTotal(9, 4, 1, 1))
                        {
                            Globals.ShipInventory.SelectItemFromType(9, 4);
                            Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 43);
                            Globals.DataStoreGeneral.MsgPirateNagTartarus00 = true;
                            MessageDisplayed = true;
                        }

                        if (!MessageDisplayed && !Globals.DataStoreGeneral.MsgPirateNagTartarus01 && ransomItemsLeftOnThisPlanet && Globals.DataStoreInventory.InBackpackAndTotal(4, 11, 1, 2))
                        {
                            Globals.ShipInventory.SelectItemFromType(4, 7);
                            Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 44);
                            Globals.DataStoreGeneral.MsgPirateNagTartarus01 = true;
                            MessageDisplayed = true;
                        }

                        if (!MessageDisplayed && !Globals.DataStoreGeneral.MsgPirateNagTartarus04 && ransomItemsLeftOnThisPlanet && Globals.DataStoreInventory.InBackpackAndTotal(2, 20, 1, 20))
                        {
                            Globals.ShipInventory.SelectItemFromType(2, 20);
                            Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 47);
                            Globals.DataStoreGeneral.MsgPirateNagTartarus04 = true;
                            MessageDisplayed = true;
                        }

                        if (!MessageDisplayed && !Globals.DataStoreGeneral.MsgPirateNagTartarus05 && ransomItemsLeftOnThisPlanet && Globals.DataStoreInventory.InBackpackAndTotal(2, 8, 1, 30))
                        {
                            Globals.ShipInventory.SelectItemFromType(2, 3);
                            Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 48);
                            Globals.DataStoreGeneral.MsgPirateNagTartarus05 = true;
                            MessageDisplayed = true;
                        }
                    }

                    if (!MessageDisplayed && !dead && ransomItemsLeftOnThisPlanet && !Globals.DataStoreGeneral.MsgPirateNagTartarus06 && Globals.DataStoreInventory.InBackpackAndTotal(9, 4, 1, 6))
                    {
                        Globals.ShipInventory.SelectItemFromType(9, 4);
                        Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 49);
                        Globals.DataStoreGeneral.MsgPirateNagTartarus06 = true;
                        MessageDisplayed = true;
                    }

                    //------------------------------------------------------
                    // death in a lava lake
                    //------------------------------------------------------
                    if (!MessageDisplayed && !Globals.DataStoreGeneral.MsgAiNagTartarus00 && Globals.DataStoreGeneral.MsgBeenInLavaTimes > 1 && Globals.DataStoreInventory.GetItem(28, 1).ItemInvCount == 0)
                    {
                        Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 71);
                        Globals.DataStoreGeneral.MsgAiNagTartarus00 = true;
                        MessageDisplayed = true;
                    }

                    //------------------------------------------------------
                    // Talk about collecting more hellium after maxing the backpack helium.
                    //------------------------------------------------------
                    if (!MessageDisplayed && !Globals.DataStoreGeneral.MsgPirateNagTartarus07 && ransomItemsLeftOnThisPlanet && Globals.DataStoreGeneral.HelliumInBackpack >= 3 && Globals.DataStoreInventory.GetItem(2, 13).NewItems != 0)
                    {
                        Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 76);
                        Globals.DataStoreGeneral.MsgPirateNagTartarus07 = true;
                        MessageDisplayed = true;
                    }

                    //------------------------------------------------------
                    // Talk about the sky train fossil item.
                    //------------------------------------------------------
                    if (!MessageDisplayed && !Globals.DataStoreGeneral.MsgPirateNagTartarus08 && ransomItemsLeftOnThisPlanet)
                    {
                        // Needs the sky-train fossil new this return, no new HingleBingle fossil,
                        // and item (20,4) still at a negative count.
                        if (gotSkyTrainFossilItem && !gotHingleBingleFossilItem && Globals.DataStoreInventory.GetItem(20, 4).ItemInvCount < 0)
                        {
                            Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 77);
                            Globals.DataStoreGeneral.MsgPirateNagTartarus08 = true;
                            MessageDisplayed = true;
                        }
                    }

                    //------------------------------------------------------
                    // Talk about the KATOR PRIME - tricky because even if you get hit by them, they don't kill you!
                    //------------------------------------------------------
                    if (!MessageDisplayed && !Globals.DataStoreGeneral.MsgPirateNagTartarus09 && Globals.DataStoreGeneral.KatorRollAttacksHits >= 1)
                    {
                        Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 78);
                        Globals.DataStoreGeneral.MsgPirateNagTartarus09 = true;
                        MessageDisplayed = true;
                    }
                }

                //---------------------------------------
                // Lelantos Nags.
                //---------------------------------------
                if (Globals.ShipTeleporter.SelectedPlanetID == Consts.WORLDS.WORLD_LELANTOS)
                {
                    // Dialogue 53 with upgrade (28,3) preselected needs deathType 1 with at least
                    // two NumTimesEaten on Lelantos.
                    if (!MessageDisplayed && deathType == 1 && Globals.DataStoreStats.NumTimesEaten[Consts.WORLDS.WORLD_LELANTOS] >= 2 && !Globals.DataStoreGeneral.MsgPirateNagLelantos03)
                    {
                        Globals.ShipCustomize.SelectUpgradeFromType(28, 3);
                        Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 53);
                        Globals.DataStoreGeneral.MsgPirateNagLelantos03 = true;
                        MessageDisplayed = true;
                    }

                    // Four item nags for non-death returns, in priority order 01, 02, 04 and 00.
                    if (!dead)
                    {
                        if (!MessageDisplayed && !Globals.DataStoreGeneral.MsgPirateNagLelantos01 && ransomItemsLeftOnThisPlanet && Globals.DataStoreInventory.InBackpackAndTotal(9, 2, 3, 1))
                        {
                            Globals.ShipInventory.SelectItemFromType(9, 2);
                            Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 51);
                            Globals.DataStoreGeneral.MsgPirateNagLelantos01 = true;
                            MessageDisplayed = true;
                        }

                        if (!MessageDisplayed && !Globals.DataStoreGeneral.MsgPirateNagLelantos02 && ransomItemsLeftOnThisPlanet && Globals.DataStoreInventory.InBackpackAndTotal(9, 0, 3, 10))
                        {
                            Globals.ShipInventory.SelectItemFromType(9, 0);
                            Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 52);
                            Globals.DataStoreGeneral.MsgPirateNagLelantos02 = true;
                            MessageDisplayed = true;
                        }

                        if (!MessageDisplayed && !Globals.DataStoreGeneral.MsgPirateNagLelantos04 && ransomItemsLeftOnThisPlanet && Globals.DataStoreInventory.InBackpackAndTotal(4, 23, 3, 3))
                        {
                            Globals.ShipInventory.SelectItemFromType(4, 23);
                            // The count still wanted on the ransom is passed to the dialogue as
                            // its first text argument.
                            int got = Globals.DataStorePirateList.ItemsRemainingOnRansom(4, 23);
                            Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 54, got.ToString());
                            Globals.DataStoreGeneral.MsgPirateNagLelantos04 = true;
                            MessageDisplayed = true;
                        }

                        if (!MessageDisplayed && !Globals.DataStoreGeneral.MsgPirateNagLelantos00 && ransomItemsLeftOnThisPlanet && Globals.DataStoreInventory.InBackpackAndTotal(2, 7, 3, 1))
                        {
                            Globals.ShipInventory.SelectItemFromType(2, 7);
                            Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 50);
                            Globals.DataStoreGeneral.MsgPirateNagLelantos00 = true;
                            MessageDisplayed = true;
                        }
                    }

                    if (!MessageDisplayed && !dead && ransomItemsLeftOnThisPlanet && !Globals.DataStoreGeneral.MsgPirateNagLelantos05)
                    {
                        // Needs a new fossil of this kind, at least one already given and more
                        // still wanted; the count wanted is passed to the dialogue.
                        if (gotWoodHerringFossilItem && Globals.DataStorePirateList.GetGroup(Globals.DataStoreInventory.GetItem(20, 5).PirateListGroup).GivenQty > 0)
                        {
                            //------------------------------------------------------
                            // One of them was given to the pirates and more are still needed.
                            //------------------------------------------------------
                            int howManyLeftToGive = Globals.DataStorePirateList.ItemsRemainingOnRansom(20, 5);
                            if (howManyLeftToGive > 0)
                            {
                                Globals.ShipInventory.SelectItemFromType(20, 5);
                                Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 55, howManyLeftToGive.ToString());
                                Globals.DataStoreGeneral.MsgPirateNagLelantos05 = true;
                                MessageDisplayed = true;
                            }
                        }
                    }

                    if (!MessageDisplayed && !dead && ransomItemsLeftOnThisPlanet && !Globals.DataStoreGeneral.MsgPirateNagLelantos06 && Globals.DataStoreInventory.GetItem(26, 9).ItemInvCount > 0 && Globals.DataStoreInventory.InBackpackAndTotal(8, 2, 3, 1))
                    {
                        int howManyLeftToGive = Globals.DataStorePirateList.ItemsRemainingOnRansom(8, 2);
                        // Shown only while more than 15 are still wanted on the ransom.
                        if (howManyLeftToGive > 15)
                        {
                            Globals.ShipInventory.SelectItemFromType(8, 2);
                            Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 56, howManyLeftToGive.ToString());
                            Globals.DataStoreGeneral.MsgPirateNagLelantos06 = true;
                            MessageDisplayed = true;
                        }
                    }

                    //------------------------------------------------------
                    // death in some toxic acid
                    //------------------------------------------------------
                    if (!MessageDisplayed && !Globals.DataStoreGeneral.MsgAiNagLelantos00 && Globals.DataStoreGeneral.MsgPoisenedByToxicWaterTimes > 0 && Globals.DataStoreInventory.GetItem(28, 0).ItemInvCount == 0)
                    {
                        Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 72);
                        Globals.DataStoreGeneral.MsgAiNagLelantos00 = true;
                        MessageDisplayed = true;
                    }

                    //------------------------------------------------------
                    // Failed to activate the portal 3 times already.
                    //------------------------------------------------------
                    if (!MessageDisplayed && !dead && !Globals.DataStoreGeneral.MsgAiNagLelantos01 && Globals.DataStoreGeneral.MsgLelantosPortalActivationTimes >= 3)
                    {
                        Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 73);
                        Globals.DataStoreGeneral.MsgAiNagLelantos01 = true;
                        MessageDisplayed = true;
                    }

                    if (!MessageDisplayed && !dead && !Globals.DataStoreGeneral.MsgPirateNagLelantos07 && ransomItemsLeftOnThisPlanet)
                    {
                        // Either 20 or more of item (2,14) or 10 or more of item (2,6) found on
                        // Lelantos triggers it.
                        if (Globals.DataStoreInventory.GetItem(2, 14).GetWorldFound(Consts.WORLDS.WORLD_LELANTOS) >= 20 || Globals.DataStoreInventory.GetItem(2, 6).GetWorldFound(Consts.WORLDS.WORLD_LELANTOS) >= 10)
                        {
                            Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 79);
                            Globals.DataStoreGeneral.MsgPirateNagLelantos07 = true;
                            MessageDisplayed = true;
                        }
                    }
                }

                //---------------------------------------
                // Aura Nags.
                //---------------------------------------
                if (Globals.ShipTeleporter.SelectedPlanetID == Consts.WORLDS.WORLD_AURA)
                {
                    // Aura reuses the Lelantos flag and adds the eaten counts of both planets,
                    // e.g. 1 on Lelantos plus 1 on Aura reaches 2; with one shared flag, dialogue
                    // 53 appears at most once across both.
                    if (!MessageDisplayed && deathType == 1 && Globals.DataStoreStats.NumTimesEaten[Consts.WORLDS.WORLD_LELANTOS] + Globals.DataStoreStats.NumTimesEaten[Consts.WORLDS.WORLD_AURA] >= 2 && !Globals.DataStoreGeneral.MsgPirateNagLelantos03)
                    {
                        Globals.ShipCustomize.SelectUpgradeFromType(28, 3);
                        Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 53);
                        Globals.DataStoreGeneral.MsgPirateNagLelantos03 = true;
                        MessageDisplayed = true;
                    }

                    if (!MessageDisplayed && !dead && ransomItemsLeftOnThisPlanet && !Globals.DataStoreGeneral.MsgPirateNagAura04 && Globals.DataStoreInventory.InBackpackAndTotal(8, 5, 0, 1))
                    {
                        Globals.ShipInventory.SelectItemFromType(8, 5);
                        int got = Globals.DataStorePirateList.ItemsRemainingOnRansom(8, 5);
                        Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 61, got.ToString());
                        Globals.DataStoreGeneral.MsgPirateNagAura04 = true;
                        MessageDisplayed = true;
                    }

                    if (!MessageDisplayed && !Globals.DataStoreGeneral.MsgPirateNagAura02 && ransomItemsLeftOnThisPlanet)
                    {
                        if (gotArtefactNonRansom && totalArtefactNonRansom >= 6)
                        {
                            // Give them a hint about artefacts.
                            Globals.ShipInventory.SelectItemFromType(4, 1);
                            Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 59);
                            Globals.DataStoreGeneral.MsgPirateNagAura02 = true;
                            MessageDisplayed = true;
                        }
                    }

                    // Needs at least four trips up from Aura and item (20,11) still at a negative
                    // count.
                    if (!MessageDisplayed && !dead && ransomItemsLeftOnThisPlanet && !Globals.DataStoreGeneral.MsgPirateNagAura03 && Globals.DataStoreStats.NumTimesTeleportedUp[Consts.WORLDS.WORLD_AURA] >= 4 && Globals.DataStoreInventory.GetItem(20, 11).ItemInvCount < 0)
                    {
                        Globals.ShipInventory.SelectItemFromType(20, 11);
                        Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 60);
                        Globals.DataStoreGeneral.MsgPirateNagAura03 = true;
                        MessageDisplayed = true;
                    }

                    if (!MessageDisplayed && !Globals.DataStoreGeneral.MsgPirateNagAura00 && ransomItemsLeftOnThisPlanet && Globals.DataStoreInventory.InBackpackAndTotal(2, 24, 0, 1))
                    {
                        Globals.ShipInventory.SelectItemFromType(2, 24);
                        Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 57);
                        Globals.DataStoreGeneral.MsgPirateNagAura00 = true;
                        MessageDisplayed = true;
                    }

                    if (!MessageDisplayed && !Globals.DataStoreGeneral.MsgPirateNagAura01 && ransomItemsLeftOnThisPlanet && Globals.DataStoreInventory.InBackpackAndTotal(2, 0, 0, 10))
                    {
                        Globals.ShipInventory.SelectItemFromType(2, 0);
                        Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 58);
                        Globals.DataStoreGeneral.MsgPirateNagAura01 = true;
                        MessageDisplayed = true;
                    }

                    if (!MessageDisplayed && !dead && ransomItemsLeftOnThisPlanet && !Globals.DataStoreGeneral.MsgPirateNagAura05 && Globals.DataStoreInventory.InBackpackAndTotal(4, 5, 0, 1))
                    {
                        Globals.ShipInventory.SelectItemFromType(4, 5);
                        int got = Globals.DataStorePirateList.ItemsRemainingOnRansom(4, 5);
                        Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 62, got.ToString());
                        Globals.DataStoreGeneral.MsgPirateNagAura05 = true;
                        MessageDisplayed = true;
                    }

                    //------------------------------------------------------
                    // frozen water and shield not fitted
                    //------------------------------------------------------
                    if (!MessageDisplayed && !Globals.DataStoreGeneral.MsgAiNagAura00 && Globals.DataStoreGeneral.MsgBeenInFrozenWaterTimes > 0 && Globals.DataStoreInventory.GetItem(28, 2).ItemInvCount == 0)
                    {
                        Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 74);
                        Globals.DataStoreGeneral.MsgAiNagAura00 = true;
                        MessageDisplayed = true;
                    }
                }

                //------------------------------------------------------
                // AI weapon reminders.
                //------------------------------------------------------
                if (ransomItemsLeftOnThisPlanet && Globals.DataStoreInventory.GetItem(8, 8).NewItems != 0)
                {
                    // MsgAiNag01 is set whenever the outer condition holds, whether or not this
                    // dialogue was the one shown.
                    if (!MessageDisplayed && !Globals.DataStoreGeneral.MsgAiNag01)
                    {
                        Globals.ShipInventory.SelectItemFromType(8, 8);
                        Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 64);
                        MessageDisplayed = true;
                    }
                    Globals.DataStoreGeneral.MsgAiNag01 = true;
                }

                //------------------------------------------------------
                // Very close to getting some important items
                //------------------------------------------------------
                if (!MessageDisplayed && customizeUpgradeOneOnlyNeedsEnergy && !Globals.DataStoreGeneral.MsgAiNag03)
                {
                    Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 66);
                    Globals.DataStoreGeneral.MsgAiNag03 = true;
                    MessageDisplayed = true;
                }

                // Item (28,3) has all materials but a count of 0.
                if (!MessageDisplayed && customizeUpgradeLockJawGotAllItems && !Globals.DataStoreGeneral.MsgAiNag00 && Globals.DataStoreInventory.GetItem(28, 3).ItemInvCount == 0)
                {
                    Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 63);
                    Globals.DataStoreGeneral.MsgAiNag00 = true;
                    MessageDisplayed = true;
                }

                if (!MessageDisplayed && customizeUpgradeGlobspitterGotAllItems && !Globals.DataStoreGeneral.MsgAiNag02 && Globals.DataStoreInventory.GetItem(24, 5).ItemInvCount == 0)
                {
                    Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 65);
                    Globals.DataStoreGeneral.MsgAiNag02 = true;
                    MessageDisplayed = true;
                }

                //------------------------------------------------------
                // No weapons built, but got all needed
                //------------------------------------------------------
                if (!MessageDisplayed && !Globals.DataStoreGeneral.MsgAiNagMetis01 && Globals.DataStoreInventory.GetItem(2, 4).ItemInvCount >= 4 && Globals.DataStoreInventory.BuiltNoWeapons())
                {
                    // Item (2,4) at a count of 4 or more while no weapon has been built.
                    Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 70);
                    Globals.DataStoreGeneral.MsgAiNagMetis01 = true;
                    MessageDisplayed = true;
                }

                //------------------------------------------------------
                // Ransom item nags.
                //------------------------------------------------------
                if (!dead && ransomItemsLeftOnThisPlanet)
                {
                    // Nags 00 and 01 fire on the first two qualifying returns in that order; after
                    // them nag 02, which has no guard flag of its own, shows on a 1 in 3 chance on
                    // each return with new items but no ransom items.
                    if (!MessageDisplayed && !gotRansomItems && !Globals.DataStoreGeneral.MsgPirateNag00)
                    {
                        Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 32);
                        Globals.DataStoreGeneral.MsgPirateNag00 = true;
                        MessageDisplayed = true;
                    }

                    if (!MessageDisplayed && !gotRansomItems && !Globals.DataStoreGeneral.MsgPirateNag01)
                    {
                        Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 33);
                        Globals.DataStoreGeneral.MsgPirateNag01 = true;
                        MessageDisplayed = true;
                    }

                    if (!MessageDisplayed && !gotRansomItems && gotItems && UnityEngine.Random.Range(0, 3) == 0)
                    {
                        Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 34);
                        Globals.DataStoreGeneral.MsgPirateNag02 = true;
                        MessageDisplayed = true;
                    }
                }
            }

            // These messages look for the set of upgrades which are available for them to build
            if (!dead)
            {
                // Dialogue 67 when nothing is built yet, 68 otherwise; both set MsgAiNag04 and 05,
                // so only one of them ever appears.
                if (customizeUpgradesAlreadyBuilt == 0 && customizeUpgradesReadyToBuild > 0 && !MessageDisplayed && !Globals.DataStoreGeneral.MsgAiNag04)
                {
                    Globals.ShipCustomize.SelectUpgradeFromType(customizeUpgradeToSelectType, customizeUpgradeToSelectID);
                    Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 67);
                    Globals.DataStoreGeneral.MsgAiNag04 = true;
                    Globals.DataStoreGeneral.MsgAiNag05 = true;
                    MessageDisplayed = true;
                }

                if (customizeUpgradesAlreadyBuilt > 0 && customizeUpgradesReadyToBuild > 0 && !MessageDisplayed && !Globals.DataStoreGeneral.MsgAiNag05)
                {
                    Globals.ShipCustomize.SelectUpgradeFromType(customizeUpgradeToSelectType, customizeUpgradeToSelectID);
                    Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 68);
                    Globals.DataStoreGeneral.MsgAiNag05 = true;
                    Globals.DataStoreGeneral.MsgAiNag04 = true;
                    MessageDisplayed = true;
                }
            }

            //------------------------------------------------------
            // Teleporter tokens and all ransoms solved, but the cave hasn't been found
            //------------------------------------------------------
            if (Globals.DataStorePirateList.IsListComplete() && Globals.DataStoreInventory.GotAllTokensForFinal() && !Globals.DataStoreGeneral.BeenToAuraTerratorCave && !MessageDisplayed)
            {
                // Shown the first time, then on a 1 in 3 chance on later returns.
                if (!Globals.DataStoreGeneral.MsgPirateNag03 || UnityEngine.Random.Range(0, 3) == 0)
                {
                    Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 35);
                    Globals.DataStoreGeneral.MsgPirateNag03 = true;
                    MessageDisplayed = true;
                }
            }

            //------------------------------------------------------
            // Tips on where the wowium is.
            //------------------------------------------------------
            if (Globals.DataStoreGeneral.BeenToAuraTerratorCave && !gotWowium && !MessageDisplayed)
            {
                // Final chest available or 17 Aura puzzles completed gives dialogue 37; otherwise
                // 36, whose repeats are skipped while Aura was left from AURA_TERRATOR.
                if (Globals.DataStoreGeneral.FinalChestAvailable || Globals.DataStoreStats.NumPuzzlesCompleted[Consts.WORLDS.WORLD_AURA] == 17)
                {
                    if (!Globals.DataStoreGeneral.MsgPirateNag05 || UnityEngine.Random.Range(0, 3) == 0)
                    {
                        Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 37);
                        Globals.DataStoreGeneral.MsgPirateNag05 = true;
                        MessageDisplayed = true;
                    }
                }
                else
                {
                    if (!Globals.DataStoreGeneral.MsgPirateNag04 || (UnityEngine.Random.Range(0, 3) == 0 && Globals.DataStoreGeneral.AuraTeleportedFrom != Consts.WORLDS.AURA_TERRATOR))
                    {
                        Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 36);
                        Globals.DataStoreGeneral.MsgPirateNag04 = true;
                        MessageDisplayed = true;
                    }
                }
            }

        }

        //------------------------------------------------------
        // This cleans up after loading ship assets.
        //------------------------------------------------------
        Resources.UnloadUnusedAssets();

        //------------------------------------------------------
        // Additional Inventory Stat around of the ship
        //------------------------------------------------------
        Globals.DataStoreInventory.AchievementInvTotalsToShip();

        //------------------------------------------------------
        // Just in case, save the game whenever we teleport to save progress.
        //------------------------------------------------------
        Globals.ShipComputer.SaveGame();
    }
    /// <summary>
    /// Selects the last active item in inventory tab 0, shows dialogue 8 and issues messages 51 and
    /// 52; with no active items the index passed to SelectItem is -1.
    /// </summary>
    public void ProcessWowium()
    {
        Globals.ShipInventory.TabScrollViews[0].SelectItem(Globals.ShipInventory.TabScrollViews[0].ActiveItems - 1, false);
        Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 8);

        Globals.DataStorePirateMessages.IssueMsg(51, false, true);
        Globals.DataStorePirateMessages.IssueMsg(52, false, true);
    }

    /// <summary>
    /// Saves the target panel and the window to close, then quits after a 0.5s fade to black, or at
    /// once when the fade already has any alpha. All sounds fade in both cases.
    /// </summary>
    public void QuitGame(string gui, GameObject go)
    {
        gui_to_goto = gui;
        gui_to_close = go;

        if (_ScreenFade.color.a == 0.0f)
        {
            Fade(1, 0.5f, ReallyQuitGame);
        }
        else
        {
            ReallyQuitGame();
        }
        Globals.SoundController.FadeAll();
    }

    /// <summary>
    /// Same as QuitGame without a screen fade and without fading the sounds.
    /// </summary>
    public void QuitGameEndGame(string gui, GameObject go)
    {
        gui_to_goto = gui;
        gui_to_close = go;
        ReallyQuitGame();
    }
    /// <summary>
    /// Lets the coroutine start from a Fade callback, which has to be a System.Action.
    /// </summary>
    private void ReallyQuitGame()
    {
        StartCoroutine(ReallyQuitGameCO());
    }

    /// <summary>
    /// Closes the asking window, waits a frame, unloads the world if one is loaded (alpha builds
    /// upload TYPE8) or uploads TYPE7 from the ship, then destroys the ship computer, clears both
    /// ids, opens the target panel and fades back in.
    /// </summary>
    private IEnumerator ReallyQuitGameCO()
    {
        if (gui_to_close)
        {
            gui_to_close.SetActive(false);
            // One modal level is popped for the closed window.
            ModalHide();
        }

        // Destroy all the windows that asked if we really want to quit
        yield return null;

        // Unload the level.
        if (Globals.DataStoreGeneral.CurrWorldID != -1)
        {
            // References are cleared before the unload so the UnloadUnusedAssets after it can
            // release the world's textures.
            ClearUpReferences();
            AsyncOperation asyncUnLoad = SceneManager.UnloadSceneAsync("sceneWorld");
            while (!asyncUnLoad.isDone)
            {
                yield return null;
            }
            Resources.UnloadUnusedAssets();

            // Game speed is restored, since the world may have been paused when quitting.
            Time.timeScale = 1;
            _TheHud.GetComponent<GUI_Hud>().HUDActive(false);

            // Going up
            if (Consts.ENV_ALPHA)
            {
                Globals.StatsServer.UploadStats("TYPE8|" + LogData());

                // Items added
                Globals.DataStoreInventory.LogItemStats();
            }
        }
        else
        {
            //------------------------------------------------------
            // Log Stats because we are quitting from the ship.
            //------------------------------------------------------
            if (Consts.ENV_ALPHA)
            {
                Globals.StatsServer.UploadStats("TYPE7|" + LogData());

                // Items added
                Globals.DataStoreInventory.LogItemStats();
            }
        }

        // Controller button images under the ship computer are moved out first, so destroying the
        // computer does not destroy them with it.
        ConsoleButtonsUnParent(Globals.ShipComputer.gameObject);
        Globals.ShipComputer.BeforeDestroy();
        Destroy(Globals.ShipComputer.gameObject);

        // Both ids at -1 mean no game and no world, which other code checks for the menu state.
        Globals.DataStoreGeneral.CurrWorldID = -1;
        Globals.DataStoreGeneral.CurrGameID = -1;

        DisplayPanel(gui_to_goto);

        // The screen fades back in over 0.5s after the target panel opens.
        Fade(-1, 0.5f, null);


    }

    /// <summary>
    /// Walks up from each controller button image; if parentObj is the image or one of its
    /// ancestors, the image is reparented to ControllerButtonHolder with its local values kept. The
    /// walk stops before the scene root, so the root itself is never compared.
    /// </summary>
    private void ConsoleButtonsUnParent(GameObject parentObj)
    {
        for (int ee = 0; ee < ControllerButtons.Length; ee++)
        {
            for (int ww = 0; ww < ControllerButtons[ee].TheButton.Length; ww++)
            {
                GameObject target = ControllerButtons[ee].TheButton[ww];
                for (; target.transform.parent != null; target = target.transform.parent.gameObject)
                {
                    if (target == parentObj)
                    {
                        ControllerButtons[ee].TheButton[ww].transform.SetParent(ControllerButtonHolder.transform, false);
                        break;
                    }
                }
            }
        }

    }

    // Give it our gameID, this is what actually loads the game
    public void LoadGameFromID(int gameID)
    {
        // The cursor stays hidden during the load; ReallyLoadGame shows it again.
        SetCursorVisible(false);

        // Store the gameID for later
        gameToLoad = gameID;
        // Reset so ReallyLoadGame counts only this load's two callbacks.
        FadeOuts = 0;

        // Just along incase we're actually loading a game whilst we're in the middle of playing
        if (Globals.DataStoreGeneral.CurrWorldID == -1)
        {
            // With no world current, the music fade and the screen fade both call ReallyLoadGame
            // and only the second call loads; with a world current the teleport path runs instead.
            Globals.SoundController.FadeOut(SoundController.SND.MUSIC_LEVEL_05_SHIP, 0.25f, ReallyLoadGame, false);
            Fade(1, 0.5f, ReallyLoadGame);
        }
        else
        {
            StartCoroutine(TeleportToWorld());
        }
    }

    // A very similar function to LoadGameFromID  that checks if we are teleporting to Aura Terror level for the music and screen fade
    private IEnumerator TeleportToWorld()
    {
        // The downward loop fades out and game time stops for the teleport.
        Globals.SoundController.FadeOut(SoundController.SND.LOOP_TELEPORT_DOWN, 0.25f, null, false);
        Time.timeScale = 0;

        // The special level flag is true only for Aura when it was last left from AURA_TERRATOR.
        Globals.DataStoreGeneral.IsTerratorLevel = false;
        if (Globals.GUIController.ComeFromAuraTerratorLevel(Globals.ShipTeleporter.SelectedPlanetID))
        {
            Globals.DataStoreGeneral.IsTerratorLevel = true;
        }

        if (Globals.ShipTeleporter.SelectedPlanetID == Consts.WORLDS.WORLD_AURA)
        {
            // Heading to Aura resets where it was left from to 0, after the flag above has been
            // computed from the old value.
            Globals.DataStoreGeneral.AuraTeleportedFrom = 0;
        }

        // TeleportStart runs with toWorld true and reads CurrWorldID for the destination name.
        yield return StartCoroutine(TeleportStart(true, false, -1));

        TeleportTextAnimate.SetDebugCounter(1);

        Globals.ShipTeleporter.TeleportButton.TheText.GetComponent<TextPulse>().StopEffect(true);
        // The panel state is cleared and the computer hidden before the world scene loads.
        PanelClosed();
        _Computer.SetActive(false);

        TeleportTextAnimate.SetDebugCounter(2);
        // Not awaited; this coroutine ends once loading has started.
        StartCoroutine(LoadScene());
    }

    // Actually load the game
    private void ReallyLoadGame()
    {
        // The first of the two calls only counts. The second closes menus, loads every data store,
        // writes the starting item for a new game, builds the ship computer, loads messages and
        // achievements, initialises the teleporter, clears the panel state and shows the cursor.
        FadeOuts += 1;
        if (FadeOuts < 2)
        {
            return;
        }

        Globals.DataStoreGeneral.DEV_CONSOLE_LOG = "";
        // Bit of a hack, close the MainMenuGameSelect window
        if (Globals.MainMenuGameSelect && Globals.MainMenuGameSelect.gameObject.activeInHierarchy)
        {
            Globals.MainMenuGameSelect.CloseWindow(false);
        }
        _MainMenu.gameObject.SetActive(false);

        // The GUI camera is off while data loads; DisplayPanel("COMPUTER") below turns it back on.
        guiCamera.enabled = false;

        // Load all the data
        Globals.DataStoreGeneral.LoadData(gameToLoad);
        // InitItems runs before the new-game write, which reads item (24,1)'s base price.
        Globals.DataStoreInventory.InitItems();

        // If this is a new game, then we need to give the user their first gun:
        if (Globals.DataStoreGeneral.NewGame)
        {
            // A new game gets one inventory row: one of item (24,1) at its base price, written
            // between TableWriteInit and TableWriteClose.
            Globals.DataStoreDB.TableWriteInit(Consts.DB_INFO.Tables.GameInventoryData, gameToLoad, -1);
            Globals.DataStoreDB.TableWriteData(
                Consts.DB_INFO.Tables.GameInventoryData,
                new GameInventoryData()
                {
                    ItemType = 24,
                    ItemID = 1,
                    ItemInvCount = 1,
                    UnitActualPrice = Globals.DataStoreInventory.GetItem(24, 1).UnitBasePrice
                }
            );
            Globals.DataStoreDB.TableWriteClose(Consts.DB_INFO.Tables.GameInventoryData);
        }


        // These loads finish before the computer panel is built; pirate messages and the
        // achievement recheck come after it.
        Globals.DataStorePirateList.PirateListLoadData();
        Globals.DataStoreInventory.InventLoadData();
        Globals.DataStoreStats.LoadData();
        Globals.DataStoreEnemy.LoadData();

        DisplayPanel("COMPUTER");
        Globals.DataStorePirateMessages.LoadData();
        Globals.Achievements.ReCheckAchievementStats();

        Globals.ShipTeleporter.TeleportInit();

        // Clears the flag and the name that DisplayPanel("COMPUTER") left, so the ship counts as
        // having no panel open.
        this.PanelClosed();

        SetCursorVisible(true);
    }

    /// <summary>
    /// Loads the world scene additively and waits until it is done and Globals.LevelController is
    /// non-null, plus one more frame, then hands the teleport objects and start time to
    /// LevelController and starts LoadLevel.
    /// </summary>
    private IEnumerator LoadScene()
    {
        // Passed to LevelController as the teleport start time.
        float startTeleport = Time.unscaledTime;
        // One frame passes before the load begins.
        yield return null;
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync("sceneWorld", LoadSceneMode.Additive);

        while ((!asyncLoad.isDone || Globals.LevelController == null))
        {
            yield return null;
        }
        yield return null;

        teleportDebugFinishedLoadTime = Time.unscaledTime;
        //------------------------------------------------------
        // Just to make sure we don't null on the teleport after the scene has loaded.
        //------------------------------------------------------
        Globals.LevelController.TeleportParticleCamera = TeleportParticleCamera;
        Globals.LevelController.TeleportParticleRenderTexture = TeleportParticleRenderTexture;
        Globals.LevelController.TeleportStartTime = startTeleport;

        // LoadLevel is started, not awaited, so NewGame is cleared before level loading finishes.
        StartCoroutine(Globals.LevelController.LoadLevel());

        Globals.DataStoreGeneral.NewGame = false;
    }

    // Sets the lighter modal fade colour.
    public void ModalLess()
    {
        _ModalFade.GetComponent<Image>().color = Consts.UI_INFO.MODAL_FADE_ALPHA_COLOR_2;
    }

    /// <summary>
    /// Same result as IsModalOpen.
    /// </summary>
    public bool IsAnyModal()
    {
        return ModalLevels > 0;
    }

    /// <summary>
    /// True with two or more stacked modals.
    /// </summary>
    public bool IsManyModal()
    {
        return ModalLevels > 1;
    }

    /// <summary>
    /// The first error activates both labels, writes the header, clears any fade and shows the
    /// cursor with mouse input enabled; every error, the first included, appends its text and a
    /// newline to BadError1.
    /// </summary>
    public void BadErrorAdd(string text)
    {
        if (BadError1.text == "")
        {
            BadError1.gameObject.SetActive(true);
            BadError2.gameObject.SetActive(true);
            BadError2.text = "*** Please contact us for help with this error: <link=\"mailto:support@studio.example\">support@studio.example</link> ***" + System.Environment.NewLine;
            FadeInstant(-1);
            Cursor.visible = true;
            MouseDisable.SetActive(false);
        }
        BadError1.text += text + System.Environment.NewLine;
    }

    /// <summary>
    /// Pushes one modal level: saves the fade's sibling index in ModalPosition, places the fade
    /// just behind thePanel, picks the colour and activates it. Every call must be paired with one
    /// ModalHide.
    /// </summary>
    public void ModalShow(GameObject thePanel)
    {
        // Clear the current selection before the modal opens.
        EventSystem.current.SetSelectedGameObject(null);

        //------------------------------------------------------
        // If we open too many panels cause we forgot to hide one, log that.
        //------------------------------------------------------
        if (Consts.ENV_ALPHA)
        {
            // Alpha builds upload a TYPE99 record with the InfoBox text when the level is outside
            // 0..9; the array write below still uses the level as it is.
            if (ModalLevels < 0 || ModalLevels >= ModalPosition.Length)
            {
                Globals.StatsServer.UploadStats("TYPE99|001|" + ModalLevels.ToString() + "|" + Globals.GUIController._InfoBox.GetComponent<InfoBox>().TheMsg.text);
            }
        }

        // This is the fade - pull it into view and pop it behind the new panel
        ModalPosition[ModalLevels] = _ModalFade.transform.GetSiblingIndex();
        // Moving the fade last first and then to the panel's index puts the fade at that index and
        // shifts the panel one place later, so the panel draws above the fade.
        _ModalFade.transform.SetAsLastSibling();
        _ModalFade.transform.SetSiblingIndex(thePanel.transform.GetSiblingIndex());

        // Set it to different shading if we are running the game. 
        if (Globals.DataStoreGeneral.CurrGameID != -1 && Globals.DataStoreGeneral.CurrWorldID == -1)
        {
            // A game loaded but no world uses colour 2, the same one ModalLess sets; menus and
            // worlds use colour 1.
            _ModalFade.GetComponent<Image>().color = Consts.UI_INFO.MODAL_FADE_ALPHA_COLOR_2;
        }
        else
        {
            _ModalFade.GetComponent<Image>().color = Consts.UI_INFO.MODAL_FADE_ALPHA_COLOR_1;
        }

        ModalLevels++;
        _ModalFade.SetActive(true);
    }

    /// <summary>
    /// Pops one level and puts the fade back at the sibling index saved for it; the fade hides when
    /// no levels remain. Called with no levels open, the index becomes -1 and the array read fails.
    /// </summary>
    public void ModalHide()
    {
        ModalLevels--;
        _ModalFade.transform.SetSiblingIndex(ModalPosition[ModalLevels]);
        if (ModalLevels == 0)
        {
            _ModalFade.SetActive(false);
        }
    }

    public bool IsModalOpen()
    {
        return ModalLevels > 0;
    }

    /// <summary>
    /// Moves one page down in a grid numbered row by row; past maxItem it goes to the same column
    /// in the last row, or to maxItem if that cell is empty or the move would not change anything.
    /// E.g. 4 columns, 3 rows, maxItem 17: 5 gives 17; 9 gives 21, last row 4, 9 + 4×(4−2) = 17;
    /// 16, already in row 4, gives 16, so 17.
    /// </summary>
    public int GridPageDown(int currItem, int maxItem, int numColumns, int numRows)
    {
        int newCurr = currItem + (numColumns * numRows);
        if (newCurr > maxItem)
        {
            // How many items do we need to jump back up by:
            // Find out which row we're in
            int rowToGoTo = maxItem / numColumns;
            // Add this row onto our current column so we know where the bottom of the grid is
            newCurr = (currItem + (numColumns * ((rowToGoTo) - (currItem / numColumns))));

            if (newCurr > maxItem)
            {
                newCurr = maxItem;
            }
            else if (newCurr == currItem)
            {
                newCurr = maxItem;
            }
        }

        return newCurr;
    }

    /// <summary>
    /// One row down; past maxItem it stays put on the last row and otherwise goes to maxItem. E.g.
    /// 4 columns, maxItem 17: 13 gives 17; 14 gives 18, row 3 is not the last row 4, so 17; 16
    /// gives 20 while already in row 4, so it stays 16.
    /// </summary>
    public int GridDown(int currItem, int maxItem, int numColumns)
    {
        int newCurr = currItem + (numColumns);
        if (newCurr > maxItem)
        {
            // How many items do we need to jump back up by:
            // Find out which row we're in
            int rowToGoTo = maxItem / numColumns;

            if (currItem / numColumns == rowToGoTo)
            {
                newCurr = currItem;
            }
            else
            {
                newCurr = maxItem;
            }
        }

        return newCurr;
    }

    /// <summary>
    /// One page up; below 0, items in the first row go to 0 and others to the same column of the
    /// first row. E.g. 4 columns, 3 rows: 14 gives 2; 9 gives −3, so 9 − 4×2 = 1; 2 gives 0.
    /// </summary>
    public int GridPageUp(int currItem, int numColumns, int numRows)
    {
        int newCurr = currItem - (numColumns * numRows);
        if (newCurr < 0)
        {
            // If we're already going to be on the first row, then go to 0,
            // otherwise, clamp to the top row
            if (currItem < numColumns)
            {
                newCurr = 0;
            }
            else
            {
                // How many items do we need to jump back up by:
                // Find out which row we're in
                newCurr = (currItem - (numColumns * (currItem / numColumns)));
            }
        }

        return newCurr;
    }


    // 1 is going down, otherwise going up
    public void GridScrollIntoView2(int dir, RectTransform item, RectTransform container, bool HUD = false, bool alignBottom = false)
    {
        // Going down, HUD lists set the scroll so the item's top, or bottom with alignBottom, sits
        // at the view edge, clamped to 0 and the content height minus the view height; other lists
        // scroll only when the item's bottom passes the view bottom. Going up, both kinds scroll
        // only when the item's top is above the view.
        if (dir == 1)
        {
            // We use abolute in case we're going shipside and the container changes
            float newPos = Mathf.Abs(item.localPosition.y) - container.GetComponent<VerticalLayoutGroup>().spacing;

            // On the HUD we just scroll the item into view
            if (HUD)
            {
                if (alignBottom) // So you can select bottom item
                {
                    newPos += item.rect.height - container.transform.parent.GetComponent<RectTransform>().rect.height + container.GetComponent<VerticalLayoutGroup>().spacing;
                }

                // The upper bound is the content height minus the height of the container's
                // parent, which is the visible area.
                if (newPos > container.sizeDelta.y - container.transform.parent.GetComponent<RectTransform>().rect.height)
                {
                    newPos = container.sizeDelta.y - container.transform.parent.GetComponent<RectTransform>().rect.height;
                }
                if (newPos < 0)
                {
                    newPos = 0;
                }

                container.anchoredPosition = new Vector2(0, newPos);
            }

            else
            {
                // fullViewTail is the scroll offset plus the view height, the lowest content y
                // still visible.
                float fullViewTail = container.anchoredPosition.y + container.transform.parent.GetComponent<RectTransform>().rect.height;
                float itemHead = Mathf.Abs(item.localPosition.y);
                float itemTail = Mathf.Abs(item.localPosition.y) + item.rect.height + container.GetComponent<VerticalLayoutGroup>().spacing;

                if (itemTail > fullViewTail)
                {
                    // The head of the item has to be at 0 not top.
                    float fullViewHead = 0;

                    // Get the head of the item within the container of all the items.
                    itemHead = Mathf.Abs(item.localPosition.y);

                    // The head needs to be shifted by the entire height of the display. Minus on both becuase the scroller is inverted.
                    float fullViewNewHead = itemHead - container.transform.parent.GetComponent<RectTransform>().rect.height;

                    // Now the fullView needs to be the maximum of it's self or the fullView new head.
                    fullViewHead = Mathf.Max(fullViewHead, fullViewNewHead + item.rect.height + container.GetComponent<VerticalLayoutGroup>().spacing);

                    // Cover up the containing area with our new fullView.
                    container.anchoredPosition = new Vector2(0, fullViewHead);
                }
            }
        }
        else
        {
            // On the HUD we just scroll the item into view
            if (HUD)
            {
                // We use abolute in case we're going shipside and the container changes
                float newPos = Mathf.Abs(item.localPosition.y) - container.GetComponent<VerticalLayoutGroup>().padding.top;
                if (newPos < container.anchoredPosition.y)
                {
                    container.anchoredPosition = new Vector2(0, newPos);
                }

            }
            else
            {
                // We use abolute in case we're going shipside and the container changes
                float newPos = Mathf.Abs(item.localPosition.y) - container.GetComponent<VerticalLayoutGroup>().padding.top;
                if (newPos < container.anchoredPosition.y)
                {
                    container.anchoredPosition = new Vector2(0, newPos);
                }
            }
        }
    }

    /// <summary>
    /// pos is the item's row: (|y| − padding) / (height + spacing), truncated. Down: when the
    /// item's lower edge passes the view bottom, row pos becomes the last of numVisRows. Up: when
    /// its upper edge is above the view top, row pos becomes the first. E.g. height 40, spacing 10,
    /// padding 5, y −305, 4 visible rows: pos 6, down gives offset 50×3 = 150.
    /// </summary>
    public void GridScrollIntoView(int dir, RectTransform item, RectTransform container, float spacing, int padding, int numVisRows)
    {
        int pos = (int)((Mathf.Abs(item.localPosition.y) - padding) / (item.rect.height + spacing));
        float tmpNum = (item.rect.height + spacing);

        if (dir == 1) // moving down
        {
            if (Mathf.Abs(item.anchoredPosition.y - (item.rect.height * item.pivot.y) - (spacing / 2)) > container.localPosition.y + container.parent.GetComponent<RectTransform>().rect.height)
            {
                container.anchoredPosition = new Vector2(0, Mathf.Max(0, tmpNum * (pos - (numVisRows - 1))));
            }
        }
        else
        {
            if (Mathf.Abs(item.anchoredPosition.y - (item.rect.height - (item.rect.height * item.pivot.y)) + (spacing / 2)) < container.localPosition.y)
            {
                // Adding numVisRows − 1 cancels the subtraction in the shared formula, leaving the
                // offset at row × row height, so the row lands at the top.
                pos += (numVisRows - 1);
                container.anchoredPosition = new Vector2(0, Mathf.Max(0, tmpNum * (pos - (numVisRows - 1))));
            }
        }
    }

    // Always scrolls to the item's row, no visibility check.
    public void GridScrollIntoView3(RectTransform item, RectTransform container, float spacing, int padding, int numVisRows)
    {
        int pos = (int)((Mathf.Abs(item.localPosition.y) - padding) / (item.rect.height + spacing));
        float tmpNum = (item.rect.height + spacing);

        // As in GridScrollIntoView's up branch, the offset ends at row × (height + spacing),
        // clamped at 0, which puts the item's row at the top.
        pos += (numVisRows - 1);
        container.anchoredPosition = new Vector2(0, Mathf.Max(0, tmpNum * (pos - (numVisRows - 1))));
    }

    #endregion
    #region Controller Bind Functions
    /// <summary>
    /// Returns both axes of the stick whose button the binding uses, left or right; any other
    /// mapping, or no active controller, returns (0,0).
    /// </summary>
    public Vector2 InputControllerGetAxisPos(int inputType)
    {
        Vector2 AxisPos = new Vector2(0, 0);
        if (Globals.DataStoreGeneral.IsControllerActive())
        {
            switch (SettingsKeyBindings[inputType].ControllerButton)
            {
                case KEY_BINDING.CONTROLLER_LEFT_STICK_BUTTON:
                    AxisPos.x = InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_H);
                    AxisPos.y = InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_V);
                    break;
                case KEY_BINDING.CONTROLLER_RIGHT_STICK_BUTTON:
                    AxisPos.x = InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_H);
                    AxisPos.y = InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_V);
                    break;
                default:
                    break;
            }
        }
        return AxisPos;
    }

    public bool InputCheck(int inputType)
    {
        return InputCheck(inputType, false);
    }

    /// <summary>
    /// Held test for a binding: its key or mouse button being down returns true at once with no
    /// modifier check. Otherwise, when allowed, the controller mapping is read, with axis
    /// directions counting once past the dead zone, and the result passes through CheckModButton.
    /// </summary>
    public bool InputCheck(int inputType, bool noController)
    {
        if (WaitForKeyUp)
        {
            return false;
        }

        bool retBool = false;

        // Partial Function.
        if (SettingsKeyBindings[inputType].KeyCode != (KeyCode)0 && Input.GetKey(SettingsKeyBindings[inputType].KeyCode))
        {
            return true;
        }

        // Partial Function.
        if (SettingsKeyBindings[inputType].MouseButton != -1 && Input.GetMouseButton(SettingsKeyBindings[inputType].MouseButton))
        {
            return true;
        }

        // ControllerButton ControllerButtonMod
        if (!noController && Globals.DataStoreGeneral.IsControllerActive())
        {
            switch (SettingsKeyBindings[inputType].ControllerButton)
            {
                case KEY_BINDING.JOYSTICK_BUTTON_0:
                    // Buttons read the raw held state with the modifier check skipped here;
                    // CheckModButton below applies the binding's own modifier rule once.
                    retBool = InputControllerGetKey(GetJoystickKeyCode(KEY_BINDING.JOYSTICK_BUTTON_0), true);
                    break;
                case KEY_BINDING.JOYSTICK_BUTTON_1:
                    retBool = InputControllerGetKey(GetJoystickKeyCode(KEY_BINDING.JOYSTICK_BUTTON_1), true);
                    break;
                case KEY_BINDING.JOYSTICK_BUTTON_21:
                    retBool = InputControllerGetKey(GetJoystickKeyCode(KEY_BINDING.JOYSTICK_BUTTON_21), true);
                    break;
                case KEY_BINDING.JOYSTICK_BUTTON_22:
                    retBool = InputControllerGetKey(GetJoystickKeyCode(KEY_BINDING.JOYSTICK_BUTTON_22), true);
                    break;
                case KEY_BINDING.JOYSTICK_BUTTON_7:
                    retBool = InputControllerGetKey(GetJoystickKeyCode(KEY_BINDING.JOYSTICK_BUTTON_7), true);
                    break;
                case KEY_BINDING.JOYSTICK_BUTTON_9:
                    retBool = InputControllerGetKey(GetJoystickKeyCode(KEY_BINDING.JOYSTICK_BUTTON_9), true);
                    break;
                case KEY_BINDING.JOYSTICK_BUTTON_23:
                    retBool = InputControllerGetKey(GetJoystickKeyCode(KEY_BINDING.JOYSTICK_BUTTON_23), true);
                    break;
                case KEY_BINDING.CONTROLLER_LEFT_STICK_BUTTON:
                    retBool = InputControllerGetKey(GetJoystickKeyCode(KEY_BINDING.CONTROLLER_LEFT_STICK_BUTTON), true);
                    break;
                case KEY_BINDING.CONTROLLER_RIGHT_STICK_BUTTON:
                    retBool = InputControllerGetKey(GetJoystickKeyCode(KEY_BINDING.CONTROLLER_RIGHT_STICK_BUTTON), true);
                    break;
                case KEY_BINDING.CONTROLLER_DPAD_L:
                    // The dead-zoned axis is compared with 0, so any push beyond the dead zone
                    // counts as held.
                    if (InputControllerGetAxis(CONTROLLER_AXISES.C_DPAD_H) < 0)
                    {
                        retBool = true;
                    }
                    break;
                case KEY_BINDING.CONTROLLER_DPAD_R:
                    if (InputControllerGetAxis(CONTROLLER_AXISES.C_DPAD_H) > 0)
                    {
                        retBool = true;
                    }
                    break;
                case KEY_BINDING.CONTROLLER_DPAD_UP:
                    if (InputControllerGetAxis(CONTROLLER_AXISES.C_DPAD_V) > 0)
                    {
                        retBool = true;
                    }
                    break;
                case KEY_BINDING.CONTROLLER_DPAD_DOWN:
                    if (InputControllerGetAxis(CONTROLLER_AXISES.C_DPAD_V) < 0)
                    {
                        retBool = true;
                    }
                    break;
                case KEY_BINDING.CONTROLLER_LEFT_STICK_L:
                    if (InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_H) < 0)
                    {
                        retBool = true;
                    }
                    break;
                case KEY_BINDING.CONTROLLER_LEFT_STICK_R:
                    if (InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_H) > 0)
                    {
                        retBool = true;
                    }
                    break;
                case KEY_BINDING.CONTROLLER_LEFT_STICK_UP:
                    if (InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_V) > 0)
                    {
                        retBool = true;
                    }
                    break;
                case KEY_BINDING.CONTROLLER_LEFT_STICK_DOWN:
                    if (InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_V) < 0)
                    {
                        retBool = true;
                    }
                    break;
                case KEY_BINDING.CONTROLLER_RIGHT_STICK_L:
                    if (InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_H) < 0)
                    {
                        retBool = true;
                    }
                    break;
                case KEY_BINDING.CONTROLLER_RIGHT_STICK_R:
                    if (InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_H) > 0)
                    {
                        retBool = true;
                    }
                    break;
                case KEY_BINDING.CONTROLLER_RIGHT_STICK_UP:
                    if (InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_V) > 0)
                    {
                        retBool = true;
                    }
                    break;
                case KEY_BINDING.CONTROLLER_RIGHT_STICK_DOWN:
                    if (InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_V) < 0)
                    {
                        retBool = true;
                    }
                    break;
                case KEY_BINDING.CONTROLLER_RTRIGGER:
                    if (InputControllerGetAxis(CONTROLLER_AXISES.C_RTRIGGER) > 0)
                    {
                        retBool = true;
                    }
                    break;
                case KEY_BINDING.CONTROLLER_LTRIGGER:
                    if (InputControllerGetAxis(CONTROLLER_AXISES.C_LTRIGGER) > 0)
                    {
                        retBool = true;
                    }
                    break;
            }

            // Handle the Mod Button Checking
            retBool = CheckModButton(retBool, inputType, false);
        }
        return retBool;
    }

    private bool InputControllerGetKey(KeyCode key)
    {
        return InputControllerGetKey(key, false);
    }
    /// <summary>
    /// Held state of a joystick KeyCode while a controller is active; unless told to skip, it
    /// counts only when that is the sole controller button held (CheckModButton with inputType −1).
    /// </summary>
    private bool InputControllerGetKey(KeyCode key, bool skipModButChk)
    {
        if (WaitForKeyUp)
        {
            return false;
        }

        bool retBool = false;
        if (Globals.DataStoreGeneral.IsControllerActive())
        {
            retBool = Input.GetKey(key);

            // Handle the Mod Button Checking
            if (!skipModButChk)
            {
                retBool = CheckModButton(retBool, -1, false);
            }
        }
        return retBool;
    }

    private bool InputControllerGetKeyDown(KeyCode key)
    {
        return InputControllerGetKeyDown(key, false);
    }

    /// <summary>
    /// As InputControllerGetKey but true only on the frame the button goes down.
    /// </summary>
    private bool InputControllerGetKeyDown(KeyCode key, bool skipModButChk)
    {
        if (WaitForKeyUp)
        {
            return false;
        }

        bool retBool = false;
        if (Globals.DataStoreGeneral.IsControllerActive())
        {
            retBool = Input.GetKeyDown(key);

            // Handle the Mod Button Checking
            if (!skipModButChk)
            {
                retBool = CheckModButton(retBool, -1, false);
            }
        }
        return retBool;
    }

    private bool InputControllerGetKeyUp(KeyCode key)
    {
        return InputControllerGetKeyUp(key, false);
    }

    /// <summary>
    /// Release frame; with the modifier check it counts only when no controller button is still
    /// held.
    /// </summary>
    private bool InputControllerGetKeyUp(KeyCode key, bool skipModButChk)
    {
        if (WaitForKeyUp)
        {
            return false;
        }

        bool retBool = false;
        if (Globals.DataStoreGeneral.IsControllerActive())
        {
            retBool = Input.GetKeyUp(key);

            // Handle the Mod Button Checking
            if (!skipModButChk)
            {
                retBool = CheckModButton(retBool, -1, true);
            }
        }
        return retBool;
    }

    /// <summary>
    /// Looks up the axis name in the current layout's table, reads it, and applies that axis's dead
    /// zone from the settings. Returns 0 with no active controller; the D-pad axes get no dead
    /// zone.
    /// </summary>
    private float InputControllerGetAxis(int axisType)
    {
        float retFlt = 0;

        if (Globals.DataStoreGeneral.IsControllerActive())
        {
            string inputName = "";
            if (Globals.DataStoreGeneral.ControllerType == Consts.CONTROLLERS.TYPE_XBOX)
            {
                inputName = Consts.CONTROLLERS.UNITY_INPUT_NAMES.NAME_XBOX[axisType];
            }
            else
            {
                inputName = Consts.CONTROLLERS.UNITY_INPUT_NAMES.NAME_PS4[axisType];
            }

            retFlt = Input.GetAxis(inputName);
            switch (axisType)
            {
                case CONTROLLER_AXISES.C_LEFT_H:
                    retFlt = ApplyDeadZone(retFlt, Globals.DataStoreGeneral.Settings.ControllerDeadZoneLSH);
                    break;
                case CONTROLLER_AXISES.C_LEFT_V:
                    retFlt = ApplyDeadZone(retFlt, Globals.DataStoreGeneral.Settings.ControllerDeadZoneLSV);
                    break;
                case CONTROLLER_AXISES.C_RIGHT_H:
                    retFlt = ApplyDeadZone(retFlt, Globals.DataStoreGeneral.Settings.ControllerDeadZoneRSH);
                    break;
                case CONTROLLER_AXISES.C_RIGHT_V:
                    retFlt = ApplyDeadZone(retFlt, Globals.DataStoreGeneral.Settings.ControllerDeadZoneRSV);
                    break;
                case CONTROLLER_AXISES.C_LTRIGGER:
                    //Special handling is done for PS4 controllers because the left Trigger axis works differently on a PS4 controller on Windows
                    if (Globals.DataStoreGeneral.ControllerType == Consts.CONTROLLERS.TYPE_PS4)
                    {
                        if (Globals.DataStoreGeneral.ControllerPS4ForceTriggerAxis)
                        {
                            // With -ps4ta the raw axis is read as running −1..1 and rescaled to
                            // 0..1 before the dead zone: −1 gives 0, 0 gives 0.5, 1 gives 1.
                            retFlt = (retFlt + 1) / 2;
                            retFlt = ApplyDeadZone(retFlt, Globals.DataStoreGeneral.Settings.ControllerDeadZoneLT);
                        }
                        else
                        {
                            // Without -ps4ta the trigger is read as a digital button: 1 while
                            // joystick button 6 is held, else 0.
                            retFlt = Input.GetKey(KeyCode.Joystick1Button6) ? 1 : 0;
                        }
                    }
                    else
                    {
                        retFlt = ApplyDeadZone(retFlt, Globals.DataStoreGeneral.Settings.ControllerDeadZoneLT);
                    }
                    break;
                case CONTROLLER_AXISES.C_RTRIGGER:
                    //Special handling is done for PS4 controllers because the Right Trigger axis works differently on a PS4 controller on Windows
                    if (Globals.DataStoreGeneral.ControllerType == Consts.CONTROLLERS.TYPE_PS4)
                    {
                        if (Globals.DataStoreGeneral.ControllerPS4ForceTriggerAxis)
                        {
                            retFlt = (retFlt + 1) / 2;
                            retFlt = ApplyDeadZone(retFlt, Globals.DataStoreGeneral.Settings.ControllerDeadZoneRT);
                        }
                        else
                        {
                            retFlt = Input.GetKey(KeyCode.Joystick1Button7) ? 1 : 0;
                        }
                    }
                    else
                    {
                        retFlt = ApplyDeadZone(retFlt, Globals.DataStoreGeneral.Settings.ControllerDeadZoneRT);
                    }
                    break;
            }
        }

        return retFlt;
    }

    /// <summary>
    /// Zeroes magnitudes at or below deadZone and rescales the rest so the range above it still
    /// ends at 1, keeping the sign. E.g. deadZone 0.2: 0.15 gives 0, 0.6 gives (0.6 − 0.2)/0.8 =
    /// 0.5, −1 gives −1. Full deflection comes out as exactly ±1, which the equality tests in the
    /// InputNavUI functions depend on.
    /// </summary>
    private float ApplyDeadZone(float value, float deadZone)
    {
        float retFlt = value;

        bool isNegative = false;
        if (value < 0)
        {
            isNegative = true;
            retFlt = retFlt * -1;
        }

        if (retFlt <= deadZone)
        {
            retFlt = 0;
        }
        else
        {
            retFlt = (retFlt - deadZone) / (1 - deadZone);
        }

        if (isNegative)
        {
            retFlt = retFlt * -1;
        }

        return retFlt;
    }
    /// <summary>
    /// Uses the left stick when the binding is the left stick button and the right stick otherwise,
    /// and reports whether it is pushed in stickDir; keyboard, mouse and modifiers are not checked.
    /// </summary>
    public bool InputCheckHeldCursor(int inputType, int stickDir)
    {
        if (WaitForKeyUp)
        {
            return false;
        }

        bool retBool = false;
        // Left stick for cursor 
        if (SettingsKeyBindings[inputType].ControllerButton == KEY_BINDING.CONTROLLER_LEFT_STICK_BUTTON)
        {
            switch (stickDir)
            {
                case CURSOR_DIRECTION_NAV.UP:
                    if (InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_V) > 0)
                    {
                        retBool = true;
                    }
                    break;
                case CURSOR_DIRECTION_NAV.DOWN:
                    if (InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_V) < 0)
                    {
                        retBool = true;
                    }
                    break;
                case CURSOR_DIRECTION_NAV.LEFT:
                    if (InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_H) < 0)
                    {
                        retBool = true;
                    }
                    break;
                case CURSOR_DIRECTION_NAV.RIGHT:
                    if (InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_H) > 0)
                    {
                        retBool = true;
                    }
                    break;
            }
        }
        else
        {
            // Only allow Right Analog for cursor 
            switch (stickDir)
            {
                case CURSOR_DIRECTION_NAV.UP:
                    if (InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_V) > 0)
                    {
                        retBool = true;
                    }
                    break;
                case CURSOR_DIRECTION_NAV.DOWN:
                    if (InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_V) < 0)
                    {
                        retBool = true;
                    }
                    break;
                case CURSOR_DIRECTION_NAV.LEFT:
                    if (InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_H) < 0)
                    {
                        retBool = true;
                    }
                    break;
                case CURSOR_DIRECTION_NAV.RIGHT:
                    if (InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_H) > 0)
                    {
                        retBool = true;
                    }
                    break;
            }
        }

        return retBool;
    }

    /// <summary>
    /// Release edge with the same stick choice: last frame's stored value was pushed in stickDir
    /// and the current dead-zoned value is exactly 0.
    /// </summary>
    public bool InputCheckUpCursor(int inputType, int stickDir)
    {
        if (WaitForKeyUp)
        {
            return false;
        }
        bool retBool = false;
        // Left stick for cursor 
        if (SettingsKeyBindings[inputType].ControllerButton == KEY_BINDING.CONTROLLER_LEFT_STICK_BUTTON)
        {
            switch (stickDir)
            {
                case CURSOR_DIRECTION_NAV.UP:
                    if (controllerPrevStickLeft.y > 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_V) == 0)
                    {
                        retBool = true;
                    }
                    break;
                case CURSOR_DIRECTION_NAV.DOWN:
                    if (controllerPrevStickLeft.y < 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_V) == 0)
                    {
                        retBool = true;
                    }
                    break;
                case CURSOR_DIRECTION_NAV.LEFT:
                    if (controllerPrevStickLeft.x < 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_H) == 0)
                    {
                        retBool = true;
                    }
                    break;
                case CURSOR_DIRECTION_NAV.RIGHT:
                    if (controllerPrevStickLeft.x > 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_H) == 0)
                    {
                        retBool = true;
                    }
                    break;
            }
        }
        else
        {
            switch (stickDir)
            {
                case CURSOR_DIRECTION_NAV.UP:
                    if (controllerPrevStickRight.y > 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_V) == 0)
                    {
                        retBool = true;
                    }
                    break;
                case CURSOR_DIRECTION_NAV.DOWN:
                    if (controllerPrevStickRight.y < 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_V) == 0)
                    {
                        retBool = true;
                    }
                    break;
                case CURSOR_DIRECTION_NAV.LEFT:
                    if (controllerPrevStickRight.x < 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_H) == 0)
                    {
                        retBool = true;
                    }
                    break;
                case CURSOR_DIRECTION_NAV.RIGHT:
                    if (controllerPrevStickRight.x > 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_H) == 0)
                    {
                        retBool = true;
                    }
                    break;
            }
        }

        return retBool;
    }

    public bool InputCheckDown(int inputType)
    {
        return InputCheckDown(inputType, false, false);
    }

    /// <summary>
    /// Press test for a binding. A key down, a mouse button down, or any scroll for mouse value −2
    /// returns true at once. Controller input counts only when mapped and not consumed this frame;
    /// axis directions need last frame at 0 and this frame pushed. After CheckModButton a true
    /// result is marked consumed unless dontEat.
    /// </summary>
    public bool InputCheckDown(int inputType, bool noController, bool dontEat)
    {
        if (WaitForKeyUp)
        {
            return false;
        }

        bool retBool = false;

        // Partial Function.
        if (SettingsKeyBindings[inputType].KeyCode != (KeyCode)0 && Input.GetKeyDown(SettingsKeyBindings[inputType].KeyCode))
        {
            return true;
        }
        // Partial Function.
        if (SettingsKeyBindings[inputType].MouseButton != -1)
        {
            // Mouse wheel.
            if (SettingsKeyBindings[inputType].MouseButton == -2)
            {
                // Scroll in either direction counts for every binding set to −2.
                if (Input.GetAxis("Mouse ScrollWheel") != 0f)
                {
                    return true;
                }
            }
            // Then other buttons.
            else if (Input.GetMouseButtonDown(SettingsKeyBindings[inputType].MouseButton))
            {
                return true;
            }
        }

        //--------------------------------
        // If controller enabled.
        //--------------------------------
        if (!noController && Globals.DataStoreGeneral.IsControllerActive() && SettingsKeyBindings[inputType].ControllerButton != KEY_BINDING.CONTROLLER_BUTTON_NOT_MAPPED && controllerButtonEaten[SettingsKeyBindings[inputType].ControllerButton] != Time.unscaledTime)
        {
            // Comparing with the current unscaled time lets only the first successful check of a
            // button in a frame pass; e.g. two actions bound to the same button, checked in one
            // frame, fire once.
            switch (SettingsKeyBindings[inputType].ControllerButton)
            {
                case KEY_BINDING.JOYSTICK_BUTTON_0:
                    retBool = InputControllerGetKeyDown(GetJoystickKeyCode(KEY_BINDING.JOYSTICK_BUTTON_0), true);
                    break;
                case KEY_BINDING.JOYSTICK_BUTTON_1:
                    retBool = InputControllerGetKeyDown(GetJoystickKeyCode(KEY_BINDING.JOYSTICK_BUTTON_1), true);
                    break;
                case KEY_BINDING.JOYSTICK_BUTTON_21:
                    retBool = InputControllerGetKeyDown(GetJoystickKeyCode(KEY_BINDING.JOYSTICK_BUTTON_21), true);
                    break;
                case KEY_BINDING.JOYSTICK_BUTTON_22:
                    retBool = InputControllerGetKeyDown(GetJoystickKeyCode(KEY_BINDING.JOYSTICK_BUTTON_22), true);
                    break;
                case KEY_BINDING.JOYSTICK_BUTTON_7:
                    retBool = InputControllerGetKeyDown(GetJoystickKeyCode(KEY_BINDING.JOYSTICK_BUTTON_7), true);
                    break;
                case KEY_BINDING.JOYSTICK_BUTTON_9:
                    retBool = InputControllerGetKeyDown(GetJoystickKeyCode(KEY_BINDING.JOYSTICK_BUTTON_9), true);
                    break;
                case KEY_BINDING.JOYSTICK_BUTTON_23:
                    retBool = InputControllerGetKeyDown(GetJoystickKeyCode(KEY_BINDING.JOYSTICK_BUTTON_23), true);
                    break;
                case KEY_BINDING.CONTROLLER_LEFT_STICK_BUTTON:
                    retBool = InputControllerGetKeyDown(GetJoystickKeyCode(KEY_BINDING.CONTROLLER_LEFT_STICK_BUTTON), true);
                    break;
                case KEY_BINDING.CONTROLLER_RIGHT_STICK_BUTTON:
                    retBool = InputControllerGetKeyDown(GetJoystickKeyCode(KEY_BINDING.CONTROLLER_RIGHT_STICK_BUTTON), true);
                    break;
                case KEY_BINDING.CONTROLLER_DPAD_L:
                    // Edge test: last frame's D-pad x was exactly 0 and now it is negative.
                    if (controllerPrevDPAD.x == 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_DPAD_H) < 0)
                    {
                        retBool = true;
                    }
                    break;
                case KEY_BINDING.CONTROLLER_DPAD_R:
                    if (controllerPrevDPAD.x == 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_DPAD_H) > 0)
                    {
                        retBool = true;
                    }
                    break;
                case KEY_BINDING.CONTROLLER_DPAD_UP:
                    if (controllerPrevDPAD.y == 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_DPAD_V) > 0)
                    {
                        retBool = true;
                    }
                    break;
                case KEY_BINDING.CONTROLLER_DPAD_DOWN:
                    if (controllerPrevDPAD.y == 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_DPAD_V) < 0)
                    {
                        retBool = true;
                    }
                    break;
                case KEY_BINDING.CONTROLLER_LEFT_STICK_L:
                    if (controllerPrevStickLeft.x == 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_H) < 0)
                    {
                        retBool = true;
                    }
                    break;
                case KEY_BINDING.CONTROLLER_LEFT_STICK_R:
                    if (controllerPrevStickLeft.x == 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_H) > 0)
                    {
                        retBool = true;
                    }
                    break;
                case KEY_BINDING.CONTROLLER_LEFT_STICK_UP:
                    if (controllerPrevStickLeft.y == 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_V) > 0)
                    {
                        retBool = true;
                    }
                    break;
                case KEY_BINDING.CONTROLLER_LEFT_STICK_DOWN:
                    if (controllerPrevStickLeft.y == 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_V) < 0)
                    {
                        retBool = true;
                    }
                    break;
                case KEY_BINDING.CONTROLLER_RIGHT_STICK_L:
                    if (controllerPrevStickRight.x == 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_H) < 0)
                    {
                        retBool = true;
                    }
                    break;
                case KEY_BINDING.CONTROLLER_RIGHT_STICK_R:
                    if (controllerPrevStickRight.x == 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_H) > 0)
                    {
                        retBool = true;
                    }
                    break;
                case KEY_BINDING.CONTROLLER_RIGHT_STICK_UP:
                    if (controllerPrevStickRight.y == 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_V) > 0)
                    {
                        retBool = true;
                    }
                    break;
                case KEY_BINDING.CONTROLLER_RIGHT_STICK_DOWN:
                    if (controllerPrevStickRight.y == 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_V) < 0)
                    {
                        retBool = true;
                    }
                    break;
                case KEY_BINDING.CONTROLLER_RTRIGGER:
                    // controllerPrevTrigger.y holds the right trigger and x the left.
                    if (controllerPrevTrigger.y == 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_RTRIGGER) > 0)
                    {
                        retBool = true;
                    }
                    break;
                case KEY_BINDING.CONTROLLER_LTRIGGER:
                    if (controllerPrevTrigger.x == 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_LTRIGGER) > 0)
                    {
                        retBool = true;
                    }
                    break;
            }

            // Handle the Mod Button Checking
            retBool = CheckModButton(retBool, inputType, false);
            if (!dontEat && retBool)
            {
                controllerButtonEaten[SettingsKeyBindings[inputType].ControllerButton] = Time.unscaledTime;
            }

        }
        return retBool;
    }

    // Checked many times per frame, so the mod buttons are kept in a list.
    private bool CheckModButton(bool buttonDown, int inputType, bool chkButUp)
    {
        // Filters a raw result by modifier state. With inputType −1 it counts the held controller
        // ids: a press needs exactly one, a release (chkButUp) none. A binding without a modifier
        // fails while any binding's modifier is held, and one with a modifier passes only while
        // that modifier is held. A false input stays false.
        if (WaitForKeyUp)
        {
            return false;
        }

        bool retBool = buttonDown;

        if (buttonDown)
        {
            if (inputType == -1)
            {
                int cnt = 0;
                // Ids run from CONTROLLER_BUTTON_NOT_MAPPED + 1, which is 0, up to
                // JOYSTICK_BUTTON_23, using InputNavUI_GetControllerHeld, which needs full
                // deflection for axis ids.
                for (int tt = KEY_BINDING.CONTROLLER_BUTTON_NOT_MAPPED + 1; tt <= KEY_BINDING.JOYSTICK_BUTTON_23; tt += 1)
                {
                    if (Globals.GUIController.InputNavUI_GetControllerHeld(tt))
                    {
                        cnt += 1;
                    }
                }
                // E.g. pressing one button alone gives cnt 1 and passes; the same press while a
                // shoulder button is held gives 2 and fails.
                retBool = (cnt == (chkButUp ? 0 : 1));
            }
            // There is no Mod button for the bind
            else if (SettingsKeyBindings[inputType].ControllerButtonMod == KEY_BINDING.CONTROLLER_BUTTON_NOT_MAPPED)
            {
                // Unless all keys are not pressed, then do no binding!
                if (InputControllerAnyModButtonDown())
                {
                    
                    retBool = false;
                }
            }
            // The bind has a mod button, so use that to cancel binding
            else
            {
                retBool = InputNavUI_GetControllerHeld(SettingsKeyBindings[inputType].ControllerButtonMod);
            }
        }

        return retBool;
    }

    /// <summary>
    /// Scans the list built by FindAllControllerModButtons; an empty list returns false.
    /// </summary>
    private bool InputControllerAnyModButtonDown()
    {
        if (WaitForKeyUp)
        {
            return false;
        }

        bool retBool = false;
        for(int tt=0;tt< AllControllerModButtons.Count;tt+=1)
        {
            if (Globals.GUIController.InputNavUI_GetControllerHeld(AllControllerModButtons[tt]))
            {
                retBool = true;
                break;
            }
        }
        return retBool;
    }

    /// <summary>
    /// Must run again whenever SettingsKeyBindings changes, or the modifier checks use the old
    /// list.
    /// </summary>
    public void FindAllControllerModButtons()
    {
        AllControllerModButtons.Clear();
        for (int tt = 0; tt < SettingsKeyBindings.Length; tt += 1)
        {
            if (SettingsKeyBindings[tt].ControllerButtonMod != KEY_BINDING.CONTROLLER_BUTTON_NOT_MAPPED)
            {
                AllControllerModButtons.Add(SettingsKeyBindings[tt].ControllerButtonMod);
            }
        }
    }

    public bool InputCheckUp(int inputType)
    {
        return InputCheckUp(inputType, false);
    }

    /// <summary>
    /// Release test matching InputCheckDown without the scroll case; axis directions need last
    /// frame pushed and now exactly 0. A controller release is always marked consumed for this
    /// frame.
    /// </summary>
    public bool InputCheckUp(int inputType, bool noController)
    {
        if (WaitForKeyUp)
        {
            return false;
        }

        bool retBool = false;
        // Partial Function.
        if (SettingsKeyBindings[inputType].KeyCode != (KeyCode)0 && Input.GetKeyUp(SettingsKeyBindings[inputType].KeyCode))
        {
            return true;
        }

        // Partial Function.
        if (SettingsKeyBindings[inputType].MouseButton != -1 && Input.GetMouseButtonUp(SettingsKeyBindings[inputType].MouseButton))
        {
            return true;
        }

        //--------------------------------
        // If controller enabled.
        //--------------------------------
        if (!noController && Globals.DataStoreGeneral.IsControllerActive() && SettingsKeyBindings[inputType].ControllerButton != KEY_BINDING.CONTROLLER_BUTTON_NOT_MAPPED && controllerButtonEaten[SettingsKeyBindings[inputType].ControllerButton] != Time.unscaledTime)
        {
            switch (SettingsKeyBindings[inputType].ControllerButton)
            {
                case KEY_BINDING.JOYSTICK_BUTTON_0:
                    retBool = InputControllerGetKeyUp(GetJoystickKeyCode(KEY_BINDING.JOYSTICK_BUTTON_0), true);
                    break;
                case KEY_BINDING.JOYSTICK_BUTTON_1:
                    retBool = InputControllerGetKeyUp(GetJoystickKeyCode(KEY_BINDING.JOYSTICK_BUTTON_1), true);
                    break;
                case KEY_BINDING.JOYSTICK_BUTTON_21:
                    retBool = InputControllerGetKeyUp(GetJoystickKeyCode(KEY_BINDING.JOYSTICK_BUTTON_21), true);
                    break;
                case KEY_BINDING.JOYSTICK_BUTTON_22:
                    retBool = InputControllerGetKeyUp(GetJoystickKeyCode(KEY_BINDING.JOYSTICK_BUTTON_22), true);
                    break;
                case KEY_BINDING.JOYSTICK_BUTTON_7:
                    retBool = InputControllerGetKeyUp(GetJoystickKeyCode(KEY_BINDING.JOYSTICK_BUTTON_7), true);
                    break;
                case KEY_BINDING.JOYSTICK_BUTTON_9:
                    retBool = InputControllerGetKeyUp(GetJoystickKeyCode(KEY_BINDING.JOYSTICK_BUTTON_9), true);
                    break;
                case KEY_BINDING.JOYSTICK_BUTTON_23:
                    retBool = InputControllerGetKeyUp(GetJoystickKeyCode(KEY_BINDING.JOYSTICK_BUTTON_23), true);
                    break;
                case KEY_BINDING.CONTROLLER_LEFT_STICK_BUTTON:
                    retBool = InputControllerGetKeyUp(GetJoystickKeyCode(KEY_BINDING.CONTROLLER_LEFT_STICK_BUTTON), true);
                    break;
                case KEY_BINDING.CONTROLLER_RIGHT_STICK_BUTTON:
                    retBool = InputControllerGetKeyUp(GetJoystickKeyCode(KEY_BINDING.CONTROLLER_RIGHT_STICK_BUTTON), true);
                    break;
                case KEY_BINDING.CONTROLLER_DPAD_L:
                    if (controllerPrevDPAD.x < 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_DPAD_H) == 0)
                    {
                        retBool = true;
                    }
                    break;
                case KEY_BINDING.CONTROLLER_DPAD_R:
                    if (controllerPrevDPAD.x > 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_DPAD_H) == 0)
                    {
                        retBool = true;
                    }
                    break;
                case KEY_BINDING.CONTROLLER_DPAD_UP:
                    if (controllerPrevDPAD.y > 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_DPAD_V) == 0)
                    {
                        retBool = true;
                    }
                    break;
                case KEY_BINDING.CONTROLLER_DPAD_DOWN:
                    if (controllerPrevDPAD.y < 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_DPAD_V) == 0)
                    {
                        retBool = true;
                    }
                    break;
                case KEY_BINDING.CONTROLLER_LEFT_STICK_L:
                    if (controllerPrevStickLeft.x < 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_H) == 0)
                    {
                        retBool = true;
                    }
                    break;
                case KEY_BINDING.CONTROLLER_LEFT_STICK_R:
                    if (controllerPrevStickLeft.x > 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_H) == 0)
                    {
                        retBool = true;
                    }
                    break;
                case KEY_BINDING.CONTROLLER_LEFT_STICK_UP:
                    if (controllerPrevStickLeft.y > 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_V) == 0)
                    {
                        retBool = true;
                    }
                    break;
                case KEY_BINDING.CONTROLLER_LEFT_STICK_DOWN:
                    if (controllerPrevStickLeft.y < 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_V) == 0)
                    {
                        retBool = true;
                    }
                    break;
                case KEY_BINDING.CONTROLLER_RIGHT_STICK_L:
                    if (controllerPrevStickRight.x < 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_H) == 0)
                    {
                        retBool = true;
                    }
                    break;
                case KEY_BINDING.CONTROLLER_RIGHT_STICK_R:
                    if (controllerPrevStickRight.x > 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_H) == 0)
                    {
                        retBool = true;
                    }
                    break;
                case KEY_BINDING.CONTROLLER_RIGHT_STICK_UP:
                    if (controllerPrevStickRight.y > 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_V) == 0)
                    {
                        retBool = true;
                    }
                    break;
                case KEY_BINDING.CONTROLLER_RIGHT_STICK_DOWN:
                    if (controllerPrevStickRight.y < 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_V) == 0)
                    {
                        retBool = true;
                    }
                    break;
                case KEY_BINDING.CONTROLLER_RTRIGGER:
                    if (controllerPrevTrigger.y > 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_RTRIGGER) == 0)
                    {
                        retBool = true;
                    }
                    break;
                case KEY_BINDING.CONTROLLER_LTRIGGER:
                    if (controllerPrevTrigger.x > 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_LTRIGGER) == 0)
                    {
                        retBool = true;
                    }
                    break;
            }

            // Handle the Mod Button Checking
            retBool = CheckModButton(retBool, inputType, false);
            if (retBool)
            {
                controllerButtonEaten[SettingsKeyBindings[inputType].ControllerButton] = Time.unscaledTime;
            }

        }
        return retBool;
    }

    #endregion
    #region Controller Button vs axis based helper functions
    public bool InputNavUI_GetControllerDown(int button)
    {
        return InputNavUI_GetControllerDown(button, true);
    }

    /// <summary>
    /// Press edge for one controller id regardless of bindings. Buttons use key down; axis ids need
    /// the dead-zoned value to reach exactly ±1 this frame after being at another value last frame,
    /// so a partial push does not count. The one-argument overload skips the modifier check.
    /// </summary>
    public bool InputNavUI_GetControllerDown(int button, bool skipModButChk)
    {
        if (WaitForKeyUp)
        {
            return false;
        }

        bool retBool = false;

        switch (button)
        {
            case KEY_BINDING.JOYSTICK_BUTTON_0:
                retBool = InputControllerGetKeyDown(GetJoystickKeyCode(KEY_BINDING.JOYSTICK_BUTTON_0), skipModButChk);
                break;
            case KEY_BINDING.JOYSTICK_BUTTON_1:
                retBool = InputControllerGetKeyDown(GetJoystickKeyCode(KEY_BINDING.JOYSTICK_BUTTON_1), skipModButChk);
                break;
            case KEY_BINDING.JOYSTICK_BUTTON_21:
                retBool = InputControllerGetKeyDown(GetJoystickKeyCode(KEY_BINDING.JOYSTICK_BUTTON_21), skipModButChk);
                break;
            case KEY_BINDING.JOYSTICK_BUTTON_22:
                retBool = InputControllerGetKeyDown(GetJoystickKeyCode(KEY_BINDING.JOYSTICK_BUTTON_22), skipModButChk);
                break;
            case KEY_BINDING.JOYSTICK_BUTTON_7:
                retBool = InputControllerGetKeyDown(GetJoystickKeyCode(KEY_BINDING.JOYSTICK_BUTTON_7), skipModButChk);
                break;
            case KEY_BINDING.JOYSTICK_BUTTON_9:
                retBool = InputControllerGetKeyDown(GetJoystickKeyCode(KEY_BINDING.JOYSTICK_BUTTON_9), skipModButChk);
                break;
            case KEY_BINDING.JOYSTICK_BUTTON_23:
                retBool = InputControllerGetKeyDown(GetJoystickKeyCode(KEY_BINDING.JOYSTICK_BUTTON_23), skipModButChk);
                break;
            case KEY_BINDING.CONTROLLER_LEFT_STICK_BUTTON:
                retBool = InputControllerGetKeyDown(GetJoystickKeyCode(KEY_BINDING.CONTROLLER_LEFT_STICK_BUTTON), skipModButChk);
                break;
            case KEY_BINDING.CONTROLLER_RIGHT_STICK_BUTTON:
                retBool = InputControllerGetKeyDown(GetJoystickKeyCode(KEY_BINDING.CONTROLLER_RIGHT_STICK_BUTTON), skipModButChk);
                break;
            case KEY_BINDING.CONTROLLER_DPAD_DOWN:
                if (controllerPrevDPAD.y != -1 && InputControllerGetAxis(CONTROLLER_AXISES.C_DPAD_V) == -1)
                {
                    retBool = true;
                }
                break;
            case KEY_BINDING.CONTROLLER_DPAD_UP:
                if (controllerPrevDPAD.y != 1 && InputControllerGetAxis(CONTROLLER_AXISES.C_DPAD_V) == 1)
                {
                    retBool = true;
                }
                break;
            case KEY_BINDING.CONTROLLER_DPAD_L:
                if (controllerPrevDPAD.x != -1 && InputControllerGetAxis(CONTROLLER_AXISES.C_DPAD_H) == -1)
                {
                    retBool = true;
                }
                break;
            case KEY_BINDING.CONTROLLER_DPAD_R:
                if (controllerPrevDPAD.x != 1 && InputControllerGetAxis(CONTROLLER_AXISES.C_DPAD_H) == 1)
                {
                    retBool = true;
                }
                break;

            case KEY_BINDING.CONTROLLER_LEFT_STICK_DOWN:
                if (controllerPrevStickLeft.y != -1 && InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_V) == -1)
                {
                    retBool = true;
                }
                break;
            case KEY_BINDING.CONTROLLER_LEFT_STICK_UP:
                if (controllerPrevStickLeft.y != 1 && InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_V) == 1)
                {
                    retBool = true;
                }
                break;
            case KEY_BINDING.CONTROLLER_LEFT_STICK_L:
                if (controllerPrevStickLeft.x != -1 && InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_H) == -1)
                {
                    retBool = true;
                }
                break;
            case KEY_BINDING.CONTROLLER_LEFT_STICK_R:
                if (controllerPrevStickLeft.x != 1 && InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_H) == 1)
                {
                    retBool = true;
                }
                break;
            case KEY_BINDING.CONTROLLER_RIGHT_STICK_DOWN:
                if (controllerPrevStickRight.y != -1 && InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_V) == -1)
                {
                    retBool = true;
                }
                break;
            case KEY_BINDING.CONTROLLER_RIGHT_STICK_UP:
                if (controllerPrevStickRight.y != 1 && InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_V) == 1)
                {
                    retBool = true;
                }
                break;
            case KEY_BINDING.CONTROLLER_RIGHT_STICK_L:
                if (controllerPrevStickRight.x != -1 && InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_H) == -1)
                {
                    retBool = true;
                }
                break;
            case KEY_BINDING.CONTROLLER_RIGHT_STICK_R:
                if (controllerPrevStickRight.x != 1 && InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_H) == 1)
                {
                    retBool = true;
                }
                break;
            case KEY_BINDING.CONTROLLER_LTRIGGER:
                if (controllerPrevTrigger.x != 1 && InputControllerGetAxis(CONTROLLER_AXISES.C_LTRIGGER) == 1)
                {
                    retBool = true;
                }
                break;
            case KEY_BINDING.CONTROLLER_RTRIGGER:
                if (controllerPrevTrigger.y != 1 && InputControllerGetAxis(CONTROLLER_AXISES.C_RTRIGGER) == 1)
                {
                    retBool = true;
                }
                break;
        }

        return retBool;
    }

    public bool InputNavUI_GetControllerUp(int button)
    {
        return InputNavUI_GetControllerUp(button, true);
    }

    /// <summary>
    /// Release edge for one controller id: buttons by key up; sticks and D-pad need last frame
    /// pushed that way and now exactly 0; triggers need last frame non-zero and now 0.
    /// </summary>
    public bool InputNavUI_GetControllerUp(int button, bool skipModButChk)
    {
        if (WaitForKeyUp)
        {
            return false;
        }

        bool retBool = false;

        switch (button)
        {
            case KEY_BINDING.JOYSTICK_BUTTON_0:
                retBool = InputControllerGetKeyUp(GetJoystickKeyCode(KEY_BINDING.JOYSTICK_BUTTON_0), skipModButChk);
                break;
            case KEY_BINDING.JOYSTICK_BUTTON_1:
                retBool = InputControllerGetKeyUp(GetJoystickKeyCode(KEY_BINDING.JOYSTICK_BUTTON_1), skipModButChk);
                break;
            case KEY_BINDING.JOYSTICK_BUTTON_21:
                retBool = InputControllerGetKeyUp(GetJoystickKeyCode(KEY_BINDING.JOYSTICK_BUTTON_21), skipModButChk);
                break;
            case KEY_BINDING.JOYSTICK_BUTTON_22:
                retBool = InputControllerGetKeyUp(GetJoystickKeyCode(KEY_BINDING.JOYSTICK_BUTTON_22), skipModButChk);
                break;
            case KEY_BINDING.JOYSTICK_BUTTON_7:
                retBool = InputControllerGetKeyUp(GetJoystickKeyCode(KEY_BINDING.JOYSTICK_BUTTON_7), skipModButChk);
                break;
            case KEY_BINDING.JOYSTICK_BUTTON_9:
                retBool = InputControllerGetKeyUp(GetJoystickKeyCode(KEY_BINDING.JOYSTICK_BUTTON_9), skipModButChk);
                break;
            case KEY_BINDING.JOYSTICK_BUTTON_23:
                retBool = InputControllerGetKeyUp(GetJoystickKeyCode(KEY_BINDING.JOYSTICK_BUTTON_23), skipModButChk);
                break;
            case KEY_BINDING.CONTROLLER_LEFT_STICK_BUTTON:
                retBool = InputControllerGetKeyUp(GetJoystickKeyCode(KEY_BINDING.CONTROLLER_LEFT_STICK_BUTTON), skipModButChk);
                break;
            case KEY_BINDING.CONTROLLER_RIGHT_STICK_BUTTON:
                retBool = InputControllerGetKeyUp(GetJoystickKeyCode(KEY_BINDING.CONTROLLER_RIGHT_STICK_BUTTON), skipModButChk);
                break;
            case KEY_BINDING.CONTROLLER_DPAD_DOWN:
                if (controllerPrevDPAD.y < 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_DPAD_V) == 0)
                {
                    retBool = true;
                }
                break;
            case KEY_BINDING.CONTROLLER_DPAD_UP:
                if (controllerPrevDPAD.y > 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_DPAD_V) == 0)
                {
                    retBool = true;
                }
                break;
            case KEY_BINDING.CONTROLLER_DPAD_L:
                if (controllerPrevDPAD.x < 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_DPAD_H) == 0)
                {
                    retBool = true;
                }
                break;
            case KEY_BINDING.CONTROLLER_DPAD_R:
                if (controllerPrevDPAD.x > 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_DPAD_H) == 0)
                {
                    retBool = true;
                }
                break;
            case KEY_BINDING.CONTROLLER_LEFT_STICK_DOWN:
                if (controllerPrevStickLeft.y < 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_V) == 0)
                {
                    retBool = true;
                }
                break;
            case KEY_BINDING.CONTROLLER_LEFT_STICK_UP:
                if (controllerPrevStickLeft.y > 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_V) == 0)
                {
                    retBool = true;
                }
                break;
            case KEY_BINDING.CONTROLLER_LEFT_STICK_L:
                if (controllerPrevStickLeft.x < 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_H) == 0)
                {
                    retBool = true;
                }
                break;
            case KEY_BINDING.CONTROLLER_LEFT_STICK_R:
                if (controllerPrevStickLeft.x > 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_H) == 0)
                {
                    retBool = true;
                }
                break;
            case KEY_BINDING.CONTROLLER_RIGHT_STICK_DOWN:
                if (controllerPrevStickRight.y < 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_V) == 0)
                {
                    retBool = true;
                }
                break;
            case KEY_BINDING.CONTROLLER_RIGHT_STICK_UP:
                if (controllerPrevStickRight.y > 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_V) == 0)
                {
                    retBool = true;
                }
                break;
            case KEY_BINDING.CONTROLLER_RIGHT_STICK_L:
                if (controllerPrevStickRight.x < 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_H) == 0)
                {
                    retBool = true;
                }
                break;
            case KEY_BINDING.CONTROLLER_RIGHT_STICK_R:
                if (controllerPrevStickRight.x > 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_H) == 0)
                {
                    retBool = true;
                }
                break;
            case KEY_BINDING.CONTROLLER_LTRIGGER:
                if (controllerPrevTrigger.x != 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_LTRIGGER) == 0)
                {
                    retBool = true;
                }
                break;
            case KEY_BINDING.CONTROLLER_RTRIGGER:
                if (controllerPrevTrigger.y != 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_RTRIGGER) == 0)
                {
                    retBool = true;
                }
                break;
        }

        return retBool;
    }

    /// <summary>
    /// Held state for one controller id with no modifier check: buttons by key held, sticks and
    /// D-pad only at ±1, triggers only at 1; CheckModButton and InputControllerAnyModButtonDown
    /// rely on it.
    /// </summary>
    public bool InputNavUI_GetControllerHeld(int button)
    {
        if (WaitForKeyUp)
        {
            return false;
        }

        bool retBool = false;

        switch (button)
        {
            case KEY_BINDING.JOYSTICK_BUTTON_0:
                retBool = InputControllerGetKey(GetJoystickKeyCode(KEY_BINDING.JOYSTICK_BUTTON_0), true);
                break;
            case KEY_BINDING.JOYSTICK_BUTTON_1:
                retBool = InputControllerGetKey(GetJoystickKeyCode(KEY_BINDING.JOYSTICK_BUTTON_1), true);
                break;
            case KEY_BINDING.JOYSTICK_BUTTON_21:
                retBool = InputControllerGetKey(GetJoystickKeyCode(KEY_BINDING.JOYSTICK_BUTTON_21), true);
                break;
            case KEY_BINDING.JOYSTICK_BUTTON_22:
                retBool = InputControllerGetKey(GetJoystickKeyCode(KEY_BINDING.JOYSTICK_BUTTON_22), true);
                break;
            case KEY_BINDING.JOYSTICK_BUTTON_7:
                retBool = InputControllerGetKey(GetJoystickKeyCode(KEY_BINDING.JOYSTICK_BUTTON_7), true);
                break;
            case KEY_BINDING.JOYSTICK_BUTTON_9:
                retBool = InputControllerGetKey(GetJoystickKeyCode(KEY_BINDING.JOYSTICK_BUTTON_9), true);
                break;
            case KEY_BINDING.JOYSTICK_BUTTON_23:
                retBool = InputControllerGetKey(GetJoystickKeyCode(KEY_BINDING.JOYSTICK_BUTTON_23), true);
                break;
            case KEY_BINDING.CONTROLLER_LEFT_STICK_BUTTON:
                retBool = InputControllerGetKey(GetJoystickKeyCode(KEY_BINDING.CONTROLLER_LEFT_STICK_BUTTON), true);
                break;
            case KEY_BINDING.CONTROLLER_RIGHT_STICK_BUTTON:
                retBool = InputControllerGetKey(GetJoystickKeyCode(KEY_BINDING.CONTROLLER_RIGHT_STICK_BUTTON), true);
                break;
            case KEY_BINDING.CONTROLLER_DPAD_DOWN:
                if (InputControllerGetAxis(CONTROLLER_AXISES.C_DPAD_V) == -1)
                {
                    retBool = true;
                }
                break;
            case KEY_BINDING.CONTROLLER_DPAD_UP:
                if (InputControllerGetAxis(CONTROLLER_AXISES.C_DPAD_V) == 1)
                {
                    retBool = true;
                }
                break;
            case KEY_BINDING.CONTROLLER_DPAD_L:
                if (InputControllerGetAxis(CONTROLLER_AXISES.C_DPAD_H) == -1)
                {
                    retBool = true;
                }
                break;
            case KEY_BINDING.CONTROLLER_DPAD_R:
                if (InputControllerGetAxis(CONTROLLER_AXISES.C_DPAD_H) == 1)
                {
                    retBool = true;
                }
                break;
            case KEY_BINDING.CONTROLLER_LEFT_STICK_DOWN:
                if (InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_V) == -1)
                {
                    retBool = true;
                }
                break;
            case KEY_BINDING.CONTROLLER_LEFT_STICK_UP:
                if (InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_V) == 1)
                {
                    retBool = true;
                }
                break;
            case KEY_BINDING.CONTROLLER_LEFT_STICK_L:
                if (InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_H) == -1)
                {
                    retBool = true;
                }
                break;
            case KEY_BINDING.CONTROLLER_LEFT_STICK_R:
                if (InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_H) == 1)
                {
                    retBool = true;
                }
                break;
            case KEY_BINDING.CONTROLLER_RIGHT_STICK_DOWN:
                if (InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_V) == -1)
                {
                    retBool = true;
                }
                break;
            case KEY_BINDING.CONTROLLER_RIGHT_STICK_UP:
                if (InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_V) == 1)
                {
                    retBool = true;
                }
                break;
            case KEY_BINDING.CONTROLLER_RIGHT_STICK_L:
                if (InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_H) == -1)
                {
                    retBool = true;
                }
                break;
            case KEY_BINDING.CONTROLLER_RIGHT_STICK_R:
                if (InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_H) == 1)
                {
                    retBool = true;
                }
                break;
            case KEY_BINDING.CONTROLLER_LTRIGGER:
                if (InputControllerGetAxis(CONTROLLER_AXISES.C_LTRIGGER) == 1)
                {
                    retBool = true;
                }
                break;
            case KEY_BINDING.CONTROLLER_RTRIGGER:
                if (InputControllerGetAxis(CONTROLLER_AXISES.C_RTRIGGER) == 1)
                {
                    retBool = true;
                }
                break;
        }

        return retBool;
    }

    /// <summary>
    /// Menu press for a NAV_BUTTON id. Face and shoulder buttons go through the modifier check, so
    /// they count only when no other controller button is held. DPAD and AXIS_H_OR_V take dir 0 up,
    /// 1 down, 2 left, 3 right and need a full-deflection edge; AXIS_H_OR_V accepts either stick.
    /// </summary>
    public bool InputNavUI_GetController(int button, int dir)
    {
        if (WaitForKeyUp)
        {
            return false;
        }

        bool retBool = false;

        switch (button)
        {
            // Joystick Button #0
            case NAV_BUTTON.A:
                retBool = InputControllerGetKeyDown(GetJoystickKeyCode(KEY_BINDING.JOYSTICK_BUTTON_0));
                break;
            // Joystick Button #1
            case NAV_BUTTON.B:
                retBool = InputControllerGetKeyDown(GetJoystickKeyCode(KEY_BINDING.JOYSTICK_BUTTON_1));
                break;
            // Joystick Button #21
            case NAV_BUTTON.X:
                retBool = InputControllerGetKeyDown(GetJoystickKeyCode(KEY_BINDING.JOYSTICK_BUTTON_21));
                break;
            // Joystick Button #22
            case NAV_BUTTON.Y:
                retBool = InputControllerGetKeyDown(GetJoystickKeyCode(KEY_BINDING.JOYSTICK_BUTTON_22));
                break;
            // Joystick Button #7
            case NAV_BUTTON.START:
                retBool = InputControllerGetKeyDown(GetJoystickKeyCode(KEY_BINDING.JOYSTICK_BUTTON_7));
                break;
            // Joystick Button #9
            case NAV_BUTTON.HOME:
                retBool = InputControllerGetKeyDown(GetJoystickKeyCode(KEY_BINDING.JOYSTICK_BUTTON_9));
                break;
            // Joystick Button #23
            case NAV_BUTTON.L1:
                retBool = InputControllerGetKeyDown(GetJoystickKeyCode(KEY_BINDING.JOYSTICK_BUTTON_23));
                break;
            // For D-Pad, one direction at a time.

            case NAV_BUTTON.DPAD:
                if (dir == 0 && controllerPrevDPAD.y != 1 && InputControllerGetAxis(CONTROLLER_AXISES.C_DPAD_V) == 1)
                {
                    retBool = true;
                }
                if (dir == 1 && controllerPrevDPAD.y != -1 && InputControllerGetAxis(CONTROLLER_AXISES.C_DPAD_V) == -1)
                {
                    retBool = true;
                }
                if (dir == 2 && controllerPrevDPAD.x != -1 && InputControllerGetAxis(CONTROLLER_AXISES.C_DPAD_H) == -1)
                {
                    retBool = true;
                }
                if (dir == 3 && controllerPrevDPAD.x != 1 && InputControllerGetAxis(CONTROLLER_AXISES.C_DPAD_H) == 1)
                {
                    retBool = true;
                }
                break;
            // Left analog or right analog.
            case NAV_BUTTON.AXIS_H_OR_V:
                if (dir == 0 && ((controllerPrevStickLeft.y != 1 && InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_V) == 1) || (controllerPrevStickRight.y != 1 && InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_V) == 1)))
                {
                    retBool = true;
                }
                if (dir == 1 && ((controllerPrevStickLeft.y != -1 && InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_V) == -1) || (controllerPrevStickRight.y != -1 && InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_V) == -1)))
                {
                    retBool = true;
                }
                if (dir == 2 && ((controllerPrevStickLeft.x != -1 && InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_H) == -1) || (controllerPrevStickRight.x != -1 && InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_H) == -1)))
                {
                    retBool = true;
                }
                if (dir == 3 && ((controllerPrevStickLeft.x != 1 && InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_H) == 1) || (controllerPrevStickRight.x != 1 && InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_H) == 1)))
                {
                    retBool = true;
                }
                break;
        }

        return retBool;
    }

    public bool InputNavUI_GetKeyDown(KeyCode keyCode)
    {
        return InputNavUI_GetKeyDown(keyCode, false, false, false, false);
    }

    public bool InputNavUI_GetKeyDown(KeyCode keyCode, bool noController)
    {
        return InputNavUI_GetKeyDown(keyCode, noController, false, false, false);

    }

    public bool InputNavUI_GetKeyDown(KeyCode keyCode, bool noController, bool noWASD)
    {
        return InputNavUI_GetKeyDown(keyCode, noController, noWASD, false, false);
    }

    public bool InputNavUI_GetKeyDown(KeyCode keyCode, bool noController, bool noWASD, bool noKeys)
    {
        return InputNavUI_GetKeyDown(keyCode, noController, noWASD, noKeys, false);
    }

    // Cancel Up calls are disabled when controller does not have modal open
    public bool InputNavUI_GetControllerCancelUpDown()
    {
        // JOYSTICK_BUTTON_1 counts with no world loaded or with a modal open, JOYSTICK_BUTTON_23
        // counts anywhere, both with the modifier rule; on the Xbox layout raw joystick button 7
        // also counts, without the modifier rule, when no modal is open.
        if (WaitForKeyUp)
        {
            return false;
        }

        bool retBool = false;
        // Circle
        if (InputControllerGetKeyDown(GetJoystickKeyCode(KEY_BINDING.JOYSTICK_BUTTON_1)))
        {

            if (Globals.DataStoreGeneral.CurrWorldID == -1 || IsModalOpen())
            {
                retBool = true;
            }

        }
        // Triangle
        if (InputControllerGetKeyDown(GetJoystickKeyCode(KEY_BINDING.JOYSTICK_BUTTON_23)))
        {
            retBool = true;
        }
        if (Globals.DataStoreGeneral.ControllerType == Consts.CONTROLLERS.TYPE_XBOX && InputControllerGetKeyDown(KeyCode.Joystick1Button7, true) && !Globals.GUIController.IsModalOpen())
        {
            retBool = true;
        }
        return retBool;
    }


    /// <summary>
    /// The key itself counts unless noKeys. Arrows also accept a full-deflection edge on the D-pad
    /// (unless noDAPD) or either stick (unless noController), and W, A, S or D unless noKeys or
    /// noWASD. Return also accepts keypad Enter; other keys check only the key.
    /// </summary>
    public bool InputNavUI_GetKeyDown(KeyCode keyCode, bool noController, bool noWASD, bool noKeys, bool noDAPD)
    {
        if (WaitForKeyUp)
        {
            return false;
        }
        bool retBool = false;

        if (!noKeys && Input.GetKeyDown(keyCode))
        {
            retBool = true;
        }

        switch (keyCode)
        {
            case KeyCode.UpArrow:
                if ((!noController && !noDAPD && controllerPrevDPAD.y != 1 && InputControllerGetAxis(CONTROLLER_AXISES.C_DPAD_V) == 1) || (!noController && controllerPrevStickLeft.y != 1 && InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_V) == 1) || (!noController && controllerPrevStickRight.y != 1 && InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_V) == 1) || (!noKeys && !noWASD && Input.GetKeyDown(KeyCode.W)))
                {
                    retBool = true;
                }
                break;
            case KeyCode.DownArrow:
                if ((!noController && !noDAPD && controllerPrevDPAD.y != -1 && InputControllerGetAxis(CONTROLLER_AXISES.C_DPAD_V) == -1) || (!noController && controllerPrevStickLeft.y != -1 && InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_V) == -1) || (!noController && controllerPrevStickRight.y != -1 && InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_V) == -1) || (!noKeys && !noWASD && Input.GetKeyDown(KeyCode.S)))
                {
                    retBool = true;
                }
                break;
            case KeyCode.LeftArrow:
                if ((!noController && !noDAPD && controllerPrevDPAD.x != -1 && InputControllerGetAxis(CONTROLLER_AXISES.C_DPAD_H) == -1) || (!noController && controllerPrevStickLeft.x != -1 && InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_H) == -1) || (!noController && controllerPrevStickRight.x != -1 && InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_H) == -1) || (!noKeys && !noWASD && Input.GetKeyDown(KeyCode.A)))
                {
                    retBool = true;
                }
                break;
            case KeyCode.RightArrow:
                if ((!noController && !noDAPD && controllerPrevDPAD.x != 1 && InputControllerGetAxis(CONTROLLER_AXISES.C_DPAD_H) == 1) || (!noController && controllerPrevStickLeft.x != 1 && InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_H) == 1) || (!noController && controllerPrevStickRight.x != 1 && InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_H) == 1) || (!noKeys && !noWASD && Input.GetKeyDown(KeyCode.D)))
                {
                    retBool = true;
                }
                break;
            case KeyCode.Return:
                if (!noKeys && Input.GetKeyDown(KeyCode.KeypadEnter))
                {
                    retBool = true;
                }
                break;
        }
        return retBool;
    }

    public bool InputNavUI_GetKeyUp(KeyCode keyCode)
    {
        return InputNavUI_GetKeyUp(keyCode, false, false);
    }

    /// <summary>
    /// Release version: arrows also accept a stick or D-pad returning to exactly 0 after being
    /// pushed, and W, A, S or D released. Return also accepts keypad Enter and a release of the
    /// JOYSTICK_BUTTON_0 id, which is marked consumed.
    /// </summary>
    public bool InputNavUI_GetKeyUp(KeyCode keyCode, bool noController, bool noKeys)
    {
        if (WaitForKeyUp)
        {
            return false;
        }

        bool retBool = false;

        if (!noKeys && Input.GetKeyUp(keyCode))
        {
            retBool = true;
        }

        switch (keyCode)
        {
            case KeyCode.UpArrow:
                if ((!noController && controllerPrevDPAD.y > 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_DPAD_V) == 0) || (!noController && controllerPrevStickLeft.y > 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_V) == 0) || (!noController && controllerPrevStickRight.y > 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_V) == 0) || (!noKeys && Input.GetKeyUp(KeyCode.W)))
                {
                    retBool = true;
                }
                break;
            case KeyCode.DownArrow:
                if ((!noController && controllerPrevDPAD.y < 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_DPAD_V) == 0) || (!noController && controllerPrevStickLeft.y < 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_V) == 0) || (!noController && controllerPrevStickRight.y < 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_V) == 0) || (!noKeys && Input.GetKeyUp(KeyCode.S)))
                {
                    retBool = true;
                }
                break;
            case KeyCode.LeftArrow:
                if ((!noController && controllerPrevDPAD.x < 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_DPAD_H) == 0) || (!noController && controllerPrevStickLeft.x < 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_H) == 0) || (!noController && controllerPrevStickRight.x < 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_H) == 0) || (!noKeys && Input.GetKeyUp(KeyCode.A)))
                {
                    retBool = true;
                }
                break;
            case KeyCode.RightArrow:
                if ((!noController && controllerPrevDPAD.x > 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_DPAD_H) == 0) || (!noController && controllerPrevStickLeft.x > 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_H) == 0) || (!noController && controllerPrevStickRight.x > 0 && InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_H) == 0) || (!noKeys && Input.GetKeyUp(KeyCode.D)))
                {
                    retBool = true;
                }
                break;
            case KeyCode.Return:
                if (!noKeys && Input.GetKeyUp(KeyCode.KeypadEnter))
                {
                    retBool = true;
                }
                // The release is read first, with the modifier rule requiring no controller button
                // still held, and then the consumed time is compared.
                if (!noController && InputControllerGetKeyUp(GetJoystickKeyCode(KEY_BINDING.JOYSTICK_BUTTON_0)) && controllerButtonEaten[KEY_BINDING.JOYSTICK_BUTTON_0] != Time.unscaledTime)
                {
                    controllerButtonEaten[KEY_BINDING.JOYSTICK_BUTTON_0] = Time.unscaledTime;
                    retBool = true;
                }
                break;
        }
        return retBool;
    }

    public bool InputNavUI_GetKey(KeyCode keyCode)
    {
        return InputNavUI_GetKey(keyCode, false, false);
    }

    public bool InputNavUI_GetKey(KeyCode keyCode, bool count)
    {
        return InputNavUI_GetKey(keyCode, count, false);
    }

    /// <summary>
    /// Held version. count true ignores the key itself and WASD, leaving controller input. Home and
    /// End need a shoulder id (7 or 9) held plus full up or down on the D-pad (unless noDPAD) or a
    /// stick; arrows accept full deflection or WASD; Return accepts keypad Enter or the
    /// JOYSTICK_BUTTON_0 id.
    /// </summary>
    public bool InputNavUI_GetKey(KeyCode keyCode, bool count, bool noDPAD)
    {
        if (WaitForKeyUp)
        {
            return false;
        }

        bool retBool = false;

        if (!count && Input.GetKey(keyCode))
        {
            retBool = true;
        }

        switch (keyCode)
        {
            case KeyCode.Home:
                if (InputNavUI_GetControllerHeld(KEY_BINDING.JOYSTICK_BUTTON_7) || InputNavUI_GetControllerHeld(KEY_BINDING.JOYSTICK_BUTTON_9))
                {
                    if ((!noDPAD && InputControllerGetAxis(CONTROLLER_AXISES.C_DPAD_V) == 1) || InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_V) == 1 || InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_V) == 1)
                    {
                        retBool = true;
                    }
                }
                break;
            case KeyCode.End:
                if (InputNavUI_GetControllerHeld(KEY_BINDING.JOYSTICK_BUTTON_7) || InputNavUI_GetControllerHeld(KEY_BINDING.JOYSTICK_BUTTON_9))
                {
                    if ((!noDPAD && InputControllerGetAxis(CONTROLLER_AXISES.C_DPAD_V) == -1) || InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_V) == -1 || InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_V) == -1)
                    {
                        retBool = true;
                    }
                }
                break;
            case KeyCode.UpArrow:
                if ((!noDPAD && InputControllerGetAxis(CONTROLLER_AXISES.C_DPAD_V) == 1) || InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_V) == 1 || InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_V) == 1 || (!count && Input.GetKey(KeyCode.W)))
                {
                    retBool = true;
                }
                break;
            case KeyCode.DownArrow:
                if ((!noDPAD && InputControllerGetAxis(CONTROLLER_AXISES.C_DPAD_V) == -1) || InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_V) == -1 || InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_V) == -1 || (!count && Input.GetKey(KeyCode.S)))
                {
                    retBool = true;
                }
                break;
            case KeyCode.LeftArrow:
                if ((!noDPAD && InputControllerGetAxis(CONTROLLER_AXISES.C_DPAD_H) == -1) || InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_H) == -1 || InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_H) == -1 || (!count && Input.GetKey(KeyCode.A)))
                {
                    retBool = true;
                }
                break;
            case KeyCode.RightArrow:
                if ((!noDPAD && InputControllerGetAxis(CONTROLLER_AXISES.C_DPAD_H) == 1) || InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_H) == 1 || InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_H) == 1 || (!count && Input.GetKey(KeyCode.D)))
                {
                    retBool = true;
                }
                break;
            case KeyCode.Return:
                if (Input.GetKey(KeyCode.KeypadEnter) || InputControllerGetKey(GetJoystickKeyCode(KEY_BINDING.JOYSTICK_BUTTON_0)))
                {
                    retBool = true;
                }
                break;
            case KeyCode.Insert:
                break;
        }
        return retBool;
    }

    /// <summary>
    /// Any key, mouse or joystick button pressed this frame, or a full-deflection edge on the D-pad
    /// or either stick in any direction; triggers are not included.
    /// </summary>
    public bool InputNavUI_AnyKeyDown()
    {
        if (WaitForKeyUp)
        {
            return false;
        }
        return Input.anyKeyDown
            || (controllerPrevDPAD.y != 1 && InputControllerGetAxis(CONTROLLER_AXISES.C_DPAD_V) == 1)
            || (controllerPrevStickLeft.y != 1 && InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_V) == 1)
            || (controllerPrevStickRight.y != 1 && InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_V) == 1)
            || (controllerPrevDPAD.y != -1 && InputControllerGetAxis(CONTROLLER_AXISES.C_DPAD_V) == -1)
            || (controllerPrevStickLeft.y != -1 && InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_V) == -1)
            || (controllerPrevStickRight.y != -1 && InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_V) == -1)
            || (controllerPrevDPAD.x != -1 && InputControllerGetAxis(CONTROLLER_AXISES.C_DPAD_H) == -1)
            || (controllerPrevStickLeft.x != -1 && InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_H) == -1)
            || (controllerPrevStickRight.x != -1 && InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_H) == -1)
            || (controllerPrevDPAD.x != 1 && InputControllerGetAxis(CONTROLLER_AXISES.C_DPAD_H) == 1)
            || (controllerPrevStickLeft.x != 1 && InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_H) == 1)
            || (controllerPrevStickRight.x != 1 && InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_H) == 1);
    }

    /// <summary>
    /// Held version with no edge tests; triggers are not included here either.
    /// </summary>
    public bool InputNavUI_AnyKey()
    {
        if (WaitForKeyUp)
        {
            return false;
        }
        return Input.anyKey
            || InputControllerGetAxis(CONTROLLER_AXISES.C_DPAD_V) == 1
             || InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_V) == 1
             || InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_V) == 1
             || InputControllerGetAxis(CONTROLLER_AXISES.C_DPAD_V) == -1
             || InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_V) == -1
             || InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_V) == -1
             || InputControllerGetAxis(CONTROLLER_AXISES.C_DPAD_H) == -1
             || InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_H) == -1
             || InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_H) == -1
             || InputControllerGetAxis(CONTROLLER_AXISES.C_DPAD_H) == 1
              || InputControllerGetAxis(CONTROLLER_AXISES.C_LEFT_H) == 1
             || InputControllerGetAxis(CONTROLLER_AXISES.C_RIGHT_H) == 1;
    }

    #endregion
    #region Mouse Controller Standard Keys

    /// <summary>
    /// Starts from a new all-false struct, then sets the flag for each listed navigation key that
    /// any binding's KeyCode uses; unlisted keys change nothing.
    /// </summary>
    public void SetStandardKeyFlags()
    {
        IsStandardKeyRemapped = new StandardKeyReMapped();

        for (int qq = 0; qq < SettingsKeyBindings.Length; qq++)
        {
            switch (SettingsKeyBindings[qq].KeyCode)
            {
                case KeyCode.LeftArrow:
                    IsStandardKeyRemapped.LeftArrow = true;
                    break;
                case KeyCode.RightArrow:
                    IsStandardKeyRemapped.RightArrow = true;
                    break;
                case KeyCode.UpArrow:
                    IsStandardKeyRemapped.UpArrow = true;
                    break;
                case KeyCode.DownArrow:
                    IsStandardKeyRemapped.DownArrow = true;
                    break;
                case KeyCode.PageDown:
                    IsStandardKeyRemapped.PageDown = true;
                    break;
                case KeyCode.PageUp:
                    IsStandardKeyRemapped.PageUp = true;
                    break;
                case KeyCode.Home:
                    IsStandardKeyRemapped.Home = true;
                    break;
                case KeyCode.End:
                    IsStandardKeyRemapped.End = true;
                    break;
            }
        }
    }
    /// <summary>
    /// Plain value type; SetStandardKeyFlags replaces IsStandardKeyRemapped as a whole.
    /// </summary>
    public struct StandardKeyReMapped
    {
        public bool LeftArrow;
        public bool RightArrow;
        public bool UpArrow;
        public bool DownArrow;
        public bool PageDown;
        public bool PageUp;
        public bool Home;
        public bool End;
    }
    #endregion
    #region Misc

    /// <summary>
    /// alpha runs 0..255 and becomes the 0..1 alpha of the fade colour, e.g. 128 gives about 0.502;
    /// the colour's other channels are kept.
    /// </summary>
    public void ModalFadeChange(int alpha)
    {
        Color tmpColor = _ModalFade.GetComponent<Image>().color;
        tmpColor.a = alpha / 255f;
        _ModalFade.GetComponent<Image>().color = tmpColor;
    }

    /// <summary>
    /// Pauses the level before opening the panel, so it needs a LevelController and is meant for
    /// use while a world is loaded.
    /// </summary>
    public void DisplayIngameGUI(string panel)
    {
        Globals.LevelController.PauseGame(true, false);
        DisplayPanel(panel);
    }

    /// <summary>
    /// The last cached module gets 0.5 + (speed − 1)×2 and every other one 1 + (speed − 1)×5; e.g.
    /// speed 1.1 gives 0.7 and 1.5, and speed 1 gives 0.5 and 1. With no children the root is the
    /// last module.
    /// </summary>
    public void VaryTeleporterParticleSpeed(float speed)
    {
        // If we have the high count particle system enabled, vary the speed slightly
        for (int qq = 0; qq < TeleportParticleMainTerrator.Length; qq++)
        {
            if (qq == TeleportParticleMainTerrator.Length - 1)
            {
                TeleportParticleMainTerrator[qq].simulationSpeed = 0.5f + ((speed - 1.0f) * 2.0f);
            }
            else
            {
                TeleportParticleMainTerrator[qq].simulationSpeed = 1.0f + ((speed - 1.0f) * 5.0f);
            }
        }
    }

    /// <summary>
    /// p is a planet id; any planet other than Aura returns false.
    /// </summary>
    public bool ComeFromAuraTerratorLevel(int p)
    {
        return (p == Consts.WORLDS.WORLD_AURA && Globals.DataStoreGeneral.AuraTeleportedFrom == Consts.WORLDS.AURA_TERRATOR);
    }

    // Put the cursor hud back into view when the game gets back into focus.
    void OnApplicationFocus(bool focusStatus)
    {

        // Focus can change before DataStoreGeneral exists, so nothing happens until it does.
        if (Globals.DataStoreGeneral == null)
        {
            return;
        }

        // With run-in-background on or in window mode, focus changes leave the cursor as it is.
        if (Globals.DataStoreGeneral.Settings.RunInBackground || Globals.DataStoreGeneral.Settings.AreWeWindowed())
        {
            return;
        }

        if (focusStatus)
        {
            // On regaining focus, the visibility saved at focus loss goes back through
            // SetCursorVisible and the cursor image is re-applied.
            SetCursorVisible(saveCursorVis);
            ReSetCursorType();
        }
        else
        {
            saveCursorVis = Cursor.visible;
            // On losing focus the visibility is saved and the size-0 pointer is set with
            // CursorMode.Auto.
            Cursor.SetCursor(CursorPointer[0], CursorPointerHS[0], CursorMode.Auto);
        }
    }

    // True when a controller stick or D-pad was just pushed left or right.
    public bool InputNavUI_ControllerDo()
    {
        if (WaitForKeyUp)
        {
            return false;
        }

        bool ok = false;
        // Uses the full-deflection edges of InputNavUI_GetControllerDown, so only a new full push
        // left or right on the D-pad or either stick counts.
        if (Globals.DataStoreGeneral.IsControllerActive())
        {
            if (InputNavUI_GetControllerDown(KEY_BINDING.CONTROLLER_LEFT_STICK_L) || InputNavUI_GetControllerDown(KEY_BINDING.CONTROLLER_LEFT_STICK_R) || InputNavUI_GetControllerDown(KEY_BINDING.CONTROLLER_RIGHT_STICK_L) || InputNavUI_GetControllerDown(KEY_BINDING.CONTROLLER_RIGHT_STICK_R) || InputNavUI_GetControllerDown(KEY_BINDING.CONTROLLER_DPAD_L) || InputNavUI_GetControllerDown(KEY_BINDING.CONTROLLER_DPAD_R))
            {
                ok = true;
            }
        }
        return ok;
    }

    // Toggles a check box when the controller is pushed left or right.
    public void InputNavUI_CheckBoxToggleChk(GameObject theObject)
    {
        // A null object, or one without a Toggle, is ignored; otherwise the Toggle's isOn is
        // flipped on a controller left or right push.
        if (theObject != null)
        {
            if (InputNavUI_ControllerDo() && theObject.GetComponent<Toggle>())
            {
                theObject.GetComponent<Toggle>().isOn = !theObject.GetComponent<Toggle>().isOn;
            }
        }
    }

    // True when a controller is active, no key was pressed and the item exists.
    public bool ControllerSkipThisObject(Component item)
    {
        bool ok = false;
        // Input.anyKeyDown covers mouse buttons too, so any click or key press this frame makes
        // the result false.
        if (Globals.DataStoreGeneral.IsControllerActive() && !Input.anyKeyDown && item)
        {
            ok = true;
        }
        return ok;
    }


    /// <summary>
    /// Replaces &lt;b&gt; and &lt;/b&gt; with a colour and size tag chosen by msgType; with a
    /// controller active the tags are empty strings, so the markers are just removed. An unknown
    /// msgType returns an empty string.
    /// </summary>
    public string FormatBold(string msg, int msgType)
    {

        string retMsg = "";

        string B_TAG_OPEN = "<color=#fc462e><size=+2>";
        string B_TAG_CLOSE = "</size></color>";

        string B_TAG_OPEN_ORANGE = "<color=#ff7823><size=+2>";
        string B_TAG_OPEN_GREEN = "<color=#fbb622><size=+10>";

        if (Globals.DataStoreGeneral.IsControllerActive())
        {
            B_TAG_OPEN = "";
            B_TAG_CLOSE = "";
            B_TAG_OPEN_ORANGE = "";
            B_TAG_OPEN_GREEN = "";
        }

        switch (msgType)
        {
            case PIRATE_DIALOGUE.MSG_TYPE_SAD:
                retMsg = msg.Replace("<b>", B_TAG_OPEN).Replace("</b>", B_TAG_CLOSE);
                break;
            case PIRATE_DIALOGUE.MSG_TYPE_NORMAL:
            case PIRATE_DIALOGUE.MSG_TYPE_HAPPY:
                retMsg = msg.Replace("<b>", B_TAG_OPEN_ORANGE).Replace("</b>", B_TAG_CLOSE);
                break;
            case PIRATE_DIALOGUE.MSG_TYPE_URGENT:
                retMsg = msg.Replace("<b>", B_TAG_OPEN_GREEN).Replace("</b>", B_TAG_CLOSE);
                break;
        }

        return retMsg;
    }

    /// <summary>
    /// Demo builds always report 3, whatever the level.
    /// </summary>
    public int NumPuzzlesInWorld()
    {
        if (Consts.ENV_DEMO)
        {
            return 3;
        }

        // 10 puzzles per world, 7 on the terrator level
        return Globals.DataStoreGeneral.IsTerratorLevel ? 7 : 10;

    }

    /// <summary>
    /// Maps a controller button id to the joystick-1 KeyCode for the current layout; the Xbox and
    /// PS4 tables differ, e.g. JOYSTICK_BUTTON_0 is button 0 on Xbox and button 1 on PS4. Ids
    /// without an entry, such as axis directions and triggers, return KeyCode 0.
    /// </summary>
    private KeyCode GetJoystickKeyCode(int b)
    {
        KeyCode retKeyCode = (KeyCode)0;

        if (Globals.DataStoreGeneral.ControllerType == Consts.CONTROLLERS.TYPE_XBOX)
        {
            switch (b)
            {
                case KEY_BINDING.JOYSTICK_BUTTON_0:
                    retKeyCode = KeyCode.Joystick1Button0;
                    break;
                case KEY_BINDING.JOYSTICK_BUTTON_1:
                    retKeyCode = KeyCode.Joystick1Button1;
                    break;
                case KEY_BINDING.JOYSTICK_BUTTON_21:
                    retKeyCode = KeyCode.Joystick1Button2;
                    break;
                case KEY_BINDING.JOYSTICK_BUTTON_22:
                    retKeyCode = KeyCode.Joystick1Button3;
                    break;
                case KEY_BINDING.JOYSTICK_BUTTON_7:
                    retKeyCode = KeyCode.Joystick1Button4;
                    break;
                case KEY_BINDING.JOYSTICK_BUTTON_9:
                    retKeyCode = KeyCode.Joystick1Button5;
                    break;
                case KEY_BINDING.JOYSTICK_BUTTON_23:
                    retKeyCode = KeyCode.Joystick1Button6;
                    break;
                case KEY_BINDING.CONTROLLER_LEFT_STICK_BUTTON:
                    retKeyCode = KeyCode.Joystick1Button8;
                    break;
                case KEY_BINDING.CONTROLLER_RIGHT_STICK_BUTTON:
                    retKeyCode = KeyCode.Joystick1Button9;
                    break;
            }
        }
        // Playstation controls
        else
        {
            switch (b)
            {

                case KEY_BINDING.JOYSTICK_BUTTON_0:
                    retKeyCode = KeyCode.Joystick1Button1;
                    break;
                case KEY_BINDING.JOYSTICK_BUTTON_1:
                    retKeyCode = KeyCode.Joystick1Button2;
                    break;
                case KEY_BINDING.JOYSTICK_BUTTON_21:
                    retKeyCode = KeyCode.Joystick1Button0;
                    break;
                case KEY_BINDING.JOYSTICK_BUTTON_22:
                    retKeyCode = KeyCode.Joystick1Button3;
                    break;
                case KEY_BINDING.JOYSTICK_BUTTON_7:
                    retKeyCode = KeyCode.Joystick1Button4;
                    break;
                case KEY_BINDING.JOYSTICK_BUTTON_9:
                    retKeyCode = KeyCode.Joystick1Button5;
                    break;
                case KEY_BINDING.JOYSTICK_BUTTON_23:
                    retKeyCode = KeyCode.Joystick1Button9;
                    break;
                case KEY_BINDING.CONTROLLER_LEFT_STICK_BUTTON:
                    retKeyCode = KeyCode.Joystick1Button10;
                    break;
                case KEY_BINDING.CONTROLLER_RIGHT_STICK_BUTTON:
                    retKeyCode = KeyCode.Joystick1Button11;
                    break;
            }
        }
        return retKeyCode;
    }
    #endregion

}
