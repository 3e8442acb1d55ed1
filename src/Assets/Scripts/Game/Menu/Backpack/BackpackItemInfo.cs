/*
 * Fills and shows the info panel for one inventory item: its atlas icon, name, backpack count,
 * hold quantity or ransom, and the buildings or weapons that use it. Every value comes from
 * Globals.DataStoreInventory, looked up by item type and ID. A few type numbers take special
 * paths: type 3 is redirected to a type 20 item for its name and search, type 30 sums all its
 * items and shows relic text, and type 17 with ID 5 shows current energy and skips the search.
 * Panel slots are pre-made children, filled in order and hidden past the last one used.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BackpackItemInfo : MonoBehaviour
{
    public RawImage ItemIcon;
    public TextMeshProUGUI ItemBackPackQty;
    public TextMeshProUGUI ItemName;
    public TextMeshProUGUI ItemQtys;
    public GameObject BuildingWeaponsContainer;
    public GameObject BuildingUpgradesContainer;
    public TextMeshProUGUI BuildingNothingEverything;
    public GameObject BuildingInfo;
    public GameObject RelicInfo;
    public TextMeshProUGUI RelicInfoName;
    public TextMeshProUGUI RelicInfoDesc;

    public void BackpackItemInfoOpenWindow(int itemType, int itemID)
    {
        // When true, the upgrade search is skipped, both counters stay -1, and the fallback label
        // reads <Everything>.
        bool showEverything = itemType == 17 && itemID == 5;

        // Icon for item         
        Rect spriteRect = ItemIcon.uvRect;
        int iconNum = Globals.DataStoreInventory.GetItem(itemType, itemID).IconSprite;
        // Atlas cell from iconNum: the fractional part of iconNum/N times N gives the column, and
        // the whole part gives the row; each is scaled by one cell's UV step plus a one-pixel
        // offset. E.g. with N = 8 and iconNum 19: 19/8 = 2.375, so the column is 0.375*8 = 3 and
        // the row is 2.
        spriteRect.x = Consts.SPRITES.ATLAS_ONE_UV_UNIT_INC_BORDER[3] * (((float)(iconNum / (float)Consts.SPRITES.ATLAS_SIZE_IN_SPRITES[3]) % 1f) * Consts.SPRITES.ATLAS_SIZE_IN_SPRITES[3]) + Consts.SPRITES.ATLAS_ONE_PIXEL_UV_SIZE[3];
        spriteRect.y = Consts.SPRITES.ATLAS_ONE_UV_UNIT_INC_BORDER[3] * (int)(iconNum / (float)Consts.SPRITES.ATLAS_SIZE_IN_SPRITES[3]) + Consts.SPRITES.ATLAS_ONE_PIXEL_UV_SIZE[3];
        spriteRect.width = Consts.SPRITES.ATLAS_ONE_UV_UNIT[3];
        spriteRect.height = Consts.SPRITES.ATLAS_ONE_UV_UNIT[3];
        ItemIcon.uvRect = spriteRect;

        ItemName.text = Globals.DataStoreInventory.GetItem(itemType, itemID).ItemName;

        if (itemType == 3)
        {
            // Appends, on a new line, the name of the type-20 item whose ID is this item's
            // FossilAnimal.
            ItemName.text += "<br>(" + Globals.DataStoreInventory.GetItem(20, Globals.DataStoreInventory.GetItem(itemType, itemID).FossilAnimal).ItemName + ")";
        }
        ItemBackPackQty.text = Globals.DataStoreInventory.GetItem(itemType, itemID).ItemBackPackCount.ToString();

        // Show stats
        int qtyResults = 0;
        string ransomResult = "0";

        // Ancient artifact - show energy stored instead
        BuildingInfo.SetActive(true);
        // The panel returns to the building view each time, so a previous relic view does not
        // linger; only the type-30 branch swaps to relic info.
        RelicInfo.SetActive(false);
        if (itemType == 17 && itemID == 5)
        {
            qtyResults = Globals.DataStoreGeneral.CurrEnergy;
        } // Relic - special case
        else if (itemType == 30)
        {
            BuildingInfo.SetActive(false);
            RelicInfo.SetActive(true);
            // Loop sum up all relics
            for (int i = 0; i < Globals.DataStoreInventory.GetItemsCount(30); i++)
            {
                // Sums ItemInvCount over every type-30 item, not just itemID; itemType is 30 in
                // this branch.
                qtyResults += Globals.DataStoreInventory.GetItem(itemType, i).ItemInvCount;
            }

            // The relic name and text tables are indexed by itemID.
            RelicInfoName.text = Consts.RELICS.RELIC_NAME[itemID];
            RelicInfoDesc.text = Consts.RELICS.RELIC_TEXT[itemID];
            
        } // Positive value of item left
        else if (Globals.DataStoreInventory.GetItem(itemType, itemID).ItemInvCount >= 0)
        {
            qtyResults = Globals.DataStoreInventory.GetItem(itemType, itemID).ItemInvCount;
        }
        else // Negative value means ransom is being held
        {
            // Ransom path: e.g. an ItemInvCount of -4 shows a hold quantity of 0 and a ransom of 4
            // wrapped in a colour tag; in the other branches the ransom shows 0.
            ransomResult = string.Format("<color=#ba0000>{0}</color>", Mathf.Abs(Globals.DataStoreInventory.GetItem(itemType, itemID).ItemInvCount));
        }

        ItemQtys.text = string.Format("Quantity In Ship Hold: {0}<br>Ransom Remaining: {1}", qtyResults, ransomResult);

        // Dive for info slice
        int weaponUpgradesAvailCnt = -1;
        // Each counter holds the index of the last filled slot, so -1 means none; every hit
        // increments the counter first and then fills that child.
        int buildingUpgradesAvailCnt = -1;

        if (showEverything == false)
        {
            int searchItemType = itemType;
            int searchItemID = itemID;

            // Look over fossil mats for animal
            if (itemType == 3)
            {
                // Type-3 items search the IncludedInBuilding list of their FossilAnimal type-20
                // item instead of their own list.
                searchItemID = Globals.DataStoreInventory.GetItem(itemType, itemID).FossilAnimal;
                searchItemType = 20;
            }

            for (int i = 0; i < Globals.DataStoreInventory.GetItem(searchItemType, searchItemID).IncludedInBuilding.Count; i++)
            {
                // Each entry names a build type and ID; only entries whose item has an
                // ItemInvCount of exactly 0 are shown.
                int searchResult = Globals.DataStoreInventory.GetItem(searchItemType, searchItemID).IncludedInBuilding[i].buildType;
                int searchResult2 = Globals.DataStoreInventory.GetItem(searchItemType, searchItemID).IncludedInBuilding[i].buildID;

                // Valid entry found
                if (Globals.DataStoreInventory.GetItem(searchResult, searchResult2).ItemInvCount == 0)
                {
                    // Weapon
                    if (searchResult == 24)
                    {
                        // Type-24 entries fill the weapons row with ShipCustomize.CustDevices
                        // sprites chosen by build ID; all other types fill the upgrades row with
                        // atlas icons.
                        weaponUpgradesAvailCnt++;

                        // Slots are picked by GetChild on the counter, so the container needs at
                        // least as many children as there are qualifying entries.
                        BuildingWeaponsContainer.transform.GetChild(weaponUpgradesAvailCnt).GetComponent<Image>().sprite =
                            Globals.ShipCustomize.CustDevices[searchResult2];

                        // Child 0 of the slot is turned on only when GotAllBuildMats(..., true)
                        // returns true.
                        if (Globals.DataStoreInventory.GotAllBuildMats(searchResult, searchResult2, true))
                        {
                            BuildingWeaponsContainer.transform.GetChild(weaponUpgradesAvailCnt).GetChild(0).gameObject.SetActive(true);
                        }
                        else
                        {
                            BuildingWeaponsContainer.transform.GetChild(weaponUpgradesAvailCnt).GetChild(0).gameObject.SetActive(false);
                        }
                        BuildingWeaponsContainer.transform.GetChild(weaponUpgradesAvailCnt).gameObject.SetActive(true);
                    }
                    else
                    {
                        buildingUpgradesAvailCnt++;

                        // Show icon
                        iconNum = Globals.DataStoreInventory.GetItem(searchResult, searchResult2).IconSprite;
                        // Same atlas formula as the main icon, reusing spriteRect.
                        spriteRect.x = Consts.SPRITES.ATLAS_ONE_UV_UNIT_INC_BORDER[3] * (((float)(iconNum / (float)Consts.SPRITES.ATLAS_SIZE_IN_SPRITES[3]) % 1f) * Consts.SPRITES.ATLAS_SIZE_IN_SPRITES[3]) + Consts.SPRITES.ATLAS_ONE_PIXEL_UV_SIZE[3];
                        spriteRect.y = Consts.SPRITES.ATLAS_ONE_UV_UNIT_INC_BORDER[3] * (int)(iconNum / (float)Consts.SPRITES.ATLAS_SIZE_IN_SPRITES[3]) + Consts.SPRITES.ATLAS_ONE_PIXEL_UV_SIZE[3];
                        spriteRect.width = Consts.SPRITES.ATLAS_ONE_UV_UNIT[3];
                        spriteRect.height = Consts.SPRITES.ATLAS_ONE_UV_UNIT[3];
                        BuildingUpgradesContainer.transform.GetChild(buildingUpgradesAvailCnt).GetComponent<RawImage>().uvRect = spriteRect;

                        if (Globals.DataStoreInventory.GotAllBuildMats(searchResult, searchResult2, true))
                        {
                            BuildingUpgradesContainer.transform.GetChild(buildingUpgradesAvailCnt).GetChild(0).gameObject.SetActive(true);
                        }
                        else
                        {
                            BuildingUpgradesContainer.transform.GetChild(buildingUpgradesAvailCnt).GetChild(0).gameObject.SetActive(false);
                        }

                        BuildingUpgradesContainer.transform.GetChild(buildingUpgradesAvailCnt).gameObject.SetActive(true);
                    }

                }
            }
        }

        // Turn off the rest
        for (int i = weaponUpgradesAvailCnt + 1; i < BuildingWeaponsContainer.transform.childCount;  i++)
        {
            // Hides the slots left over from a previous item, starting at the first unused index;
            // with a counter of -1, every slot is hidden.
            BuildingWeaponsContainer.transform.GetChild(i).gameObject.SetActive(false);
        }
        for (int i = buildingUpgradesAvailCnt + 1; i < BuildingUpgradesContainer.transform.childCount; i++)
        {
            BuildingUpgradesContainer.transform.GetChild(i).gameObject.SetActive(false);
        }

        // The label shows only when neither row has entries, which is always the case when
        // showEverything is true.
        BuildingWeaponsContainer.SetActive(weaponUpgradesAvailCnt != -1);
        BuildingUpgradesContainer.SetActive(buildingUpgradesAvailCnt != -1);
        BuildingNothingEverything.gameObject.SetActive(weaponUpgradesAvailCnt == -1 && buildingUpgradesAvailCnt == -1);

        // Change text?
        if (showEverything == true)
        {
            BuildingNothingEverything.text = "<Everything>";
        }
        else
        {
            BuildingNothingEverything.text = "<Nothing>";
        }

        // The panel is activated last, after all its content has been set.
        gameObject.SetActive(true);
    }

    public void BackpackItemInfoCloseWindow()
    {
        gameObject.SetActive(false);
    }
}
