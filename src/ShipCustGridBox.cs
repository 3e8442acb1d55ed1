/*
 * Runs one grid of item cells on the ship customisation screen. Start points each cell's icon at
 * its sprite in the main atlas. While the box has focus and nothing else blocks input, Update
 * moves the selection over a four-column layout with the arrow keys and jumps with Home and End.
 * The cells are the children of GridBoxContainer, and child i shows inventory item i, so a child's
 * sibling index is also the item index kept in CurrItem. The cell's own SelectItem does the
 * selecting and updates CurrItem. The Item* methods recolour, lock or unlock a cell and keep its
 * inventory flag and materials dot in step.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ShipCustGridBox : MonoBehaviour, IPointerClickHandler
{
	public int GridBoxType;
	/// <summary>
	/// Tab group passed to ChangeTabGroup when the box or one of its cells is clicked.
	/// </summary>
	public int GridBoxTabGroup;
	/// <summary>
	/// Inventory category whose items map one-to-one, by index, onto the container's children.
	/// </summary>
	public int InventoryType;
	public GameObject GridBoxContainer;
	/// <summary>
	/// One highlight object shared by all cells; SelectItem reparents it under whichever cell is
	/// selected.
	/// </summary>
	public GameObject SelectedItemOverlay;

	/// <summary>
	/// Sibling index of the selected cell, or -1 before any selection; SetFocus turns -1 into 0.
	/// </summary>
	public int CurrItem = -1;
	public bool hasFocus = false;

	/// <summary>
	/// Time the current navigation key went down; AutoRepeatDelay uses it with the two fields below
	/// to pace held-key repeats.
	/// </summary>
	private float keyDownStartTime = -1.0f;
	private float autoRepeatLastTime = -1.0f;
	private bool autoRepeatDoneOne = false;

	/// <summary>
	/// While set, Update ignores all input until the right arrow is released, and also skips the
	/// frame on which the release is seen.
	/// </summary>
	public bool NeedRightKeyUpFirst = false;
	
	
	
	public void OnPointerClick(PointerEventData eventData)
	{
		if (eventData.button == PointerEventData.InputButton.Left)
		{
			Globals.ShipCustomize.ChangeTabGroup(GridBoxTabGroup);
		}
	}
	
	public void Start()
	{
		int i;
		Rect UVRect;
		int IconID;
		
		// Assumes the container has at least as many children as the inventory has items.
		for (i = 0; i < Globals.DataStoreInventory.GetItemsCount(InventoryType); i ++)
		{
			UVRect = GridBoxContainer.transform.GetChild(i).GetComponent<ShipCustGridBoxItem>().Icon.uvRect;
			IconID = Globals.DataStoreInventory.GetItem(InventoryType, i).IconSprite;

			// Column is the fractional part of IconID / atlas width, times that width, which is
			// IconID modulo the width. For example, an atlas 16 sprites wide and IconID 35 give
			// 2.1875, then 0.1875, then column 3. Each column step is one cell including its
			// border, and one pixel is added to step past the border.
			UVRect.x = Consts.SPRITES.ATLAS_ONE_UV_UNIT_INC_BORDER[(int) Consts.SPRITES.SPRITE_ATL_INDEX.MAIN] *
				(float)(((float)IconID / (float)Consts.SPRITES.ATLAS_SIZE_IN_SPRITES[(int) Consts.SPRITES.SPRITE_ATL_INDEX.MAIN]) % 1.0f * (float)Consts.SPRITES.ATLAS_SIZE_IN_SPRITES[(int) Consts.SPRITES.SPRITE_ATL_INDEX.MAIN]) +
				Consts.SPRITES.ATLAS_ONE_PIXEL_UV_SIZE[(int) Consts.SPRITES.SPRITE_ATL_INDEX.MAIN];
			// Row is the whole part of the same quotient, so the example above gives row 2.
			UVRect.y = Consts.SPRITES.ATLAS_ONE_UV_UNIT_INC_BORDER[(int) Consts.SPRITES.SPRITE_ATL_INDEX.MAIN] *
				(int) (IconID / Consts.SPRITES.ATLAS_SIZE_IN_SPRITES[(int) Consts.SPRITES.SPRITE_ATL_INDEX.MAIN]) +
				Consts.SPRITES.ATLAS_ONE_PIXEL_UV_SIZE[(int) Consts.SPRITES.SPRITE_ATL_INDEX.MAIN];
			// The size leaves out the border, so sampling stays inside the sprite cell.
			UVRect.width = Consts.SPRITES.ATLAS_ONE_UV_UNIT[(int) Consts.SPRITES.SPRITE_ATL_INDEX.MAIN];
			UVRect.height = Consts.SPRITES.ATLAS_ONE_UV_UNIT[(int) Consts.SPRITES.SPRITE_ATL_INDEX.MAIN];

			// uvRect is a struct, so the edited copy has to be assigned back to take effect.
			GridBoxContainer.transform.GetChild(i).GetComponent<ShipCustGridBoxItem>().Icon.uvRect = UVRect;
		}
	}

	private void Update()
	{
		// Input is ignored while the game is paused, a GUI panel is open, the customise screen is
		// disabled or this box lacks focus.
		if (Time.timeScale == 0)
		{
			return;
		}

		if (Globals.GUIController.GUI_PanelOpen)
		{
			return;
		}

		if (!Globals.ShipCustomize.enabled)
		{
			return;
		}

		if (!hasFocus)
		{
			return;
		}

		if (NeedRightKeyUpFirst)
		{
			if (Input.GetKey(KeyCode.RightArrow))
			{
				return;
			}
			else
			{
				NeedRightKeyUpFirst = false;
				// The release frame is skipped too, so the key-up is not acted on as navigation.
				if (Input.GetKeyUp(KeyCode.RightArrow))
				{
					return;
				}
			}
		}
		
		// A keyboard click triggers the info panel's build button, separately from the navigation
		// below.
		if (Globals.GUIController.KeyBoardMouseClick())
		{
			Globals.ShipCustomize.InfoBuildButton.GetComponent<ShipCustInfoBuildButton>().BuildItem();
		}
		
		// A fresh navigation press restarts the repeat timing, so its first move happens at once.
		if (Globals.GUIController.InputNavUI_AnyKeyDown())
		{
			keyDownStartTime = Time.time;
			autoRepeatLastTime = Time.time;
			autoRepeatDoneOne = false;
		}

		int keyCnt = 0;
		if (Input.anyKey)
		{
		 	keyCnt += Input.GetKey(KeyCode.W) ? 1 : 0;
		 	keyCnt += Input.GetKey(KeyCode.S) ? 1 : 0;
		 	keyCnt += Input.GetKey(KeyCode.UpArrow) ? 1 : 0;
		 	keyCnt += Input.GetKey(KeyCode.DownArrow) ? 1 : 0;
		 	keyCnt += Input.GetKey(KeyCode.LeftArrow) ? 1 : 0;
		 	keyCnt += Input.GetKey(KeyCode.A) ? 1 : 0;
		 	keyCnt += Input.GetKey(KeyCode.RightArrow) ? 1 : 0;
		 	keyCnt += Input.GetKey(KeyCode.D) ? 1 : 0;
		 	keyCnt += Input.GetKey(KeyCode.Home) ? 1 : 0;
		 	keyCnt += Input.GetKey(KeyCode.End) ? 1 : 0;
		}
		
		keyCnt += Globals.GUIController.InputNavUI_GetKey(KeyCode.LeftArrow, true, true) ? 1 : 0;
		keyCnt += Globals.GUIController.InputNavUI_GetKey(KeyCode.RightArrow, true, true) ? 1 : 0;
		keyCnt += Globals.GUIController.InputNavUI_GetKey(KeyCode.UpArrow, true, true) ? 1 : 0;
		keyCnt += Globals.GUIController.InputNavUI_GetKey(KeyCode.DownArrow, true, true) ? 1 : 0;

		if (keyCnt == 1)		//only act on one key down
		{
			// Because of &&, AutoRepeatDelay is called only for a direction whose key is active,
			// so idle directions do not use up the repeat slot.
			if (Globals.GUIController.InputNavUI_GetKey(KeyCode.RightArrow, false, true) && AutoRepeatDelay())
			{
				// Moves stop at the ends of the grid and do not wrap.
				if (CurrItem + 1 < GridBoxContainer.transform.childCount)
				{
					GridBoxContainer.transform.GetChild(CurrItem + 1).GetComponent<ShipCustGridBoxItem>().SelectItem();
				}
			}

			if (Globals.GUIController.InputNavUI_GetKey(KeyCode.LeftArrow, false, true) && AutoRepeatDelay())
			{
				if (CurrItem > 0)
				{
					GridBoxContainer.transform.GetChild(CurrItem - 1).GetComponent<ShipCustGridBoxItem>().SelectItem();
				}
			}
			
			if (Globals.GUIController.InputNavUI_GetKey(KeyCode.DownArrow, false, true) && AutoRepeatDelay())
			{
				// The grid is four columns wide. diff is how many cells the last row holds, 4 when
				// it is full; 10 items give rowCount 3 and diff 4 - (12 - 10) = 2.
				int rowNum = ((CurrItem) / 4);
				int rowCount = Mathf.CeilToInt(((float) GridBoxContainer.transform.childCount) / 4.0f);
				int diff = 4 - (rowCount * 4 - GridBoxContainer.transform.childCount);
		
				int rowItem  = (CurrItem) % 4;
				
				// Nothing happens on the last row.
				if (rowNum < rowCount - 1)
				{
					// two cases, last but one row and last row.
					int newItem = -1;
					// Moving into a partial last row maps the four columns onto its fewer cells.
					// With 10 items, columns 0-1 of row 1 go to item 8 and columns 2-3 go to item
					// 9. With one cell, every column goes to it. Any other move is straight down
					// by four.
					if (rowNum + 1 == rowCount - 1 && diff != 4)
					{
						switch (diff)
						{
							case 1:
								newItem = GridBoxContainer.transform.childCount - 1;
								break;
							
							case 2:
								if (rowItem == 0 || rowItem == 1)
								{
									newItem = GridBoxContainer.transform.childCount - 2;
								}
								else
								{
									newItem = GridBoxContainer.transform.childCount - 1;
								}
								break;

							case 3:
								if (rowItem == 0)
								{
									newItem = GridBoxContainer.transform.childCount - 3;
								}
								else if (rowItem == 1 || rowItem == 2)
								{
									newItem = GridBoxContainer.transform.childCount - 2;
								}
								else
								{
									newItem = GridBoxContainer.transform.childCount - 1;
								}
								break;
						}
					}
					else
					{
						newItem = CurrItem + 4;
					}
					
					GridBoxContainer.transform.GetChild(newItem).GetComponent<ShipCustGridBoxItem>().SelectItem();
				}
			}

			if (Globals.GUIController.InputNavUI_GetKey(KeyCode.UpArrow, false, true) && AutoRepeatDelay())
			{
				int rowNum = ((CurrItem) / 4);
				int rowCount = Mathf.CeilToInt(((float) GridBoxContainer.transform.childCount) / 4.0f);
				int diff = 4 - (rowCount * 4 - GridBoxContainer.transform.childCount);
		
				int rowItem  = (CurrItem) % 4;
				
				// Only cells with a row above them can move up.
				if (CurrItem - 4 >= 0)
				{
					// two cases, last but one row and last row.
					int newItem = -1;
					// From a partial last row the target is picked by column. With 10 items (diff
					// 2), item 8 goes to 5 and item 9 to 6. With 11 items (diff 3), items 8, 9 and
					// 10 go to 4, 5 and 7.
					if (rowNum == rowCount - 1 && diff != 4)
					{
						switch (diff)
						{
							case 1:
								newItem = GridBoxContainer.transform.childCount - 4;
								break;
							
							case 2:
								if (rowItem == 0)
								{
									newItem = GridBoxContainer.transform.childCount - 5;
								}
								else
								{
									newItem = GridBoxContainer.transform.childCount - 4;
								}
								break;

							case 3:
								if (rowItem == 0)
								{
									newItem = GridBoxContainer.transform.childCount - 7;
								}
								else if (rowItem == 1)
								{
									newItem = GridBoxContainer.transform.childCount - 6;
								}
								else
								{
									newItem = GridBoxContainer.transform.childCount - 4;
								}
								break;
						}
					}
					else
					{
						newItem = CurrItem - 4;
					}
					
					GridBoxContainer.transform.GetChild(newItem).GetComponent<ShipCustGridBoxItem>().SelectItem();
				}
			}

			// Home and End skip AutoRepeatDelay.
			if (Globals.GUIController.InputNavUI_GetKey(KeyCode.Home, false, true))
			{
				GridBoxContainer.transform.GetChild(0).GetComponent<ShipCustGridBoxItem>().SelectItem();
			}

			if (Globals.GUIController.InputNavUI_GetKey(KeyCode.End, false, true))
			{
				GridBoxContainer.transform.GetChild(GridBoxContainer.transform.childCount - 1).GetComponent<ShipCustGridBoxItem>().SelectItem();
			}
		}
	}

	/// <summary>
	/// Returns true for the first call after a navigation key goes down. While the key is held, it
	/// returns true again only once 0.5 s have passed since the press and 0.1 s since the last true
	/// result, and each true result stamps autoRepeatLastTime. Held from t=0, that gives a move at
	/// 0, nothing until just after 0.5, then about one every 0.1 s.
	/// </summary>
	private bool AutoRepeatDelay()
	{
		bool result = false;
		
		if (!autoRepeatDoneOne || (autoRepeatDoneOne && 
				(Time.time - keyDownStartTime > 0.5f) &&
				(Time.time - autoRepeatLastTime > 0.1f)))
		{
			autoRepeatDoneOne = true; 
			autoRepeatLastTime = Time.time;
			
			result = true;
		}
		return result;
	}
	
	/// <summary>
	/// Gaining focus selects the remembered cell, or the first one if there is none. Losing focus
	/// deselects it but keeps CurrItem, so the same cell is selected next time.
	/// </summary>
	public void SetFocus(bool gotFocus)
	{
		hasFocus = gotFocus;
		if (gotFocus)
		{
			if (CurrItem == -1)
			{
				CurrItem = 0;		
			}
			GridBoxContainer.transform.GetChild(CurrItem).GetComponent<ShipCustGridBoxItem>().SelectItem();
		}
		else
		{
			GridBoxContainer.transform.GetChild(CurrItem).GetComponent<ShipCustGridBoxItem>().DeSelectItem();
		}
	}
	
	/// <summary>
	/// Restores the full icon colour and refreshes the info panel for this item. Each Item* method
	/// ends by recomputing the materials dot.
	/// </summary>
	public void ItemEnable(int i)
	{
		GridBoxContainer.transform.GetChild(i).GetComponent<ShipCustGridBoxItem>().Icon.color = Color.white;
		Globals.ShipCustomize.UpdateItemInfo(InventoryType, i);
		
		SetGotAllItemsDot(i);
	}
	
	public void ItemDisable(int i)
	{
		GridBoxContainer.transform.GetChild(i).GetComponent<ShipCustGridBoxItem>().Icon.color = Globals.ShipCustomize.DisabledItemColGrid;
		
		SetGotAllItemsDot(i);
	}
	
	/// <summary>
	/// Lock state is written both to the cell's icon and to the inventory item's ItemLocked flag.
	/// </summary>
	public void ItemLock(int i)
	{
		GridBoxContainer.transform.GetChild(i).GetComponent<ShipCustGridBoxItem>().LockIcon.SetActive(true);
		Globals.DataStoreInventory.GetItem(InventoryType, i).ItemLocked = true;
		
		SetGotAllItemsDot(i);
	}

	/// <summary>
	/// Unlocking also plays the lock-break animation.
	/// </summary>
	public void ItemUnlock(int i)
	{
		GridBoxContainer.transform.GetChild(i).GetComponent<ShipCustGridBoxItem>().LockIcon.SetActive(false);
		GridBoxContainer.transform.GetChild(i).GetComponent<ShipCustGridBoxItem>().LockIconBreak.StartAnim(null);
		Globals.DataStoreInventory.GetItem(InventoryType, i).ItemLocked = false;
		
		SetGotAllItemsDot(i);
	}

	/// <summary>
	/// The dot is shown only when GotAllBuildMats succeeds and none of the item is held yet
	/// (ItemInvCount &lt;= 0); in every other case it is hidden.
	/// </summary>
	public void SetGotAllItemsDot(int i)
	{
		if (Globals.DataStoreInventory.GotAllBuildMats(InventoryType, i, true))
		{
			if (Globals.DataStoreInventory.GetItem(InventoryType, i).ItemInvCount <= 0)
			{
				GridBoxContainer.transform.GetChild(i).GetComponent<ShipCustGridBoxItem>().GotAllMaterials.SetActive(true);
			    return;
			}
			else
			{
				GridBoxContainer.transform.GetChild(i).GetComponent<ShipCustGridBoxItem>().GotAllMaterials.SetActive(false);
				return;
			}
		}
		
		GridBoxContainer.transform.GetChild(i).GetComponent<ShipCustGridBoxItem>().GotAllMaterials.SetActive(false);
	}
	
}
