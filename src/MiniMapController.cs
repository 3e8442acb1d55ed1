/*
 * Draws the current level as a zoomable, draggable mini-map texture with five pixels per block,
 * and overlays counter-scaled icons for the player, portals, puzzles, up to three selected items,
 * chests and graves. CreateSprite blanks the texture, restores the saved zoom and panel size, and
 * syncs cacheScaleX/Y. InitMiniMap restores follow mode, position, icon switches and the per-world
 * item selections, and rebuilds the item checkbox list. UpdateSprite and ApplySprite paint blocks,
 * and UpdatePos keeps the map and player icon placed from cacheScaleX/Y. Zooming (ReScaleCO) and
 * follow transitions (UpdatePosLerp) animate over frames; each is started only while its flag,
 * reSizing or lerping, is clear. SaveMiniMap writes the settings to the GameData table and saves
 * the texture as a PNG.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MiniMapController : MonoBehaviour
{
    #region Variables	
    private const float offset = 4;

    /// <summary>
    /// Level size in blocks captured by CreateSprite; the texture region in use is five times this
    /// in pixels on each axis.
    /// </summary>
    private int blocksWidth;
    private int blocksHeight;

    /// <summary>
    /// Last map anchored position UpdatePos wrote. A new position is applied only when it differs
    /// from these or a force is requested; CreateSprite and InitMiniMap reset them to zero.
    /// </summary>
    private float lastMapX;
    private float lastMapY;
    /// <summary>
    /// Last computed player offset, compared the same way so the player icon is moved only when it
    /// changes.
    /// </summary>
    private float lastMapPlayerX;
    private float lastMapPlayerY;

    /// <summary>
    /// Copy of sprRect.localScale, kept in step by CreateSprite and ReScaleCO. Every position
    /// formula and the zoom target are derived from it, so it must match the live scale.
    /// </summary>
    private float cacheScaleX;
    private float cacheScaleY;

    public int ReSizing = -1;
    /// <summary>
    /// True while ReScaleCO runs; ReScale starts no new zoom until it clears.
    /// </summary>
    private bool reSizing;

    public GameObject MapContainer;

    public GameObject spr;
    private RectTransform sprRect;
    private Image sprImage;

    public GameObject playerIcon;
    private RectTransform playerIconRect;

    /// <summary>
    /// Portal number sprite sets chosen by SetPortalIcons: W000 for AURA, W003 for LELANTOS.
    /// </summary>
    public Sprite[] PortalNumbersIcons_W000;
    public Sprite[] PortalNumbersIcons_W003;
    public GameObject PortalNumbersGroup;
    public GameObject[] PortalNumbers;
    /// <summary>
    /// Cached in Awake, parallel by index to PortalNumbers; the puzzle and item rect arrays below
    /// are parallel to their GameObject arrays in the same way.
    /// </summary>
    private RectTransform[] portalNumbersIconRect;

    public GameObject PuzzleNumbersGroup;
    public GameObject[] PuzzleNumbers;
    private RectTransform[] puzzleNumbersIconRect;

    /// <summary>
    /// Text whose colour SetFollowFlag switches between the enabled and disabled green to show
    /// follow state.
    /// </summary>
    public TMPro.TextMeshProUGUI FollowPlayerSwitch;

    //mini-map icons
    public GameObject MiniMapIcons;

    public GameObject MiniMapItemsContainer;

    /// <summary>
    /// When true UpdatePos centres the map on the player; when false it centres on centerOfMap.
    /// </summary>
    private bool miniMapFollow;
    /// <summary>
    /// Chest rects followed by grave rects, counter-scaled with the zoom; graves that FlashGrave
    /// adds later are appended too.
    /// </summary>
    private List<RectTransform> miscIconRect = new List<RectTransform>();

    /// <summary>
    /// Icon category switches mirrored from the toggles by the ChkChange handlers and written by
    /// SaveMiniMap.
    /// </summary>
    private bool miniMapIconsPuzzles;
    private bool miniMapIconsMisc;
    private bool miniMapIconsPortals;
    private bool miniMapIconsItems;

    /// <summary>
    /// The three selected item slots; a type of -1 marks a free slot. SetIconsItem fills and clears
    /// them, and SetItemIcon matches placed items against them, the slot index choosing the number
    /// sprite.
    /// </summary>
    public int miniMapIconsItems1Type;
    public int miniMapIconsItems1ID;
    public int miniMapIconsItems2Type;
    public int miniMapIconsItems2ID;
    public int miniMapIconsItems3Type;
    public int miniMapIconsItems3ID;

    /// <summary>
    /// Selections InitMiniMap reads from the save for the current world. PopuplateItems matches
    /// checkboxes against these instead of the live slots, which stay free until the restored
    /// checkboxes are switched on.
    /// </summary>
    private int TMPminiMapIconsItems1Type;
    private int TMPminiMapIconsItems1ID;
    private int TMPminiMapIconsItems2Type;
    private int TMPminiMapIconsItems2ID;
    private int TMPminiMapIconsItems3Type;
    private int TMPminiMapIconsItems3ID;

    public GameObject ItemsNumbersGroup;
    public GameObject IconsItemsListBoxDisable;
    public GameObject[] ItemIcons;
    private RectTransform[] itemIconRect;
    public Sprite[] ItemNumbers;
    /// <summary>
    /// Index of the item map icon last handed out; SetItemIcon searches round-robin from the next
    /// one. CreateSprite sets it to -1, so the first search starts at 0.
    /// </summary>
    private int itemIconsXrefIdx;

    /// <summary>
    /// Slot SetIconsItem is pinned to while InitMiniMap switches restored checkboxes on; -1 means
    /// take the first free slot.
    /// </summary>
    private int loadingItemIconForceNum;

    /// <summary>
    /// Block coordinate shown at the viewport centre when not following. An x of -1 is the sentinel
    /// InitMiniMap sets so that UpdatePos seeds it from the player.
    /// </summary>
    private Vector2 centerOfMap;

    /// <summary>
    /// Checkboxes matching the three saved selections, filled by PopuplateItems and switched on at
    /// the end of InitMiniMap, one per slot.
    /// </summary>
    private Toggle[] tmpLoadingScannerItems = new Toggle[3];

    /// <summary>
    /// Parallel to MiniMapItemsContainer's children: a null for each title row and the item
    /// component for each item row. UpdateUnknownItem relies on this alignment to find an item's
    /// title.
    /// </summary>
    private List<MiniMapIconsItem> theItemChkBoxes = new List<MiniMapIconsItem>();

    public Image IconsPortalsChkBoxDisable1;
    public TMPro.TextMeshProUGUI IconsPortalsChkBoxDisable2;
    public Image IconsPortalsChkBoxDisable3;
    public Image IconsPortalsChkBoxDisable4;

    public Image IconPuzzleIcon;
    public Image IconPortalIcon;
    public Image[] IconItemIcon;
    public GameObject MiscIconsGroup;
    public Image IconMiscIcon1;
    public Image IconMiscIcon2;

    public Toggle IconPuzzles;
    public Toggle IconMisc;
    public Toggle IconPortals;
    public Toggle IconItems;

    public GameObject IconsButton;

    /// <summary>
    /// Set when following is switched on. It makes UpdatePos glide through UpdatePosLerp instead of
    /// snapping, and UpdatePosLerp clears it when done.
    /// </summary>
    public bool beenDragged;

    public bool IsMouseOverMapContainer = false;

    #endregion

    #region Blocks Adding/Updating

    /// <summary>
    /// Preset 5x5 pixel arrays, one per colour, indexed by the value AddColorBlock returns;
    /// CreateSprite makes index 0 the NO_BLOCK colour.
    /// </summary>
    private List<Color32[]> _SolidColorBlocks = new List<Color32[]>();

    public GameObject FlashingChestPrefab;
    public GameObject FlashingGravePrefab;
    /// <summary>
    /// Pools: ten chests made in Awake and indexed by puzzle ID, and graves that start at five and
    /// grow through FlashGrave.
    /// </summary>
    private List<GameObject> flashingChests = new List<GameObject>();
    private List<GameObject> flashingGraves = new List<GameObject>();

    public int NumberItemIconsSelected;

    /// <summary>
    /// Type and ID of the item each pooled item icon shows, so SetIconsItem can hide every icon of
    /// an item when it is unchecked.
    /// </summary>
    public class ItemData
    {
        public int itemType;
        public int itemID;
    }

    private ItemData[] itemIconData;

    #endregion

    /// <summary>
    /// Caches component references and builds the icon pools the other methods index into.
    /// itemIconData is filled with empty entries so SetItemIcon can write into them in place.
    /// </summary>
    void Awake()
    {
        sprImage = spr.GetComponent<Image>();
        sprRect = spr.GetComponent<RectTransform>();
        playerIconRect = playerIcon.GetComponent<RectTransform>();
        portalNumbersIconRect = new RectTransform[PortalNumbers.Length];
        for (int p = 0; p < portalNumbersIconRect.Length; p++)
        {
            portalNumbersIconRect[p] = PortalNumbers[p].GetComponent<RectTransform>();
        }
        puzzleNumbersIconRect = new RectTransform[PuzzleNumbers.Length];
        for (int p = 0; p < puzzleNumbersIconRect.Length; p++)
        {
            puzzleNumbersIconRect[p] = PuzzleNumbers[p].GetComponent<RectTransform>();
        }
        itemIconRect = new RectTransform[ItemIcons.Length];
        itemIconData = new ItemData[ItemIcons.Length];
        for (int p = 0; p < itemIconRect.Length; p++)
        {
            itemIconRect[p] = ItemIcons[p].GetComponent<RectTransform>();
            itemIconData[p] = new ItemData();
        }

        miscIconRect.Clear();

        GameObject theChest;
        for (int i = 0; i < 10; i++)
        {
            theChest = Instantiate(FlashingChestPrefab, MiscIconsGroup.transform);
            theChest.SetActive(false);
            // Moving each pooled icon to the first sibling puts it under the other children of
            // MiscIconsGroup, because UI children draw in sibling order.
            theChest.transform.SetAsFirstSibling();
            flashingChests.Add(theChest);
            miscIconRect.Add(theChest.GetComponent<RectTransform>());
        }

        for (int i = 0; i < 5; i++)
        {
            CreateGraveGO();
        }
    }

    /// <summary>
    /// Adds one hidden grave to the pool and to miscIconRect, already counter-scaled to the current
    /// zoom by copying the player icon's scale.
    /// </summary>
    private void CreateGraveGO()
    {
        var theGrave = Instantiate(FlashingGravePrefab, MiscIconsGroup.transform);
        theGrave.GetComponent<RectTransform>().localScale = playerIconRect.localScale;
        theGrave.SetActive(false);
        theGrave.transform.SetAsFirstSibling();
        flashingGraves.Add(theGrave);
        miscIconRect.Add(theGrave.GetComponent<RectTransform>());
    }

    #region ColorManagement

    /// <summary>
    /// Adds a new block and returns its array index
    /// </summary>
    public int AddColorBlock(Color32 color)
    {
        // 25 pixels make the 5x5 patch one block occupies in the texture; UpdateSprite writes it
        // at (x*5, y*5). The returned index is the list position, so after CreateSprite adds
        // NO_BLOCK the next call returns 1.
        int pixelAmount = 25;

        Color32[] pixels = new Color32[pixelAmount];
        for (int j = 0; j < pixelAmount; j++)
        {
            pixels[j] = color;
        }

        _SolidColorBlocks.Add(pixels);

        return _SolidColorBlocks.Count - 1;
    }

    #endregion

    #region Resizing

    /// <summary>
    /// Grows or shrinks the panel by 10 units per step of dir on both axes, clamped to 370..1600.
    /// For example 1595 with dir 1 becomes 1600, and 375 with dir -1 becomes 370.
    /// </summary>
    public void ReSize(int dir)
    {
        float x = Mathf.Clamp(GetComponent<RectTransform>().sizeDelta.x + (10 * dir), 370, 1600);
        float y = Mathf.Clamp(GetComponent<RectTransform>().sizeDelta.y + (10 * dir), 370, 1600);

        GetComponent<RectTransform>().sizeDelta = new Vector2(x, y);
    }

    /// <summary>
    /// dir 1 doubles the zoom and any other value halves it. Zoom-in is refused once the x scale is
    /// 36 or more, and zoom-out once it is 2 or less; a request made while a zoom is still
    /// animating is dropped.
    /// </summary>
    public void ReScale(int dir)
    {
        if (dir == 1)
        {
            if (sprRect.localScale.x >= 36)
            {
                return;
            }
        }
        else
        {
            if (sprRect.localScale.x <= 2)
            {
                return;
            }
        }

        if (!reSizing)
        {
            StartCoroutine(ReScaleCO(dir));
        }
    }

    /// <summary>
    /// Animates sprRect's scale from its current value to double or half cacheScale over about half
    /// a second, since t grows by twice the frame time. Each frame it counter-scales every icon and
    /// re-places the map. Vector3.Lerp clamps t at 1, so the loop ends on reaching the exact
    /// target, or earlier if the world ID becomes -1.
    /// </summary>
    private System.Collections.IEnumerator ReScaleCO(int dir)
    {
        reSizing = true;

        float t = 0;

        Vector3 fromScale = sprRect.localScale;
        Vector3 newScale;

        if (dir == 1)
        {
            newScale = new Vector3(cacheScaleX * 2, cacheScaleY * 2, 1);
        }
        else
        {
            newScale = new Vector3(cacheScaleX / 2, cacheScaleY / 2, 1);
        }

        while (sprRect.localScale != newScale && Globals.DataStoreGeneral.CurrWorldID != -1)
        {
            if (Globals.GUI_Hud.ModalControllerActive)
            {
                // Unscaled time keeps the animation moving regardless of Time.timeScale while a
                // modal is active.
                t += Time.unscaledDeltaTime * 2;
            }
            else
            {
                t += Time.deltaTime * 2;
            }

            sprRect.localScale = Vector3.Lerp(fromScale, newScale, t);

            // Icons are children of the map, so giving them 1/scale keeps their on-screen size
            // fixed; at scale 8 they get 0.125.
            playerIconRect.localScale = new Vector3(1 / sprRect.localScale.x, 1 / sprRect.localScale.y, 1);

            for (int p = 0; p < portalNumbersIconRect.Length; p++)
            {
                portalNumbersIconRect[p].localScale = playerIconRect.localScale;
            }
            for (int p = 0; p < puzzleNumbersIconRect.Length; p++)
            {
                puzzleNumbersIconRect[p].localScale = playerIconRect.localScale;
            }
            for (int p = 0; p < itemIconRect.Length; p++)
            {
                itemIconRect[p].localScale = playerIconRect.localScale;
            }
            for (int p = 0; p < miscIconRect.Count; p++)
            {
                miscIconRect[p].localScale = playerIconRect.localScale;
            }

            // cacheScale must follow the live scale before UpdatePos, which positions everything
            // from it.
            cacheScaleX = sprRect.localScale.x;
            cacheScaleY = sprRect.localScale.y;

            UpdatePos();

            yield return null;
        }

        reSizing = false;
    }

    #endregion

    /// <summary>
    /// Updates the stored mini map center from the current map position. Mini map has two modes:
    /// 1) Follow player - minimap recenters on player every frame
    /// 2) Drag and Drop - minimap can be dragged around, but won't recenter on player ever
    /// </summary>
    public void UpdateMapCenter()
    {
        // Inverts UpdatePos's map formula pos = (W/2 - c) * s - s/2 to get c = W/2 - pos/s - 1/2,
        // where W/2 is an integer half. Example: width 100, scale 4 and anchored x -20 give 50 + 5
        // - 0.5 = 54.5, which UpdatePos maps back to -20.
        var g = sprRect.anchoredPosition.x;
        var m = Globals.LevelController.CurrInfo.levelSizeWidth / 2;
        var s = cacheScaleX;
        var p = cacheScaleX / 2;
        var newX = ((g - (m * s) + p) / s) * -1;

        var h = sprRect.anchoredPosition.y;
        m = Globals.LevelController.CurrInfo.levelSizeHeight / 2;
        s = cacheScaleY;
        p = cacheScaleY / 2;
        var newY = ((h - (m * s) + p) / s) * -1;

        centerOfMap = new Vector2(newX, newY);
    }

    public void UpdatePos()
    {
        UpdatePos(false);
    }

    public void UpdatePos(bool force)
    {
        // Map offset that puts the player under the viewport centre. The player position is
        // rounded to three decimals, shifted by half a block, measured from the level midpoint and
        // scaled. Example: width 100, scale 4 and player x 60.5 give (50 - 60) * 4 - 2 = -42.
        float newPlayerX = (Globals.LevelController.CurrInfo.levelSizeWidth / 2 - ((float)System.Math.Round((double)Globals.PlayerController.PlayerInfo.CachePlayerTransform.position.x, 3) - 0.5f)) * cacheScaleX - cacheScaleX / 2;
        float newPlayerY = (Globals.LevelController.CurrInfo.levelSizeHeight / 2 - ((float)System.Math.Round((double)Globals.PlayerController.PlayerInfo.CachePlayerTransform.position.y, 3) - 0.5f)) * cacheScaleY - cacheScaleY / 2;

        // The first call after InitMiniMap finds the -1 sentinel and takes the player's shifted
        // block position as the static centre.
        if (centerOfMap.x == -1)
        {
            centerOfMap = new Vector2((float)System.Math.Round((double)Globals.PlayerController.PlayerInfo.CachePlayerTransform.position.x, 3) - 0.5f,
            (float)System.Math.Round((double)Globals.PlayerController.PlayerInfo.CachePlayerTransform.position.y, 3) - 0.5f);
        }

        float newMapX = (Globals.LevelController.CurrInfo.levelSizeWidth / 2 - (centerOfMap.x)) * cacheScaleX - cacheScaleX / 2;
        float newMapY = (Globals.LevelController.CurrInfo.levelSizeHeight / 2 - (centerOfMap.y)) * cacheScaleY - cacheScaleY / 2;

        // Follow mode replaces the static-centre offset with the player-centred one.
        if (miniMapFollow)
        {
            newMapX = newPlayerX;
            newMapY = newPlayerY;
        }

        if (lastMapX != newMapX || lastMapY != newMapY || force)
        {

            // After following is switched on, the map glides there through UpdatePosLerp, and only
            // one glide runs at a time. lastMap is updated either way, so later calls with the
            // same target do nothing here.
            if (beenDragged)
            {
                if (!lerping)
                {
                    StartCoroutine(UpdatePosLerp(newMapX, newMapY));
                }
            }
            else
            {
                sprRect.anchoredPosition = new Vector2(newMapX, newMapY);
            }

            lastMapX = newMapX;
            lastMapY = newMapY;
        }

        if (lastMapPlayerX != newPlayerX || lastMapPlayerY != newPlayerY || force)
        {
            // Dividing by the scale turns the offset back into map units. -42 / 4, negated, is
            // 10.5, which is the player's x of 60.5 minus half the width.
            playerIconRect.anchoredPosition = new Vector2(-(newPlayerX / cacheScaleX), -(newPlayerY / cacheScaleY));

            lastMapPlayerX = newPlayerX;
            lastMapPlayerY = newPlayerY;
        }
    }

    public bool IsFollowFlag()
    {
        return miniMapFollow;
    }

    public void ToggleFollowFlag()
    {
        SetFollowFlag(!miniMapFollow);
    }

    private void SetFollowFlag(bool value)
    {
        SetFollowFlag(value, false);
    }

    /// <summary>
    /// Sets follow mode and the switch colour. Outside loading, the current position becomes the
    /// static centre, so turning follow off leaves the map where it is. Turning follow on sets
    /// beenDragged and forces a reposition, which UpdatePos turns into a glide toward the player.
    /// InitMiniMap passes loading so that nothing moves before the saved position is restored.
    /// </summary>
    private void SetFollowFlag(bool value, bool loading)
    {
        miniMapFollow = value;

        if (miniMapFollow)
        {
            FollowPlayerSwitch.color = Globals.GUIController.GreenColor;
        }
        else
        {
            FollowPlayerSwitch.color = Globals.GUIController.GreenDisabledColor;
        }

        if (!loading)
        {
            UpdateMapCenter();
            if (miniMapFollow)
            {
                beenDragged = true;
                UpdatePos(true);
            }
        }
      
    }

    /// <summary>
    /// Stores follow mode, static position, panel size and zoom in a new GameData record. Only the
    /// x scale is kept; CreateSprite applies it to both axes.
    /// </summary>
    public void SaveMiniMap()
    {
        DataStoreDB.DataFields.GameData gameData = new DataStoreDB.DataFields.GameData();
        gameData.MiniMapFollow = miniMapFollow;
        gameData.MiniMapStaticPosX = sprRect.anchoredPosition.x;
        gameData.MiniMapStaticPosY = sprRect.anchoredPosition.y;

        gameData.MiniMapX = GetComponent<RectTransform>().sizeDelta.x;
        gameData.MiniMapY = GetComponent<RectTransform>().sizeDelta.y;

        gameData.MiniMapScale = sprRect.localScale.x;

        gameData.MiniMapIconsPuzzles = miniMapIconsPuzzles;
        gameData.MiniMapIconsMisc = miniMapIconsMisc;
        gameData.MiniMapIconsPortals = miniMapIconsPortals;

        // The items switch is copied only while OTHER item 9 is held, the same condition under
        // which InitMiniMap and IconItemsChkChange allow that switch on.
        if (Globals.DataStoreInventory.GetItem(Consts.POSSESSION_ITEMS.OTHER, 9).ItemInvCount != 0)
        {
            gameData.MiniMapIconsItems = miniMapIconsItems;
        }

        // Item selections are stored per world; a world ID matching none of the four cases stores
        // none.
        switch (Globals.DataStoreGeneral.CurrWorldID)
        {
            case Consts.GAME_WORLDS.METIS:
                gameData.MiniMapMetisIconsItems1Type = miniMapIconsItems1Type;
                gameData.MiniMapMetisIconsItems1ID = miniMapIconsItems1ID;
                gameData.MiniMapMetisIconsItems2Type = miniMapIconsItems2Type;
                gameData.MiniMapMetisIconsItems2ID = miniMapIconsItems2ID;
                gameData.MiniMapMetisIconsItems3Type = miniMapIconsItems3Type;
                gameData.MiniMapMetisIconsItems3ID = miniMapIconsItems3ID;
                break;
            case Consts.GAME_WORLDS.TARTARUS:
                gameData.MiniMapTartarusIconsItems1Type = miniMapIconsItems1Type;
                gameData.MiniMapTartarusIconsItems1ID = miniMapIconsItems1ID;
                gameData.MiniMapTartarusIconsItems2Type = miniMapIconsItems2Type;
                gameData.MiniMapTartarusIconsItems2ID = miniMapIconsItems2ID;
                gameData.MiniMapTartarusIconsItems3Type = miniMapIconsItems3Type;
                gameData.MiniMapTartarusIconsItems3ID = miniMapIconsItems3ID;
                break;
            case Consts.GAME_WORLDS.LELANTOS:
                gameData.MiniMapLelantosIconsItems1Type = miniMapIconsItems1Type;
                gameData.MiniMapLelantosIconsItems1ID = miniMapIconsItems1ID;
                gameData.MiniMapLelantosIconsItems2Type = miniMapIconsItems2Type;
                gameData.MiniMapLelantosIconsItems2ID = miniMapIconsItems2ID;
                gameData.MiniMapLelantosIconsItems3Type = miniMapIconsItems3Type;
                gameData.MiniMapLelantosIconsItems3ID = miniMapIconsItems3ID;
                break;
            case Consts.GAME_WORLDS.AURA:
                gameData.MiniMapAuraIconsItems1Type = miniMapIconsItems1Type;
                gameData.MiniMapAuraIconsItems1ID = miniMapIconsItems1ID;
                gameData.MiniMapAuraIconsItems2Type = miniMapIconsItems2Type;
                gameData.MiniMapAuraIconsItems2ID = miniMapIconsItems2ID;
                gameData.MiniMapAuraIconsItems3Type = miniMapIconsItems3Type;
                gameData.MiniMapAuraIconsItems3ID = miniMapIconsItems3ID;
                break;
        }

        Globals.DataStoreDB.TableUpdateData(Consts.DB_INFO.Tables.GameData, gameData, Globals.DataStoreGeneral.CurrGameID);

        // The painted map texture is saved as a PNG keyed by game and world.
        Globals.DataStoreDB.WriteMiniMapPNG(Globals.DataStoreGeneral.CurrGameID, Globals.DataStoreGeneral.CurrWorldID, sprImage.sprite.texture);
    }

    /// <summary>
    /// Coroutine that restores saved mini-map settings for the current game and world and rebuilds
    /// the item checkbox list. SetIconsItem fills only free slots (-1), which is how CreateSprite
    /// leaves them.
    /// </summary>
    public System.Collections.IEnumerator InitMiniMap()
    {
        beenDragged = false;

        // -1 marks the centre as unknown until UpdatePos or UpdateMapCenter sets it.
        centerOfMap = new Vector2(-1,-1);
        lastMapX = 0;
        lastMapY = 0;
        lastMapPlayerX = 0;
        lastMapPlayerY = 0;

        spr.transform.SetParent(MapContainer.transform);
        spr.transform.localPosition = Vector3.zero;
        sprImage.color = Color.white;

        playerIcon.SetActive(true);

        // Every row read is applied in turn, so if there are several rows the last one wins.
        var mmInfo = Globals.DataStoreDB.ReadDataFile(Consts.DB_INFO.Tables.GameData, null, Globals.DataStoreGeneral.CurrGameID);

        foreach (DataStoreDB.DataFields.GameData theItem in mmInfo)
        {
            // With loading true this only records the flag and colour; the position is handled
            // below.
            SetFollowFlag((bool)theItem.MiniMapFollow, true);

            miniMapIconsPuzzles = (bool)theItem.MiniMapIconsPuzzles;
            miniMapIconsPortals = (bool)theItem.MiniMapIconsPortals;
            miniMapIconsItems = (bool)theItem.MiniMapIconsItems;
            miniMapIconsMisc = (bool)theItem.MiniMapIconsMisc;

            // Saved selections go to the TMP fields, not the live slots; PopuplateItems uses them
            // to find the matching checkboxes.
            switch (Globals.DataStoreGeneral.CurrWorldID)
            {
                case Consts.GAME_WORLDS.METIS:
                    TMPminiMapIconsItems1Type = (int)theItem.MiniMapMetisIconsItems1Type;
                    TMPminiMapIconsItems1ID = (int)theItem.MiniMapMetisIconsItems1ID;
                    TMPminiMapIconsItems2Type = (int)theItem.MiniMapMetisIconsItems2Type;
                    TMPminiMapIconsItems2ID = (int)theItem.MiniMapMetisIconsItems2ID;
                    TMPminiMapIconsItems3Type = (int)theItem.MiniMapMetisIconsItems3Type;
                    TMPminiMapIconsItems3ID = (int)theItem.MiniMapMetisIconsItems3ID;
                    break;
                case Consts.GAME_WORLDS.TARTARUS:
                    TMPminiMapIconsItems1Type = (int)theItem.MiniMapTartarusIconsItems1Type;
                    TMPminiMapIconsItems1ID = (int)theItem.MiniMapTartarusIconsItems1ID;
                    TMPminiMapIconsItems2Type = (int)theItem.MiniMapTartarusIconsItems2Type;
                    TMPminiMapIconsItems2ID = (int)theItem.MiniMapTartarusIconsItems2ID;
                    TMPminiMapIconsItems3Type = (int)theItem.MiniMapTartarusIconsItems3Type;
                    TMPminiMapIconsItems3ID = (int)theItem.MiniMapTartarusIconsItems3ID;
                    break;
                case Consts.GAME_WORLDS.LELANTOS:
                    TMPminiMapIconsItems1Type = (int)theItem.MiniMapLelantosIconsItems1Type;
                    TMPminiMapIconsItems1ID = (int)theItem.MiniMapLelantosIconsItems1ID;
                    TMPminiMapIconsItems2Type = (int)theItem.MiniMapLelantosIconsItems2Type;
                    TMPminiMapIconsItems2ID = (int)theItem.MiniMapLelantosIconsItems2ID;
                    TMPminiMapIconsItems3Type = (int)theItem.MiniMapLelantosIconsItems3Type;
                    TMPminiMapIconsItems3ID = (int)theItem.MiniMapLelantosIconsItems3ID;
                    break;
                case Consts.GAME_WORLDS.AURA:
                    TMPminiMapIconsItems1Type = (int)theItem.MiniMapAuraIconsItems1Type;
                    TMPminiMapIconsItems1ID = (int)theItem.MiniMapAuraIconsItems1ID;
                    TMPminiMapIconsItems2Type = (int)theItem.MiniMapAuraIconsItems2Type;
                    TMPminiMapIconsItems2ID = (int)theItem.MiniMapAuraIconsItems2ID;
                    TMPminiMapIconsItems3Type = (int)theItem.MiniMapAuraIconsItems3Type;
                    TMPminiMapIconsItems3ID = (int)theItem.MiniMapAuraIconsItems3ID;
                    break;
            }

            // A static map returns to its saved anchored position and the centre is recomputed
            // from it; a following map is placed by UpdatePos instead.
            if (!miniMapFollow)
            {
                sprRect.anchoredPosition = new Vector2((float)theItem.MiniMapStaticPosX, (float)theItem.MiniMapStaticPosY);
                UpdateMapCenter();
            }
        }

        SetPortalIcons(Globals.DataStoreGeneral.CurrWorldID, false);

        // Without OTHER item 9 the items switch is forced off, whatever was saved.
        if (Globals.DataStoreInventory.GetItem(Consts.POSSESSION_ITEMS.OTHER, 9).ItemInvCount == 0)
        {
            miniMapIconsItems = false;
        }

        IconPuzzles.isOn = miniMapIconsPuzzles;
        IconMisc.isOn = miniMapIconsMisc;
        IconPortals.isOn = miniMapIconsPortals;
        IconItems.isOn = miniMapIconsItems;

        // Called directly so the groups, saved flags and icon alpha match the toggles even when
        // setting isOn left a value unchanged and raised no change event.
        IconPuzzlesChkChange();
        IconMiscChkChange();
        IconPortalsChkChange();
        IconItemsChkChange();

        // Portal icons can be toggled only in LELANTOS, and in AURA outside Terrator levels,
        // matching where SetPortalIcons shows the group. Elsewhere the checkbox is dimmed to alpha
        // 100 and 30 of 255 and made non-interactive.
        if (Globals.DataStoreGeneral.CurrWorldID == Consts.GAME_WORLDS.LELANTOS ||
            (Globals.DataStoreGeneral.CurrWorldID == Consts.GAME_WORLDS.AURA && !Globals.DataStoreGeneral.IsTerratorLevel))
        {
            IconsPortalsChkBoxDisable1.color = SetAlpha(IconsPortalsChkBoxDisable1.color, 255);
            IconsPortalsChkBoxDisable2.color = SetAlpha(IconsPortalsChkBoxDisable2.color, 255);
            IconsPortalsChkBoxDisable3.color = SetAlpha(IconsPortalsChkBoxDisable3.color, 255);
            IconsPortalsChkBoxDisable4.color = SetAlpha(IconsPortalsChkBoxDisable4.color, 150);

            IconPortals.interactable = true;
        }
        else
        {
            IconsPortalsChkBoxDisable1.color = SetAlpha(IconsPortalsChkBoxDisable1.color, 100);
            IconsPortalsChkBoxDisable2.color = SetAlpha(IconsPortalsChkBoxDisable2.color, 100);
            IconsPortalsChkBoxDisable3.color = SetAlpha(IconsPortalsChkBoxDisable3.color, 100);
            IconsPortalsChkBoxDisable4.color = SetAlpha(IconsPortalsChkBoxDisable4.color, 30);

            IconPortals.interactable = false;
        }

        // DestroyImmediate, walking backwards, removes the old rows at once. The rebuilt
        // container's child indices then start at 0 and line up with theItemChkBoxes; Destroy
        // would leave the old rows in place until the frame ends.
        for (int i = MiniMapItemsContainer.transform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(MiniMapItemsContainer.transform.GetChild(i).gameObject);
        }

        NumberItemIconsSelected = 0;

        // Yields a frame only when more than 1/60 s has passed since the last load yield,
        // spreading the load work across frames.
        if ((Time.realtimeSinceStartup - Globals.LevelController.lastLoadYieldTime) > (1f / 60)) //60fps
        {
            yield return null;
            Globals.LevelController.lastLoadYieldTime = Time.realtimeSinceStartup;
        }

        theItemChkBoxes.Clear();
        // Legend number icons start hidden; SetIconsItem shows each one as its slot fills.
        for (int i = 0; i < IconItemIcon.Length; i++)
        {
            IconItemIcon[i].gameObject.SetActive(false);
        }
        tmpLoadingScannerItems[0] = null;
        tmpLoadingScannerItems[1] = null;
        tmpLoadingScannerItems[2] = null;
        // The category order here sets the order of the list in the panel.
        PopuplateItems(Consts.POSSESSION_ITEMS.TECH_PACK);
        PopuplateItems(Consts.POSSESSION_ITEMS.INVENTORY);
        PopuplateItems(Consts.POSSESSION_ITEMS.STORY);
        PopuplateItems(Consts.POSSESSION_ITEMS.ANCIENT_RELIC);
        PopuplateItems(Consts.POSSESSION_ITEMS.FOSSIL);

        // Each restored checkbox is switched on with loadingItemIconForceNum set to i.
        // SetIconsItem can then fill only slot i, so the item regains its saved number even if an
        // earlier slot is free.
        for (int i = 0; i < tmpLoadingScannerItems.Length; i++)
        {
            if (tmpLoadingScannerItems[i] != null)
            {
                loadingItemIconForceNum = i;
                tmpLoadingScannerItems[i].isOn = true;
            }
        }
        // Back to -1 so later user selections take the first free slot.
        loadingItemIconForceNum = -1;

        Globals.GUI_Hud.SelectFirstMMItem();
    }


    /// <summary>
    /// Chooses which portal number sprites are shown for a world. With worldMap true the sprites
    /// are assigned without activating the mini-map's portal group.
    /// </summary>
    public void SetPortalIcons(int worldID, bool worldMap)
    {
        switch (worldID)
        {
            case Consts.GAME_WORLDS.LELANTOS:
                if (!worldMap)
                {
                    PortalNumbersGroup.SetActive(true);
                }
                for (int j = 0; j < PortalNumbers.Length; j++)
                {
                    // Portals beyond the W003 set reuse it once from the start: with 3 sprites,
                    // portal 3 gets sprite 0 and portal 4 gets sprite 1.
                    if (j < PortalNumbersIcons_W003.Length)
                    {
                        PortalNumbers[j].GetComponent<Image>().sprite = PortalNumbersIcons_W003[j];
                    }
                    else
                    {
                        PortalNumbers[j].GetComponent<Image>().sprite = PortalNumbersIcons_W003[j - PortalNumbersIcons_W003.Length];
                    }
                }
                break;
            case Consts.GAME_WORLDS.AURA:
                // AURA shows numbers on the world map and outside Terrator levels. Portals beyond
                // the W000 set are hidden instead of being given a sprite.
                if (worldMap || !Globals.DataStoreGeneral.IsTerratorLevel)
                {
                    if (!worldMap)
                    {
                        PortalNumbersGroup.SetActive(true);
                    }
                    for (int j = 0; j < PortalNumbers.Length; j++)
                    {
                        if (j < PortalNumbersIcons_W000.Length)
                        {
                            PortalNumbers[j].GetComponent<Image>().sprite = PortalNumbersIcons_W000[j];
                        }
                        else
                        {
                            PortalNumbers[j].SetActive(false);
                        }
                    }
                    break;
                }
                else
                {
                    PortalNumbersGroup.SetActive(false);
                }
                break;
            default:
                PortalNumbersGroup.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Converts a 0..255 alpha to Unity's 0..1 range; 150 gives about 0.59.
    /// </summary>
    private Color SetAlpha(Color theColour, int theAlpha)
    {
        Color newColor = theColour;
        newColor.a = (float)theAlpha / 255;
        return newColor;
    }

    /// <summary>
    /// Places a numbered map icon at block (x, y) when the item is one of the three selected.
    /// Returns the pool index for RemoveItemIcon, or -1 when the item is not selected or every
    /// pooled icon is in use.
    /// </summary>
    public int SetItemIcon(int itemType, int itemID, int x, int y)
    {
        int idx = -1;

        int numIdx = -1;

        // A fossil shard is treated as its fossil animal under the FOSSIL type, so a selected
        // fossil also marks its shards.
        if (itemType == Consts.POSSESSION_ITEMS.FOSSIL_SHARD)
        {
            itemID = Globals.DataStoreInventory.GetItem(itemType, itemID).FossilAnimal;
            itemType = Consts.POSSESSION_ITEMS.FOSSIL;
        }

        // The slot index picks the number sprite. The three checks are independent, so the last
        // matching slot wins.
        if (itemType == miniMapIconsItems1Type && itemID == miniMapIconsItems1ID)
        {
            numIdx = 0;
        }
        if (itemType == miniMapIconsItems2Type && itemID == miniMapIconsItems2ID)
        {
            numIdx = 1;
        }
        if (itemType == miniMapIconsItems3Type && itemID == miniMapIconsItems3ID)
        {
            numIdx = 2;
        }

        if (numIdx != -1)
        {
            // Searches round-robin from the slot after the last one handed out, wrapping to 0, and
            // gives up after Length occupied icons. With three icons and the index last at 2, it
            // tries 0, then 1, then 2, and returns -1 if all three are active.
            itemIconsXrefIdx++;
            int tries = 0;
            while (true)
            { 
                if (itemIconsXrefIdx >= itemIconRect.Length)
                {
                    itemIconsXrefIdx = 0;
                }

                if (!itemIconRect[itemIconsXrefIdx].gameObject.activeInHierarchy)
                    break;

                if (++tries >= itemIconRect.Length)
                    return idx;

                itemIconsXrefIdx++;
            }

            itemIconRect[itemIconsXrefIdx].gameObject.SetActive(true);
            // Map-local units are blocks with 0 at the level centre. x gets +0.5 to centre the
            // icon on the block; y does not.
            itemIconRect[itemIconsXrefIdx].anchoredPosition = new Vector3(x - Globals.LevelController.CurrInfo.levelSizeWidth / 2 + .5f, y - Globals.LevelController.CurrInfo.levelSizeHeight / 2, 0);
            itemIconRect[itemIconsXrefIdx].GetComponent<Image>().sprite = ItemNumbers[numIdx];

            // Recorded so SetIconsItem can hide every icon of an item when it is unchecked.
            itemIconData[itemIconsXrefIdx].itemType = itemType;
            itemIconData[itemIconsXrefIdx].itemID = itemID;

            idx = itemIconsXrefIdx;
        }

        return idx;
    }

    /// <summary>
    /// Hides the icon at the index SetItemIcon returned; its ItemData entry is left as it was.
    /// </summary>
    public void RemoveItemIcon(int idx)
    {
        itemIconRect[idx].gameObject.SetActive(false);
    }

    /// <summary>
    /// Adds a title row, then one checkbox row for each item of this type whose ItemDistribution
    /// has the current world's bit set. Every row added to the container gets a matching entry in
    /// theItemChkBoxes, with null for the title, which keeps the two lists in step.
    /// </summary>
    private void PopuplateItems(int itemType)
    {
        GameObject tmpT = Instantiate(Globals.GUIController.prefabMiniMapIconsItemTitle, MiniMapItemsContainer.transform);
        theItemChkBoxes.Add(null);

        int tmpType = itemType;
        // FOSSIL lists take their title from FOSSIL_SHARD's plural name.
        if (tmpType == Consts.POSSESSION_ITEMS.FOSSIL)
        {
            tmpType = Consts.POSSESSION_ITEMS.FOSSIL_SHARD;
        }

        tmpT.GetComponent<TMPro.TextMeshProUGUI>().text = Globals.DataStoreInventory.PluralizeItemType(tmpType) + ":";
        bool found = false;
        for (int i = 0; i < Globals.DataStoreInventory.GetItemsCount(itemType); i++)
        {
            if (Utils.IsBitSet(Globals.DataStoreInventory.GetItem(itemType, i).ItemDistribution, Globals.DataStoreGeneral.CurrWorldID))
            {
                GameObject tmp = Instantiate(Globals.GUIController.prefabMiniMapIconsItem, MiniMapItemsContainer.transform);
                tmp.GetComponent<TMPro.TextMeshProUGUI>().text = Globals.DataStoreInventory.GetItem(itemType, i).ItemName;

                theItemChkBoxes.Add(tmp.GetComponent<MiniMapIconsItem>());

                tmp.GetComponent<MiniMapIconsItem>().ItemType = itemType;
                tmp.GetComponent<MiniMapIconsItem>().ItemID = i;
                tmp.GetComponent<MiniMapIconsItem>().TheTitle = tmpT;
                tmp.GetComponent<MiniMapIconsItem>().TheChkBox.isOn = false;

                // Unknown items are created but hidden so that UpdateUnknownItem can reveal them
                // later. Only known items can match a saved selection or make the title visible.
                if (Globals.DataStoreInventory.IsUnknown(itemType,i))
                {
                    tmp.SetActive(false);
                }
                else
                {
                    if (itemType == TMPminiMapIconsItems1Type && i == TMPminiMapIconsItems1ID)
                    {
                        tmpLoadingScannerItems[0] = tmp.GetComponent<MiniMapIconsItem>().TheChkBox;
                    }
                    if (itemType == TMPminiMapIconsItems2Type && i == TMPminiMapIconsItems2ID)
                    {
                        tmpLoadingScannerItems[1] = tmp.GetComponent<MiniMapIconsItem>().TheChkBox;
                    }
                    if (itemType == TMPminiMapIconsItems3Type && i == TMPminiMapIconsItems3ID)
                    {
                        tmpLoadingScannerItems[2] = tmp.GetComponent<MiniMapIconsItem>().TheChkBox;
                    }

                    found = true;
                    tmp.SetActive(true);
                }

                

            }
        }

        // A category with no known items hides its title.
        if (!found)
        {
            tmpT.SetActive(false);
        }
    }

    /// <summary>
    /// Reveals the row for an item that has become known, plus its category title. The first pass
    /// remembers the last null entry (a title) before the item and shows the child at that index;
    /// the second pass finds the row through its TheTitle reference.
    /// </summary>
    public void UpdateUnknownItem(int itemType, int itemID)
    {
        int tmpIdx = -1;
        for (int i = 0; i < theItemChkBoxes.Count; i++)
        {
            if (theItemChkBoxes[i] == null)
            {
                tmpIdx = i;
            }
            else if (theItemChkBoxes[i].ItemType == itemType && theItemChkBoxes[i].ItemID == itemID)
            {
                theItemChkBoxes[i].gameObject.SetActive(true);
                MiniMapItemsContainer.transform.GetChild(tmpIdx).gameObject.SetActive(true);
                break;
            }
        }

        for (int i = 0; i < MiniMapItemsContainer.transform.childCount; i++)
        {
            if (MiniMapItemsContainer.transform.GetChild(i).GetComponent<MiniMapIconsItem>() != null)
            if (MiniMapItemsContainer.transform.GetChild(i).GetComponent<MiniMapIconsItem>().ItemType == itemType &&
                MiniMapItemsContainer.transform.GetChild(i).GetComponent<MiniMapIconsItem>().ItemID == itemID)
            {
                MiniMapItemsContainer.transform.GetChild(i).GetComponent<MiniMapIconsItem>().TheTitle.SetActive(true);
                MiniMapItemsContainer.transform.GetChild(i).gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Handles an item checkbox change. Checking takes the first free slot that
    /// loadingItemIconForceNum allows, shows its number on the checkbox and in the legend, and
    /// calls Globals.Blocks.MiniMapItemUpdate; when all three slots are taken, nothing changes.
    /// Unchecking frees the slot holding the item and hides every placed map icon recorded for it.
    /// </summary>
    public void SetIconsItem(int itemType, int itemID, bool chk, GameObject TheCB)
    {
        if (chk)
        {
            bool found = false;
            // During load the force number limits this to one slot; forcing 1, for example, skips
            // slot 0 even when it is free.
            if (miniMapIconsItems1Type == -1 && (loadingItemIconForceNum == -1 || loadingItemIconForceNum == 0))
            {
                miniMapIconsItems1Type = itemType;
                miniMapIconsItems1ID = itemID;
                TheCB.GetComponent<MiniMapIconsItem>().TheIcon.SetActive(true);
                TheCB.GetComponent<MiniMapIconsItem>().TheIcon.GetComponent<Image>().sprite = ItemNumbers[0];
                found = true;
                IconItemIcon[0].gameObject.SetActive(true);

            }
            else if (miniMapIconsItems2Type == -1 && (loadingItemIconForceNum == -1 || loadingItemIconForceNum == 1))
            {
                miniMapIconsItems2Type = itemType;
                miniMapIconsItems2ID = itemID;
                TheCB.GetComponent<MiniMapIconsItem>().TheIcon.SetActive(true);
                TheCB.GetComponent<MiniMapIconsItem>().TheIcon.GetComponent<Image>().sprite = ItemNumbers[1];
                found = true;
                IconItemIcon[1].gameObject.SetActive(true);
            }
            else if (miniMapIconsItems3Type == -1 && (loadingItemIconForceNum == -1 || loadingItemIconForceNum == 2))
            {
                miniMapIconsItems3Type = itemType;
                miniMapIconsItems3ID = itemID;
                TheCB.GetComponent<MiniMapIconsItem>().TheIcon.SetActive(true);
                TheCB.GetComponent<MiniMapIconsItem>().TheIcon.GetComponent<Image>().sprite = ItemNumbers[2];
                found = true;
                IconItemIcon[2].gameObject.SetActive(true);
            }

            if (found)
            {
                Globals.Blocks.MiniMapItemUpdate(itemType, itemID);
            }
        }
        else
        {
            bool found = false;
            if (miniMapIconsItems1Type == itemType && miniMapIconsItems1ID == itemID)
            {
                miniMapIconsItems1Type = -1;
                miniMapIconsItems1ID = -1;
                TheCB.GetComponent<MiniMapIconsItem>().TheIcon.SetActive(false);
                found = true;
                IconItemIcon[0].gameObject.SetActive(false);
            }
            else if (miniMapIconsItems2Type == itemType && miniMapIconsItems2ID == itemID)
            {
                miniMapIconsItems2Type = -1;
                miniMapIconsItems2ID = -1;
                TheCB.GetComponent<MiniMapIconsItem>().TheIcon.SetActive(false);
                found = true;
                IconItemIcon[1].gameObject.SetActive(false);
            }
            else if (miniMapIconsItems3Type == itemType && miniMapIconsItems3ID == itemID)
            {
                miniMapIconsItems3Type = -1;
                miniMapIconsItems3ID = -1;
                TheCB.GetComponent<MiniMapIconsItem>().TheIcon.SetActive(false);
                found = true;
                IconItemIcon[2].gameObject.SetActive(false);
            }

            if (found)
            {
                // Scans every pooled icon, because one item can be placed at several map
                // positions.
                for (int i = 0; i < itemIconData.Length; i++)
                {
                    if (itemIconData[i].itemType == itemType && itemIconData[i].itemID == itemID)
                    {
                        itemIconRect[i].gameObject.SetActive(false);
                    }
                }
            }
        }
    }



    /// <summary>
    /// True while UpdatePosLerp runs; UpdatePos starts no second glide.
    /// </summary>
    private bool lerping = false;

    /// <summary>
    /// Glides the map toward the player-centred offset; mapX and mapY are only the first target.
    /// The target is recomputed from the player each frame while lerpFrom stays fixed, so once t
    /// reaches 1 the map tracks the player exactly. The loop ends within 0.01 units of the target
    /// or when the world ID becomes -1. Clearing beenDragged afterwards returns UpdatePos to
    /// instant placement.
    /// </summary>
    private System.Collections.IEnumerator UpdatePosLerp(float mapX, float mapY)
    {
        float t = 0;

        lerping = true;

        Vector2 lerpFrom = sprRect.anchoredPosition;
        Vector2 lerpTo = new Vector2(mapX, mapY);

        while (Vector2.Distance(sprRect.anchoredPosition, lerpTo) > .01 && Globals.DataStoreGeneral.CurrWorldID != -1)
        {
            if (Globals.GUI_Hud.ModalControllerActive)
            {
                t += Time.unscaledDeltaTime * 2;
            }
            else
            {
                t += Time.deltaTime * 2;
            }

            sprRect.anchoredPosition = Vector2.Lerp(lerpFrom, lerpTo, t);

            //Update player position
            float newPlayerX = (Globals.LevelController.CurrInfo.levelSizeWidth / 2 - ((float)System.Math.Round((double)Globals.PlayerController.PlayerInfo.CachePlayerTransform.position.x, 3) - 0.5f)) * cacheScaleX - cacheScaleX / 2;
            float newPlayerY = (Globals.LevelController.CurrInfo.levelSizeHeight / 2 - ((float)System.Math.Round((double)Globals.PlayerController.PlayerInfo.CachePlayerTransform.position.y, 3) - 0.5f)) * cacheScaleY - cacheScaleY / 2;
            lerpTo = new Vector2(newPlayerX, newPlayerY);
            playerIconRect.anchoredPosition = new Vector2(-(newPlayerX / cacheScaleX), -(newPlayerY / cacheScaleY));

            yield return null;
        }

        lerping = false;
        beenDragged = false;
    }

    #region Map Adding/Updating

    /// <summary>
    /// Prepares a blank map for the current level. It clears the item slots and colour blocks,
    /// sizes the sprite to one unit per block, and blanks the shared clear texture and wraps it in
    /// a new sprite. It then restores the saved zoom and panel size, and hides and counter-scales
    /// every icon.
    /// </summary>
    public void CreateSprite()
    {

        //reset all icons
        itemIconsXrefIdx = -1;
        miniMapIconsItems1Type = -1;
        miniMapIconsItems1ID = -1;
        miniMapIconsItems2Type = -1;
        miniMapIconsItems2ID = -1;
        miniMapIconsItems3Type = -1;
        miniMapIconsItems3ID = -1;

        blocksWidth = Globals.LevelController.CurrInfo.levelSizeWidth;
        blocksHeight = Globals.LevelController.CurrInfo.levelSizeHeight;


        _SolidColorBlocks.Clear();

        // Index 0 is NO_BLOCK; later AddColorBlock calls get 1, 2 and so on.
        AddColorBlock(Consts.MINI_MAP_COLORS.NO_BLOCK);

        // One block per UI unit before scaling, so map-local icon positions are block coordinates.
        sprRect.sizeDelta = new Vector2(blocksWidth, blocksHeight);

        // Only the W*5 by H*5 corner is cleared and used. The texture is shared through
        // Globals.GUIController, so UpdateSprite later draws straight into it.
        Globals.GUIController.MiniMapClearTexture.SetPixels32(0, 0, blocksWidth * 5, blocksHeight * 5, Globals.GUIController.MiniMapClearColors);
        Globals.GUIController.MiniMapClearTexture.Apply();

        Sprite sprite = Sprite.Create(Globals.GUIController.MiniMapClearTexture, new Rect(0, 0, blocksWidth * 5, blocksHeight * 5), new Vector2(.5f, .5f), 128, 0, SpriteMeshType.FullRect);

        sprImage.sprite = sprite;



        var mmInfo = Globals.DataStoreDB.ReadDataFile(Consts.DB_INFO.Tables.GameData, null, Globals.DataStoreGeneral.CurrGameID);

        foreach (DataStoreDB.DataFields.GameData theItem in mmInfo)
        {
            // Scale is applied to both axes from the single saved value.
            sprRect.localScale = new Vector3((float)theItem.MiniMapScale, (float)theItem.MiniMapScale, 1);

            GetComponent<RectTransform>().sizeDelta = new Vector2((float)theItem.MiniMapX, (float)theItem.MiniMapY);
        }


        playerIconRect.localScale = new Vector3(1 / sprRect.localScale.x, 1 / sprRect.localScale.y, 1);

        for (int p = 0; p < portalNumbersIconRect.Length; p++)
        {
            portalNumbersIconRect[p].localScale = playerIconRect.localScale;
            portalNumbersIconRect[p].gameObject.SetActive(false);
        }
        for (int p = 0; p < puzzleNumbersIconRect.Length; p++)
        {
            puzzleNumbersIconRect[p].localScale = playerIconRect.localScale;
            puzzleNumbersIconRect[p].gameObject.SetActive(false);
        }
        for (int p = 0; p < itemIconRect.Length; p++)
        {
            itemIconRect[p].localScale = playerIconRect.localScale;
            itemIconRect[p].gameObject.SetActive(false);
        }

        for (int p = 0; p < miscIconRect.Count; p++)
        {
            miscIconRect[p].localScale = playerIconRect.localScale;
            miscIconRect[p].gameObject.SetActive(false);
        }


        lastMapX = 0;
        lastMapY = 0;

        // cacheScale must equal the restored scale before any UpdatePos or ReScale.
        cacheScaleX = sprRect.localScale.x;
        cacheScaleY = sprRect.localScale.y;

        // This loop covers the ten chests made in Awake; graves use the list count because that
        // pool can grow.
        for (int i = 0; i < 10; i++)
        {
            flashingChests[i].SetActive(false);
        }

        for (int i = 0; i < flashingGraves.Count; i++)
        {
            flashingGraves[i].SetActive(false);
        }
    }

    /// <summary>
    /// Uploads pending texture changes to the GPU; pair it with UpdateSprite(..., false) to batch
    /// many blocks into one upload.
    /// </summary>
    public void ApplySprite()
    {
        sprImage.sprite.texture.Apply();
    }

    /// <summary>
    /// Fills block (x, y) with its preset colour as a 5x5 patch; block (3, 2) covers pixels 15..19
    /// across by 10..14 up. This overload uploads at once.
    /// </summary>
    public void UpdateSprite(int x, int y, int blockColorIdx)
    {
        sprImage.sprite.texture.SetPixels32(x * 5, y * 5, 5, 5, _SolidColorBlocks[blockColorIdx]);
        sprImage.sprite.texture.Apply();
    }

    public void UpdateSprite(int x, int y, int blockColorIdx, bool apply)
    {
        sprImage.sprite.texture.SetPixels32(x * 5, y * 5, 5, 5, _SolidColorBlocks[blockColorIdx]);

        if (apply)
            sprImage.sprite.texture.Apply();
    }
    #endregion

    #region Items

    /// <summary>
    /// Shows the pooled chest for puzzleID, 0..9 from Awake's pool. On the world map it is placed
    /// by CalcMapPos at scale 1, which it keeps until CreateSprite or a zoom counter-scales it
    /// again. On the mini-map it sits at the block's map-local offset without the half-block shift
    /// that graves use.
    /// </summary>
    public void FlashChest(int puzzleID, int x, int y, bool worldMap)
    {


        if (worldMap)
        {
            flashingChests[puzzleID].GetComponent<RectTransform>().anchoredPosition = Globals.GUIController._WorldMap.CalcMapPos(x, y);
            flashingChests[puzzleID].GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            flashingChests[puzzleID].SetActive(true);
        }
        else
        {
            flashingChests[puzzleID].GetComponent<RectTransform>().anchoredPosition = new Vector3(x - Globals.LevelController.CurrInfo.levelSizeWidth / 2, y - Globals.LevelController.CurrInfo.levelSizeHeight / 2, 0);
            flashingChests[puzzleID].SetActive(true);
        }


        
    }

    public void StopFlashingChest(int puzzleID)
    {
        flashingChests[puzzleID].SetActive(false);
    }

    /// <summary>
    /// Grows the grave pool so that graveID exists: with five graves, ID 7 creates graves 5, 6 and
    /// 7. New graves take the player icon's current counter-scale.
    /// </summary>
    public void FlashGrave(int graveID, int x, int y, bool worldMap = false)
    {
        if (graveID >= flashingGraves.Count)
        {
            for (int i = flashingGraves.Count; i <= graveID; i++)
            {
                CreateGraveGO();
            }
        }

        if (worldMap)
        {
            float scaleDefault = 6.25f;
            // On the world map the grave is shifted 6.25 units down and left from the CalcMapPos
            // point and shown at scale 1.
            flashingGraves[graveID].GetComponent<RectTransform>().anchoredPosition = Globals.GUIController._WorldMap.CalcMapPos(x, y) - new Vector2(scaleDefault, scaleDefault);
            flashingGraves[graveID].GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            flashingGraves[graveID].SetActive(true);
        }
        else
        {
            // Mini-map placement centres the grave on the block with +0.5 on both axes.
            flashingGraves[graveID].GetComponent<RectTransform>().anchoredPosition = new Vector3(x - Globals.LevelController.CurrInfo.levelSizeWidth / 2 + .5f, y - Globals.LevelController.CurrInfo.levelSizeHeight / 2 + .5f, 0);
            flashingGraves[graveID].SetActive(true);
        }

    }

    public void RemoveAllFlashingGraves()
    {
        for (int i = 0; i < flashingGraves.Count; i++)
        {
            flashingGraves[i].SetActive(false);
        }
    }

    public void RemoveAllFlashingChests()
    {
        for (int i = 0; i < flashingChests.Count; i++)
        {
            flashingChests[i].SetActive(false);
        }
    }

    public void StopFlashingGrave(int graveID)
    {
        flashingGraves[graveID].SetActive(false);
    }

    /// <summary>
    /// Moves an existing grave with the mini-map formula; unlike FlashGrave, it does not grow the
    /// pool.
    /// </summary>
    public void MoveFlashingGrave(int graveID, int x, int y)
    {
        flashingGraves[graveID].GetComponent<RectTransform>().anchoredPosition = new Vector3(x - Globals.LevelController.CurrInfo.levelSizeWidth / 2 + .5f, y - Globals.LevelController.CurrInfo.levelSizeHeight / 2 + .5f, 0);
    }

    #endregion

    public void DeActivatePortalIcon(int ID)
    {
        portalNumbersIconRect[ID].gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows portal icon ID at block (x, y) relative to the level centre, with no half-block shift.
    /// </summary>
    public void ActivatePortalIcon(int ID, int x, int y)
    {

        portalNumbersIconRect[ID].gameObject.SetActive(true);
        portalNumbersIconRect[ID].anchoredPosition = new Vector3(x - Globals.LevelController.CurrInfo.levelSizeWidth / 2, y - Globals.LevelController.CurrInfo.levelSizeHeight / 2, 0);

    }

    public void DeActivatePuzzleIcon(int ID)
    {
        puzzleNumbersIconRect[ID].gameObject.SetActive(false);
    }

    /// <summary>
    /// Places the puzzle number one block beside (x, y): to the right if that block is puzzle area,
    /// otherwise to the left. Example: width 100 and x 10 with puzzle area to the right give 10 -
    /// 50 + 0.5 + 1 = -38.5.
    /// </summary>
    public void ActivatePuzzleIcon(int ID, int x, int y)
    {


        puzzleNumbersIconRect[ID].gameObject.SetActive(true);
        float offsetX = 0;
        if (Globals.Blocks.IsPuzzleArea(x + 1, y))
        {
            offsetX = 1;
        }
        else
        {
            offsetX = -1;
        }
        puzzleNumbersIconRect[ID].anchoredPosition = new Vector3(x - Globals.LevelController.CurrInfo.levelSizeWidth / 2 + .5f + offsetX, y - Globals.LevelController.CurrInfo.levelSizeHeight / 2 + .5f, 0);

    }

    /// <summary>
    /// Syncs the puzzle group's visibility and the saved flag with the toggle, clears the UI
    /// selection, and dims the legend icon to alpha 150 when off. The portal and misc handlers
    /// below work the same way.
    /// </summary>
    public void IconPuzzlesChkChange()
    {
        PuzzleNumbersGroup.SetActive(IconPuzzles.isOn);
        miniMapIconsPuzzles = IconPuzzles.isOn;
        UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(null);

        if (IconPuzzles.isOn)
        {
            IconPuzzleIcon.color = SetAlpha(IconPuzzleIcon.color, 255);
        }
        else
        {
            IconPuzzleIcon.color = SetAlpha(IconPuzzleIcon.color, 150);
        }
    }

    public void IconPortalsChkChange()
    {
        PortalNumbersGroup.SetActive(IconPortals.isOn);
        miniMapIconsPortals = IconPortals.isOn;
        UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(null);

        if (IconPortals.isOn)
        {
            IconPortalIcon.color = SetAlpha(IconPortalIcon.color, 255);
        }
        else
        {
            IconPortalIcon.color = SetAlpha(IconPortalIcon.color, 150);
        }
    }

    public void IconMiscChkChange()
    {
        MiscIconsGroup.SetActive(IconMisc.isOn);
        miniMapIconsMisc = IconMisc.isOn;
        UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(null);

        if (IconMisc.isOn)
        {
            IconMiscIcon1.color = SetAlpha(IconMiscIcon1.color, 255);
            IconMiscIcon2.color = SetAlpha(IconMiscIcon2.color, 255);
        }
        else
        {
            IconMiscIcon1.color = SetAlpha(IconMiscIcon1.color, 150);
            IconMiscIcon2.color = SetAlpha(IconMiscIcon2.color, 150);
        }
    }

    public void IconItemsChkChange()
    {
        // Turning items on without OTHER item 9 is undone and a message is shown with a single OK
        // button whose action does nothing; nothing else changes.
        if (Globals.DataStoreInventory.GetItem(Consts.POSSESSION_ITEMS.OTHER, 9).ItemInvCount == 0 && IconItems.isOn)
        {
            //warning
            IconItems.isOn = false;

            Globals.GUIController.DisplayModalInfo("The mini-map doesn't have the item scanner. Upgrade it on the ship in the customization screen.", new string[] { "OK" }, new System.Action[] 
            {
                () =>
                {

                }
            });
        }
        else
        {
            ItemsNumbersGroup.SetActive(IconItems.isOn);
            // IconsItemsListBoxDisable is active exactly when the items switch is off.
            IconsItemsListBoxDisable.SetActive(!IconItems.isOn);
            miniMapIconsItems = IconItems.isOn;
            UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(null);

            if (IconItems.isOn)
            {
                for (int i = 0; i < IconItemIcon.Length; i++)
                {
                    IconItemIcon[i].color = SetAlpha(IconItemIcon[i].color, 255);
                }
            }
            else
            {
                for (int i = 0; i < IconItemIcon.Length; i++)
                {
                    IconItemIcon[i].color = SetAlpha(IconItemIcon[i].color, 150);
                }
            }
        }
    }
}
