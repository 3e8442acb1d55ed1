/*
 * Keeps the game's item inventory as a list indexed by item type, where each entry holds an Items
 * list indexed by item ID, and provides operations on that data. AddItem registers items so that
 * each ItemID equals the item's position in its list, and it links every material to the item it
 * helps build. EmptyBackPack moves backpack counts into ship counts, credits pirate ransom groups
 * in Globals.DataStorePirateList and refreshes slots through Globals.ShipInventory. InventLoadData
 * and SaveData read and write the same per-game rows and per-world found counts through
 * Globals.DataStoreDB, and both clear isDirty. The rest formats icons, counts tokens, scales
 * pickups by difficulty, exposes device stats and uploads a pipe-delimited stats string.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using TMPro;

public partial class DataStoreInventory : MonoBehaviour
{
	/// <summary> 
	/// Adds an item to the inventory.  
	/// <param name="item">The inventory item to add.</param>
	/// </summary>
	private void AddItem(InventoryItem item)
	{
		// Type 24 items, type 20 items and consumables do not use an atlas slot. Every other item
		// takes the next sequential slot, and the post-increment advances the counter. For
		// example, if nextIconSprite is 7, this item gets 7 and the next qualifying item gets 8.
		if (item.ItemType != 24 && item.ItemType != 20 && !item.Consumable)
		{
			item.IconSprite = nextIconSprite++;
		}

		// Any IncludedInBuilding list already on the item is replaced, so back-links are only ever
		// added by the material loop below.
		item.IncludedInBuilding = new List<buildData>();
		if (item.ItemMaterials != null)
		{
			for (int i = 0; i < item.ItemMaterials.Count; i++)
			{
				// Each material must already be registered at its type and ID, or this index
				// throws. buildID is read before the Add below, so it equals the index the new
				// item receives. Moving this loop after the Add would make every back-link one
				// position too high.
				Inventory[item.ItemMaterials[i].itemType].Items[item.ItemMaterials[i].itemID].IncludedInBuilding.Add(new buildData
				{
					buildType = item.ItemType,
					buildID = Inventory[item.ItemType].Items.Count,
					buildNeededQty = item.ItemMaterials[i].itemQty
				});
			}
		}
		// The new item's ItemID is set to its list position, so GetItem(type, item.ItemID) returns
		// this item. For example, if the type already holds 4 items, the new one becomes index 4.
		Inventory[item.ItemType].Items.Add(item);
		int newItemIdx = Inventory[item.ItemType].Items.Count - 1;
		Inventory[item.ItemType].Items[newItemIdx].ItemID = newItemIdx;
	}

	/// <summary> 
	/// Removes the new item flags. 
	/// </summary>
	public void RemoveNewItemFlags()
	{
		// Only items whose NewItems value is exactly 1 are cleared. Items in types that
		// IsTypeDisplayedInInv rejects, and items with any other NewItems value, keep their flag.
		for (int i = 0; i < Inventory.Count; i++)
		{
			// only remove flags for items shown in inv
			if (IsTypeDisplayedInInv(i))
			{
				for (int j = 0; j < Inventory[i].Items.Count; j++)
				{
					if (Inventory[i].Items[j].NewItems != 1)
					{
						continue;
					}
					// The ship slot's quantity effect is cleared before the flag is reset.
					Globals.ShipInventory.ClearQtyEffect(i, j, true);
					Inventory[i].Items[j].NewItems = 0;
				}
			}
		}
	}

	/// <summary>
	/// <param name="planet">The planet to check for tokens to see how many have been gathered.</param>
	/// Returns the number of tokens picked up on a given planet.
	/// </summary>
	public int NumberOfTokensGot(int planet, bool onlyOnShip)
	{
		// Counts token items, not quantities. The scan starts at the planet's first token in type
		// 29 and stops at the first item whose ItemDistribution lacks the planet's bit, so each
		// planet's tokens must sit in one contiguous run.
		int tokensGot = 0;
		for (int i = Consts.INVENT.ITEM_NAMES.TELEPORTER_TOKENS.FIRST_TOKEN[planet]; i < Inventory[29].Items.Count; i++)
		{
			if (!Utils.IsBitSet(Inventory[29].Items[i].ItemDistribution, planet))
			{
				break;
			}

			// Because of operator precedence, a positive ship count always counts. A backpack
			// count counts only when onlyOnShip is false.
			if ((onlyOnShip == false && Inventory[29].Items[i].ItemBackPackCount > 0) || Inventory[29].Items[i].ItemInvCount > 0)
			{
				tokensGot++;
			}
		}
		return tokensGot;
	}
	/// <summary> 
	/// <param name="t">The type to check for display for.</param>
	/// Returns whether or not an inventory type is displayed in the ship's inventory.
	/// </summary>
	public bool IsTypeDisplayedInInv(int t)
	{
		// Only types 2, 3, 4, 8, 9, 17, 29 and 30 are displayed. Any other type returns false.
		if (t != 2 && t != 17 && t != 8 && t != 9 && t != 4 && t != 3 && t != 29 && t != 30)
		{
			return false;
		}
		return true;
	}

	public bool IsUnknown(int t, int i)
	{
		// An item is unknown when it is neither known nor seen by the player. A type 29 item is
		// also unknown whenever its ship count is zero, even if it has been seen.
		bool unknown = !Inventory[t].Items[i].ItemKnown && !Inventory[t].Items[i].PlayerSeen;
		if (t == 29 && Inventory[t].Items[i].ItemInvCount == 0)
		{
			unknown = true;
		}
		return unknown;
	}

	public bool IsRansomed(int t, int i)
	{
		bool ransomed = false;
		bool stillNeeded = true;
		int ransomItemType = t;
		int ransomItemID = i;
		// For a fossil part (type 3), the check moves to its animal in type 20. If the part's own
		// ship count already covers the group's remaining quantity, the part is not reported as
		// ransomed. For example, with 5 needed and 3 given, 2 remain, so a part count of 2 returns
		// false.
		if (ransomItemType == 3)
		{
			// fossil parts are ransomed through their fossil animal, so check that instead.
			ransomItemType = 20;
			ransomItemID = Inventory[t].Items[i].FossilAnimal;
			if (Inventory[ransomItemType].Items[ransomItemID].PirateListGroup != -1)
			{
				int remainingQty = Globals.DataStorePirateList.GetGroup(Inventory[ransomItemType].Items[ransomItemID].PirateListGroup).NeededQty
					- Globals.DataStorePirateList.GetGroup(Inventory[ransomItemType].Items[ransomItemID].PirateListGroup).GivenQty;
				if (Inventory[t].Items[i].ItemInvCount >= remainingQty)
				{
					stillNeeded = false;
				}
			}
		}
		// A PirateListGroup of -1 means the item has no group. Otherwise the item counts as
		// ransomed while the group's given quantity differs from its needed quantity.
		if (stillNeeded && Inventory[ransomItemType].Items[ransomItemID].PirateListGroup != -1
			&& Globals.DataStorePirateList.GetGroup(Inventory[ransomItemType].Items[ransomItemID].PirateListGroup).NeededQty
			!= Globals.DataStorePirateList.GetGroup(Inventory[ransomItemType].Items[ransomItemID].PirateListGroup).GivenQty)
		{
			ransomed = true;
		}
		return ransomed;
	}

	/// <summary>
	/// type selects the placeholder texture for an unknown item. Only the values 0 to 3 are
	/// handled; any other value leaves the previous texture and color in place.
	/// </summary>
	public void SetItemIconDetails(int type, int t, int i, RawImage theIcon, TextMeshProUGUI theText = null, GameObject ransomMarker = null, Image backGradient = null)
	{
		Rect uvRect = theIcon.uvRect;
		string text;
		if (IsUnknown(t, i))
		{
			text = "";
			switch (type)
			{
			case 0:
				theIcon.texture = Globals.GUIController.UnknownIconOffsetBottom;
				theIcon.color = Globals.GUIController.GreenDisabledColor2;
				break;
			case 2:
				theIcon.texture = Globals.GUIController.UnknownIconOffsetToken;
				theIcon.color = Globals.GUIController.GreenDisabledColor2;
				break;
			case 1:
				theIcon.texture = Globals.GUIController.UnknownIconOffsetInv;
				theIcon.color = Globals.GUIController.GreenColor;
				break;
			case 3:
				theIcon.texture = Globals.GUIController.UnknownIconOffsetCenter;
				theIcon.color = Globals.GUIController.GreenColor;
				break;
			}
			// The placeholder is a standalone texture, so the whole image is shown instead of one
			// atlas cell.
			uvRect.x = 0f;
			uvRect.y = 0f;
			uvRect.width = 1f;
			uvRect.height = 1f;
			if (ransomMarker != null)
			{
				SetItemBackGradient(t, i, ransomMarker, backGradient, false);
			}
		}
		else
		{
			text = GetItem(t, i).ItemName;

			theIcon.texture = Globals.GUIController.IconAtlas;
			theIcon.color = Color.white;
			// The column is IconSprite mod the atlas width, computed as the fractional part of the
			// division times the width, and the row is the truncated quotient. Each is scaled by
			// the cell size including its border, then offset by one pixel. For example, with a
			// width of 16 and sprite 35, 35/16 is 2.1875, which gives column 3 and row 2.
			uvRect.x = Consts.SPRITES.ATLAS_ONE_UV_UNIT_INC_BORDER[3] * (((float)GetItem(t, i).IconSprite / (float)Consts.SPRITES.ATLAS_SIZE_IN_SPRITES[3]) % 1f * (float)Consts.SPRITES.ATLAS_SIZE_IN_SPRITES[3]) + Consts.SPRITES.ATLAS_ONE_PIXEL_UV_SIZE[3];
			uvRect.y = Consts.SPRITES.ATLAS_ONE_UV_UNIT_INC_BORDER[3] * (int)((float)GetItem(t, i).IconSprite / (float)Consts.SPRITES.ATLAS_SIZE_IN_SPRITES[3]) + Consts.SPRITES.ATLAS_ONE_PIXEL_UV_SIZE[3];
			uvRect.width = Consts.SPRITES.ATLAS_ONE_UV_UNIT[3];
			uvRect.height = Consts.SPRITES.ATLAS_ONE_UV_UNIT[3];
			if (ransomMarker != null)
			{
				SetItemBackGradient(t, i, ransomMarker, backGradient, false);
			}
		}

		// Relic items (type 30) also toggle the grey overlay on their ship slot. This needs
		// Globals.ShipInventory to return an object for that item with a ShipRelicItem component.
		if (t == 30)
		{
			if (IsUnknown(t, i))
			{
				Globals.ShipInventory.GetItemObject(t, i).GetComponent<ShipRelicItem>().GreyOutMain.SetActive(true);
			}
			else
			{
				Globals.ShipInventory.GetItemObject(t, i).GetComponent<ShipRelicItem>().GreyOutMain.SetActive(false);
			}
		}

		if (theText != null)
		{
			theText.text = text;

			// Type 2 item 25 alone uses a character spacing of 1; every other label uses 4.
			if (t == 2 && i == 25)
			{
				theText.characterSpacing = 1f;
			}
			else
			{
				theText.characterSpacing = 4f;
			}
		}
		// Rect is a struct, so uvRect is a copy. Without this assignment every UV change made
		// above would be lost.
		theIcon.uvRect = uvRect;
	}

	public void EmptyBackPack()
	{
		// Holds, for each fossil animal, the lowest ship count among its parts. int.MaxValue marks
		// an animal with no part visited.
		int[] minFossilPartCounts = new int[Inventory[20].Items.Count];
		for (int i = 0; i < minFossilPartCounts.Length; i++)
		{
			minFossilPartCounts[i] = int.MaxValue;
		}
		// The first tab and tab group 1 are selected, and every animal's quantity effect is
		// cleared, before any counts change.
		Globals.ShipInventory.TabButtons[0].SelectTab();
		Globals.ShipInventory.ChangeTabGroup(1);
		for (int j = 0; j < Inventory[20].Items.Count; j++)
		{
			Globals.ShipInventory.ClearQtyEffect(20, j, true);
		}
		for (int k = 0; k < Inventory.Count; k++)
		{
			if (!IsTypeDisplayedInInv(k))
			{
				continue;
			}
			for (int l = 0; l < Inventory[k].Items.Count; l++)
			{
				// A fossil part takes its ransom state from its animal's count. The final loop
				// sets that count to GivenQty minus NeededQty, which is negative while a ransom is
				// still owed.
				int itemInvCount = Inventory[k].Items[l].ItemInvCount;
				if (k == 3)
				{
					itemInvCount = Inventory[20].Items[Inventory[k].Items[l].FossilAnimal].ItemInvCount;
				}
				if (itemInvCount < 0)
				{
					Inventory[k].Items[l].WasItemNeededForRansomBeforeTeleport = true;
				}
				else
				{
					Inventory[k].Items[l].WasItemNeededForRansomBeforeTeleport = false;
				}
				// Type 17 item 5 turns its backpack count into energy and is flagged as new. After
				// that, any type 17 item with a nonzero backpack count whose PhysObjectType is not
				// 2 is skipped entirely, so its quantity effect is not cleared and its count is
				// not moved.
				if (Inventory[k].Items[l].ItemBackPackCount != 0 && k == 17)
				{
					if (l == 5)
					{
						Globals.DataStoreGeneral.AddEnergyNoUpdate(Inventory[k].Items[l].ItemBackPackCount);
						Inventory[k].Items[l].ItemBackPackCount = 0;
						Inventory[k].Items[l].NewItems = 1;
					}
					if (Inventory[k].Items[l].PhysObjectType != 2)
					{
						continue;
					}
				}
				Globals.ShipInventory.ClearQtyEffect(k, l, true);
				if (Inventory[k].Items[l].ItemBackPackCount != 0)
				{
					// The full backpack count is added to the ship count. For items in a pirate
					// group other than fossil parts, the same amount is also credited to GivenQty,
					// capped at NeededQty. For example, with 10 needed and 6 given, a backpack
					// count of 5 sets given to 10, while a count of 3 sets it to 9. The ship count
					// itself is not reduced.
					Inventory[k].Items[l].ItemInvCount += Inventory[k].Items[l].ItemBackPackCount;
					if (k != 3 && Inventory[k].Items[l].PirateListGroup != -1)
					{
						int remainingQty = Globals.DataStorePirateList.GetGroup(Inventory[k].Items[l].PirateListGroup).NeededQty - Globals.DataStorePirateList.GetGroup(Inventory[k].Items[l].PirateListGroup).GivenQty;
						if (remainingQty > 0)
						{
							if (remainingQty > Inventory[k].Items[l].ItemBackPackCount)
							{
								Globals.DataStorePirateList.GetGroup(Inventory[k].Items[l].PirateListGroup).GivenQty += Inventory[k].Items[l].ItemBackPackCount;
							}
							else
							{
								Globals.DataStorePirateList.GetGroup(Inventory[k].Items[l].PirateListGroup).GivenQty = Globals.DataStorePirateList.GetGroup(Inventory[k].Items[l].PirateListGroup).NeededQty;
							}
						}
					}
					// Keeps the amount brought back on this trip and flags the item as new before
					// the backpack count is zeroed.
					Inventory[k].Items[l].ItemAmtFromLastPlanet = Inventory[k].Items[l].ItemBackPackCount;
					Inventory[k].Items[l].ItemBackPackCount = 0;
					Inventory[k].Items[l].NewItems = 1;
					if (k == 29)
					{
						GetItem(k, l).PlayerSeen = true;
					}
				}
				// Runs after the part's count has been updated, and also for parts that had
				// nothing in the backpack, so the minimum reflects every part of the animal.
				if (k == 3 && Inventory[k].Items[l].ItemInvCount < minFossilPartCounts[Inventory[k].Items[l].FossilAnimal])
				{
					minFossilPartCounts[Inventory[k].Items[l].FossilAnimal] = Inventory[k].Items[l].ItemInvCount;
				}
			}
		}
		// Animals whose minimum is int.MaxValue or 0 are left untouched. For the others, the
		// animal count becomes the part minimum, and an outstanding group is credited as far as
		// the parts allow, with the same amount removed from every part. For example, with a
		// minimum of 3 and 5 needed, 1 given: 3 are given, the total reaches 4 and the count
		// becomes -1. With a minimum of 6 and 4 remaining, the group completes and the count
		// becomes 2.
		for (int m = 0; m < Inventory[20].Items.Count; m++)
		{
			if (minFossilPartCounts[m] != int.MaxValue && minFossilPartCounts[m] != 0)
			{
				if (Inventory[20].Items[m].ItemInvCount != minFossilPartCounts[m])
				{
					Inventory[20].Items[m].NewItems = 1;
					Inventory[20].Items[m].ItemInvCount = minFossilPartCounts[m];
				}
				int pirateListGroup = Inventory[20].Items[m].PirateListGroup;
				if (pirateListGroup != -1 && Globals.DataStorePirateList.GetGroup(pirateListGroup).GivenQty != Globals.DataStorePirateList.GetGroup(pirateListGroup).NeededQty)
				{
					int remainingQty = Globals.DataStorePirateList.GetGroup(pirateListGroup).NeededQty - Globals.DataStorePirateList.GetGroup(pirateListGroup).GivenQty;
					int qtyToGive = Mathf.Min(minFossilPartCounts[m], remainingQty);
					Globals.DataStorePirateList.GetGroup(pirateListGroup).GivenQty += qtyToGive;
					ReduceFossileParts(m, qtyToGive, resetNew: false);
					Inventory[20].Items[m].ItemInvCount = Globals.DataStorePirateList.GetGroup(pirateListGroup).GivenQty - Globals.DataStorePirateList.GetGroup(pirateListGroup).NeededQty;
					if (Globals.DataStorePirateList.GetGroup(pirateListGroup).GivenQty == Globals.DataStorePirateList.GetGroup(pirateListGroup).NeededQty)
					{
						Inventory[20].Items[m].ItemInvCount = minFossilPartCounts[m] - remainingQty;
					}
				}
				Globals.ShipInventory.RefreshItem(20, m);
			}
		}
	}
	/// <summary>
	/// Rows with ItemType 200 are map statistics added into DataStoreStats for IDs 0 to 4; other
	/// IDs are ignored. All other rows set the item's world count for planet p, or add to it when
	/// IsTerratorLevel is true.
	/// </summary>
	private void LoadInPlanetC(int p)
	{
		foreach (DataStoreDB.DataFields.ItemWorldCountsData datum in Globals.DataStoreDB.ReadDataFile(Consts.DB_INFO.Tables.ItemWorldCounts, null, -1, p))
		{
			if (datum.ItemType == 200)
			{
				switch (datum.ItemID)
				{
				case 0:
					Globals.DataStoreStats.NumBlocksCanMine[p] += datum.Total;
					break;
				case 1:
					Globals.DataStoreStats.NumOxygenStations[p] += datum.Total;
					break;
				case 2:
					Globals.DataStoreStats.NumTeleporters[p] += datum.Total;
					break;
				case 3:
					Globals.DataStoreStats.NumPuzzles[p] += datum.Total;
					break;
				case 4:
					Globals.DataStoreStats.NumButtons[p] += datum.Total;
					break;
				}
			}
			else if (Globals.DataStoreGeneral.IsTerratorLevel)
			{
				Inventory[datum.ItemType].Items[datum.ItemID].AddWorldCount(p, datum.Total);
			}
			else
			{
				Inventory[datum.ItemType].Items[datum.ItemID].SetWorldCount(p, datum.Total);
			}
		}
	}
	private void LoadInPlanetCounts()
	{
		// Each of the 4 planets has its statistics zeroed before its rows are read. Planet 0 is
		// read twice, the second time with IsTerratorLevel set, so those rows are added on top of
		// the first pass. The flag is then cleared again.
		for (int i = 0; i < 4; i++)
		{
			Globals.DataStoreStats.NumBlocksCanMine[i] = 0;
			Globals.DataStoreStats.NumOxygenStations[i] = 0;
			Globals.DataStoreStats.NumTeleporters[i] = 0;
			Globals.DataStoreStats.NumPuzzles[i] = 0;
			Globals.DataStoreStats.NumButtons[i] = 0;
			LoadInPlanetC(i);
			if (i == 0)
			{
				Globals.DataStoreGeneral.IsTerratorLevel = true;
				LoadInPlanetC(i);
				Globals.DataStoreGeneral.IsTerratorLevel = false;
			}
		}
		// Puzzle chest and grave contents are added with AddWorldCount after the database pass,
		// whose non-Terrator rows use SetWorldCount. In the demo build, only chests 0 to 2 of
		// planet 2 are included, and graves on planet 2 are skipped.
		for (int j = 0; j < 4; j++)
		{
			for (int k = 0; k < Consts.PUZZLE_CHEST_CONTENTS[j].Count; k++)
			{
				if (Consts.ENV_DEMO && (j != 2 || k >= 3))
				{
					continue;
				}
				for (int l = 0; l < Consts.PUZZLE_CHEST_CONTENTS[j][k].Count; l++)
				{
					Inventory[Consts.PUZZLE_CHEST_CONTENTS[j][k][l].Type].Items[Consts.PUZZLE_CHEST_CONTENTS[j][k][l].ID].AddWorldCount(j, Consts.PUZZLE_CHEST_CONTENTS[j][k][l].Qty);
				}
			}
		}
		for (int m = 0; m < 4; m++)
		{
			if (Consts.ENV_DEMO && m == 2)
			{
				continue;
			}
			for (int n = 0; n < Consts.UNKNOWN_GRAVE_CONTENTS[m].Count; n++)
			{
				for (int contentIdx = 0; contentIdx < Consts.UNKNOWN_GRAVE_CONTENTS[m][n].Count; contentIdx++)
				{
					Inventory[Consts.UNKNOWN_GRAVE_CONTENTS[m][n][contentIdx].Type].Items[Consts.UNKNOWN_GRAVE_CONTENTS[m][n][contentIdx].ID].AddWorldCount(m, Consts.UNKNOWN_GRAVE_CONTENTS[m][n][contentIdx].Qty);
				}
			}
		}
	}

	public InventoryItem GetItem(int itemType, int itemID)
	{
		return Inventory[itemType].Items[itemID];
	}

	public int GetItemsCount(int itemType)
	{
		return Inventory[itemType].Items.Count;
	}

	public int GetTypesCount()
	{
		return Inventory.Count;
	}

	public int GetTypeTotal(int itemType)
	{
		// These totals are static on InventoryItem, so every instance reads the same values.
		return InventoryItem.Totals[itemType];
	}

	public int GetTypeTotalMV(int itemType)
	{
		return InventoryItem.TotalsMV[itemType];
	}

	public int GetTotalsSellableItemsFound()
	{
		return InventoryItem.TotalsSellableItemsFound;
	}

	public string GetItemTypeText(int itemType)
	{
		// Type 17 uses the same description text as type 2.
		if (itemType == 17)
		{
			itemType = 2;
		}
		return Consts.INVENT.ITEM_TYPE_TEXT.DESC[itemType];
	}

	public void InventLoadData()
	{
		// Overwrites only the listed fields of each item for the current game. Items with no row
		// keep whatever values they already had.
		foreach (DataStoreDB.DataFields.GameInventoryData datum in Globals.DataStoreDB.ReadDataFile(Consts.DB_INFO.Tables.GameInventoryData, null, Globals.DataStoreGeneral.CurrGameID, -1))
		{
			Inventory[datum.ItemType].Items[datum.ItemID].UnitActualPrice = datum.UnitActualPrice;
			Inventory[datum.ItemType].Items[datum.ItemID].ItemOrigPirateGroup = datum.ItemOrigPirateGroup;
			Inventory[datum.ItemType].Items[datum.ItemID].ItemInvCount = datum.ItemInvCount;
			Inventory[datum.ItemType].Items[datum.ItemID].PirateListGroup = datum.ItemPirateListGroup;
			Inventory[datum.ItemType].Items[datum.ItemID].NewItems = datum.NewItems;
			Inventory[datum.ItemType].Items[datum.ItemID].ItemLocked = datum.ItemLocked;
			Inventory[datum.ItemType].Items[datum.ItemID].PlayerSeen = datum.PlayerSeen;
			Inventory[datum.ItemType].Items[datum.ItemID].ItemInvSell = datum.ItemSellCount;
			Inventory[datum.ItemType].Items[datum.ItemID].ItemInvRansom = datum.ItemRansomCount;
		}
		for (int i = 0; i < 4; i++)
		{
			foreach (DataStoreDB.DataFields.GameItemStatsData statsDatum in Globals.DataStoreDB.ReadDataFile(Consts.DB_INFO.Tables.GameItemStatsData, null, Globals.DataStoreGeneral.CurrGameID, i))
			{
				Inventory[statsDatum.ItemType].Items[statsDatum.ItemID].SetWorldFound(i, statsDatum.Found);
			}
		}
		// Type 14 items 0 to 2 add to the heart totals, and items 3 to 5 add to the mining totals,
		// across all 4 worlds; higher IDs are ignored. The static totals are added to with += and
		// are not reset in this method.
		for (int j = 0; j < Inventory[14].Items.Count; j++)
		{
			if (j <= 2)
			{
				for (int k = 0; k < 4; k++)
				{
					InventoryItem.TotalsFoundHearts += Inventory[14].Items[j].GetWorldFound(k);
					InventoryItem.TotalsCountHearts += Inventory[14].Items[j].GetWorldCount(k);
				}
			}
			else if (j >= 3 && j <= 5)
			{
				for (int l = 0; l < 4; l++)
				{
					InventoryItem.TotalsFoundMiningMadness += Inventory[14].Items[j].GetWorldFound(l);
					InventoryItem.TotalsCountMiningMadness += Inventory[14].Items[j].GetWorldCount(l);
				}
			}
		}
		// If more than one row is returned, the last one sets the total.
		foreach (DataStoreDB.DataFields.GameData gameDatum in Globals.DataStoreDB.ReadDataFile(Consts.DB_INFO.Tables.GameData, null, Globals.DataStoreGeneral.CurrGameID, -1))
		{
			InventoryItem.TotalsValueItemsFound = gameDatum.TotalValueItemFound.Value;
		}
		isDirty = false;
	}

	public void SaveData()
	{
		// Found counts are gathered during the single pass over items and written afterwards, so
		// only one table is open between each TableWriteInit and TableWriteClose. Only nonzero
		// found counts are stored.
		List<DataStoreDB.DataFields.GameItemStatsData>[] worldItemStats = new List<DataStoreDB.DataFields.GameItemStatsData>[4];
		for (int i = 0; i < 4; i++)
		{
			worldItemStats[i] = new List<DataStoreDB.DataFields.GameItemStatsData>();
		}
		Globals.DataStoreDB.TableWriteInit(Consts.DB_INFO.Tables.GameInventoryData, Globals.DataStoreGeneral.CurrGameID, -1);
		for (int j = 0; j < Inventory.Count; j++)
		{
			for (int k = 0; k < Inventory[j].Items.Count; k++)
			{
				Globals.DataStoreDB.TableWriteData(Consts.DB_INFO.Tables.GameInventoryData, new DataStoreDB.DataFields.GameInventoryData
				{
					ItemType = j,
					ItemID = k,
					ItemInvCount = Inventory[j].Items[k].ItemInvCount,
					ItemBackPackCount = Inventory[j].Items[k].ItemBackPackCount,
					ItemBackPackChildIdx = Inventory[j].Items[k].BackPackItemChildIdx,
					ItemPirateListGroup = Inventory[j].Items[k].PirateListGroup,
					UnitActualPrice = Inventory[j].Items[k].UnitActualPrice,
					NewItems = Inventory[j].Items[k].NewItems,
					ItemLocked = Inventory[j].Items[k].ItemLocked,
					PlayerSeen = Inventory[j].Items[k].PlayerSeen,
					ItemSellCount = Inventory[j].Items[k].ItemInvSell,
					ItemRansomCount = Inventory[j].Items[k].ItemInvRansom,
					ItemOrigPirateGroup = Inventory[j].Items[k].ItemOrigPirateGroup
				});
				for (int l = 0; l < 4; l++)
				{
					if (Inventory[j].Items[k].GetWorldFound(l) != 0)
					{
						worldItemStats[l].Add(new DataStoreDB.DataFields.GameItemStatsData
						{
							ItemType = j,
							ItemID = k,
							Found = Inventory[j].Items[k].GetWorldFound(l)
						});
					}
				}
			}
		}
		Globals.DataStoreDB.TableWriteClose(Consts.DB_INFO.Tables.GameInventoryData);
		for (int m = 0; m < 4; m++)
		{
			// Each world gets its own write sequence, keyed by the world index.
			Globals.DataStoreDB.TableWriteInit(Consts.DB_INFO.Tables.GameItemStatsData, Globals.DataStoreGeneral.CurrGameID, m);
			for (int n = 0; n < worldItemStats[m].Count; n++)
			{
				Globals.DataStoreDB.TableWriteData(Consts.DB_INFO.Tables.GameItemStatsData, new DataStoreDB.DataFields.GameItemStatsData
				{
					ItemType = worldItemStats[m][n].ItemType,
					ItemID = worldItemStats[m][n].ItemID,
					Found = worldItemStats[m][n].Found
				});
			}
			Globals.DataStoreDB.TableWriteClose(Consts.DB_INFO.Tables.GameItemStatsData);
		}
		Globals.DataStoreDB.TableUpdateData(Consts.DB_INFO.Tables.GameData, new DataStoreDB.DataFields.GameData
		{
			TotalValueItemFound = InventoryItem.TotalsValueItemsFound
		}, Globals.DataStoreGeneral.CurrGameID, -1);
		isDirty = false;
	}

	public bool HasDevice(int dev)
	{
		// Device 0 is never reported as owned, whatever its count.
		if (dev != 0 && Inventory[24].Items[dev].ItemInvCount > 0)
		{
			return true;
		}
		return false;
	}

	public void PutAnimalBack(int animalID)
	{
		// Adds one to every part of the animal and refreshes each part's slot.
		for (int i = 0; i < Inventory[3].Items.Count; i++)
		{
			if (GetItem(3, i).FossilAnimal == animalID)
			{
				GetItem(3, i).ItemInvCount++;
				Globals.ShipInventory.RefreshItem(3, i);
			}
		}
	}

	public void ReduceFossileParts(int animalID, int amtToRemove, bool resetNew)
	{
		for (int i = 0; i < Inventory[3].Items.Count; i++)
		{
			if (GetItem(3, i).FossilAnimal == animalID)
			{
				GetItem(3, i).ItemInvCount -= amtToRemove;
				// When resetNew is true and a part drops to exactly 0 while flagged new, its
				// quantity effect is cleared. The new flag itself is not changed here.
				if (resetNew && GetItem(3, i).ItemInvCount == 0 && GetItem(3, i).NewItems > 0)
				{
					Globals.ShipInventory.ClearQtyEffect(3, i, false);
				}
				Globals.ShipInventory.RefreshItem(3, i);
			}
		}
	}

	public void SetPickupNames()
	{
		// Names come from PickupValue for the current world. Type 14 items 0 to 2 use codes 0 to
		// 2, type 17 item 1 uses code 4, and type 17 item 2 uses code 3.
		Inventory[14].Items[0].ItemName = "Health +" + PickupValue(0, Globals.DataStoreGeneral.CurrWorldID);
		Inventory[14].Items[1].ItemName = "Health +" + PickupValue(1, Globals.DataStoreGeneral.CurrWorldID);
		Inventory[14].Items[2].ItemName = "Health +" + PickupValue(2, Globals.DataStoreGeneral.CurrWorldID);
		Inventory[17].Items[1].ItemName = "Mini Health +" + PickupValue(4, Globals.DataStoreGeneral.CurrWorldID);
		Inventory[17].Items[2].ItemName = "Mini Oxygen +" + PickupValue(3, Globals.DataStoreGeneral.CurrWorldID);
	}

	public int PickupValue(int type, int planet)
	{
		// The result is the planet's base value times the difficulty's health pickup modifier,
		// rounded up; the oxygen case uses the same modifier. For example, a base of 10 with a
		// modifier of 1.25 gives 13. An unhandled type returns 0.
		int result = 0;
		switch (type)
		{
		case 0:
			result = Mathf.CeilToInt((float)Consts.PICKUPS.BASE_VAL.HEALTH_10[planet] * Consts.GAME_DIFFICULTY.HEALTH_PICKUPS_MOD[Globals.DataStoreGeneral.DifficultyLevel]);
			break;
		case 1:
			result = Mathf.CeilToInt((float)Consts.PICKUPS.BASE_VAL.HEALTH_20[planet] * Consts.GAME_DIFFICULTY.HEALTH_PICKUPS_MOD[Globals.DataStoreGeneral.DifficultyLevel]);
			break;
		case 2:
			result = Mathf.CeilToInt((float)Consts.PICKUPS.BASE_VAL.HEALTH_30[planet] * Consts.GAME_DIFFICULTY.HEALTH_PICKUPS_MOD[Globals.DataStoreGeneral.DifficultyLevel]);
			break;
		case 3:
			result = Mathf.CeilToInt((float)Consts.PICKUPS.BASE_VAL.MINI_OXYGEN[planet] * Consts.GAME_DIFFICULTY.HEALTH_PICKUPS_MOD[Globals.DataStoreGeneral.DifficultyLevel]);
			break;
		case 4:
			result = Mathf.CeilToInt((float)Consts.PICKUPS.BASE_VAL.MINI_HEALTH[planet] * Consts.GAME_DIFFICULTY.HEALTH_PICKUPS_MOD[Globals.DataStoreGeneral.DifficultyLevel]);
			break;
		}
		return result;
	}

	public bool SpawnPickup()
	{
		// The integer Random.Range excludes its upper bound, so rolls run from 0 to 99. With <=, a
		// chance value of c passes on c + 1 of the 100 outcomes.
		if (Random.Range(0, 100) <= Consts.GAME_DIFFICULTY.PICKUP_SPAWN_CHANCE[Globals.DataStoreGeneral.DifficultyLevel])
		{
			return true;
		}
		return false;
	}

	public int GetDeviceBaseDamageAmt(int device)
	{
		// This and the getters below read stats from type 24 items by device ID, without any range
		// check.
		return Inventory[24].Items[device].DeviceBaseDamageAmt;
	}

	public int GetMaxDistance(int device)
	{
		return Inventory[24].Items[device].DeviceMaxDistrance;
	}

	public int GetMaxDuration(int device)
	{
		return Inventory[24].Items[device].DeviceMaxDuration;
	}

	public int GetDeviceDamageFalloff(int device)
	{
		return Inventory[24].Items[device].DeviceDamageFalloff;
	}

	public float GetDeviceDamageFalloffMul(int device)
	{
		return Inventory[24].Items[device].DeviceDamageFalloffMul;
	}

	public float GetDeviceDamageTerratorMod(int device)
	{
		return Inventory[24].Items[device].DeviceDamageTerratorMod;
	}

	public bool GetDeviceAoE(int device)
	{
		return Inventory[24].Items[device].DeviceAoE;
	}

	public float GetDeviceAoERadiusOuter(int device)
	{
		return Inventory[24].Items[device].DeviceAoERadiusOuter;
	}

	public bool GetDeviceAoEIncPlayer(int device)
	{
		return Inventory[24].Items[device].DeviceAoEIncPlayer;
	}

	public float GetDeviceAoEPlayerDamageAmt(int device)
	{
		return Inventory[24].Items[device].DeviceAoEPlayerDamageAmt;
	}

	public float GetDeviceAoEPlayerKnockback(int device)
	{
		return Inventory[24].Items[device].DeviceAoEPlayerKnockback;
	}

	public float GetDeviceAoERadiusFull(int device)
	{
		return Inventory[24].Items[device].DeviceAoERadiusFull;
	}

	public void LogItemStats()
	{
		// Nothing is uploaded in the demo build.
		if (Consts.ENV_DEMO)
		{
			return;
		}
		string text = "";
		text = InventoryItem.TotalsValueItemsFound.ToString();
		// Sections are added in order: T1 and T2 for nonzero type totals over types 0 to 30, T3
		// for found counts per world, T4 for count, sell, ransom and backpack details, and T5 for
		// each pirate group. T3 is written for all 4 worlds whenever the item's ship count is
		// nonzero.
		for (int i = 0; i < 31; i++)
		{
			if (InventoryItem.Totals[i] != 0)
			{
				text = text + "|T1|" + i + "|" + InventoryItem.Totals[i];
			}
			if (InventoryItem.TotalsMV[i] != 0)
			{
				text = text + "|T2|" + i + "|" + InventoryItem.TotalsMV[i];
			}
		}
		for (int j = 0; j < Inventory.Count; j++)
		{
			for (int k = 0; k < Inventory[j].Items.Count; k++)
			{
				for (int l = 0; l < 4; l++)
				{
					if (Inventory[j].Items[k].GetWorldFound(l) != 0 || Inventory[j].Items[k].ItemInvCount != 0)
					{
						text = text + "|T3|" + j + "|" + k + "|" + l + "|" + Inventory[j].Items[k].GetWorldFound(l);
					}
				}
				if (Inventory[j].Items[k].ItemInvSell != 0 || Inventory[j].Items[k].ItemInvRansom != 0 || Inventory[j].Items[k].ItemInvCount != 0 || Inventory[j].Items[k].ItemBackPackCount != 0)
				{
					text = text + "|T4|" + j + "|" + k + "|" + Inventory[j].Items[k].ItemInvCount + "|" + Inventory[j].Items[k].ItemInvSell + "|" + Inventory[j].Items[k].ItemInvRansom + "|" + Inventory[j].Items[k].ItemBackPackCount + "|" + Inventory[j].Items[k].PirateListGroup + "|" + Inventory[j].Items[k].UnitActualPrice + "|" + Inventory[j].Items[k].ItemOrigPirateGroup;
				}
			}
		}
		for (int m = 0; m < Globals.DataStorePirateList.GetGroupsCount(); m++)
		{
			text = text + "|T5|" + Globals.DataStorePirateList.GetGroup(m).GroupType + "|" + Globals.DataStorePirateList.GetGroup(m).SubGroup + "|" + Globals.DataStorePirateList.GetGroup(m).ItemType + "|" + string.Join(",", Globals.DataStorePirateList.GetGroup(m).ItemIDs.ToArray()) + "|" + Globals.DataStorePirateList.GetGroup(m).NeededQty + "|" + Globals.DataStorePirateList.GetGroup(m).GivenQty;
		}
		// The string is uploaded with a TYPE9 prefix followed by the settings serial key.
		Globals.StatsServer.UploadStats("TYPE9|" + Globals.DataStoreGeneral.Settings.SerialKey + "|" + text);
	}

	public bool GotAllTokensForFinal()
	{
		// Counts only planet 0 tokens held in the ship inventory and needs exactly 10. The
		// teleporter check below accepts 10 or more.
		return Globals.DataStoreInventory.NumberOfTokensGot(0, true) == 10;
	}

	public bool GotAllTokensForFinalTeleporter()
	{
		return Globals.DataStoreInventory.NumberOfTokensGot(0, true) >= 10;
	}

	public bool IsGameComplete()
	{
		// The game is complete when type 17 item 4 has been found exactly once on world 0 and none
		// is held in the ship inventory.
		if (Inventory[17].Items[4].GetWorldFound(0) == 1 && Inventory[17].Items[4].ItemInvCount == 0)
		{
			return true;
		}
		return false;
	}

	public void SetItemBackGradient(int t, int i, GameObject ransomMarker, Image theGrad, bool highlight = false)
	{
		// Forwards to the overload with an extra parameter set to false.
		SetItemBackGradient(t, i, ransomMarker, theGrad, highlight, false);
	}
}
