/*
 * Drives the player's backpack panel: a scrolling grid of item slots whose contents are counted in
 * the shared inventory data store, with a weight limit and a status line. Awake builds the child
 * pool, Init resets it for a level, and AddToBackpack is the main entry point. AddToBackpack
 * checks weight, applies consumables at once, assigns a slot the first time an item arrives,
 * updates the quantity label, and fires tutorial and message side effects. Update moves the
 * selection with the keyboard and auto-repeat. CreateGrave empties every occupied slot into a
 * grave object in the world.
 */
using System.Collections.Generic;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static GameLogic;
using static Consts.SPRITES;
using static Consts.INVENT;
using static Globals;
using static GUIController;

/// <summary>
/// Children of BackPackContainer are laid out as numSpaces filler cells first, then item slots; an
/// item's slot is child numSpaces plus its BackPackItemChildIdx. Every index in this class relies
/// on that order.
/// </summary>
public class GUI_Backpack: MonoBehaviour
{ 
  /// <summary>
  /// Read as a child index of BackPackContainer, so real items start at numSpaces; -1 means nothing
  /// is selected and disables keyboard navigation.
  /// </summary>
  [HideInInspector] public int CurrItem = -1;

  /// <summary>
  /// Two rows of eight give numSpaces = 16, the number of filler cells and the count used to offset
  /// item slot indices.
  /// </summary>
  private int NumVisibleRows = 2;
  private int NumVisibleCols = 8;

  /// <summary>
  /// Zero-based index of the last occupied item slot, counted without the filler offset, so the
  /// item count is this plus one; -1 means the backpack is empty.
  /// </summary>
  private int lastActiveItemIdx = -1;

  /// <summary>
  /// Time the current navigation key went down and time of the last repeated move, both used by
  /// AutoRepeatDelay.
  /// </summary>
  private float keyDownStartTime = -1f;
  private float autoRepeatLastTime = -1f;

  public RectTransform BackPackItemPrefab;
  public RectTransform BackPackItemFillerPrefab;

  public GameObject BackPackContainer;
  public TextMeshProUGUI DescText;
  public BackpackItemInfo BackpackItemInfo;
  public int maxWeight;
  private bool open;

  /// <summary>
  /// Sum of quantity times item weight for everything added since Init; consumables never add to
  /// it.
  /// </summary>
  private float currWeight;
  private int numSpaces;

  private bool autoRepeatDoneOne;
  /// <summary>
  /// Reused by UpdateDesc and cleared by setting Length to 0, so the label is rebuilt without a new
  /// builder each time.
  /// </summary>
  private StringBuilder descSB = new StringBuilder(100);
  /// <summary>
  /// Items first picked up while still unknown this level, excluding tokens;
  /// RefreshComputerAIUnknowns drains the list.
  /// </summary>
  private List<ItemData> NewUnknowns = new List<ItemData>(50);
  /// <summary>
  /// Snapshot taken in Init so RefreshComputerAIUnknowns can tell whether the terrator was first
  /// seen during this level.
  /// </summary>
  private bool terratorSeenFlagAtStartOfLevel;

  private struct ItemData {
    public int ItemType;
    public int ItemID;
  }

  /// <summary>
  /// Registers this instance globally, then creates the pool: numSpaces fillers first, then 30 item
  /// slots, all inactive until Init or AddToBackpack turns them on.
  /// </summary>
  public void Awake()
  {
    Globals.GUI_Backpack = this;
    numSpaces = NumVisibleCols * NumVisibleRows;

    for (int i = 0; i < numSpaces; i++)
    {
      RectTransform t = Instantiate(BackPackItemFillerPrefab);
      t.SetParent(BackPackContainer.transform, false);
      t.gameObject.SetActive(false);
    }

    // Thirty slots are only a starting pool; AddToBackpack appends more through AddNewGO when an
    // item's index runs past the last child.
    for (int i = 0; i < 30; i++)
    {
      AddNewGO();
    }
  }

  public float GetCurrWeight()
  {
    return currWeight;
  }

  public bool IsOpen()
  {
    return open;
  }

  /// <summary>
  /// Appends one inactive item slot at the end of the container, after all existing children, so
  /// slot indices stay contiguous.
  /// </summary>
  private void AddNewGO()
  {
    RectTransform rT = Instantiate(BackPackItemPrefab);
    rT.SetParent(BackPackContainer.transform, false);
    rT.gameObject.SetActive(false);
  }

  /// <summary>
  /// Resets the panel for a level: scroll back to zero, all fillers shown so the empty grid still
  /// shows two full rows, all item slots hidden, selection and weight cleared.
  /// </summary>
  public void Init()
  {
    BackPackContainer.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;

    for (int i = 0; i < BackPackContainer.transform.childCount; i++)
    {
      if (i < numSpaces)
      {
        BackPackContainer.transform.GetChild(i).gameObject.SetActive(true);
      }
      else
      {
        BackPackContainer.transform.GetChild(i).gameObject.SetActive(false);
      }
    }
    
    // Clearing lastActiveItemIdx makes the next new item reuse slot 0 even though old slots keep
    // their stale item data while hidden.
    CurrItem = -1;
    lastActiveItemIdx = -1;
    currWeight = 0;
    NewUnknowns.Clear();
    UpdateDesc(-1, -1);

    // Must run before RefreshComputerAIUnknowns, which compares the current terrator-seen state
    // with this snapshot.
    terratorSeenFlagAtStartOfLevel = Globals.DataStoreEnemy.IsTerratorSeen();
  }

  /// <summary>
  /// Applies a consumable's effect at the moment it is picked up: some restore health by the
  /// store's pickup value for the current world, others start a boost. IDs not listed do nothing.
  /// </summary>
  private void Consume(int invItemType, int invItemID)
  {
    switch (invItemType)
    {
      case Consumable:
        switch(invItemID)
        {
          case CONSUMABLE.GOURD:
            Globals.PlayerController.PlayerInfo.PlayerIncreaseHealth(Globals.DataStoreInventory.PickupValue(CONSUMABLE.GOURD, Globals.DataStoreGeneral.CurrWorldID));
            break;
          case CONSUMABLE.MAPLE_TREE_SAPLING:
            Globals.PlayerController.PlayerInfo.PlayerIncreaseHealth(Globals.DataStoreInventory.PickupValue(CONSUMABLE.MAPLE_TREE_SAPLING, Globals.DataStoreGeneral.CurrWorldID));
            break;
          case CONSUMABLE.SHIP_WOOD:
            Globals.PlayerController.PlayerInfo.PlayerIncreaseHealth(Globals.DataStoreInventory.PickupValue(CONSUMABLE.SHIP_WOOD, Globals.DataStoreGeneral.CurrWorldID));
            break;
          case CONSUMABLE.ICE_CREAM:
            Globals.PlayerController.PlayerInfo.StartBoost(Boost.SPEED);
            break;
          case CONSUMABLE.SANDWICH:
            Globals.PlayerController.PlayerInfo.StartBoost(Boost.JUMP);
            break;
          case CONSUMABLE.GLOWING_HORSERADISH:
            Globals.PlayerController.PlayerInfo.StartBoost(Boost.DEPTH);
            break;
          case CONSUMABLE.EXOSUIT_MODULE:
            Globals.PlayerController.PlayerInfo.StartBoost(Boost.EXOSUIT);
            break;
        }

        break;
      case RansomMarker:
        switch (invItemID)
        {
          case RANSOM_MARKER.SWORD_IN_STONE:
            // These ransom markers also increment the per-world pickup statistics, which the
            // consumables above do not.
            Globals.PlayerController.PlayerInfo.PlayerIncreaseHealth(Globals.DataStoreInventory.PickupValue(4, Globals.DataStoreGeneral.CurrWorldID));
            Globals.DataStoreStats.NumPickupHealth[Globals.DataStoreGeneral.CurrWorldID]++;
            break;
          case RANSOM_MARKER.OXYGEN_SYRINGE:
            Globals.PlayerController.PlayerInfo.Oxygen = Globals.PlayerController.PlayerInfo.Oxygen + Globals.DataStoreInventory.PickupValue(3, Globals.DataStoreGeneral.CurrWorldID);
            Globals.DataStoreStats.NumPickupOxygen[Globals.DataStoreGeneral.CurrWorldID]++;
            break;
        }
        break;
    }
  }

  /// <summary>
  /// True when no slot has been assigned since Init, whatever the quantities in the data store.
  /// </summary>
  public bool IsBackpackEmpty()
  {
    return lastActiveItemIdx == -1;
  }

  /// <summary>
  /// Scans only active item slots, skipping the fillers below numSpaces, and stops at the first
  /// slot matching both type and ID.
  /// </summary>
  public bool IsItemInBackpack(int t, int i)
  {
    bool found = false;

    for (int j = 0; j < BackPackContainer.transform.childCount; j++)
    {
      if (j >= numSpaces && BackPackContainer.transform.GetChild(j).gameObject.activeSelf && BackPackContainer.transform.GetChild(j).GetComponent<BackPackItem>().ItemType == t &&
        BackPackContainer.transform.GetChild(j).GetComponent<BackPackItem>().ItemID == i)
      {
        found = true;
        break;
      }
    }
    return found;
  }

  /// <summary>
  /// Sums backpack quantities of every active slot, keeping the picture frame separate from all
  /// other items. It returns true only when the others total exactly 18 and the frames total at
  /// least 12; any extra item makes it false.
  /// </summary>
  public bool HaveItemsForTutorialStage01()
  {
    bool res = false;
    int numIce = 0;
    int numPaint = 0;

    for (int j = 0; j < BackPackContainer.transform.childCount; j++)
    {
      if (j >= numSpaces && BackPackContainer.transform.GetChild(j).gameObject.activeSelf)
      {
        int t = BackPackContainer.transform.GetChild(j).GetComponent<BackPackItem>().ItemType;
        int i = BackPackContainer.transform.GetChild(j).GetComponent<BackPackItem>().ItemID;
        if (t == RansomMarker && i == RANSOM_MARKER.PAINT_SHOP_PICTURE_FRAME)
        {
          // Assigned rather than added, because a single slot holds all of one item's quantity.
          numPaint = Globals.DataStoreInventory.GetItem(t, i).ItemBackPackCount;
        }
        else
        {
          numIce += Globals.DataStoreInventory.GetItem(t, i).ItemBackPackCount;
        }
      }
    }
    if (numIce == 18 && numPaint >= 12) { res = true; }

    return res;
  }

  /// <summary>
  /// Totals quantities rather than slots, so five of one item counts as five.
  /// </summary>
  public int GetNumItems()
  {
    int numItems = 0;

    for (int j = 0; j < BackPackContainer.transform.childCount; j++)
    {
      if (j >= numSpaces && BackPackContainer.transform.GetChild(j).gameObject.activeSelf)
      {
        int t = BackPackContainer.transform.GetChild(j).GetComponent<BackPackItem>().ItemType;
        int i = BackPackContainer.transform.GetChild(j).GetComponent<BackPackItem>().ItemID;
        numItems += Globals.DataStoreInventory.GetItem(t, i).ItemBackPackCount;
      }
    }
    return numItems;
  }

  /// <summary>
  /// Adds up to incAmt units and returns how many were not added. With allowSplit it adds as many
  /// as fit. Example: maxWeight 100, currWeight 90, weight 3, incAmt 5 gives 15 &gt; 10, so 3 are
  /// added and 2 are returned; without allowSplit all 5 are returned and nothing changes.
  /// </summary>
  public int AddToBackpack(int invItemType, int invItemID, int incAmt, bool allowSplit = false, int ftType = -1, bool playTokenAnimation = false, int from = -1)
  {
    int leftOver;
    int incAmtToUse = incAmt;
    float remainingWeight = maxWeight - currWeight;

    // Uses >= so the one-time first-full message also fires when a pickup exactly fills the
    // backpack, even though that pickup still goes in.
    if ((incAmt * Globals.DataStoreInventory.GetItem(invItemType, invItemID).Weight) >= remainingWeight && !Globals.DataStoreGeneral.MsgFirstBackpackFull)
    {
      Globals.DataStorePirateMessages.IssueMsg(MSG.IDs.FIRST_BACKPACK_FULL, false);
      Globals.DataStoreGeneral.MsgFirstBackpackFull = true;
    }

    // Only a strict overflow blocks or trims the pickup; ftType, when given, starts a floating
    // text at the player and plays a sound only if StartFT reports success.
    if ((incAmt * Globals.DataStoreInventory.GetItem(invItemType, invItemID).Weight) > remainingWeight)
    {
      if (ftType != -1)
      {
        if (Globals.LevelController.ftGroup.StartFT(Globals.PlayerController.transform.position, ftType))
        {
          Globals.SoundController.PlaySound(SOUNDS.IDS.FT_BACKPACK_FULL);
        }
      }

      if (allowSplit)
      {
        // Integer truncation rounds down to whole units, so a split never exceeds the limit.
        incAmtToUse = (int)(remainingWeight / Globals.DataStoreInventory.GetItem(invItemType, invItemID).Weight);
      }
      else
      {
        incAmtToUse = 0;
      }

      // Returning incAmt here leaves weight, counts and slots untouched.
      if (incAmtToUse == 0)
      {
        return incAmt;
      }
    }

    // Computed before the consumable branch, which still returns 0 rather than this value.
    leftOver = incAmt - incAmtToUse;

    // Consumables never occupy a slot or weight: the inventory count is raised, the backpack count
    // ends at 0, and the effect is applied at once.
    if (Globals.DataStoreInventory.GetItem(invItemType, invItemID).Consumable)
    {
      Globals.DataStoreInventory.GetItem(invItemType, invItemID).ItemBackPackCount = Globals.DataStoreInventory.GetItem(invItemType, invItemID).ItemBackPackCount + incAmtToUse;
      Globals.DataStoreInventory.GetItem(invItemType, invItemID).ItemBackPackCount = 0;
      Globals.DataStoreInventory.GetItem(invItemType, invItemID).ItemInvCount = Globals.DataStoreInventory.GetItem(invItemType, invItemID).ItemInvCount + incAmtToUse;
      Consume(invItemType, invItemID);
      return 0;
    }

    // Weight and label are updated before the slot work, so the status text shows this item as
    // selected.
    currWeight += incAmtToUse * Globals.DataStoreInventory.GetItem(invItemType, invItemID).Weight;
    UpdateDesc(invItemType, invItemID);

    int idx = -1;
    // A zero backpack count means the item has no slot yet. The first arrival claims the next
    // slot, and later arrivals reuse the slot stored in BackPackItemChildIdx.
    if (Globals.DataStoreInventory.GetItem(invItemType, invItemID).ItemBackPackCount == 0)
    {
      // Non-token unknowns raise a message offset by the item's own message offset and are queued
      // for the ship computer; tokens still update the minimap.
      if (Globals.DataStoreInventory.IsUnknown(invItemType, invItemID))
      {
        if (invItemType != Token)
        {
          Globals.DataStorePirateMessages.IssueMsg(119 + Globals.DataStoreInventory.GetItem(invItemType, invItemID).ItemUnknownMsgIDOffset, false);
          NewUnknowns.Add(new ItemData { ItemType = invItemType, ItemID = invItemID });
        }
        Globals.GUI_Hud.MiniMap.UpdateUnknownItem(invItemType, invItemID);
      }

      Globals.DataStoreInventory.GetItem(invItemType, invItemID).PlayerSeen = true;

      // Grows the occupied range by one; idx is the child that will hold this item.
      lastActiveItemIdx++;
      idx = lastActiveItemIdx + numSpaces;

      // One slot is appended when the pool is exhausted, which is enough because idx only ever
      // grows by one per call.
      if (idx >= BackPackContainer.transform.childCount)
      {
        AddNewGO();
      }

      BackPackContainer.transform.GetChild(idx).gameObject.SetActive(true);
      Rect theNewRect = BackPackContainer.transform.GetChild(idx).GetComponent<BackPackItem>().TheIcon.uvRect;

      int sprite = Globals.DataStoreInventory.GetItem(invItemType, invItemID).IconSprite;
      // Sets the icon's uvRect inside the GUI atlas. The row comes from integer division of the
      // sprite index by the atlas width in sprites, and each cell is offset by one pixel of
      // border.
      theNewRect.x = (ATLAS_ONE_UV_UNIT_INC_BORDER[GUI_ATLAS] * (((sprite / ATLAS_SIZE_IN_SPRITES[GUI_ATLAS]) % 1) * ATLAS_SIZE_IN_SPRITES[GUI_ATLAS])) + ATLAS_ONE_PIXEL_UV_SIZE[GUI_ATLAS];
      theNewRect.y = (ATLAS_ONE_UV_UNIT_INC_BORDER[GUI_ATLAS] * ((int)(sprite / ATLAS_SIZE_IN_SPRITES[GUI_ATLAS]))) + ATLAS_ONE_PIXEL_UV_SIZE[GUI_ATLAS];
      theNewRect.width = ATLAS_ONE_UV_UNIT[GUI_ATLAS];
      theNewRect.height = ATLAS_ONE_UV_UNIT[GUI_ATLAS];
      BackPackContainer.transform.GetChild(idx).GetComponent<BackPackItem>().TheIcon.uvRect = theNewRect;

      BackPackContainer.transform.GetChild(idx).GetComponent<BackPackItem>().ItemType = invItemType;
      BackPackContainer.transform.GetChild(idx).GetComponent<BackPackItem>().ItemID = invItemID;
      Globals.DataStoreInventory.SetItemBackGradient(invItemType, invItemID, BackPackContainer.transform.GetChild(idx).GetComponent<BackPackItem>().RansomMarker, BackPackContainer.transform.GetChild(idx).GetComponent<BackPackItem>().BackGradient);

      // Stores the slot position without the filler offset; the else branch below adds numSpaces
      // back.
      Globals.DataStoreInventory.GetItem(invItemType, invItemID).BackPackItemChildIdx = lastActiveItemIdx;

      // Keeps the number of active cells a multiple of NumVisibleCols and at least two rows. While
      // items fill the first 16 slots, one filler is hidden per item. The first item of a new row
      // re-enables 7 fillers. Example: lastActiveItemIdx 16 gives 17 items plus 7 fillers, 24
      // cells; at 17, filler 0 is hidden again.
      if (lastActiveItemIdx < numSpaces)
      {
        BackPackContainer.transform.GetChild(lastActiveItemIdx).gameObject.SetActive(false);
      }
      else
      {
        if ((lastActiveItemIdx % NumVisibleCols) == 0)
        {
          for (int i = 0; i < (NumVisibleCols - 1); i++)
          {
            BackPackContainer.transform.GetChild(i).gameObject.SetActive(true);
          }
        }
        else
        {
          BackPackContainer.transform.GetChild((lastActiveItemIdx % NumVisibleCols) - 1).gameObject.SetActive(false);
        }
      }

      // The layout must be rebuilt now so sizeDelta reflects the new row before it is used for
      // scrolling.
      LayoutRebuilder.ForceRebuildLayoutImmediate(BackPackContainer.GetComponent<RectTransform>());

      // Scrolls by the amount the content is taller than its parent, clamped at 0 when it still
      // fits, which brings the newest row into view.
      float newY = Mathf.Max(0, BackPackContainer.GetComponent<RectTransform>().sizeDelta.y - BackPackContainer.transform.parent.GetComponent<RectTransform>().rect.size.y);
      BackPackContainer.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, newY);
    }
    else
    {
      idx = Globals.DataStoreInventory.GetItem(invItemType, invItemID).BackPackItemChildIdx + numSpaces;
    }

    // Incremented only after slot assignment, since the zero-count check above decides whether a
    // new slot is needed.
    Globals.DataStoreInventory.GetItem(invItemType, invItemID).ItemBackPackCount += incAmtToUse;

    if (incAmtToUse != 0 && invItemType == Token)
    {
      if (playTokenAnimation)
      {
        AddedTokenToBackPack(invItemID);
      }
    }
    // The label comes from the stringInts table, indexed by the new count, so the count must stay
    // within that table's size.
    BackPackContainer.transform.GetChild(idx).GetComponent<BackPackItem>().TheQty.text = stringInts[Globals.DataStoreInventory.GetItem(invItemType, invItemID).ItemBackPackCount];

    // The quantity badge widens from 70 to 80 once the count reaches four digits.
    if (Globals.DataStoreInventory.GetItem(invItemType, invItemID).ItemBackPackCount > 999)
    {
      BackPackContainer.transform.GetChild(idx).GetComponent<BackPackItem>().TheQtyContainer.GetComponent<RectTransform>().sizeDelta = new Vector2(80, 35);
    }
    else
    {
      BackPackContainer.transform.GetChild(idx).GetComponent<BackPackItem>().TheQtyContainer.GetComponent<RectTransform>().sizeDelta = new Vector2(70, 35);
    }

    // Selecting the slot makes it the current item for keyboard navigation.
    BackPackContainer.transform.GetChild(idx).GetComponent<BackPackItem>().SelectItem();

    // In tutorial stage 99, picking up a token from the world summons one terrator straight away.
    if (invItemType == Token && Globals.DataStoreGeneral.TutorialStage == 99 && from == COLLECTIBLE_FROM_PICKUP)
    {
      Globals.LevelController.TerratorSpawner.Summon(1, 1);
      Globals.DataStoreGeneral.MsgFirstSeenTerrator = true;
    }

    // The first token in tutorial stage 0 shows a one-time modal. It forces the HUD and backpack
    // panel open, dims the screen to 50, and highlights the backpack until the player confirms.
    if (Globals.DataStoreGeneral.TutorialStage == 0 && !Globals.DataStoreGeneral.TutorialFirstStage00Message03)
    {
      Globals.DataStoreGeneral.TutorialFirstStage00Message03 = true;
      Globals.GUIController.DisplayModalInfo(Globals.DataStorePirateMessages.AddStaticParams(MSG.IDs.FIRST_S00_PLAYER_HAS_TOKEN), new string[] { LANG.GENERAL.OK }, new System.Action[] {
        () => {
          Globals.DataStorePirateMessages.IssueMsg(MSG.IDs.FIRST_S00_PLAYER_HAS_TOKEN, false, true);
          Globals.GUIController.ModalFadeChange(100);
          Globals.GUIController.UIHighlighters[0].StopHighlight();
        }
        }, MSG.COUNCIL, CHAR_EXPRESS.GOODY);
      Globals.SoundController.PlaySound(SOUNDS.IDS.MODAL);
      Globals.SoundController.PlaySound(SOUNDS.IDS.GRAVEYARD00 + Globals.DataStoreGeneral.CurrWorldID);  // graveyard atmosphere, switching on now that player has a token

      if (!Globals.GUI_Hud.MainPanel.activeInHierarchy) { Globals.GUI_Hud.HUDStatusToggle(); }  // force hud open and backpack showing for highlighting
      if (!open) { TogglePanel(); }
      Globals.GUI_Hud.ChangeTabGroupHUD(TABGROUP_BACKPACK);

      Globals.GUIController.ModalFadeChange(50);
      Globals.GUIController.UIHighlighters[0].StartHighlight(UIHighlighter.HighlightType.STRETCH, UIHighlighter.ArrowsType.ALL, Globals.GUI_Hud.TheBackpackRef.transform, Vector2.zero);
    }

    // Tutorial stage 1 has two one-shot steps. The first token highlights its slot, and confirming
    // summons a terrator and locks two doors. The exit modal appears once the terrator is gone,
    // there has been exactly one spawn, and HaveItemsForTutorialStage01 passes.
    if (Globals.DataStoreGeneral.TutorialStage == 1)
    {
      if (!Globals.DataStoreGeneral.TutorialFirstStage01Message07 && invItemType == Token)
      {
        Globals.DataStoreGeneral.TutorialFirstStage01Message07 = true;
        Globals.GUIController.DisplayModalInfo(Globals.DataStorePirateMessages.AddStaticParams(MSG.IDs.FIRST_S01_BLUE_TOKEN), new string[] { LANG.GENERAL.OK }, new System.Action[] {
          () => {
            Globals.DataStorePirateMessages.IssueMsg(MSG.IDs.FIRST_S01_BLUE_TOKEN, false, true);
            Globals.GUIController.ModalFadeChange(100);
            Globals.GUIController.UIHighlighters[0].StopHighlight();
            
            Globals.LevelController.TerratorSpawner.Summon(1, 1);
            Globals.DataStoreGeneral.MsgFirstSeenTerrator = true;
            Globals.LevelController.TheDoors[0].GetComponent<FixtureDoor>().TempLockDoor(true);
            Globals.LevelController.TheDoors[11].GetComponent<FixtureDoor>().TempLockDoor(true);
            
            Globals.LevelController.StartCoroutine(Globals.LevelController.TerratorSpawner.TutorialWaitForTerratorRoarToEnd());
          }
        }, MSG.COUNCIL, CHAR_EXPRESS.GOODY);
        
        if (!Globals.GUI_Hud.MainPanel.activeInHierarchy) { Globals.GUI_Hud.HUDStatusToggle(); }  // force hud open and backpack showing for highlighting
        if (!open) { TogglePanel(); }
        Globals.GUI_Hud.ChangeTabGroupHUD(TABGROUP_BACKPACK);

        Globals.GUIController.ModalFadeChange(50);
        Globals.GUIController.UIHighlighters[0].StartHighlight(UIHighlighter.HighlightType.STRETCH, UIHighlighter.ArrowsType.ALL, BackPackContainer.transform.GetChild(idx), Vector2.zero);
      }

      if (!Globals.DataStoreGeneral.TutorialFirstStage01Message11 && Globals.DataStoreGeneral.TutorialFirstStage01Message10 && !Globals.LevelController.TerratorSpawner.IsTerratorActive() &&
        Globals.DataStoreGeneral.TerratorSpawns == 1 && Globals.GUI_Backpack.HaveItemsForTutorialStage01())
      {
        Globals.DataStoreGeneral.TutorialCompletedStage = true;

        Globals.DataStoreGeneral.TutorialFirstStage01Message11 = true;
        Globals.GUIController.DisplayModalInfo(Globals.DataStorePirateMessages.AddStaticParams(MSG.IDs.FIRST_S01_EXIT_UNLOCKED), new string[] { LANG.GENERAL.OK }, new System.Action[] {
          () => {
            Globals.DataStorePirateMessages.IssueMsg(MSG.IDs.FIRST_S01_EXIT_UNLOCKED, false, true);
          }
        });
      }
    }

    // A relic handed over by the ship computer shows its name and text in a modal with a sound.
    if (invItemType == Relic && from == COLLECTIBLE_FROM_COMPUTER)
    {
      Globals.GUIController.DisplayModalInfo((Globals.GUIController.FormatBold($"<b>{Consts.RELICS.RELIC_NAME[invItemID]}</b>", 3) + $"<br><br>" + Consts.RELICS.RELIC_TEXT[invItemID]), 
        new string[] { LANG.GENERAL.OK }, new System.Action[] { () => { } }, MSG.COUNCIL, 0, 3);
      Globals.SoundController.PlaySound(SOUNDS.IDS.REVEAL07);
    }

    // These completion checks run on every successful add, so the stage can complete on the pickup
    // that meets the condition.
    if (Globals.DataStoreGeneral.TutorialStage == 0 && Globals.GUI_Backpack.GetNumItems() == 7)
    {
      Globals.DataStoreGeneral.TutorialCompletedStage = true;
    }
    if (Globals.DataStoreGeneral.TutorialStage == 1 && !Globals.LevelController.TerratorSpawner.IsTerratorActive() && Globals.DataStoreGeneral.TerratorSpawns == 1 &&
      Globals.GUI_Backpack.HaveItemsForTutorialStage01())
    {
      Globals.DataStoreGeneral.TutorialCompletedStage = true;
    }

    // For a partial fit this is the remainder; after a full add it is 0.
    return leftOver;
  }

  /// <summary>
  /// Plays the token pickup effect and raises a message chosen by how many tokens the current world
  /// now has. Counts not listed below, and itemID -1, produce no message.
  /// </summary>
  public void AddedTokenToBackPack(int itemID)
  {
    int numberGottenNow;

    if (itemID != -1)
    {
      numberGottenNow = Globals.DataStoreInventory.NumberOfTokensGot(Globals.DataStoreGeneral.CurrWorldID, false);
      Globals.LevelController.PickupTokenEfffect.StartTokenEffect(itemID);

      // Cases 2 and 3 apply only in the shop world. Case 1 there fires only if the tutorial was
      // not shown, and message IDs for case 1 and the full set are offset by the world ID.
      switch (numberGottenNow)
      {
        case 1:
          if (Globals.DataStoreGeneral.CurrWorldID != (int)WORLD.SHOP || (Globals.DataStoreGeneral.CurrWorldID == (int)WORLD.SHOP && !Globals.DataStoreGeneral.TutorialWasShown))
          {
            Globals.DataStorePirateMessages.IssueMsg(MSG.IDs.PLAYER_FIRST_BLUE_TOKEN_IN_L0 + Globals.DataStoreGeneral.CurrWorldID, false);
          }
          break;
        case 2:
          if (Globals.DataStoreGeneral.CurrWorldID == (int)WORLD.SHOP)
          {
            Globals.DataStorePirateMessages.IssueMsg(MSG.IDs.PLAYER_FIRST_BLUE_TOKEN_IN_SHOP, false);
          }
          break;
        case 3:
          if (Globals.DataStoreGeneral.CurrWorldID == (int)WORLD.SHOP)
          {
            Globals.DataStorePirateMessages.IssueMsg(MSG.IDs.PLAYER_THIRD_BLUE_TOKEN_IN_SHOP, false);
          }
          break;
        // Fires when the count reaches the per-world collectible total.
        case GLOBAL_CONST.NUM_COLLECTIBLES_PER_WORLD:
          Globals.DataStorePirateMessages.IssueMsg(MSG.IDs.PLAYER_ALL_BLUE_TOKENS_IN_L0 + Globals.DataStoreGeneral.CurrWorldID, false);
          break;
      }
    }
  }

  /// <summary>
  /// Called to hand this level's newly met unknown items to the ship. Each non-token entry gets its
  /// icon details from the matching ship object, using the relic component for relics and the ship
  /// inventory component otherwise.
  /// </summary>
  public void RefreshComputerAIUnknowns()
  {
    for (int i = 0; i < NewUnknowns.Count; i++)
    {
      if (NewUnknowns[i].ItemType != Token)
      {
        GameObject availableItemGO = Globals.ShipInventory.GetItemObject(NewUnknowns[i].ItemType, NewUnknowns[i].ItemID);

        if (NewUnknowns[i].ItemType == Relic)
        {
          Globals.DataStoreInventory.SetItemIconDetails(ItemInfoIconSpriteSource.ComputerRelicStage, NewUnknowns[i].ItemType, NewUnknowns[i].ItemID,
            availableItemGO.GetComponent<ShipRelicItem>().ItemIcon);
        }
        else
        {
          Globals.DataStoreInventory.SetItemIconDetails(ItemInfoIconSpriteSource.ComputerShipInvStage, NewUnknowns[i].ItemType, NewUnknowns[i].ItemID,
            availableItemGO.GetComponent<ShipInvItem>().ItemIcon, availableItemGO.GetComponent<ShipInvItem>().ItemName);
        }
      }
    }

    // Teleporter items are refreshed, and the queue cleared, only when something new was found or
    // the terrator-seen state changed since Init; otherwise the queue is left as it is.
    if (NewUnknowns.Count > 0 || terratorSeenFlagAtStartOfLevel != Globals.DataStoreEnemy.IsTerratorSeen())
    {
      Globals.ShipTeleporter.RefreshTeleporterItems();
      NewUnknowns.Clear();
    }
  }

  /// <summary>
  /// Rebuilds the status line as weight over maxWeight, plus the selected item's name and details
  /// when itemType is not -1.
  /// </summary>
  public void UpdateDesc(int itemType, int itemID)
  {
    descSB.Length = 0;
    descSB.Append("Backpack Weight: ");

    // The percentage picks the colour while the shown number is rounded up. Example: currWeight
    // 61.2 of 100 is 61.2%, so the second colour is used with the text 62/100.
    var percent = currWeight / maxWeight * 100;

    int actualWeight = Mathf.CeilToInt(currWeight);

    // At 80% or more the first colour applies, and from 60% the second; below 60 the number has no
    // colour tag.
    if (percent >= 80)
    {
      descSB.Append("<color=#").Append("FF2333").Append('>').Append(actualWeight).Append("</color>");
    }
    else if (percent >= 60)
    {
      descSB.Append("<color=#").Append("FF8702").Append('>').Append(actualWeight).Append("</color>");
    }
    else
    {
      descSB.Append(actualWeight);
    }

    descSB.Append('/').Append(maxWeight);

    if (itemType != -1)
    {
      descSB.Append("  Selected: ").Append(Globals.DataStoreInventory.GetItem(itemType, itemID).ItemName);

      // The picture frame shows only its name. Other ransom markers take their type text from
      // PhysObjectType instead of their own type.
      if (itemType != RansomMarker || itemID != RANSOM_MARKER.PAINT_SHOP_PICTURE_FRAME)
      {
        int textType = itemType;
        if (textType == RansomMarker)
        {
          textType = Globals.DataStoreInventory.GetItem(itemType, itemID).PhysObjectType;
        }
        descSB.Append(" (").Append(Globals.DataStoreInventory.GetItemTypeText(textType));
        // Fossils list the name of the Paint entry indexed by their FossilAnimal instead of a
        // rarity; other items show rarity unless it is -1.
        if (itemType == Fossil)
        {
          descSB.Append(", ").Append(Globals.DataStoreInventory.GetItem(Paint, Globals.DataStoreInventory.GetItem(itemType, itemID).FossilAnimal).ItemName);
        }
        else
        {
          if (Globals.DataStoreInventory.GetItem(itemType, itemID).Rarity != -1)
          {
            descSB.Append(", ").Append(ITEM_RARITY_TEXT.DESC[Globals.DataStoreInventory.GetItem(itemType, itemID).Rarity]);
          }
        }
        descSB.Append(")");
      }
    }

    DescText.SetText(descSB);
  }

  /// <summary>
  /// The open flag and the GameObject's active state change together, and IsOpen reads the flag.
  /// </summary>
  public void OpenPanel()
  {
    open = true;
    gameObject.SetActive(true);
  }

  public void ClosePanel()
  {
    open = false;
    gameObject.SetActive(false);
    Globals.GUI_Hud.ChangeTabGroupHUD(TABGROUP_MAP);
  }

  /// <summary>
  /// Opening also switches the HUD tab to the backpack; ClosePanel switches it back to the map
  /// itself.
  /// </summary>
  public void TogglePanel()
  {
    if (open)
    {
      ClosePanel();
    }
    else
    {
      OpenPanel();
      Globals.GUI_Hud.ChangeTabGroupHUD(TABGROUP_BACKPACK);
    }
  }

  /// <summary>
  /// Keyboard navigation of the grid. It acts only when exactly one navigation key is held and an
  /// item is selected.
  /// </summary>
  void Update()
  {
    // Skipped on the splash world, when time is paused unless the modal controller is active, and
    // whenever the backpack is not the focused HUD tab.
    if (Globals.DataStoreGeneral.CurrWorldID == (int)WORLD.SPLASH || (Time.timeScale == 0 && !Globals.GUI_Hud.ModalControllerActive) || Globals.GUI_Hud.TabOrderIdx != TABGROUP_BACKPACK)
    {
      return;
    }

    // A fresh key press restarts the repeat timing, so the first move happens immediately.
    if (Globals.GUIController.InputNavUI_AnyKeyDown())
    {
      keyDownStartTime = Time.time;
      autoRepeatLastTime = Time.time;
      autoRepeatDoneOne = false;
    }

    int numActive = 0;
    // A raw arrow key counts only when it has not been remapped; with the modal controller active,
    // the UI navigation input can supply the arrows too.
    bool down = (Input.GetKey(KeyCode.DownArrow) && !Globals.GUIController.IsStandardKeyRemapped.DownArrow) || ((Globals.GUI_Hud.ModalControllerActive) && Globals.GUIController.InputNavUI_GetKey(KeyCode.DownArrow));
    bool up = (Input.GetKey(KeyCode.UpArrow) && !Globals.GUIController.IsStandardKeyRemapped.UpArrow) || ((Globals.GUI_Hud.ModalControllerActive) && Globals.GUIController.InputNavUI_GetKey(KeyCode.UpArrow));
    bool left = (Input.GetKey(KeyCode.LeftArrow) && !Globals.GUIController.IsStandardKeyRemapped.LeftArrow) || ((Globals.GUI_Hud.ModalControllerActive) && Globals.GUIController.InputNavUI_GetKey(KeyCode.LeftArrow));
    bool right = (Input.GetKey(KeyCode.RightArrow) && !Globals.GUIController.IsStandardKeyRemapped.RightArrow) || ((Globals.GUI_Hud.ModalControllerActive) && Globals.GUIController.InputNavUI_GetKey(KeyCode.RightArrow));
    bool pageDown = (Input.GetKey(KeyCode.PageDown) && !Globals.GUIController.IsStandardKeyRemapped.PageDown);
    bool pageUp = (Input.GetKey(KeyCode.PageUp) && !Globals.GUIController.IsStandardKeyRemapped.PageUp);
    bool home = (Input.GetKey(KeyCode.Home) && !Globals.GUIController.IsStandardKeyRemapped.Home);
    bool end = (Input.GetKey(KeyCode.End) && !Globals.GUIController.IsStandardKeyRemapped.End);

    // Counts the held keys only when some navigation key is down; numActive must be exactly 1, so
    // chords do nothing.
    if (Globals.GUIController.InputNavUI_AnyKey())
    {
      numActive += down ? 1 : 0;
      numActive += up ? 1 : 0;
      numActive += left ? 1 : 0;
      numActive += right ? 1 : 0;
      numActive += pageDown ? 1 : 0;
      numActive += pageUp ? 1 : 0;
      numActive += home ? 1 : 0;
      numActive += end ? 1 : 0;
    }

    if (numActive == 1 && CurrItem != -1)
    {
      // Right stops at the last occupied slot, and left stops at the first, which is child
      // numSpaces.
      if (right && AutoRepeatDelay())
      {
        if (CurrItem < (lastActiveItemIdx + numSpaces))
        {
          ScrollItemIntoView(CurrItem + 1, 1);
          BackPackContainer.transform.GetChild(CurrItem + 1).GetComponent<BackPackItem>().SelectItem();
        }
      }

      if (left && AutoRepeatDelay())
      {
        if (CurrItem > numSpaces)
        {
          ScrollItemIntoView(CurrItem - 1, 0);
          BackPackContainer.transform.GetChild(CurrItem - 1).GetComponent<BackPackItem>().SelectItem();
        }
      }

      // GridDown and GridPageDown work on slot indices without the filler offset, bounded by
      // lastActiveItemIdx; numSpaces is added back for the child index. No move happens when they
      // return the current slot.
      if (down && AutoRepeatDelay())
      {
        int newIdx = Globals.GUIController.GridDown(CurrItem - numSpaces, lastActiveItemIdx, NumVisibleCols) + numSpaces;
        if (newIdx != CurrItem)
        {
          ScrollItemIntoView(newIdx, 1);
          BackPackContainer.transform.GetChild(newIdx).GetComponent<BackPackItem>().SelectItem();
        }
      }

      if (pageDown && AutoRepeatDelay())
      {
        int newIdx = Globals.GUIController.GridPageDown(CurrItem - numSpaces, lastActiveItemIdx, NumVisibleCols, NumVisibleRows) + numSpaces;
        if (newIdx != CurrItem)
        {
          ScrollItemIntoView(newIdx, 1);
          BackPackContainer.transform.GetChild(newIdx).GetComponent<BackPackItem>().SelectItem();
        }
      }

      // Up moves back one row and is ignored if that would land on a filler.
      if (up && AutoRepeatDelay())
      {
        int newIdx = CurrItem - NumVisibleCols;
        if (newIdx >= numSpaces)
        {
          ScrollItemIntoView(newIdx, 0);
          BackPackContainer.transform.GetChild(newIdx).GetComponent<BackPackItem>().SelectItem();
        }
      }

      if (pageUp && AutoRepeatDelay())
      {
        int newIdx = Globals.GUIController.GridPageUp(CurrItem - numSpaces, NumVisibleCols, NumVisibleRows) + numSpaces;
        if (newIdx != CurrItem)
        {
          ScrollItemIntoView(newIdx, 0);
          BackPackContainer.transform.GetChild(newIdx).GetComponent<BackPackItem>().SelectItem();
        }
      }

      // Home and End bypass AutoRepeatDelay, so they reselect their target on every frame the key
      // is held.
      if (home)
      {
        ScrollItemIntoView(numSpaces, 0);
        BackPackContainer.transform.GetChild(numSpaces).GetComponent<BackPackItem>().SelectItem();
      }

      if (end)
      {
        ScrollItemIntoView(lastActiveItemIdx + numSpaces, 1);
        BackPackContainer.transform.GetChild(lastActiveItemIdx + numSpaces).GetComponent<BackPackItem>().SelectItem();
      }
    }
  }

  /// <summary>
  /// dir 1 scrolls for downward or forward moves and dir 0 for upward ones, using the grid spacing
  /// and top padding to find the row.
  /// </summary>
  void ScrollItemIntoView(int item, int dir)
  {
    Globals.GUIController.GridScrollIntoView(dir, BackPackContainer.transform.GetChild(item).GetComponent<RectTransform>(), BackPackContainer.GetComponent<RectTransform>(),
      BackPackContainer.GetComponent<GridLayoutGroup>().spacing.y, BackPackContainer.GetComponent<GridLayoutGroup>().padding.top, NumVisibleRows);
  }

  /// <summary>
  /// The first call after a key press passes at once. Later calls pass only after the key has been
  /// held over 0.5 s and more than 0.1 s has passed since the last repeat, giving about ten moves a
  /// second.
  /// </summary>
  bool AutoRepeatDelay()
  {
    bool res = (!autoRepeatDoneOne || (autoRepeatDoneOne && (Time.time - keyDownStartTime) > 0.5f && (Time.time - autoRepeatLastTime) > 0.1f));
    if (res)
    {
      autoRepeatDoneOne = true;
      autoRepeatLastTime = Time.time;
    }
    return res;
  }

  /// <summary>
  /// Moves everything in the backpack into a grave. Each occupied slot adds its item and quantity
  /// to the payload, has that quantity subtracted from the current world's found total, and has its
  /// backpack count zeroed. It returns false and spawns nothing when no slot is occupied.
  /// </summary>
  public bool CreateGrave()
  {
    List<Packet.PacketData> gravePayload = new List<Packet.PacketData>();

    for (int j = 0; j < BackPackContainer.transform.childCount; j++)
    {
      if (j >= numSpaces && BackPackContainer.transform.GetChild(j).gameObject.activeSelf)
      {
        int t = BackPackContainer.transform.GetChild(j).GetComponent<BackPackItem>().ItemType;
        int i = BackPackContainer.transform.GetChild(j).GetComponent<BackPackItem>().ItemID;

        // The quantity is read before the count is zeroed, and both the payload and the negative
        // found adjustment use it.
        gravePayload.Add(new Packet.PacketData { ItemType = t, ItemID = i, Qty = Globals.DataStoreInventory.GetItem(t, i).ItemBackPackCount });
        Globals.DataStoreInventory.GetItem(t, i).AddWorldFound(Globals.DataStoreGeneral.CurrWorldID, -Globals.DataStoreInventory.GetItem(t, i).ItemBackPackCount);
        Globals.DataStoreInventory.GetItem(t, i).ItemBackPackCount = 0;
      }
    }

    if (gravePayload.Count == 0)
    {
      return false;
    }

    // A non-zero point outside a puzzle door takes priority. Otherwise the position where the
    // player was eaten is used if set, or else the current position.
    Vector2 tryPuzzleDoor = Globals.Blocks.GetPuzzleDoorOutside(Globals.PlayerController.PlayerInfo.CurrBlockX, Globals.PlayerController.PlayerInfo.CurrBlockY);
    Vector2 pos;
    if (tryPuzzleDoor == Vector2.zero)
    {
      if (Globals.PlayerController.PlayerInfo.PosWhenEaten == Vector2.zero)
      {
        // Truncates and adds 0.5 to centre on the block, so (12.8, 4.3) becomes (12.5, 4.5).
        pos = new Vector2((int)Globals.PlayerController.transform.position.x + 0.5f, (int)Globals.PlayerController.transform.position.y + 0.5f);
      }
      else
      {
        pos = new Vector2((int)Globals.PlayerController.PlayerInfo.PosWhenEaten.x + 0.5f, (int)Globals.PlayerController.PlayerInfo.PosWhenEaten.y + 0.5f);
      }
    }
    else
    {
      pos = tryPuzzleDoor;
    }

    // The chosen spot is only a starting point; GetNewGravePos decides the final position before
    // spawning.
    pos = Globals.PhysObjectController.GetNewGravePos(pos);

    Globals.PhysObjectController.SpawnObject(pos, FossilPhysObject.PhysObjectType_Grave, gravePayload, 0, true, FossilPhysObject.GRAVE_NOTWORTHY);

    return true;
  }

  /// <summary>
  /// Returns startPos unless the column there is mostly liquid. In that case it returns the centre
  /// of an empty block in the nearest dry column to one side, at or past the first non-liquid row.
  /// </summary>
  public Vector2 GetSpawnSpotOutsideLiquid(Vector2 startPos)
  {
    Vector2 newPos = startPos;

    int numLiquidSpots = 0;
    // Checks up to seven rows, three either side of startPos.y, clamped to the level height. More
    // than two liquid cells counts as having dropped into water.
    int yStart = Mathf.Max(0, (int)startPos.y - 3);
    int yEnd = Mathf.Min(Globals.LevelController.CurrInfo.levelSizeHeight - 1, (int)startPos.y + 3);
    for (int i = yStart; i <= yEnd; i++)
    {
      if (Globals.Blocks.IsLiquid((int)startPos.x, i))
      {
        numLiquidSpots++;
      }
    }

    if (numLiquidSpots > 2)  // player will have dropped in water, find a spot to displace back to
    {
      int displaceTo_x = -1;
      int displaceTo_x2 = -1;
      int displaceIncrement = 0;
      // Widens the search one block at a time until both a left and a right column are found whose
      // block at startPos.y is not liquid.
      while (displaceTo_x == -1 || displaceTo_x2 == -1)
      {
        displaceIncrement++;
        if (displaceTo_x == -1)
        {
          if ((!Globals.Blocks.IsLiquid((int)startPos.x - displaceIncrement, (int)startPos.y)))
          {
            displaceTo_x = (int)startPos.x - displaceIncrement;
          }
        }
        if (displaceTo_x2 == -1)
        {
          if ((!Globals.Blocks.IsLiquid((int)startPos.x + displaceIncrement, (int)startPos.y)))
          {
            displaceTo_x2 = (int)startPos.x + displaceIncrement;
          }
        }
      }
      // From the start row toward levelSizeHeight, once a non-liquid cell is met in the start
      // column, the first row where the left column is empty wins, then the right.
      bool foundEmptyblockAfterLiquid = false;
      for (int i = (int)startPos.y; i < Globals.LevelController.CurrInfo.levelSizeHeight; i++)
      {
        if (!Globals.Blocks.IsLiquid((int)startPos.x, i))
        {
          foundEmptyblockAfterLiquid = true;
        }
        if (foundEmptyblockAfterLiquid)
        {
          if (Globals.Blocks.IsEmpty(displaceTo_x, i))
          {
            newPos = new Vector2(displaceTo_x + GLOBAL_CONST.BLOCK_MID, i + GLOBAL_CONST.BLOCK_MID);
            break;
          }
          else if (Globals.Blocks.IsEmpty(displaceTo_x2, i))
          {
            newPos = new Vector2(displaceTo_x2 + GLOBAL_CONST.BLOCK_MID, i + GLOBAL_CONST.BLOCK_MID);
            break;
          }
        }
      }
    }

    // If no empty block is found, startPos is returned unchanged.
    return newPos;
  }

  /// <summary>
  /// Toggles highlighting on the selected slot only; nothing happens when no item is selected.
  /// </summary>
  public void HighLightGroup(bool highlight)
  {
    if (CurrItem != -1)
    {
      BackPackContainer.transform.GetChild(CurrItem).GetComponent<BackPackItem>().HighLight(highlight);
    }
  }
}
