/*
 * Runs the in-game HUD. The HUD's own camera renders into a RenderTexture that is shown on a
 * RawImage, and the panels are scaled to the resolution. It animates the segmented health, oxygen
 * and fuel bars, shows block position and FPS, and moves keyboard or controller focus across a
 * fixed 14-slot TabOrder array. Awake registers the instance in Globals and fills a string cache.
 * The MyOnEnable coroutine resets per-level state, turns the HUD on and sizes it, yielding between
 * stages. Update polls every frame. TabOrderIdx, HUDFocus and ModalControllerActive are shared by
 * Update, ChangeTabGroupHUD, SetHUDFocus and RemoveHUDConterollerFade, and entering controller
 * focus pauses the game until the fade is removed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using KeyCode = UnityEngine.KeyCode;
using Vector2 = UnityEngine.Vector2;

public class GUI_Hud : MonoBehaviour
{
    /// <summary>
    /// Index into TabOrder of the focused element; ChangeTabGroupHUD wraps it within 0..13, and
    /// SaveData stores it as HUDTabGroup. At -1, a refocus call is treated as "next", which lands
    /// on index 0 or the first active entry after it.
    /// </summary>
    public int TabOrderIdx = -1; // turn off focus at start
    public TextMeshProUGUI FpsCounterText;
    
    public TextMeshProUGUI PosTextX;
    public TextMeshProUGUI PosTextY;
    public MiniMapController MiniMap;

    public RawImage HUD_Renderer;
    public GameObject CanvasHUD;
    public CanvasGroup CanvasHUDGroup;

    public GameObject[] ScalePanels;
    public GUI_MessagesButton MessagesButton;

    public Camera CameraResizeForHUD;
    /// <summary>
    /// Slots have fixed roles in this class: 0 backpack group, 1 a Slider, 2 messages group, 3 a
    /// MiniMapMouseScroll, 4–7 and 13 MiniMapZoomButtons, 10 a Toggle whose interactable flag is
    /// checked, 12 a ScrollRect of MiniMapIconsItem rows. Navigation wraps at 14, so the array
    /// needs at least 14 entries.
    /// </summary>
    public GameObject[] TabOrder;

    /// <summary>
    /// HealthSegments and HealthSegmentsAmt are parallel: the GameObject is shown or hidden, and
    /// the Image's fillAmount shows how much of that segment's 25 points is left; the oxygen arrays
    /// work the same way.
    /// </summary>
    public GameObject[] HealthSegments;
    public Image[] HealthSegmentsAmt;
    public ImagePulse[] HealthSegmentsPulse;
    public GameObject[] OxygenSegments;
    public ImagePulse[] OxygenSegmentsPulse;
    public Image[] OxygenSegmentsAmt;
    /// <summary>
    /// Fuel images split 100 percent into 12.5 percent steps and drain from index 0 upward, the
    /// reverse of health and oxygen.
    /// </summary>
    public Image[] FuelSegmentsAmt;
    public GameObject HealthOxygenContainer;


    public GUI_Backpack TheBackpackRef;
    public GUI_Messages TheMessagesRef;

    public Image CurrentPlanetImg;
    public TextMeshProUGUI CurrentPlanetText;
    public Sprite[] PlanetIcons;

    public Sprite[] ActiveDeviceIcons;
    public Image ActiveDevice;
    public TextMeshProUGUI ActiveDeviceName;

    public GameObject[] HelperIcons;

    public GameObject MainPanel;

    public RectTransform DevicePowerFiller;
    public GameObject DevicePowerOutline;

    public Slider TheZoomLevel;
    public TextMeshProUGUI TheZoomLevelText;
    public GameObject TheDevInfo;
    public GameObject TheDevice;

    public GameObject FuelContainer;
    public GameObject HealthContainer;
    public GameObject OxygenContainer;

    /// <summary>
    /// Active only while controller focus mode is on; Update and ControllerPluginSetup use its
    /// active state to decide whether back input or a controller change must leave that mode.
    /// </summary>
    public GameObject HUDFocusFade;
    public GameObject RayCastCursorPointerDevice;
    public GameObject FocusRectHUD;

    /// <summary>
    /// The FPS counter counts frames while summing deltaTime, so each published value is the number
    /// of frames in the last second of game time.
    /// </summary>
    private int _FpsCount = 0;
    private int _FpsCountLast = -1;
    private float _FpsDur = 0;

    private int _CurrPosX = 0;
    private int _CurrPosY = 0;
    /// <summary>
    /// Displayed values, not the player's real ones; the health and oxygen bars chase the real
    /// value by 50 units per second. The -1 start makes the first Update see a difference and
    /// redraw.
    /// </summary>
    private float _CurrHealth = -1;
    private float _CurrOxygen = -1;
    private float _CurrFuel = -1;

    private bool HUDactive = false;
    /// <summary>
    /// Filler offsetMax captured in Awake; UpdateDevicePower computes every new offset from this
    /// baseline, so at 100 percent the filler returns exactly to its layout size.
    /// </summary>
    private Vector2 devicePowerRightTop;
    /// <summary>
    /// Parent width plus twice the captured right offset; for example a width of 210 with
    /// offsetMax.x of -5 gives 200.
    /// </summary>
    private float devicePowerSize;
    private int healthNumSegs;
    private int oxygenNumSegs;
    private bool devInfoOpen = false;
    private bool _DelayStart = true;
    /// <summary>
    /// Full height of the device panel, restored by OpenDevInfo; CloseDevInfo shrinks the panel to
    /// 70.
    /// </summary>
    private float devInfoPanelHeight;
    /// <summary>
    /// Child index in TabOrder[12]'s content; Enter handling and refocusing slot 12 index that
    /// child directly, so it must point at a MiniMapIconsItem row before that slot is used.
    /// </summary>
    public int selectedItemScannerItem = -1;  // used to keep scroll items in view
    /// <summary>
    /// True while keyboard or controller navigation drives the HUD; it gates arrow-key handling in
    /// Update.
    /// </summary>
    private bool HUDFocus = false;
    /// <summary>
    /// Auto-repeat state shared by Update and AutoRepeatDelay; SetHUDFocus presets it so the press
    /// that opened focus mode does not act at once.
    /// </summary>
    private bool autoRepeatDoneOne = false;
    private bool autoRepeatSkipFirstDown = false;
    private float keyDownStartTime = -1f;
    private float autoRepeatLastTime = -1f;
    /// <summary>
    /// True in controller focus mode; it lets Update keep running while Time.timeScale is 0 and
    /// stops ChangeTabGroupHUD from returning early when a controller is active.
    /// </summary>
    public bool ModalControllerActive = false;

    /// <summary>
    /// Segment that last got a partial fill; -1 means none yet, so the next bar update skips the
    /// bulk fill or clear between old and new segments.
    /// </summary>
    private int healthLastSeg = -1;
    private int oxygenLastSeg = -1;
    private int fuelLastSeg = -1;

    /// <summary>
    /// Cached strings "0" to "999" so that FPS and position text can be set each frame without
    /// building new strings; the FPS value is clamped to 999 before lookup.
    /// </summary>
    private static string[] stringInts = new string[1000];


    /// <summary>
    /// Sets up in order: registers in Globals, fills the cache, turns the HUD off, then reads the
    /// layout sizes that UpdateDevicePower and OpenDevInfo depend on, and finally hooks
    /// ControllerPluginSetup into GUIController.
    /// </summary>
    void Awake()
    {
        Globals.GUI_Hud = this;
        for (int i = 0; i < stringInts.Length; i++) {
            stringInts[i] = i.ToString();
        }
        HUDActive(false);
        devicePowerRightTop = DevicePowerFiller.offsetMax;
        devicePowerSize = DevicePowerFiller.parent.GetComponent<RectTransform>().sizeDelta.x + (devicePowerRightTop.x * 2);
        devInfoPanelHeight = TheDevice.GetComponent<RectTransform>().sizeDelta.y;

        Globals.GUIController.ControllerPluginDelegate(ControllerPluginSetup, true);

    }

    /// <summary>
    /// Reacts to controller state only inside a world. With a controller active it drops the focus
    /// rectangle. Without one, if controller focus mode is still showing, it closes backpack item
    /// info and calls RemoveHUDConterollerFade, which also unpauses the game.
    /// </summary>
    public void ControllerPluginSetup()
    {
        if (Globals.DataStoreGeneral.CurrWorldID != -1)
        {
            if (Globals.DataStoreGeneral.IsControllerActive())
            {
                FocusRectHUD.SetActive(false);
                HUDFocus = false;
            }
            else
            {
                if (HUDFocusFade.activeInHierarchy)
                {
                    TheBackpackRef.BackpackItemInfo.BackpackItemInfoCloseWindow();
                    RemoveHUDConterollerFade();
                }
            }
        }
    }

    public void HUDStatusToggle()
    {
        // Below 0.1 HUD alpha the toggle has no effect, so the main panel stays as it is.
        if (Globals.DataStoreGeneral.Settings.HUDAlpha >= 0.1f)
        {
            MainPanel.SetActive(!MainPanel.activeInHierarchy);
        }
    }

    /// <summary>
    /// Takes a 0–100 percent value and pulls the filler's right edge in by the empty share. With
    /// size 200 and captured x -5, 75 percent gives 200*0.25+5 = 55, so offsetMax.x becomes -55;
    /// 100 percent gives -5, the original; 0 gives -205.
    /// </summary>
    public void UpdateDevicePower(float percent)
    {
        float devicePowerPercent = (100.0f - percent) / 100.0f;
        float pixels = (devicePowerSize * devicePowerPercent) - devicePowerRightTop.x;
        DevicePowerFiller.offsetMax = new Vector2(-pixels, devicePowerRightTop.y);
    }

    /// <summary>
    /// Passing true turns on the backpack and messages components and makes the canvas group
    /// interactable and raycast-blocking; false turns all four off together.
    /// </summary>
    public void DisableHUD(bool active)
    {
        TheBackpackRef.enabled = active;
        TheMessagesRef.enabled = active;
        CanvasHUDGroup.interactable = active;
        CanvasHUDGroup.blocksRaycasts = active;

    }

    /// <summary>
    /// HUDactive gates most of Update. While on, the GUI camera stops clearing
    /// (CameraClearFlags.Nothing) so what is already drawn stays under its output; while off it
    /// clears to a solid colour. The HUD camera, the RawImage showing its texture, and the panel
    /// interaction switch with it.
    /// </summary>
    public void HUDActive(bool active)
    {
        HUDactive = active;
        if (active)
        {
            Globals.GUIController.guiCamera.clearFlags = CameraClearFlags.Nothing;
        }
        else
        {
            Globals.GUIController.guiCamera.clearFlags = CameraClearFlags.SolidColor;
        }
        GetComponent<Camera>().enabled = active;
    
        HUD_Renderer.enabled = active;
        DisableHUD(active);
    }

    /// <summary>
    /// Walks TabOrder[12]'s rows in order and selects the first one that is active and carries a
    /// MiniMapIconsItem, scrolling it into view; if none qualifies, the selection is left as it
    /// was.
    /// </summary>
    public void SelectFirstMMItem()
    {
        for (int i = 0; i < TabOrder[12].GetComponent<ScrollRect>().content.childCount; i++)
        {
            if (TabOrder[12].GetComponent<ScrollRect>().content.GetChild(i).gameObject.activeSelf)
            {
                if (TabOrder[12].GetComponent<ScrollRect>().content.GetChild(i).GetComponent<MiniMapIconsItem>())
                {
                    MiniMapItemsLBSelectScroll(i);
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Coroutine run when a level starts. It resets counters, focus and tab state, then turns the
    /// HUD on and sizes it. Between stages it yields one frame only when more than 1/60 s of real
    /// time has passed since LevelController.lastLoadYieldTime, which spreads loading work across
    /// frames.
    /// </summary>
    public IEnumerator MyOnEnable()
    {
        _DelayStart = true;
        _FpsCount = 0;
        _FpsCountLast = -1;
        _FpsDur = 0;
        _CurrHealth = -1;
        _CurrOxygen = -1;
        _CurrFuel = -1;
        _CurrPosX = 0;
        _CurrPosY = 0;
        // With -1 and the focus rectangle hidden, the first Tab press goes through
        // ChangeTabGroupHUD(-1) and steps forward to index 0, or to the first active entry after
        // it.
        TabOrderIdx = -1;


        MessagesButton.TheText.color = Globals.GUIController.GreenColor;
        MessagesButton.Outline.color = Globals.GUIController.GreenHudOutlineColor;


        HUDFocus = false;
        FocusRectHUD.SetActive(false);


        // Puts the focus rectangle back under MainPanel.
        FocusRectHUD.transform.SetParent(MainPanel.transform);
        ModalControllerActive = false;

        selectedItemScannerItem = -1;

        // The planet icon and description are indexed by CurrWorldID, so this coroutine needs a
        // world ID of 0 or more.
        CurrentPlanetImg.sprite = PlanetIcons[Globals.DataStoreGeneral.CurrWorldID];
        CurrentPlanetText.text = Consts.INVENT.ITEM_PLANET_TEXT.DESC[Globals.DataStoreGeneral.CurrWorldID];


        // Yields only when the 1/60 s budget is spent; the timestamp is shared with
        // LevelController, so other loading steps count against the same budget.
        if (Time.realtimeSinceStartup - Globals.LevelController.lastLoadYieldTime > 1.0f / 60.0f)
        {
            yield return null;
            Globals.LevelController.lastLoadYieldTime = Time.realtimeSinceStartup;
        }

        // HUDActive(true) comes before ResetSize so the HUD camera is on when its new target
        // texture is attached.
        HUDActive(true);

        if (Time.realtimeSinceStartup - Globals.LevelController.lastLoadYieldTime > 1.0f / 60.0f)
        {
            yield return null;
            Globals.LevelController.lastLoadYieldTime = Time.realtimeSinceStartup;
        }


        // The global FPS display is hidden, and the HUD's own counter is shown only if the
        // GraphicsFPS setting is on.
        Globals.GUIController.GUI_FPS.transform.parent.gameObject.SetActive(false);
        Globals.GUI_Hud.FpsCounterText.transform.parent.gameObject.SetActive(Globals.DataStoreGeneral.Settings.GraphicsFPS);
        if (Time.realtimeSinceStartup - Globals.LevelController.lastLoadYieldTime > 1.0f / 60.0f)
        {
            yield return null;
            Globals.LevelController.lastLoadYieldTime = Time.realtimeSinceStartup;
        }

        ResetSize();
        if (Time.realtimeSinceStartup - Globals.LevelController.lastLoadYieldTime > 1.0f / 60.0f)
        {
            yield return null;
            Globals.LevelController.lastLoadYieldTime = Time.realtimeSinceStartup;
        }
        

        // Clears any low-level flashing left from a previous level; only pulse entries 0 and 1 are
        // reset.
        HealthSegmentsPulse[0].StopEffect();
        HealthSegmentsPulse[1].StopEffect();
        OxygenSegmentsPulse[0].StopEffect();
        OxygenSegmentsPulse[1].StopEffect();

        for (int i = 0; i < HelperIcons.Length; i++)
        {
            HelperIcons[i].SetActive(false);
        }

        MiniMap.MiniMapIcons.SetActive(false);
        TheBackpackRef.BackpackItemInfo.gameObject.SetActive(false);

        // Scrolls the minimap item list back to its top.
        MiniMap.MiniMapItemsContainer.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;

    }

    /// <summary>
    /// Stops the ImageFade effect on each helper icon; the icons' active state is not changed here.
    /// </summary>
    public void HideHelperIcons()
    {
        for (int i = 0; i < HelperIcons.Length; i++)
        {
            HelperIcons[i].GetComponent<ImageFade>().StopEffect();
        }

    }

    public void ResetSize()
    {
        // An orthographic size of half the resolution height makes one world unit one pixel; at
        // 1080 lines the size is 540.
        GetComponent<Camera>().orthographicSize = Globals.DataStoreGeneral.Settings.Resolution.y / 2;
        CanvasHUD.GetComponent<RectTransform>().sizeDelta = Globals.DataStoreGeneral.Settings.Resolution;
        CameraResizeForHUD.orthographicSize = Globals.DataStoreGeneral.Settings.Resolution.y / 2;
        
        // The old texture is released before a new one is made at the current resolution with a
        // 24-bit depth buffer and handed to the RawImage.
        if (GetComponent<Camera>().targetTexture)
        {
            GetComponent<Camera>().targetTexture.Release();
        }

        GetComponent<Camera>().targetTexture = new RenderTexture((int)Globals.DataStoreGeneral.Settings.Resolution.x, (int)Globals.DataStoreGeneral.Settings.Resolution.y, 24);
        
        HUD_Renderer.texture = GetComponent<Camera>().targetTexture;
        ReScaleHud();

        // The weapon centre UI is repositioned only inside a world.
        if (Globals.DataStoreGeneral.CurrWorldID != -1)
        {
            Globals.PlayerController.SetWeaponCenterUI();
        }
    }

    /// <summary>
    /// Each ScalePanels entry gets a uniform scale of resolution height over 2160 times HUDscale;
    /// at 1080 lines with HUDscale 1 that is 0.5. Panels 0–3 swap in their own setting (info,
    /// minimap, inventory, scanner icons) when it is not 1; for example HUDscaleMiniMap 1.5 at 1080
    /// gives 0.75.
    /// </summary>
    public void ReScaleHud()
    {
        for (int i = 0; i < ScalePanels.Length; i++)
        {
            float scale = (Globals.DataStoreGeneral.Settings.Resolution.y / 2160.0f) * Globals.DataStoreGeneral.Settings.HUDscale;

            if (i == 0)
            {
                if (Globals.DataStoreGeneral.Settings.HUDscaleInfo != 1)
                {
                    scale = (Globals.DataStoreGeneral.Settings.Resolution.y / 2160.0f) * Globals.DataStoreGeneral.Settings.HUDscaleInfo;

                }
            }
            if (i == 1)
            {
                if (Globals.DataStoreGeneral.Settings.HUDscaleMiniMap != 1)
                {
                    scale = (Globals.DataStoreGeneral.Settings.Resolution.y / 2160.0f) * Globals.DataStoreGeneral.Settings.HUDscaleMiniMap;
                }
            }
            if (i == 2)
            {

                if (Globals.DataStoreGeneral.Settings.HUDscaleInventory != 1)
                {
                    scale = (Globals.DataStoreGeneral.Settings.Resolution.y / 2160.0f) * Globals.DataStoreGeneral.Settings.HUDscaleInventory;
                }


            }
            if (i == 3)
            {
                if (Globals.DataStoreGeneral.Settings.HUDscaleScannerIcons != 1)
                {
                    scale = (Globals.DataStoreGeneral.Settings.Resolution.y / 2160.0f) * Globals.DataStoreGeneral.Settings.HUDscaleScannerIcons;
                }
            }
            // Panel 3 scales each of its children rather than itself; every other panel scales its
            // own RectTransform.
            if (i == 3)
            {

                foreach (Transform child in ScalePanels[i].transform)
                {
                    child.GetComponent<RectTransform>().localScale = new Vector3(scale, scale, 1);
                }
            }
            else
            {
                ScalePanels[i].GetComponent<RectTransform>().localScale = new Vector3(scale, scale, 1);
            }
        }
    }

    /// <summary>
    /// Rebuilds the bars from the player's maximums at 25 points per segment, truncated: MaxHealth
    /// 100 gives 4 segments and 110 also gives 4. The container width is one segment's width times
    /// the larger of the two counts. It shows and fills the first N segments, hides the rest, and
    /// fills all fuel. It stores the given values as the displayed ones and clears the last-segment
    /// markers, so the next bar update starts fresh from these numbers.
    /// </summary>
    public void SetHealthOxygenImmediateMax(float health, float oxygen, float fuel)
    {
        healthNumSegs = (int)(Globals.PlayerController.PlayerInfo.MaxHealth / 25);
        oxygenNumSegs = (int)(Globals.PlayerController.PlayerInfo.MaxOxygen / 25);
        HealthOxygenContainer.GetComponent<RectTransform>().sizeDelta = new Vector2(HealthSegments[0].GetComponent<RectTransform>().sizeDelta.x * Mathf.Max(healthNumSegs, oxygenNumSegs), HealthOxygenContainer.GetComponent<RectTransform>().sizeDelta.y);

        for (int i = 0; i < HealthSegments.Length; i++)
        {
            if (i < healthNumSegs)
            {
                HealthSegments[i].SetActive(true);
                HealthSegmentsAmt[i].fillAmount = 1.0f;
            }
            else
            {
                HealthSegments[i].SetActive(false);
            }
        }


        for (int i = 0; i < OxygenSegments.Length; i++)
        {
            if (i < oxygenNumSegs)
            {
                OxygenSegments[i].SetActive(true);
                OxygenSegmentsAmt[i].fillAmount = 1.0f;
            }
            else
            {
                OxygenSegments[i].SetActive(false);
            }
        }

        for (int i = 0; i < FuelSegmentsAmt.Length; i++)
        {
                FuelSegmentsAmt[i].fillAmount = 1.0f;
        }

        _CurrHealth = health;
        _CurrOxygen = oxygen;
        _CurrFuel = fuel;

        healthLastSeg = -1;
        oxygenLastSeg = -1;
        fuelLastSeg = -1;

        // Position text is written straight from the cache here; Update rewrites it only when the
        // block changes.
        PosTextX.text = stringInts[Globals.PlayerController.PlayerInfo.CurrBlockX];
        PosTextY.text = stringInts[Globals.PlayerController.PlayerInfo.CurrBlockY];
    }

    /// <summary>
    /// Skipped entirely while a modal is open. Otherwise it handles entering and leaving focus
    /// mode, then, in a world and not paused (or in controller focus mode), counts FPS, refreshes
    /// position and bars, adjusts raycast blocking around shots, and runs tab and arrow navigation.
    /// </summary>
    void Update()
    {
        if (Globals.GUIController.IsModalOpen())
            return;

        if (HUDactive && Globals.DataStoreGeneral.CurrWorldID != -1)
        {
            // SetHUDFocus(true) runs first: with a controller it sets ModalControllerActive, which
            // ChangeTabGroupHUD needs in order not to return early.
            if (!Globals.GUIController.IsModalOpen() && Globals.GUIController.InputCheckDown(22))
            {
                SetHUDFocus(true);
                ChangeTabGroupHUD(TabOrderIdx);
            }

            // Back input in controller focus mode closes the minimap icons panel first and moves
            // focus to slot 7; a second back closes the item info and leaves focus mode.
            if (HUDFocusFade.activeInHierarchy)
            {
                if (Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.Escape) || Globals.GUIController.InputNavUI_GetControllerDown(1))
                {
                    if (MiniMap.MiniMapIcons.activeInHierarchy)
                    {
                        MiniMap.MiniMapIcons.SetActive(false);
                        ChangeTabGroupHUD(7);
                    }
                    else
                    {
                        TheBackpackRef.BackpackItemInfo.BackpackItemInfoCloseWindow();
                        RemoveHUDConterollerFade();
                    }
                }
            }
        }

        // When the game is paused, only controller focus mode gets past this point, because that
        // mode pauses the game itself.
        if (Globals.DataStoreGeneral.CurrWorldID == -1 || (Time.timeScale == 0 && !ModalControllerActive))
        {
            return;
        }


        // FPS counting starts only once a second has passed since the level's start time, so
        // loading frames are left out.
        if (_DelayStart && (Time.time - Globals.LevelController.CurrInfo.StartTime > 1f))
        {
            _DelayStart = false;
        }

        if (!_DelayStart)
        {
            _FpsCount++;
            _FpsDur += Time.deltaTime;
            // One second is subtracted rather than resetting to zero so the leftover carries over;
            // 61 frames over 1.02 s publishes 61 and keeps 0.02.
            if (_FpsDur > 1.0f)
            {
                // The text is rewritten only when the count changed, and the count is clamped so
                // it stays inside the string cache.
                if (_FpsCount != _FpsCountLast)
                {
                    if (_FpsCount >= stringInts.Length)
                        _FpsCount = stringInts.Length - 1;
                    if (HUDactive)
                    {
                        if (Globals.DataStoreGeneral.Settings.GraphicsFPS)
                        {
                            FpsCounterText.text = stringInts[_FpsCount];
                        }
                    }
                }

                // Session statistics get one sample per second: total, seconds, and the running
                // maximum and minimum.
                Globals.DataStoreStats.fpsSeconds++;
                Globals.DataStoreStats.fpsTotal += _FpsCount;
                if (Globals.DataStoreStats.fpsMax < _FpsCount)
                    Globals.DataStoreStats.fpsMax = _FpsCount;
                if (Globals.DataStoreStats.fpsMin > _FpsCount)
                    Globals.DataStoreStats.fpsMin = _FpsCount;
                _FpsCountLast = _FpsCount;
                _FpsCount = 0;
                _FpsDur -= 1;
            }
        }

        if (HUDactive)
        {

            if (_CurrPosX != Globals.PlayerController.PlayerInfo.CurrBlockX)
            {
                _CurrPosX = Globals.PlayerController.PlayerInfo.CurrBlockX;
                PosTextX.text = stringInts[_CurrPosX];
            }
            if (_CurrPosY != Globals.PlayerController.PlayerInfo.CurrBlockY)
            {
                _CurrPosY = Globals.PlayerController.PlayerInfo.CurrBlockY;
                PosTextY.text = stringInts[_CurrPosY];
            }
            // Each bar update moves the display only one step, so these calls repeat over frames
            // until the shown value equals the real one.
            if (_CurrHealth != (float)Globals.PlayerController.PlayerInfo.GetCurrHealth())
            {
                UpdateHealthBar();
            }
            if (_CurrOxygen != (float)Globals.PlayerController.PlayerInfo.Oxygen)
            {
                UpdateOxygenBar();
            }
            if (_CurrFuel != (float)Globals.PlayerController.PlayerInfo.JetPakFuel)
            {
                UpdateFuelBar();
            }

            // For 0.5 s after the last shot the canvas stops blocking raycasts, so pointer input
            // in that window is not caught by the HUD; blocking comes back once the 0.5 s has
            // passed.
            if (CanvasHUDGroup.blocksRaycasts)
            {
                if (Time.time - Globals.PlayerController.PlayerInfo.LastShotFiredTime < 0.5f)
                {
                    CanvasHUDGroup.blocksRaycasts = false;
                }
            }
            else
            {
                if (Time.time - Globals.PlayerController.PlayerInfo.LastShotFiredTime >= 0.5f)
                {
                    CanvasHUDGroup.blocksRaycasts = true;
                }
            }

            //  KEYBOARD HUD ICON FOCUS
            if (!Globals.GUIController.IsModalOpen())
            {
                // Tab, or the two controller inputs checked here while in focus mode, moves to the
                // next slot if the focus rectangle is showing; otherwise it refocuses the current
                // slot. Shift reverses the direction inside ChangeTabGroupHUD.
                if (Input.GetKeyDown(KeyCode.Tab) || (ModalControllerActive && (Globals.GUIController.InputNavUI_GetControllerDown(8) || Globals.GUIController.InputNavUI_GetControllerDown(10))))
                {
                    if (FocusRectHUD.activeInHierarchy)
                    {
                        ChangeTabGroupHUD(-1);
                    }
                    else
                    {
                        ChangeTabGroupHUD(TabOrderIdx);
                    }
                }
                // Activates the focused slot: a Toggle is flipped, slot 12 flips the selected
                // row's checkbox, and slot 0 opens or closes item info for the current backpack
                // item, doing nothing when no item is selected.
                if (TabOrderIdx >= 0 && (Input.GetKeyDown(KeyCode.Return) || (ModalControllerActive && Globals.GUIController.InputNavUI_GetControllerDown(0))))
                {
                    if (TabOrder[TabOrderIdx].GetComponent<Toggle>())
                    {
                        TabOrder[TabOrderIdx].GetComponent<Toggle>().isOn = !TabOrder[TabOrderIdx].GetComponent<Toggle>().isOn;
                    }
                    if (TabOrderIdx == 12)
                    {
                        TabOrder[TabOrderIdx].GetComponent<ScrollRect>().content.GetChild(selectedItemScannerItem).GetComponent<MiniMapIconsItem>().TheChkBox.isOn = !TabOrder[TabOrderIdx].GetComponent<ScrollRect>().content.GetChild(selectedItemScannerItem).GetComponent<MiniMapIconsItem>().TheChkBox.isOn;
                    }
                    if (TabOrderIdx == 0)
                    {
                        if (TheBackpackRef.BackpackItemInfo.gameObject.activeInHierarchy)
                        {
                            TheBackpackRef.BackpackItemInfo.BackpackItemInfoCloseWindow();
                        }
                        else
                        {
                            if (TheBackpackRef.CurrItem != -1)
                            {
                                TheBackpackRef.BackPackContainer.transform.GetChild(TheBackpackRef.CurrItem).GetComponent<BackPackItem>().InfoOpenWindow();
                            }
                        }
                    }
                }
                if (HUDFocus)
                {
                    // A new navigation press resets the repeat timers unless SetHUDFocus set the
                    // skip flag in this same frame; that flag is then cleared.
                    if (Globals.GUIController.InputNavUI_AnyKeyDown() && !autoRepeatSkipFirstDown)
                    {
                        keyDownStartTime = Time.unscaledTime;
                        autoRepeatLastTime = Time.unscaledTime;
                        autoRepeatDoneOne = false;
                    }
                    autoRepeatSkipFirstDown = false;

                    // Counts held arrows from both the raw keyboard and the navigation input; the
                    // slider, cursor and list branches below act only when the sum is exactly 1.
                    int anyKeyPressed = 0;
                    if (Input.anyKey)
                    {
                        anyKeyPressed += Input.GetKey(KeyCode.RightArrow) ? 1 : 0;
                        anyKeyPressed += Input.GetKey(KeyCode.UpArrow) ? 1 : 0;
                        anyKeyPressed += Input.GetKey(KeyCode.LeftArrow) ? 1 : 0;
                        anyKeyPressed += Input.GetKey(KeyCode.DownArrow) ? 1 : 0;
                    }
                    anyKeyPressed += Globals.GUIController.InputNavUI_GetKey(KeyCode.LeftArrow, true) ? 1 : 0;
                    anyKeyPressed += Globals.GUIController.InputNavUI_GetKey(KeyCode.RightArrow, true) ? 1 : 0;
                    anyKeyPressed += Globals.GUIController.InputNavUI_GetKey(KeyCode.UpArrow, true) ? 1 : 0;
                    anyKeyPressed += Globals.GUIController.InputNavUI_GetKey(KeyCode.DownArrow, true) ? 1 : 0;

                    Globals.GUIController.InputNavUI_CheckBoxToggleChk(TabOrder[TabOrderIdx]);
                    if (TabOrderIdx == 12)
                    {
                        Globals.GUIController.InputNavUI_CheckBoxToggleChk(TabOrder[TabOrderIdx].GetComponent<ScrollRect>().content.GetChild(selectedItemScannerItem).GetComponent<MiniMapIconsItem>().TheChkBox.gameObject);

                    }
                    switch (TabOrderIdx)
                    {
                        // Slot 1 is a slider moved by 1 per press and then at the auto-repeat
                        // rate.
                        case 1:
                            if (anyKeyPressed == 1)
                            {
                                if (Globals.GUIController.InputNavUI_GetKey(KeyCode.LeftArrow, false) && AutoRepeatDelay())
                                    TabOrder[TabOrderIdx].GetComponent<Slider>().value--;

                                if (Globals.GUIController.InputNavUI_GetKey(KeyCode.RightArrow, false) && AutoRepeatDelay())
                                    TabOrder[TabOrderIdx].GetComponent<Slider>().value++;
                            }
                            break;

                        // Slot 3 moves the minimap cursor one step per press or repeat, with up as
                        // +1 on y.
                        case 3:
                            if (anyKeyPressed == 1)
                            {
                                if (Globals.GUIController.InputNavUI_GetKey(KeyCode.LeftArrow, false) && AutoRepeatDelay())
                                    TabOrder[TabOrderIdx].GetComponent<MiniMapMouseScroll>().CursorMove(-1, 0);
                                if (Globals.GUIController.InputNavUI_GetKey(KeyCode.RightArrow, false) && AutoRepeatDelay())
                                    TabOrder[TabOrderIdx].GetComponent<MiniMapMouseScroll>().CursorMove(1, 0);
                                if (Globals.GUIController.InputNavUI_GetKey(KeyCode.UpArrow, false) && AutoRepeatDelay())
                                    TabOrder[TabOrderIdx].GetComponent<MiniMapMouseScroll>().CursorMove(0, 1);
                                if (Globals.GUIController.InputNavUI_GetKey(KeyCode.DownArrow, false) && AutoRepeatDelay())
                                    TabOrder[TabOrderIdx].GetComponent<MiniMapMouseScroll>().CursorMove(0, -1);
                            }
                            break;
                        // Zoom button slots respond to Enter or the controller's confirm input,
                        // without auto-repeat.
                        case 4:
                        case 5:
                        case 6:
                        case 7:
                        case 13:
                            if (Input.GetKeyDown(KeyCode.Return) || Globals.GUIController.InputNavUI_GetControllerDown(0))
                            {
                                TabOrder[TabOrderIdx].GetComponent<MiniMapZoomButton>().ClickButton();
                            }
                            break;

                        // Slot 12 moves the list selection to the next active MiniMapIconsItem row
                        // below or above, skipping inactive rows and rows without that component.
                        case 12:

                            if (Globals.GUIController.InputNavUI_GetKey(KeyCode.DownArrow, false) || Globals.GUIController.InputNavUI_GetKey(KeyCode.UpArrow, false))
                            {
                              if (anyKeyPressed == 1)
                              {
                                    if (Globals.GUIController.InputNavUI_GetKey(KeyCode.DownArrow, false))
                                    {
                                        if (AutoRepeatDelay())
                                        {
                                            // Moving down needs at least one row after the current
                                            // one; with 5 rows, from row 3 the search checks row
                                            // 4, and from row 4 nothing happens.
                                            if (selectedItemScannerItem <= TabOrder[TabOrderIdx].GetComponent<ScrollRect>().content.childCount - 2)
                                            {
                                                for (int i = selectedItemScannerItem + 1; i < TabOrder[TabOrderIdx].GetComponent<ScrollRect>().content.childCount; i++)
                                                {
                                                    if (TabOrder[TabOrderIdx].GetComponent<ScrollRect>().content.GetChild(i).gameObject.activeInHierarchy)
                                                    {
                                                        if (TabOrder[TabOrderIdx].GetComponent<ScrollRect>().content.GetChild(i).GetComponent<MiniMapIconsItem>())
                                                        {
                                                            MiniMapItemsLBSelectScroll(i);
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (AutoRepeatDelay())
                                        {
                                            if (selectedItemScannerItem > 0)
                                            {
                                                for (int i = selectedItemScannerItem - 1; i >= 0; i--)
                                                {
                                                    if (TabOrder[TabOrderIdx].GetComponent<ScrollRect>().content.GetChild(i).gameObject.activeInHierarchy)
                                                    {
                                                        if (TabOrder[TabOrderIdx].GetComponent<ScrollRect>().content.GetChild(i).GetComponent<MiniMapIconsItem>())
                                                        {
                                                            MiniMapItemsLBSelectScroll(i);
                                                            break;
                                                        }
                                                    }
                                                }

                                            }
                                        }
                                    }
                                }
                            }
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Records the row, gives its checkbox HUD focus, and scrolls the TabOrder[12] list so the row
    /// is visible.
    /// </summary>
    public void MiniMapItemsLBSelectScroll(int t)
    {
        selectedItemScannerItem = t;
        TabOrder[12].GetComponent<ScrollRect>().content.GetChild(t).GetComponent<MiniMapIconsItem>().TheChkBox.GetComponent<FocusControlHUD>().SetFocus();
        ScrollLBItemIntoView(12, t);

    }



    // used to keep scroll items in view. 
    public void ScrollLBItemIntoView(int tabType, int item)
    {
        // top case
        float topOfItem = TabOrder[tabType].GetComponent<ScrollRect>().content.GetChild(item).GetComponent<RectTransform>().position.y - (TabOrder[tabType].GetComponent<ScrollRect>().content.GetChild(item).GetComponent<RectTransform>().rect.size.y / 2);
        // With Unity's upward y axis these subtract half heights, so the first test compares lower
        // edges: it fires when the row ends below the viewport.
        float topOfViewport = TabOrder[tabType].GetComponent<ScrollRect>().viewport.position.y - (TabOrder[tabType].GetComponent<ScrollRect>().viewport.rect.size.y / 2);
       
        float bottomOfItem;
        float bottomOfViewport;

        if (topOfItem < topOfViewport)
        {
            // Distance from the content top to the row's lower edge; setting the content y to that
            // minus the viewport height plus the layout spacing brings the row's bottom to the
            // viewport bottom. A row at local y -300 with height 40 in a 200-high viewport with
            // spacing 4 gives 320-200+4 = 124.
            float yShift = Mathf.Abs(TabOrder[tabType].GetComponent<ScrollRect>().content.GetChild(item).GetComponent<RectTransform>().localPosition.y) + (TabOrder[tabType].GetComponent<ScrollRect>().content.GetChild(item).GetComponent<RectTransform>().rect.size.y / 2);

            TabOrder[tabType].GetComponent<ScrollRect>().content.anchoredPosition = new Vector3(0, yShift - TabOrder[tabType].GetComponent<ScrollRect>().viewport.rect.size.y + TabOrder[tabType].GetComponent<ScrollRect>().content.GetComponent<VerticalLayoutGroup>().spacing, 0);

        }

        // bottom case
        bottomOfItem = TabOrder[tabType].GetComponent<ScrollRect>().content.GetChild(item).GetComponent<RectTransform>().position.y + (TabOrder[tabType].GetComponent<ScrollRect>().content.GetChild(item).GetComponent<RectTransform>().rect.size.y / 2) + 10;
        // The second test compares upper edges, with a 10-unit margin on the row; it fires when
        // the row sticks out above the viewport.
        bottomOfViewport = TabOrder[tabType].GetComponent<ScrollRect>().viewport.position.y + (TabOrder[tabType].GetComponent<ScrollRect>().viewport.rect.size.y / 2);
        if (bottomOfItem > bottomOfViewport)
        {
            // Places the row's top 10 units inside the viewport top; local y -300 and height 40
            // give 280-10 = 270.
            float yShift = Mathf.Abs(TabOrder[tabType].GetComponent<ScrollRect>().content.GetChild(item).GetComponent<RectTransform>().localPosition.y) - (TabOrder[tabType].GetComponent<ScrollRect>().content.GetChild(item).GetComponent<RectTransform>().rect.size.y / 2);
            TabOrder[tabType].GetComponent<ScrollRect>().content.anchoredPosition = new Vector3(0, yShift - 10, 0);
        }
    }

    /// <summary>
    /// Returns true on the first call after a press, then again only after the key has been held
    /// 0.5 s and at least 0.1 s has passed since the last true result. For a press at t=0: true at
    /// 0, false at 0.3, true at 0.51, false at 0.55, true at 0.62. It uses unscaled time so it
    /// keeps working while the game is paused.
    /// </summary>
    private bool AutoRepeatDelay()
    {
        bool ret = !autoRepeatDoneOne || (autoRepeatDoneOne && Time.unscaledTime - keyDownStartTime > 0.5f && Time.unscaledTime - autoRepeatLastTime > 0.1f);
        if (ret)
        {
            autoRepeatDoneOne = true;
            autoRepeatLastTime = Time.unscaledTime;
        }
        return ret;
    }



    private void UpdateHealthBar()
    {
        // The displayed health steps 50 points per second toward the real value, and the clamp
        // keeps it from overshooting. Real 40 with displayed 60 and deltaTime 0.1 gives 55.
        if ((Globals.PlayerController.PlayerInfo.GetCurrHealth() - _CurrHealth) < 0.0f)
        {
            _CurrHealth -= Time.deltaTime * 50;
            _CurrHealth = Mathf.Clamp(_CurrHealth, Globals.PlayerController.PlayerInfo.GetCurrHealth(), Globals.PlayerController.PlayerInfo.MaxHealth);
        }
        else
        {
            _CurrHealth += Time.deltaTime * 50;
            _CurrHealth = Mathf.Clamp(_CurrHealth, 0, Globals.PlayerController.PlayerInfo.GetCurrHealth());

        }

        // The segment holding the displayed value: 55 falls in segment 2, which is filled to
        // 55/25-2 = 0.2.
        int healthSeg = Mathf.FloorToInt(_CurrHealth / 25.0f);

        // Segments skipped between frames are set whole: rising from segment 1 to 3 fills 1 and 2,
        // and falling from 2 to 1 empties 2.
        if (healthLastSeg != -1 && healthLastSeg != healthSeg)
        {
            if (healthLastSeg < healthSeg)
            {
                for (int i = healthLastSeg; i < healthSeg; i++)
                {
                    HealthSegmentsAmt[i].fillAmount = 1;
                }
            } else
            {
                for (int i = healthSeg + 1; i <= healthLastSeg; i++)
                {
                    HealthSegmentsAmt[i].fillAmount = 0;
                }
            }
        }

        // At an exact maximum such as 100 with 4 segments the index is 4, so no partial fill is
        // written and the marker stays on the last segment.
        if (healthSeg < healthNumSegs)
        {
            HealthSegmentsAmt[healthSeg].fillAmount = (_CurrHealth / 25.0f) - healthSeg;
            healthLastSeg = healthSeg;
        }
    }

    /// <summary>
    /// Same stepping and segment logic as the health bar, driven by the player's Oxygen and
    /// MaxOxygen.
    /// </summary>
    private void UpdateOxygenBar()
    {
        if ((Globals.PlayerController.PlayerInfo.Oxygen - _CurrOxygen) < 0.0f)
        {
            _CurrOxygen -= Time.deltaTime * 50;
            _CurrOxygen = Mathf.Clamp(_CurrOxygen, Globals.PlayerController.PlayerInfo.Oxygen, Globals.PlayerController.PlayerInfo.MaxOxygen);
        }
        else
        {
            _CurrOxygen += Time.deltaTime * 50;
            _CurrOxygen = Mathf.Clamp(_CurrOxygen, 0f, Globals.PlayerController.PlayerInfo.Oxygen);

        }

        int oxygenSeg = Mathf.FloorToInt(_CurrOxygen / 25.0f);
        if (oxygenLastSeg != -1 && oxygenLastSeg != oxygenSeg)
        {
            if (oxygenLastSeg < oxygenSeg)
            {
                for (int i = oxygenLastSeg; i < oxygenSeg; i++)
                {
                    OxygenSegmentsAmt[i].fillAmount = 1;
                }
            }
            else
            {
                for (int i = oxygenSeg + 1; i <= oxygenLastSeg; i++)
                {
                    OxygenSegmentsAmt[i].fillAmount = 0;
                }
            }
        }


        if (oxygenSeg < oxygenNumSegs)
        {
            OxygenSegmentsAmt[oxygenSeg].fillAmount = (_CurrOxygen / 25.0f) - oxygenSeg;
            oxygenLastSeg = oxygenSeg;
        }
    }


    private void UpdateFuelBar()
    {
        // Fuel is not animated: the displayed value becomes the percent of the maximum each call.
        _CurrFuel = (Globals.PlayerController.PlayerInfo.JetPakFuel / Globals.PlayerController.PlayerInfo.MaxJetpakFuel) * 100;
        // Segments count down from the end. With eight images, 100 percent gives 7-8 = -1, so
        // nothing is partially filled; 60 percent gives 7-4 = 3, and image 3 is filled to 4.8-4 =
        // 0.8.
        int fuelSeg = FuelSegmentsAmt.Length - 1 - Mathf.FloorToInt(_CurrFuel / 12.5f);
        // As fuel drops the index rises and the skipped images are emptied; as it refills the
        // index falls and images past the new one are filled.
        if ( fuelLastSeg != -1 && fuelLastSeg != fuelSeg)
        {
            if (fuelLastSeg < fuelSeg)
            {
                for (int i = fuelLastSeg; i < fuelSeg; i++)
                {
                    FuelSegmentsAmt[i].fillAmount = 0;
                }
            }
            else
            {
                for (int i = fuelSeg + 1; i <= fuelLastSeg; i++)
                {
                    FuelSegmentsAmt[i].fillAmount = 1;
                }
            }
        }

        if (fuelSeg >= 0)
        {
            FuelSegmentsAmt[fuelSeg].fillAmount = (_CurrFuel / 12.5f) - (FuelSegmentsAmt.Length - 1 - fuelSeg);
            fuelLastSeg = fuelSeg;
        }
    }

    /// <summary>
    /// Pulses only the first oxygen image, between its current colour and the same colour fully
    /// transparent; turning the flash off stops that single pulse.
    /// </summary>
    public void FlashOxygen(bool flash)
    {
        if (flash)
        {
            Color lightOffColor = OxygenSegmentsAmt[0].color;
            lightOffColor.a = 0;
            OxygenSegmentsPulse[0].StartEffect(1.8f, false, OxygenSegmentsAmt[0].color, lightOffColor);
        }
        else
        {
            OxygenSegmentsPulse[0].StopEffect();
        }
    }


    public void FlashHealth(bool flash)
    {
        if (flash)
        {

            Color lightOffColor = HealthSegmentsAmt[0].color;
            lightOffColor.a = 0;
            HealthSegmentsPulse[0].StartEffect(1.8f, false, HealthSegmentsAmt[0].color, lightOffColor);
        }
        else
        {
            HealthSegmentsPulse[0].StopEffect();
        }
    }


    /// <summary>
    /// The device number picks the icon. Device 0 shows a fixed type description; other numbers
    /// look up that item's name in inventory type 24.
    /// </summary>
    public void SetActiveDeviceImg(int device)
    {
        ActiveDevice.sprite = ActiveDeviceIcons[device];
        if (device == 0)
        {
            ActiveDeviceName.text = Consts.INVENT.ITEM_TYPE_TEXT.DESC[25];
        }
        else
        {
            ActiveDeviceName.text = Globals.DataStoreInventory.GetItem(24, device).ItemName;

        }
    }


    /// <summary>
    /// Stores the backpack and messages open states and the dev-info flag as 1 or 0, plus the
    /// current tab index, in the game data row for the current game ID.
    /// </summary>
    public void SaveData()
    {

        Globals.DataStoreDB.TableUpdateData(Consts.DB_INFO.Tables.GameData,
            new DataStoreDB.DataFields.GameData
            {
                BackPackOpen = Globals.GUI_Backpack.IsOpen() ? 1 : 0,
                MessagesOpen = Globals.GUI_Messages.IsOpen() ? 1 : 0,
                HUDTabGroup = TabOrderIdx,
                DevInfoOpen = devInfoOpen ? 1 : 0
            },
            Globals.DataStoreGeneral.CurrGameID);
    }

    /// <summary>
    /// Moves focus to the next or previous slot (newGroup -1) or to a requested slot. The backpack
    /// or messages highlight is removed first and added again for the new slot. It then shows the
    /// focus rectangle and turns HUD focus on. With a controller active it does nothing unless
    /// controller focus mode is on.
    /// </summary>
    public void ChangeTabGroupHUD(int newGroup)
    {
        if (Globals.DataStoreGeneral.IsControllerActive() && !ModalControllerActive)
            return;

        switch (TabOrderIdx)
        {
            case 0:
                Globals.GUI_Backpack.HighLightGroup(false);
                break;
            case 2:
                Globals.GUI_Messages.HighLightGroup(false);
                break;
        }

        // new group -1 == next
        // else new group from a dialog or other
        if (newGroup == -1)
        {
            // Backward when Shift is held or the controller's previous input fires. Index -1 wraps
            // to 13; landing on 12 jumps to 7 when the icons panel is hidden; 10 is skipped when
            // its Toggle is not interactable; and 12 is skipped when the list is disabled.
            if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift) || Globals.GUIController.InputNavUI_GetControllerDown(8))
            {
                bool bStartInfiniteLoop = true;

                int j = 0;
                while (bStartInfiniteLoop)
                {
                    TabOrderIdx--;
                    if (TabOrderIdx < 0)
                        TabOrderIdx = 13;

                    if (TabOrderIdx == 12 && !MiniMap.MiniMapIcons.activeSelf)
                    {
                        TabOrderIdx = 7;
                    }


                    if (TabOrderIdx == 10 && !TabOrder[TabOrderIdx].GetComponent<Toggle>().interactable)
                    {
                        TabOrderIdx = 9;
                    }

                    if (TabOrderIdx == 12 && MiniMap.IconsItemsListBoxDisable.activeSelf)
                    {
                        TabOrderIdx = 11;
                    }

                    if (TabOrder[TabOrderIdx].activeSelf)
                    {
                        bStartInfiniteLoop = false;
                    }

                    // Caps the search at TabOrder.Length+2 steps so that an array with no active
                    // entries cannot loop forever.
                    if (j++ > TabOrder.Length + 1)
                    {
                      break;
                    }
                }

            }
            else
            {
                bool bStartInfiniteLoop = true;

                int j = 0;
                while (bStartInfiniteLoop)
                {
                    // Forward from 7 with the icons panel hidden goes 8 then 13, which skips every
                    // icons-panel slot; 14 wraps to 0.
                    TabOrderIdx++;
                    if (TabOrderIdx >= 14)
                        TabOrderIdx = 0;

                    if (TabOrderIdx == 8 && !MiniMap.MiniMapIcons.activeSelf)
                    {
                        TabOrderIdx = 13;
                    }

                    if (TabOrderIdx == 10 && !TabOrder[TabOrderIdx].GetComponent<Toggle>().interactable)
                    {
                        TabOrderIdx = 11;
                    }

                    if (TabOrderIdx == 12 && MiniMap.IconsItemsListBoxDisable.activeSelf)
                    {
                        TabOrderIdx = 13;
                    }

                    if (TabOrder[TabOrderIdx].activeSelf)
                    {
                        bStartInfiniteLoop = false;
                    }

                    if (j++ > TabOrder.Length + 1)
                    {
                        break;
                    }
                }
            }
            // Landing on 7 or 13 by stepping closes the minimap icons panel.
            if (TabOrderIdx == 13 || TabOrderIdx == 7)
            {
                MiniMap.MiniMapIcons.SetActive(false);
            }
        }
        else
        {
            // A requested slot in 8–12 is mapped to 7 while the icons panel is hidden, then moved
            // forward to the first active entry.
            if (!MiniMap.MiniMapIcons.activeSelf)
            {
                if (newGroup >= 8 && newGroup <= 12) newGroup = 7;
            }
            TabOrderIdx = newGroup;
            int j = 0;
            while (!TabOrder[TabOrderIdx].activeSelf)
            {
                TabOrderIdx++;
                if (TabOrderIdx >= 14)
                    TabOrderIdx = 0;
                if (j++ > TabOrder.Length + 1)
                {
                    break;
                }
            }

        }

        FocusRectHUD.SetActive(true);

        // Slot 12 focuses the selected row's checkbox, so selectedItemScannerItem must already be
        // a valid row index.
        if (TabOrderIdx == 12)
        {
            TabOrder[TabOrderIdx].GetComponent<ScrollRect>().content.GetChild(selectedItemScannerItem).GetComponent<MiniMapIconsItem>().TheChkBox.GetComponent<FocusControlHUD>().SetFocus();
        }
        else
        {
            TabOrder[TabOrderIdx].GetComponent<FocusControlHUD>().SetFocus();
        }

        switch (TabOrderIdx)
        {
            case 0:
                Globals.GUI_Backpack.HighLightGroup(true);
                break;
            case 2:
                Globals.GUI_Messages.HighLightGroup(true);
                break;
        }

        SetHUDFocus(true);
    }

    public void ZoomChange(float value)
    {
        // The slider value is truncated to an int, used as the zoom modifier, and shown as the
        // label.
        Globals.LevelController.CurrInfo.zoomModifty = (int)value;
        Globals.LevelController.ZoomLevelChange();
        TheZoomLevelText.text = ((int)value).ToString();
    }

    public void ToggleDevInfo()
    {
        if (devInfoOpen)
        {
            CloseDevInfo();
        }
        else
        {
            OpenDevInfo();
        }
    }

    public bool IsDevInfoOpen()
    {
        return devInfoOpen;
    }

    public void OpenDevInfo()
    {
        devInfoOpen = true;
        TheZoomLevel.gameObject.SetActive(true);
        TheDevInfo.SetActive(true);
        TheDevice.GetComponent<RectTransform>().sizeDelta = new Vector2(TheDevice.GetComponent<RectTransform>().sizeDelta.x, devInfoPanelHeight);
        RayCastCursorPointerDevice.SetActive(true);
    }

    public void CloseDevInfo()
    {
        // Closing shrinks the device panel to 70 high, hides the zoom slider, info and pointer,
        // and moves focus to slot 2.
        devInfoOpen = false;
        TheZoomLevel.gameObject.SetActive(false);
        TheDevInfo.SetActive(false);
        TheDevice.GetComponent<RectTransform>().sizeDelta = new Vector2(TheDevice.GetComponent<RectTransform>().sizeDelta.x, 70);
        RayCastCursorPointerDevice.SetActive(false);

        Globals.GUI_Hud.ChangeTabGroupHUD(2);
    }

    private void ToggleHUDFocus()
    {
        // Flips focus, then refocuses the current slot.
        SetHUDFocus(!HUDFocus);
        ChangeTabGroupHUD(TabOrderIdx);
    }

    public void SetHUDFocus(bool focus)
    {
        // The previous value is kept so the controller setup below runs only on a real change and
        // only when a controller is active.
        bool cache = HUDFocus;

        HUDFocus = focus;
        if (!focus)
        {
            FocusRectHUD.SetActive(false);
        }


        if (cache != HUDFocus && Globals.DataStoreGeneral.IsControllerActive())
        {

                if (HUDFocus)
                {
                    // Enters controller focus mode: shows the fade and moves controller button
                    // prompts 9, 10 and 1 under its first child, hiding the first child of 9 and
                    // 10. It shows children 5–7 at x -190 and y 100, 0 and -100, pauses the game,
                    // and opens item info for the selected backpack item.
                    ModalControllerActive = true;
                    HUDFocusFade.SetActive(true);

                Globals.GUIController.ControllerButtons[9].TheButton[0].transform.SetParent(HUDFocusFade.transform.GetChild(0), false);
                Globals.GUIController.ControllerButtons[9].TheButton[0].transform.GetChild(0).gameObject.SetActive(false);

                Globals.GUIController.ControllerButtons[10].TheButton[0].transform.SetParent(HUDFocusFade.transform.GetChild(0), false);
                Globals.GUIController.ControllerButtons[10].TheButton[0].transform.GetChild(0).gameObject.SetActive(false);

                Globals.GUIController.ControllerButtons[1].TheButton[0].transform.SetParent(HUDFocusFade.transform.GetChild(0), false);

                HUDFocusFade.transform.GetChild(0).GetChild(5).gameObject.SetActive(true);
                HUDFocusFade.transform.GetChild(0).GetChild(6).gameObject.SetActive(true);
                HUDFocusFade.transform.GetChild(0).GetChild(7).gameObject.SetActive(true);

                HUDFocusFade.transform.GetChild(0).GetChild(5).GetComponent<RectTransform>().anchoredPosition = new Vector2(-190, 100);
                HUDFocusFade.transform.GetChild(0).GetChild(6).GetComponent<RectTransform>().anchoredPosition = new Vector2(-190, 0);
                HUDFocusFade.transform.GetChild(0).GetChild(7).GetComponent<RectTransform>().anchoredPosition = new Vector2(-190, -100);

                Globals.LevelController.PauseGame(true, false);

                autoRepeatSkipFirstDown = true;
                autoRepeatDoneOne = true;
                // Marking one repeat as done, with both timestamps set to now, keeps
                // AutoRepeatDelay returning false for the next 0.5 s.
                autoRepeatLastTime = Time.unscaledTime; // ignore the first time in for the upper key down
                keyDownStartTime = autoRepeatLastTime;

                if (Globals.GUI_Backpack.CurrItem != -1)
                { 
                    int type = Globals.GUI_Backpack.BackPackContainer.transform.GetChild(Globals.GUI_Backpack.CurrItem).GetComponent<BackPackItem>().ItemType;
                    int id = Globals.GUI_Backpack.BackPackContainer.transform.GetChild(Globals.GUI_Backpack.CurrItem).GetComponent<BackPackItem>().ItemID;
                    Globals.GUI_Backpack.BackpackItemInfo.BackpackItemInfoOpenWindow(type, id);
                }
            }
                else
            {
                RemoveHUDConterollerFade();
            }

        }

    }

    /// <summary>
    /// Undoes controller focus mode: clears the highlight and the focus state, hides the fade and
    /// its children 5–7, returns prompts 9, 10 and 1 to ControllerButtonHolder with their first
    /// children shown again, and unpauses the game. Callers use it even when focus mode was never
    /// entered.
    /// </summary>
    private void RemoveHUDConterollerFade()
    {
        switch (TabOrderIdx)
        {
            case 0:
                Globals.GUI_Backpack.HighLightGroup(false);
                break;
            case 2:
                Globals.GUI_Messages.HighLightGroup(false);
                break;
        }
        HUDFocus = false;
        FocusRectHUD.SetActive(false);

        ModalControllerActive = false;
        HUDFocusFade.SetActive(false);


        HUDFocusFade.transform.GetChild(0).GetChild(5).gameObject.SetActive(false);
        HUDFocusFade.transform.GetChild(0).GetChild(6).gameObject.SetActive(false);
        HUDFocusFade.transform.GetChild(0).GetChild(7).gameObject.SetActive(false);

        Globals.GUIController.ControllerButtons[9].TheButton[0].transform.SetParent(Globals.GUIController.ControllerButtonHolder.transform, false);
        Globals.GUIController.ControllerButtons[9].TheButton[0].transform.GetChild(0).gameObject.SetActive(true);

        Globals.GUIController.ControllerButtons[10].TheButton[0].transform.SetParent(Globals.GUIController.ControllerButtonHolder.transform, false);
        Globals.GUIController.ControllerButtons[10].TheButton[0].transform.GetChild(0).gameObject.SetActive(true);


        Globals.GUIController.ControllerButtons[1].TheButton[0].transform.SetParent(Globals.GUIController.ControllerButtonHolder.transform, false);

        Globals.LevelController.UnPauseGame();
    }
}
