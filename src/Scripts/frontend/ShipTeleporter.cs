/*
 * Drives the ship's teleporter screen: a row of planets, the selected planet's tokens and item
 * lists, a teleport button and an info box. SelectPlanet is the central path. It picks a planet
 * child by index, makes its PlanetID the SelectedPlanetID, refreshes the button lock, labels and
 * every item list, and starts a coroutine that cross-fades the backdrop between two stacked
 * images. SetPlanetLocks must run before any selection, because TeleportButtonLock reads the
 * PlanetUnlocked array it builds. TeleportInit does this and then restores the planet saved for
 * the current game. Update routes keyboard and controller input to the active tab group, and
 * ChangeTabGroup moves the highlight between groups.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = System.Object;
using UnityEngine.EventSystems;
using UnityEngine.PlayerLoop;

public class ShipTeleporter : MonoBehaviour
{
    /// <summary>
    /// Indexed directly by tab group number, so only entries 3 to 8 are read here. ChangeTabGroup
    /// also treats its length as the number of tab groups when wrapping.
    /// </summary>
    public ShipPlanetTabScrollView[] TabScrollViews;

    public Sprite[]
        PlanetIcons =
            new Sprite[4]; // 0 = OrangeTentacle, 1 = Baron, 2 = GazaGreen, 3 = Torment9, used for selection buttons

    public TextMeshProUGUI PlanetName;

    public Image PlanetIcon;

    public Texture[] AnimalIcons;
    public Texture[] EnemyIcons;
    public GameObject[] PanelsBackgroundImgs;
    /// <summary>
    /// PlanetID of the selected planet, used to index the per-planet arrays and texts; -1 until the
    /// first selection.
    /// </summary>
    public int SelectedPlanetID = -1;
    /// <summary>
    /// Child index of the selected planet inside PlanetContainer, which need not equal its ID.
    /// Arrow keys, ChangeTabGroup and the token text work with this index.
    /// </summary>
    public int SelectedPlanet = -1;
    public int MouseOverPlanet = -1;

    public ShipTeleportButton TeleportButton;

    public GameObject PlanetContainer;

    public TextMeshProUGUI InfoBoxTitle;

    public TextMeshProUGUI InfoBoxDesc;
    public GameObject PlanetTokens;

    public int CurrentTabGroup = -1; // -1 = none, 0 = Planets, 1 = Tokens, 2 = Teleport, 3-8 TabScrollViews

    public Image[] BackgroundImg;
    public GameObject BackgroundImgContainer;
    public int currBackgroundImg = 0;
    public int TeleportLockReason = -1; //-1 = none, 0 = Planet Locked, 1 = Enemy, 2 = Animal 

    public int TeleportLockPerson = 1; // 0 = tentacle, 1 = human

    public GameObject[] TutorialInitHighlightItems;

    /// <summary>
    /// One instance is reused for every frame the cross-fade waits.
    /// </summary>
    private WaitForEndOfFrame wfeof = new WaitForEndOfFrame();

    /// <summary>
    /// Unlock flag per planet ID. It stays null until SetPlanetLocks runs, and TeleportButtonLock
    /// depends on it.
    /// </summary>
    private bool[] PlanetUnlocked = null;

    /// <summary>
    /// Handle of the running cross-fade, so a new selection can stop it before starting another.
    /// </summary>
    Coroutine colorCodeCO = null;

    private bool autoRepeatDoneOne = false;
    private float keyDownStartTime = -1;
    private float autoRepeatLastTime = -1f;

    public bool DEVCONSOLE_UnlockAllPlanets = false;
    public bool DEVCONSOLE_UnlockTeleporters = false;

    /// <summary>
    /// Returns the planet that must be cleared before the given one opens: Baron follows Gaza,
    /// Torment9 follows Baron and OrangeTentacle follows Torment9. Gaza itself and any other value
    /// give -1.
    /// </summary>
    public int GetPrevPlanet(int planet)
    {
        int newVal = -1;

        switch (planet)
        {
            case Consts.INVENT.ITEM_PLANET_ID.BARON: newVal = Consts.INVENT.ITEM_PLANET_ID.GAZA; break;
            case Consts.INVENT.ITEM_PLANET_ID.TORMENT9: newVal = Consts.INVENT.ITEM_PLANET_ID.BARON; break;
            case Consts.INVENT.ITEM_PLANET_ID.ORANGETENTACLE: newVal = Consts.INVENT.ITEM_PLANET_ID.TORMENT9; break;
        }

        return newVal;
    }

    public void SetPlanetLocks()
    {
        PlanetUnlocked = new bool[4] { false, false, false, false };

        for (int i = 0; i < 4; i++)
        {
            if (i == Consts.INVENT.ITEM_PLANET_ID.GAZA) { PlanetUnlocked[i] = true; continue; } // from the start Gaza is always unlocked

            // A planet unlocks once the last teleporter token of its predecessor has a count above
            // zero. For example, Torment9 opens when the last Baron token is held. Gaza is skipped
            // above, so its -1 result is not used here.
            PlanetUnlocked[i] = Globals.DataStoreInventory.GetItem(Consts.INVENT.ITEM_TYPE.TOKENS, Consts.INVENT.ITEM_NAMES.TELEPORTER_TOKENS.LAST_TOKEN[GetPrevPlanet(i)]).ItemInvCount > 0;
        }

        // The developer-console flag overrides the inventory result and opens all four planets.
        if (DEVCONSOLE_UnlockAllPlanets)
        {
            PlanetUnlocked = new bool[4] { true, true, true, true };
        }

        // Each child is locked or unlocked by its own PlanetID, so child order does not matter
        // here.
        for (int i = 0; i < PlanetContainer.transform.childCount; i++)
        {
            int pID = PlanetContainer.transform.GetChild(i).GetComponent<ShipPlanet>().PlanetID;
            if (PlanetUnlocked[pID]) { ((ShipPlanet)PlanetContainer.transform.GetChild(i).GetComponent<ShipPlanet>()).UnLockPlanet(); } else { ((ShipPlanet)PlanetContainer.transform.GetChild(i).GetComponent<ShipPlanet>()).LockPlanet(); }
        }

        // Refreshed only once a planet is selected, since TeleportButtonLock indexes
        // PlanetUnlocked with SelectedPlanetID.
        if (SelectedPlanetID != -1) { TeleportButtonLock(); }
    }

    void Awake()
    {
        // Registers this instance globally; SelectPlanet itself reaches the teleport button
        // through Globals.ShipTeleporter.
        Globals.ShipTeleporter = this;
    }

    public void TeleportInit()
    {
        // Locks are built first because selecting a planet below runs TeleportButtonLock, which
        // reads them.
        SetPlanetLocks();
        int planetID = -1;

        // If several rows come back, the last one's ShipSelectedPlanet wins. With none, planetID
        // stays -1 and no planet is selected.
        foreach (DataStoreDB.DataFields.GameData rowGameData in Globals.DataStoreDB.ReadDataFile(Consts.DB_INFO.Tables.GameData, null, Globals.DataStoreGeneral.CurrGameID))
        {
            planetID = rowGameData.ShipSelectedPlanet.Value;
        }

        // Only the first four children are searched. The match's SelectItem performs the
        // selection, and focus is set to the planets row.
        for (int i = 0; i < 4; i++)
        {
            if (PlanetContainer.transform.GetChild(i).GetComponent<ShipPlanet>().PlanetID == planetID)
            {
                PlanetContainer.transform.GetChild(i).GetComponent<ShipPlanet>().SelectItem();
                CurrentTabGroup = 0;

                break;
            }
        }
    }

    /// <summary>
    /// Sets TeleportLockReason and colours the button text and lock icon. Only the planet-locked
    /// reason is set here, so any unlocked planet shows the button as available. SelectedPlanetID
    /// must be a valid ID and PlanetUnlocked must already be built.
    /// </summary>
    public void TeleportButtonLock()
    {
        TeleportLockReason = -1;
        TeleportLockPerson = Consts.INVENT.TELEPORT_LOCK_PERSON.HUMAN;

        if (!PlanetUnlocked[SelectedPlanetID]) { TeleportLockReason = Consts.INVENT.TELEPORT_LOCK_REASON.PLANET; }

        if (TeleportLockReason == Consts.INVENT.TELEPORT_LOCK_REASON.NONE)
        {
            TeleportButton.TheText.color = Globals.GUIController.OrangeMediumColor;
            TeleportButton.TheLock.SetActive(false);
        }
        else
        {
            TeleportButton.TheText.color = Globals.GUIController.TeleporterLockedButtonTextColor;
            TeleportButton.TheLock.SetActive(true);
        }
    }

    public void RefreshTeleporterItems()
    {
        // Re-runs the selection for the same child, which refills every list. Because the ID is
        // unchanged, no fade starts and only the active list's info box is refreshed.
        SelectPlanet(SelectedPlanet);
    }

    /// <summary>
    /// p is a child index in PlanetContainer, not a planet ID.
    /// </summary>
    public void SelectPlanet(int p)
    {
        // Kept to tell a first selection (-1) from a real change, for the coaching pulse and the
        // fade below.
        int prevPlanetID = SelectedPlanetID;
        SelectedPlanetID = PlanetContainer.transform.GetChild(p).GetComponent<ShipPlanet>().PlanetID;
        SelectedPlanet = p;

        // Gaza on a new game starts the text pulse with StartEffect(5f), but not on the very first
        // selection. Any other planet stops the pulse.
        if (SelectedPlanetID == Consts.INVENT.ITEM_PLANET_ID.GAZA)
        {
            TeleportButtonLock();

            // if new game, start coaching
            if ((Globals.DataStoreGeneral.NewGame && prevPlanetID != -1)) { Globals.ShipTeleporter.TeleportButton.TheText.GetComponent<TextPulse>().StartEffect(5f); }
        }
        else
        {
            Globals.ShipTeleporter.TeleportButton.TheText.GetComponent<TextPulse>().StopEffect(true);
            TeleportButtonLock();
        }

        TeleportButton.TheText.text = $"Teleport To<br>{Consts.INVENT.ITEM_PLANET_TEXT.DESC[SelectedPlanetID]}";

        PlanetIcon.sprite = PlanetIcons[SelectedPlanetID];
        PlanetName.text = Consts.INVENT.ITEM_PLANET_TEXT.DESC[SelectedPlanetID];

        // Item lists 3 to 8 and the tokens row are all refilled for the new planet.
        TabScrollViews[3].PopulateItems(SelectedPlanetID);
        TabScrollViews[5].PopulateItems(SelectedPlanetID);
        TabScrollViews[4].PopulateItems(SelectedPlanetID);
        TabScrollViews[6].PopulateItems(SelectedPlanetID);
        TabScrollViews[7].PopulateItems(SelectedPlanetID);
        TabScrollViews[8].PopulateItems(SelectedPlanetID);
        PlanetTokens.GetComponent<ShipPlanetToken>().PopulateTokens(SelectedPlanetID);

        // A real change resets the info box to the planet description and restarts the background
        // fade, stopping one already running. Reselecting the same planet only refreshes the info
        // box of the active list group.
        if (prevPlanetID != SelectedPlanetID)
        {
            UpdateInfoBoxItem(-1, SelectedPlanetID);

            if (colorCodeCO != null) { StopCoroutine(colorCodeCO); colorCodeCO = null; }
            colorCodeCO = StartCoroutine(ColorCode(prevPlanetID));
        }
        else
        {
            if (CurrentTabGroup >= 3) { TabScrollViews[CurrentTabGroup].RefreshInfoBoxCurrItem(); }
        }
    }

    /// <summary>
    /// Recomputes every panel background for the current planet and the currently visible image
    /// slot.
    /// </summary>
    public void ReCalcPanelBackgrounds()
    {
        for (int i = 0; i < PanelsBackgroundImgs.Length; i++)
        {
            PanelsBackgroundImgs[i].GetComponent<PanelBackgroundAI>().CalcBackground(SelectedPlanetID, currBackgroundImg);
        }
    }

    /// <summary>
    /// Sets the current slot's sprite at once with no fade and matches every panel to it.
    /// </summary>
    void ResetColorCode()
    {
        BackgroundImg[currBackgroundImg].sprite = Globals.GUIController.MainBackgrounds[SelectedPlanetID];

        // deal with panels
        for (int i = 0; i < PanelsBackgroundImgs.Length; i++)
        {
            PanelsBackgroundImgs[i].GetComponent<PanelBackgroundAI>().CalcBackground(SelectedPlanetID, currBackgroundImg);
        }
    }

    /// <summary>
    /// Returns to slot 0 fully visible and slot 1 hidden, then applies the current planet's sprite,
    /// so later fades start from a known state.
    /// </summary>
    public void SetBackColor()
    {
        currBackgroundImg = 0;
        SetImgAlpha(BackgroundImg[0], 1f);
        SetImgAlpha(BackgroundImg[1], 0f);
        ResetColorCode();
    }

    /// <summary>
    /// Cross-fades the two stacked background slots. The hidden slot takes the new sprite, then
    /// each frame the main images and every panel's two RawImages move their alpha by twice
    /// deltaTime until the old one reaches zero. At 60 fps each step is about 0.033, so a full fade
    /// takes roughly 30 frames, about half a second.
    /// </summary>
    IEnumerator ColorCode(int prevPlanetID)
    {
        // the first time we highlight a planet from childID -1
        if (prevPlanetID == -1) { ResetColorCode(); yield break; }

        int prevImg = currBackgroundImg;
        // Slots alternate between 0 and 1. currBackgroundImg switches now, so calls made during
        // the fade already target the incoming slot.
        int nextBackgroundImg = (currBackgroundImg == 0) ? 1 : 0;
        currBackgroundImg = nextBackgroundImg;

        BackgroundImg[nextBackgroundImg].sprite = Globals.GUIController.MainBackgrounds[SelectedPlanetID];

        // deal with panels
        for (int i = 0; i < PanelsBackgroundImgs.Length; i++)
        {
            PanelsBackgroundImgs[i].GetComponent<PanelBackgroundAI>().CalcBackground(SelectedPlanetID, nextBackgroundImg);
        }


        // SetImgAlpha clamps, so the old alpha lands exactly on 0 and the loop ends.
        while (BackgroundImg[prevImg].color.a > 0f)
        {
            float amt = Time.deltaTime * 2f;

            SetImgAlpha(BackgroundImg[prevImg], BackgroundImg[prevImg].color.a - amt);
            SetImgAlpha(BackgroundImg[nextBackgroundImg], BackgroundImg[nextBackgroundImg].color.a + amt);

            for (int i = 0; i < PanelsBackgroundImgs.Length; i++)
            {
                SetImgAlpha(
                    PanelsBackgroundImgs[i].GetComponent<PanelBackgroundAI>().BackgroundImage[prevImg].GetComponent<RawImage>(),
                    PanelsBackgroundImgs[i].GetComponent<PanelBackgroundAI>().BackgroundImage[prevImg].GetComponent<RawImage>().color.a - amt);
                
                SetImgAlpha(
                    PanelsBackgroundImgs[i].GetComponent<PanelBackgroundAI>().BackgroundImage[nextBackgroundImg].GetComponent<RawImage>(),
                    PanelsBackgroundImgs[i].GetComponent<PanelBackgroundAI>().BackgroundImage[nextBackgroundImg].GetComponent<RawImage>().color.a + amt);
            }

            yield return wfeof;
        }

        // When a fade was interrupted by a new selection, the old slot can reach 0 before the new
        // one reaches 1, so both are forced to their end values.
        SetImgAlpha(BackgroundImg[prevImg], 0f);
        SetImgAlpha(BackgroundImg[nextBackgroundImg], 1f);

        for (int i = 0; i < PanelsBackgroundImgs.Length; i++)
        {
            SetImgAlpha(
                PanelsBackgroundImgs[i].GetComponent<PanelBackgroundAI>().BackgroundImage[prevImg].GetComponent<RawImage>(),
                0f);
            
            SetImgAlpha(
                PanelsBackgroundImgs[i].GetComponent<PanelBackgroundAI>().BackgroundImage[nextBackgroundImg].GetComponent<RawImage>(),
                1f);
        }
    }

    /// <summary>
    /// Both overloads keep the colour and clamp alpha to 0..1, so fade steps that overshoot stop at
    /// the bounds.
    /// </summary>
    void SetImgAlpha(Image theImg, float a)
    {
        Color newCol = theImg.color;
        newCol.a = Mathf.Clamp01(a);
        theImg.color = newCol;
    }

    void SetImgAlpha(RawImage theImg, float a)
    {
        Color newCol = theImg.color;
        newCol.a = Mathf.Clamp01(a);
        theImg.color = newCol;
    }

    /// <summary>
    /// Passing -1 steps to the next group, or to the previous one with Shift or controller button
    /// 8, wrapping over TabScrollViews.Length. Any other value selects that group directly. The old
    /// group is unhighlighted before the new one is highlighted.
    /// </summary>
    public void ChangeTabGroup(int newGroup)
    {
        // bail if new group is the group we are already on
        if (newGroup != -1 && newGroup == CurrentTabGroup) { return; }
        
        // Leaving the planets row turns the selected planet's outline and overlay green; leaving
        // any other group turns its highlight off.
        switch (CurrentTabGroup)
        {
            case 0:
            {
                PlanetContainer.transform.GetChild(SelectedPlanet).GetComponent<ShipPlanet>().Outline.color = Globals.GUIController.GreenColor;
                PlanetContainer.transform.GetChild(SelectedPlanet).GetComponent<ShipPlanet>().SelectedSelectedPlanetOverlay.GetComponent<Image>().color = Globals.GUIController.GreenColor;
            
                break;
            }
            case 1:
            {
                PlanetTokens.GetComponent<ShipPlanetToken>().HighLightGroup(false);

                break;
            }
            case 2:
            {
                TeleportButton.UnSelectItem();

                break;
            }
            case 3:
            {
                TabScrollViews[CurrentTabGroup].HighLightGroup(false);

                break;
            }
            case 4:
            {
                TabScrollViews[CurrentTabGroup].HighLightGroup(false);

                break;
            }
            case 5:
            {
                TabScrollViews[CurrentTabGroup].HighLightGroup(false);

                break;
            }
            case 7:
            {
                TabScrollViews[CurrentTabGroup].HighLightGroup(false);

                break;
            }
            case 6:
            {
                TabScrollViews[CurrentTabGroup].HighLightGroup(false);

                break;
            }
            case 8:
            {
                TabScrollViews[CurrentTabGroup].HighLightGroup(false);

                break;
            }
        }


        if (newGroup == -1)
        {
            // keyboard focusable groups only - skipping the tokens (1) group
            bool initCheckedRight = false;

            if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift) || Globals.GUIController.InputNavUI_GetControllerDown(8))
            {
                // A backward step below 0 wraps to the last index. Controller button 8 also passes
                // over the teleporter group, and the tokens group is always passed over.
                CurrentTabGroup--;

                if (CurrentTabGroup < 0)
                {
                    CurrentTabGroup = TabScrollViews.Length - 1;
                }

                if (Globals.GUIController.InputNavUI_GetControllerDown(8) && CurrentTabGroup == Consts.INVENT.ITEM_TELEPORTER_GROUP_ID)
                {
                    CurrentTabGroup--;
                }

                if (CurrentTabGroup == Consts.INVENT.ITEM_TOKENS_GROUP_ID) { CurrentTabGroup--; }
            }
            else
            {
                // The forward step mirrors the backward one: it wraps past the end to 0,
                // controller button 10 passes over the teleporter group, and the tokens group is
                // always passed over.
                CurrentTabGroup++;
                initCheckedRight = true;

                if (CurrentTabGroup > TabScrollViews.Length - 1)
                {
                    CurrentTabGroup = 0;
                }

                if (Globals.GUIController.InputNavUI_GetControllerDown(10) && CurrentTabGroup == Consts.INVENT.ITEM_TELEPORTER_GROUP_ID)
                {
                    CurrentTabGroup++;
                }

                if (CurrentTabGroup == Consts.INVENT.ITEM_TOKENS_GROUP_ID) { CurrentTabGroup++; }
            }

            // Group 5 is passed over in the travel direction when its list has no active items.
            if (CurrentTabGroup == 5 && TabScrollViews[CurrentTabGroup].NumActiveItems == 0)
            {
                CurrentTabGroup += initCheckedRight ? 1 : -1;
            }
        } else // specifically set the group
        {
            // A direct choice bypasses these rules, so the tokens group, passed over when cycling,
            // can still be chosen here.
            CurrentTabGroup = newGroup;
        }

        // Entering the planets row reselects the current planet through SelectItem; other groups
        // are highlighted.
        switch (CurrentTabGroup)
        {
            case 0:
            {
                PlanetContainer.transform.GetChild(SelectedPlanet).GetComponent<ShipPlanet>().SelectItem();
                break;
            }
            case 1:
            {
                PlanetTokens.GetComponent<ShipPlanetToken>().HighLightGroup(true);

                break;
            }
            case 2:
            {
                TeleportButton.SelectItem();
                break;
            }
            case 3:
            {
                TabScrollViews[CurrentTabGroup].HighLightGroup(true);

                break;
            }
            case 4:
            {
                TabScrollViews[CurrentTabGroup].HighLightGroup(true);

                break;
            }
            case 5:
            {
                TabScrollViews[CurrentTabGroup].HighLightGroup(true);

                break;
            }
            case 7:
            {
                TabScrollViews[CurrentTabGroup].HighLightGroup(true);

                break;
            }
            case 6:
            {
                TabScrollViews[CurrentTabGroup].HighLightGroup(true);

                break;
            }
            case 8:
            {
                TabScrollViews[CurrentTabGroup].HighLightGroup(true);

                break;
            }
        }
    }

    /// <summary>
    /// itemType -1 shows the planet whose ID is itemID and -2 shows the teleport button. Tokens,
    /// enemies and all remaining item types each build the title and description their own way.
    /// </summary>
    public void UpdateInfoBoxItem(int itemType, int itemID)
    {
        // planets
        if (itemType == -1)
        {
            InfoBoxTitle.text = Consts.INVENT.ITEM_PLANET_TEXT.DESC[itemID];
            InfoBoxDesc.text = $"{Consts.INVENT.PLANET_INFO.LINE_1[itemID]}<br>{Consts.INVENT.PLANET_INFO.LINE_2[itemID]}<br>{Consts.INVENT.PLANET_INFO.LINE_3[itemID]}";
        }
        // teleporter button
        else if (itemType == -2)
        {
            InfoBoxTitle.text = "Teleporter";
            InfoBoxDesc.text = "Press the button to teleport an Alien down to this planet.";
        }
        // tokens
        else if (itemType == Consts.INVENT.ITEM_TYPE.TOKENS)
        {
            InfoBoxTitle.text = Globals.DataStoreInventory.GetItem(itemType, itemID).ItemName;

            string prevPlanetDesc = "";
            // The token text names the planet of the next child in PlanetContainer. For the last
            // of the four children no name is set.
            if (SelectedPlanet + 1 < 4)
            {
                prevPlanetDesc = Consts.INVENT.ITEM_PLANET_TEXT.DESC[PlanetContainer.transform.GetChild(SelectedPlanet + 1).GetComponent<ShipPlanet>().PlanetID];
            }

            InfoBoxDesc.text = $"{Globals.DataStoreInventory.GetItemTypeText(itemType)}<br>";

            string planetDesc = prevPlanetDesc;
            // OrangeTentacle precedes no planet in GetPrevPlanet's chain, so its tokens point to
            // an unknown area instead.
            if (SelectedPlanetID == Consts.INVENT.ITEM_PLANET_ID.ORANGETENTACLE) { planetDesc = " an unknown area"; }
            InfoBoxDesc.text += $"Contains part of the code to unlock the teleporter to {planetDesc}";
        }
        // enemies
        else if (itemType == Consts.INVENT.ITEM_TYPE.ENEMIES)
        {
            InfoBoxTitle.text = Globals.DataStoreEnemy.GetEnemyData(itemID).Name;
            // Enemies with ID 39 or higher show "???" until their TerratorSeenFlag is set. The
            // rest show their threat level text and description.
            if (itemID >= 39 && !Globals.DataStoreEnemy.GetEnemyData(itemID).TerratorSeenFlag)
            {
                InfoBoxDesc.text = "???";
            }
            else
            {
                InfoBoxDesc.text = Consts.ENEMY.THREAT_LEVEL.DESC[Globals.DataStoreEnemy.GetEnemyData(itemID).ThreatLevel] + "<br>" +
                                   Globals.DataStoreEnemy.GetEnemyData(itemID).Description;
            }
        }
        // animals, consumables, citizen genes, special items
        else
        {
            // Remaining types get their title and three lines from ShipInventory.
            ShipInventory.ItemInfoStrings iis = Globals.ShipInventory.GetItemInfoStrings(itemType, itemID);

            InfoBoxTitle.text = iis.Title;
            InfoBoxDesc.text = $"{iis.Line1}<br>{iis.Line2}<br>{iis.Line3}";
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Input is ignored while the game is paused, a modal is open or the ship computer screen
        // is disabled.
        if (Time.timeScale == 0) { return; }
        if (Globals.GUIController.IsModalOpen() || Globals.ShipComputer.ScreenDisable.activeInHierarchy) { return; }

        // tab to move to next group of items
        if (Input.GetKeyDown(KeyCode.Tab) || Globals.GUIController.InputNavUI_GetControllerDown(10) || Globals.GUIController.InputNavUI_GetControllerDown(8))
        {
            // Tab or controller buttons 10 and 8 cycle groups; ChangeTabGroup reads Shift and
            // button 8 itself to choose the direction.
            ChangeTabGroup(-1);
        }

        // KEYBOARD INTERACTION
        if (CurrentTabGroup == 0)
        {
            // move around planets
            if (Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.RightArrow, false, false, false, true))
            {
                // Arrow keys step by child index and stop at either end of the row instead of
                // wrapping. The planet's SelectItem performs the selection.
                int newPlanet = SelectedPlanet + 1;

                if (newPlanet < PlanetContainer.transform.childCount)
                {
                    PlanetContainer.transform.GetChild(newPlanet).GetComponent<ShipPlanet>().SelectItem();
                }
            }
            if (Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.LeftArrow, false, false, false, true))
            {
                int newPlanet = SelectedPlanet - 1;
                if (newPlanet >= 0)
                {
                    PlanetContainer.transform.GetChild(newPlanet).GetComponent<ShipPlanet>().SelectItem();
                }
            }
            // home/end
            if (Globals.GUIController.InputNavUI_GetKey(KeyCode.Home, false, true))
            {
                // Home and End jump to the first and last child.
                PlanetContainer.transform.GetChild(0).GetComponent<ShipPlanet>().SelectItem();
            }
            if (Globals.GUIController.InputNavUI_GetKey(KeyCode.End, false, true))
            {
                PlanetContainer.transform.GetChild(PlanetContainer.transform.childCount - 1).GetComponent<ShipPlanet>().SelectItem();
            }
        }
        else if (CurrentTabGroup == 2)
        {
            // space bar => press teleport button
            if (Globals.GUIController.KeyBoardMouseClick())
            { 
                // While the teleport group has focus, KeyBoardMouseClick presses the button.
                TeleportButton.TeleportButtonPress();
            }
        }
        else if (CurrentTabGroup == 1)
        {
            // The tokens row and the item lists handle their own keys.
            PlanetTokens.GetComponent<ShipPlanetToken>().KeyBoardCheck();
        }
        else if (CurrentTabGroup >= 3)
        {
            TabScrollViews[CurrentTabGroup].KeyBoardCheck();
        }


        // ALWAYS RECOGNIZE TELPORT KEY
        if (Input.GetKeyDown(KeyCode.T) || Globals.GUIController.InputNavUI_GetControllerDown(0))
        {
            // T or controller button 0 presses teleport whichever group has focus.
            TeleportButton.TeleportButtonPress();
        }
    }

    bool AutoRepeatDelay()
    {
        bool retVal = (!autoRepeatDoneOne) ||
            (autoRepeatDoneOne && Time.time - keyDownStartTime > 0.5f && Time.time - autoRepeatLastTime > 0.1f);

        if (retVal)
        {
            autoRepeatDoneOne = true;
            autoRepeatLastTime = Time.time;
        }

        return retVal;
    }
}
