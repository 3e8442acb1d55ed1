/*
 * Runs the info panel's build button: hover and disabled styling, plus BuildItem. After
 * confirmation, BuildItem spends the recipe's materials, adds the built item, unlocks the next
 * item in a fixed chain and may advance the tutorial. BuildItemType and BuildItemID are read when
 * the player confirms, not when the dialog opens. Background.raycastTarget doubles as the enabled
 * flag: DisableButton clears it, and BuildItem does nothing without it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

public class ShipCustInfoBuildButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
	public Image Background;
	public Image OutLine;
	public TextMeshProUGUI ButtonText;
	public Image GradientImage;

	/// <summary>
	/// Inventory type and index of the item that a confirmed build produces.
	/// </summary>
	public int BuildItemType;
	public int BuildItemID;
	
	public void OnPointerEnter(PointerEventData eventData)
	{
		OutLine.color = Globals.GUIController.GreenColor;
		OutLine.sprite = Globals.GUIController.Outline5px;

		GradientImage.material = Globals.GUIController.MatGradientUILight;
		ButtonText.color = Globals.GUIController.OrangeLightColor;
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		OutLine.color = Globals.GUIController.GreenColor;
		OutLine.sprite = Globals.GUIController.Outline2px;

		GradientImage.material = Globals.GUIController.MatGradientUI;
		ButtonText.color = Globals.GUIController.OrangeMediumColor;
	}
	
	public void OnPointerClick(PointerEventData eventData)
	{
		if (eventData.button == PointerEventData.InputButton.Left)
		{
			BuildItem();
			Globals.SoundController.PlaySound(9);
		}
	}
	
	/// <summary>
	/// Grants one item of type 24 without spending materials, after selecting its upgrade entry.
	/// </summary>
	public void AddWeapon(int type)
	{
		Globals.ShipCustomize.SelectUpgradeFromType(24, type);
		AddItem(24, type);
	}
	
	/// <summary>
	/// Adds one to the item's inventory count, then refreshes the current cell, material list,
	/// inventory view and buildable upgrades so they reflect the new count.
	/// </summary>
	private void AddItem(int t, int i)
	{
		Globals.DataStoreInventory.GetItem(t, i).ItemInvCount ++;
		Globals.ShipCustomize.EnableCurrItem();
		Globals.ShipCustomize.RefreshMaterialList();
		Globals.ShipInventory.RefreshCurrItem();
		Globals.ShipCustomize.RefreshUpgradesCanBuild();
	}
	
	public void BuildItem()
	{
		// This check also covers keyboard clicks that ShipCustGridBox sends straight here without
		// any raycast.
		if (!Background.raycastTarget)
		{
			return;
		}
		
		// Only the Build choice has an action; Cancel passes null.
		Globals.GUIController.DisplayModalInfo("Are you sure you wish to build this?", new string[] { "Build", "Cancel" },
			new [] { (Action) (() => { 
	
					int cnt;
					//remove materials
					cnt = Globals.DataStoreInventory.GetItem(BuildItemType, BuildItemID).ItemMaterials.Count;
					for (int i = 0; i < cnt; i ++)
					{
						int type = Globals.DataStoreInventory.GetItem(BuildItemType, BuildItemID).ItemMaterials[i].itemType;
						int ID = Globals.DataStoreInventory.GetItem(BuildItemType, BuildItemID).ItemMaterials[i].itemID;
						int qty = Globals.DataStoreInventory.GetItem(BuildItemType, BuildItemID).ItemMaterials[i].itemQty;
	
						// This one material is paid from CurrEnergy instead of the inventory
						// count, and its new-item marker is cleared.
						if (type == 17 && ID == 5)
						{
							Globals.DataStoreInventory.GetItem(type, ID).NewItems = 0;
							Globals.DataStoreGeneral.CurrEnergy -= qty;
						}
						else
						{
							Globals.DataStoreInventory.GetItem(type, ID).ItemInvCount -= qty;
							if (Globals.DataStoreInventory.GetItem(type, ID).NewItems > 0)
							{
								Globals.ShipInventory.ClearQtyEffect(type, ID, false);
							}
							
							// Type 20 materials are also reduced through ReduceFossileParts.
							if (type == 20)
							{
								Globals.DataStoreInventory.ReduceFossileParts(ID, qty, true);
							}
							Globals.ShipInventory.RefreshItem(type, ID);
							
						}
					}	
					
					//add item
					AddItem(BuildItemType, BuildItemID);
					Globals.SoundController.PlaySound(55);
	
					// -1 means nothing to unlock. The switch sets it from fixed ID ranges per
					// type: building type 26 item 1 unlocks 2, item 3 unlocks nothing and item 11
					// unlocks 12. Types not listed unlock nothing.
					int nextID = -1;
					// The unlock goes to the grid box that shows this item type.
					int gridBoxID = Globals.ShipCustomize.ItemTypeToGridBox(BuildItemType);
	
					//figure out next item in BUILD order ID
					//hard code next items to unlock then call unlock item.
					switch (BuildItemType)
					{
						case 25:
							if (BuildItemID < 2)
							{
								nextID = BuildItemID + 1;
							}
							break;
							
						case 26:
							if (BuildItemID >= 0 && BuildItemID < 3)
							{
								nextID = BuildItemID + 1;
							}
							if (BuildItemID >= 10 && BuildItemID < 12)
							{
								nextID = BuildItemID + 1;
							}
							break;
							
						case 27:
							if (BuildItemID >= 0 && BuildItemID < 3)
							{
								nextID = BuildItemID + 1;
							}
							if (BuildItemID >= 4 && BuildItemID < 7)
							{
								nextID = BuildItemID + 1;
							}
							break;
							
						case 28:
							if (BuildItemID >= 3 && BuildItemID < 5)
							{
								nextID = BuildItemID + 1;
							}
							break;
					}
					
					Globals.ShipCustomize.AchievementsChkBuiltItems();
	
					if (nextID != -1)
					{
						Globals.ShipCustomize.GridBoxes[gridBoxID].ItemUnlock(nextID);
					}
				
					// A build during tutorial stage 2 moves the tutorial on one stage and opens
					// the next dialogue.
					if (Globals.DataStoreGeneral.TutorialStage == 2)
					{
						Globals.DataStoreGeneral.TutorialStage++;
						Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 25);
						Globals.DataStorePirateMessages.IssueMsg(106, false, true);
						
						Globals.ShipComputer.SetWheelAccess();
					}
					
				}),
			null }, 0, 1, 0);
	}
	
	/// <summary>
	/// Clearing raycastTarget makes BuildItem return early, for keyboard clicks as well.
	/// </summary>
	public void DisableButton()
	{
		OutLine.color = Globals.GUIController.ButtonDisableColor;
		ButtonText.color = Globals.GUIController.ButtonDisableColor;
		Background.raycastTarget = false;
		GetComponent<ControllerButtonController>().SetDisabled(true);
	}

	public void EnableButton()
	{
		OutLine.color = Globals.GUIController.GreenColor;
		ButtonText.color = Globals.GUIController.OrangeMediumColor;
		Background.raycastTarget = true;
		GetComponent<ControllerButtonController>().SetDisabled(false);
	}
}
