using System.Collections.Generic;
using System.Collections.Concurrent;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;

#if UNITY_EDITOR
using System;
using UnityEditor;
#endif

public partial class DataStoreInventory : MonoBehaviour
{
    public void SetItemBackGradient(int t, int i, GameObject ransomMarker, Image theGrad, bool highlight, bool markRansomUnknown)
    {

        if (ransomMarker == null)
        {
            return;
        }

        if (IsRansomed(t, i))
        {
            // part of a ransom request
            ransomMarker.SetActive(true);

            if (highlight)
            {
                theGrad.material = Globals.GUIController.MatGradientUIRansomLight;
            }
            else
            {
                theGrad.material = Globals.GUIController.MatGradientUIRansom;
            }
        }
        else
        {
            if (t == 29) // tokens
            {

                ransomMarker.SetActive(false);

                if (highlight)
                {
                    theGrad.material = Globals.GUIController.MatGradientUIItemsTokenLight;
                }
                else
                {
                    theGrad.material = Globals.GUIController.MatGradientUIItemsToken;
                }

            }
            else if (t == 17 && i == 5) // energy
            {
                ransomMarker.SetActive(false);

                if (highlight)
                {
                    theGrad.material = Globals.GUIController.MatGradientUIItemsUnitsLight;
                }
                else
                {
                    theGrad.material = Globals.GUIController.MatGradientUIItemsUnits;
                }

            }
            else
            {

                ransomMarker.SetActive(false);

                if (highlight)
                {
                    theGrad.material = Globals.GUIController.MatGradientUILight;
                }
                else
                {
                    theGrad.material = Globals.GUIController.MatGradientUI;
                }

            }
        }
    }
}


public partial class DataStoreInventory : MonoBehaviour
{
    public void SetItemBackGradientList(int g, GameObject ransomMarker, Image theGrad, bool highlight)
    {

        if (Globals.DataStorePirateList.IsGroupComplete(g))
        {
            ransomMarker.SetActive(false);

            if (highlight)
            {
                theGrad.material = Globals.GUIController.MatGradientUILight;
            }
            else
            {
                theGrad.material = Globals.GUIController.MatGradientUI;
            }
        }
        else
        {
            // make noise about ransom
            ransomMarker.SetActive(true);

            if (highlight)
            {
                theGrad.material = Globals.GUIController.MatGradientUIRansomLight;
            }
            else
            {
                theGrad.material = Globals.GUIController.MatGradientUIRansom;
            }

        }
    
    }
}


public partial class DataStoreInventory : MonoBehaviour
{

    public bool GotAllUpgrades()
    {

        bool GotIt = true;


        // first check upgrades
        for (int x = 0; x < Inventory[26].Items.Count; x++)
        {
            if (Inventory[26].Items[x].ItemInvCount == 0)
            {
                GotIt = false;
                break;
            }
        }

        // check vehicles upgrades
        if (GotIt)
        {
            for (int x = 0; x < Inventory[27].Items.Count; x++)
            {
                if (Inventory[27].Items[x].ItemInvCount == 0)
                {
                    GotIt = false;
                    break;
                }
            }
        }

        // check buildings upgrades
        if (GotIt)
        {
            for (int x = 0; x < Inventory[28].Items.Count; x++)
            {
                if (Inventory[28].Items[x].ItemInvCount == 0)
                {
                    GotIt = false;
                    break;
                }
            }
        }

        return GotIt;

    }

    public bool InBackpackAndTotal(int t, int i, int p, int total)
    {
        return !(Inventory[t].Items[i].NewItems == 0) && Inventory[t].Items[i].GetWorldFound(p) >= total && Inventory[t].Items[i].ItemInvCount < 0;
    }

    public string PluralizeItemType(int itemType)
    {

        string result = "s";

        if (itemType == 9)
        {
            result = "es";
        }

        return GetItemTypeText(itemType) + result;
    }

    public void AchievementInvTotalsConsume(int itemID)
    {
        switch (itemID)
        {
            case 0:
                if (DataStoreInventory.InventoryItem.TotalsFoundHearts >= DataStoreInventory.InventoryItem.TotalsCountHearts)
                {
                    Globals.Achievements.AchievementUnlock(11);
                }

                break;

            case 1:
                if (DataStoreInventory.InventoryItem.TotalsFoundHearts >= DataStoreInventory.InventoryItem.TotalsCountHearts)
                {
                    Globals.Achievements.AchievementUnlock(11);
                }

                break;

            case 2:
                if (DataStoreInventory.InventoryItem.TotalsFoundHearts >= DataStoreInventory.InventoryItem.TotalsCountHearts)
                {
                    Globals.Achievements.AchievementUnlock(11);
                }

                break;

            case 3:
                if (DataStoreInventory.InventoryItem.TotalsFoundMiningMadness >= DataStoreInventory.InventoryItem.TotalsCountMiningMadness)
                {
                    Globals.Achievements.AchievementUnlock(10);
                }
                break;
            case 4:
                if (DataStoreInventory.InventoryItem.TotalsFoundMiningMadness >= DataStoreInventory.InventoryItem.TotalsCountMiningMadness)
                {
                    Globals.Achievements.AchievementUnlock(10);
                }
                break;
            case 5:
                if (DataStoreInventory.InventoryItem.TotalsFoundMiningMadness >= DataStoreInventory.InventoryItem.TotalsCountMiningMadness)
                {
                    Globals.Achievements.AchievementUnlock(10);
                }
                break;
            default:

                break;
        }
    }

    public void AchievementInvTotalsToShip()
    {
        // check if any achievements met

        if (DataStoreInventory.InventoryItem.TotalsFoundTypes[2] >= DataStoreInventory.InventoryItem.TotalsCountTypes[2])
        {
            Globals.Achievements.AchievementUnlock(1);
        }

        if (DataStoreInventory.InventoryItem.TotalsFoundTypes[8] >= DataStoreInventory.InventoryItem.TotalsCountTypes[8])
        {
            Globals.Achievements.AchievementUnlock(2);
        }

        if (DataStoreInventory.InventoryItem.TotalsFoundTypes[9] >= DataStoreInventory.InventoryItem.TotalsCountTypes[9])
        {
            Globals.Achievements.AchievementUnlock(3);
        }

        if (DataStoreInventory.InventoryItem.TotalsFoundTypes[4] >= DataStoreInventory.InventoryItem.TotalsCountTypes[4])
        {
            Globals.Achievements.AchievementUnlock(4);
        }

        if (DataStoreInventory.InventoryItem.TotalsFoundTypes[3] >= DataStoreInventory.InventoryItem.TotalsCountTypes[3])
        {
            Globals.Achievements.AchievementUnlock(5);
        }

        // check Rokabium
        if (DataStoreInventory.InventoryItem.TotalsFoundRokabium >= DataStoreInventory.InventoryItem.TotalsCountRokabium)
        {
            Globals.Achievements.AchievementUnlock(20);
        }

        // check Robinium
        if (DataStoreInventory.InventoryItem.TotalsFoundRobinium >= 10)
        {
            Globals.Achievements.AchievementUnlock(23);
        }

        if (DataStoreInventory.InventoryItem.TotalsFoundRobinium >= 30)
        {
            Globals.Achievements.AchievementUnlock(24);
        }


        if (DataStoreInventory.InventoryItem.TotalsFoundTypes[30] >= DataStoreInventory.InventoryItem.TotalsCountTypes[30]) {
            Globals.Achievements.AchievementUnlock(29);
        }
    }

}

public partial class DataStoreInventory : MonoBehaviour
{ 
    public bool GotAllBuildMats(int itemType, int itemID, bool checkEnergy)
    {

        bool AllGot = true;

        int MatsCount = Inventory[itemType].Items[itemID].ItemMaterials.Count;

        for (int i = 0; i < MatsCount; i++)
        {

            int mType = Inventory[itemType].Items[itemID].ItemMaterials[i].itemType;
            int mID = Inventory[itemType].Items[itemID].ItemMaterials[i].itemID;

            bool gotMat = false;

            if (mType == 17 && mID == 5) // all energy sources
            {
                if (checkEnergy)
                {
                    if (Globals.DataStoreGeneral.CurrEnergy + Inventory[mType].Items[mID].ItemBackPackCount >= Inventory[itemType].Items[itemID].ItemMaterials[i].itemQty)
                    {
                        gotMat = true;
                    }
                }
                else
                {
                    gotMat = true;
                }

            }
            else
            {
                if (Inventory[mType].Items[mID].ItemInvCount + Inventory[mType].Items[mID].ItemBackPackCount >= Inventory[itemType].Items[itemID].ItemMaterials[i].itemQty)
                {
                    gotMat = true;
                }
            }

            if (!gotMat)
            {
                AllGot = false;
                break;
            }

        }


        return AllGot;
    }








    public int GetEnergyNeeded(int itemType, int itemID)
    {

        int result = 0;
        int MatsCount = Inventory[itemType].Items[itemID].ItemMaterials.Count;

        for (int i = 0; i < MatsCount; i++)
        {

            int mType = Inventory[itemType].Items[itemID].ItemMaterials[i].itemType;
            int mID = Inventory[itemType].Items[itemID].ItemMaterials[i].itemID;

            if (mType == 17 && mID == 5) // all energy sources
            {
                result = Inventory[itemType].Items[itemID].ItemMaterials[i].itemQty;
                break;
            }
        }

        return result;
    }

    public bool BuiltNoWeapons()
    {
        int weaponCount = GetItemsCount(24);

        bool builtOne = false;
        for (int i = 2; i < weaponCount; i++)
        {

            if (Inventory[24].Items[i].ItemInvCount > 0)
            {
                builtOne = true;
                break;
            }
        }

        return !builtOne;

    }

    [System.Serializable]
    public class InventoryTypes
    {
        [HideInInspector]
        public string name;
        public List<InventoryItem> Items = new List<InventoryItem>();
    }      //types of inventory items

    public class itemMaterialData
    {
        public int itemType;  //energy, minerals, implants
        public int itemID;  //items within the types
        public int itemQty;
    }

    public class buildData
    {
        public int buildType;
        public int buildID;
        public int buildNeededQty;
    }

    // This is for inventory individual items
    [System.Serializable]
    public class InventoryItem
    {

        public static int[] Totals
        {
            get { return totals; }
            private set
            {
                totals = value;
                isDirty = true;
            }
        }
        public static int[] totals = new int[31];

        public static int[] TotalsMV
        {
            get { return totalsMV; }
            private set
            {
                totalsMV = value;
                isDirty = true;
            }
        }
        static int[] totalsMV = new int[31];

        static int totalsValueItemsFound;
        static int totalsSellableItemsFound;
        static int totalsRansomItemsFound;

        public static int[] TotalsFoundTypes = new int[31];
        public static int[] TotalsCountTypes = new int[31];

        // Specific types
        public static int TotalsFoundMiningMadness;
        public static int TotalsFoundHearts;
        public static int TotalsFoundRokabium;
        public static int TotalsFoundRobinium;

        public static int TotalsCountMiningMadness;
        public static int TotalsCountHearts;
        public static int TotalsCountRokabium;

        public static int TotalsValueItemsFound
        {
            get { return totalsValueItemsFound; }
            set
            {
                totalsValueItemsFound = value;
                isDirty = true;
            }
        }

        public static int TotalsSellableItemsFound
        {
            get { return totalsSellableItemsFound; }
            set
            {
                totalsSellableItemsFound = value;
                isDirty = true;
            }
        }

        public static int TotalsRansomItemsFound
        {
            get { return totalsRansomItemsFound; }
            set
            {
                totalsRansomItemsFound = value;
                isDirty = true;
            }
        }

        [SerializeField]
        bool itemKnown = true;
        [SerializeField]
        bool wasItemNeededForRansomBeforeTeleport = true;
        [SerializeField]
        string itemName;
        [SerializeField]
        string itemShortName;
        [SerializeField]
        bool sellable;
        [SerializeField]
        int itemOrigPirateGroup = -1;
        [SerializeField]
        int itemUnknownMsgIDOffset;
        [SerializeField]
        bool playerSeen;
        [SerializeField]
        int accessLevel = DataStoreInventory.DefAccessLevel;
        [SerializeField]
        int crackLevel = DataStoreInventory.DefCrackLevel;
        [SerializeField]
        int rarity;
        [SerializeField]
        ParticleSystem.MinMaxGradient particle1StartColor;
        [SerializeField]
        ParticleSystem.MinMaxGradient particle2StartColor;
        [SerializeField]
        Color32 lightColor;
        [SerializeField]
        float lightIntensity;
        [SerializeField]
        int fossilAnimal = -1;
        [SerializeField]
        float weight;
        [SerializeField]
        float droppedLifeTime;
        [SerializeField]
        int itemBackPackCount;
        [SerializeField]
        int itemAmtFromLastPlanet;
        [SerializeField]
        int iconSprite;
        [SerializeField]
        int backpackItemChildIdx;
        [SerializeField]
        bool consumable;
        [SerializeField]
        int physObjectType;
        [SerializeField]
        int itemType;
        [SerializeField]
        int itemID;
        [SerializeField]
        byte itemDistribution;
        [SerializeField]
        int[] _worldCount = new int[4];
        [SerializeField]
        int[] _worldFound = new int[4];
        [SerializeField]
        int unitBasePrice;
        [SerializeField]
        int newItems;
        [SerializeField]
        int itemInvSell;
        [SerializeField]
        int itemInvRansom;
        [SerializeField]
        int itemInvCount;
        [SerializeField]
        string infoDesc;
        [SerializeField]
        bool itemLocked;
        [SerializeField]
        List<itemMaterialData> itemMaterials;
        [SerializeField]
        List<buildData> includedInBuilding;

        [SerializeField]
        int deviceBaseDamageAmt;
        int deviceMaxDistrance;
        int deviceMaxDuration;
        int deviceDamageFalloff;
        float deviceDamageFalloffMul;
        float deviceDamageTerratorMod;
        float deviceContinuousFireDur;
        float deviceContinuousFireReload;
        float deviceAutoFireRate;
        bool deviceAoE;
        float deviceAoERadiusOuter;
        float deviceAoERadiusFull;
        bool deviceAoEIncPlayer;
        float deviceAoEPlayerDamageAmt;
        float deviceAoEPlayerKnockback;

        [SerializeField]
        int pirateListGroup = -1;
        [SerializeField]
        int pirateListWeightedRandom = 1;

        [SerializeField]
        int animalFossilID = -1;

        [SerializeField]
        int itemInternalID = -1;

        [SerializeField]
        int unitActualPrice = -1;

        [SerializeField]
        int itemInvRansomTmpCountdown = -1;


        public string ItemName
        {
            get { return itemName; }
            set
            {
                itemName = value;
                isDirty = true;
            }
        }
        public string ItemShortName
        {
            get { return itemShortName; }
            set
            {
                itemShortName = value;
                isDirty = true;
            }
        }
        public bool ItemKnown
        {
            get { return itemKnown; }
            set
            {
                itemKnown = value;
                playerSeen = value;
            }
        }

        public bool WasItemNeededForRansomBeforeTeleport
        {
            get { return wasItemNeededForRansomBeforeTeleport; }
            set
            {
                wasItemNeededForRansomBeforeTeleport = value;
            }
        }

        public bool Sellable
        {
            get { return sellable; }
            set
            {
                sellable = value;
            }
        }

        public int ItemOrigPirateGroup
        {
            get { return itemOrigPirateGroup; }
            set
            {
                itemOrigPirateGroup = value;
            }
        }

        public int ItemUnknownMsgIDOffset
        {
            get { return itemUnknownMsgIDOffset; }
            set
            {
                itemUnknownMsgIDOffset = value;
            }
        }

        public bool PlayerSeen
        {
            get { return playerSeen; }
            set
            {
                playerSeen = value;
            }
        }

        public int AccessLevel
        {
            get { return accessLevel; }
            set
            {
                accessLevel = value;
                isDirty = true;
            }
        }
        public int CrackLevel
        {
            get { return crackLevel; }
            set
            {
                crackLevel = value;
                isDirty = true;
            }
        }
        public int Rarity
        {
            get { return rarity; }
            set
            {
                rarity = value;
                isDirty = true;
            }
        }
        public ParticleSystem.MinMaxGradient Particle1StartColor
        {
            get { return particle1StartColor; }
            set
            {
                particle1StartColor = value;
                isDirty = true;
            }
        }
        public ParticleSystem.MinMaxGradient Particle2StartColor
        {
            get { return particle2StartColor; }
            set
            {
                particle2StartColor = value;
                isDirty = true;
            }
        }
        public Color32 LightColor
        {
            get { return lightColor; }
            set
            {
                lightColor = value;
                isDirty = true;
            }
        }
        public float LightIntensity
        {
            get { return lightIntensity; }
            set
            {
                lightIntensity = value;
                isDirty = true;
            }
        }
        public int FossilAnimal
        {
            get { return fossilAnimal; }
            set
            {
                fossilAnimal = value;
                isDirty = true;
            }
        }
        public float Weight
        {
            get { return weight; }
            set
            {
                weight = value;
                isDirty = true;
            }
        }
        public float DroppedLifeTime
        {
            get { return droppedLifeTime; }
            set
            {
                droppedLifeTime = value;
                isDirty = true;
            }
        }


        public int ItemBackPackCount
        {
            get { return itemBackPackCount; }
            set
            {

                int change = value - itemBackPackCount;

                if (change > 0) // went up
                {
                    AddWorldFound(Globals.DataStoreGeneral.CurrWorldID, change);

                    if (itemType == 14)
                    {
                        switch (itemID)
                        {
                            case 0:
                                DataStoreInventory.InventoryItem.TotalsFoundHearts += change;

                                break;

                            case 1:
                                DataStoreInventory.InventoryItem.TotalsFoundHearts += change;

                                break;

                            case 2:
                                DataStoreInventory.InventoryItem.TotalsFoundHearts += change;

                                break;

                            case 3:
                                DataStoreInventory.InventoryItem.TotalsFoundMiningMadness += change;
                                break;

                            case 4:
                                DataStoreInventory.InventoryItem.TotalsFoundMiningMadness += change;
                                break;

                            case 5:
                                DataStoreInventory.InventoryItem.TotalsFoundMiningMadness += change;
                                break;

                            default:

                                break;
                        }

                        Globals.DataStoreInventory.AchievementInvTotalsConsume(itemID);
                    }
                }

                itemBackPackCount = value;
                isDirty = true;
            }
        }
        public int ItemAmtFromLastPlanet
        {
            get { return itemAmtFromLastPlanet; }
            set
            {
                itemAmtFromLastPlanet = value;
            }
        }
        public int IconSprite
        {
            get { return iconSprite; }
            set
            {
                iconSprite = value;
                isDirty = true;
            }
        }
        public int BackPackItemChildIdx
        {
            get { return backpackItemChildIdx; }
            set
            {
                backpackItemChildIdx = value;
            }
        }
        public bool Consumable
        {
            get { return consumable; }
            set
            {
                consumable = value;
                isDirty = true;
            }
        }
        public int PhysObjectType
        {
            get { return physObjectType; }
            set
            {
                physObjectType = value;
                isDirty = true;
            }
        }
        public int ItemType
        {
            get { return itemType; }
            set
            {
                itemType = value;
                isDirty = true;
            }
        }
        public int ItemID
        {
            get { return itemID; }
            set
            {
                itemID = value;
            }
        }
        public byte ItemDistribution
        {
            get { return itemDistribution; }
            set
            {
                itemDistribution = value;
                isDirty = true;
            }
        }
        public int GetWorldCount(int p)
        {
            return _worldCount[p];
        }
        public void SetWorldCount(int p, int value)
        {
            TotalsCountTypes[itemType] += value - _worldCount[p];

            if (itemType == 2 && itemID == 25)
            {
                TotalsCountRokabium += value - _worldCount[p];
            }
            
            _worldCount[p] = value;
        }
        public void AddWorldCount(int p, int value)
        {
            TotalsCountTypes[itemType] += value;

            if (itemType == 2 && itemID == 25)
            {
                TotalsCountRokabium += value;
            }

            _worldCount[p] += value;
        }
        public int GetWorldFound(int p)
        {
            return _worldFound[p];
        }
        public void SetWorldFound(int p, int value)
        {
            TotalsFoundTypes[itemType] += value - _worldFound[p];

            if (sellable)
            {
                TotalsSellableItemsFound += value - _worldFound[p];
            }

            if (itemType == 2 && itemID == 25)
            {
                TotalsFoundRokabium += value - _worldFound[p];
            }

            if (itemType == 17 && itemID == 0 ) // Robinium
            {
                TotalsFoundRobinium += value - _worldFound[p];
            }
            
            _worldFound[p] = value;
        }
        public void AddWorldFound(int p, int value)
        {
            TotalsFoundTypes[itemType] += value;

            if (sellable)
            {
                TotalsSellableItemsFound += value;
            }

            if (itemType == 2 && itemID == 25)
            {
                TotalsFoundRokabium += value;
            }

            if (itemType == 17 && itemID == 0) // Robinium
            {
                TotalsFoundRobinium += value;
            }

            _worldFound[p] += value;
        }
        public int PirateListGroup
        {
            get { return pirateListGroup; }
            set
            {
                pirateListGroup = value;
                isDirty = true;
            }
        }
        public int PirateListWeightedRandom
        {
            get { return pirateListWeightedRandom; }
            set
            {
                pirateListWeightedRandom = value;
                isDirty = true;
            }
        }
        public int AnimalFossilID
        {
            get { return animalFossilID; }
            set
            {
                animalFossilID = value;
                isDirty = true;
            }
        }
        public int ItemInternalID
        {
            get { return itemInternalID; }
            set
            {
                itemInternalID = value;
            }
        }
        public int UnitBasePrice
        {
            get { return unitBasePrice; }
            set
            {
                unitBasePrice = value;
                isDirty = true;

                if (unitActualPrice == -1)
                {
                    unitActualPrice = value;
                }

            }
        }
        public int UnitActualPrice
        {
            get { return unitActualPrice; }
            set
            {
                unitActualPrice = value;
                isDirty = true;
            }
        }
        public int NewItems
        {
            get { return newItems; }
            set
            {
                newItems = value;
                isDirty = true;
            }
        }

        public int ItemInvSell
        {
            get { return itemInvSell; }
            set
            {
                itemInvSell = value;
            }
        }

        public int ItemInvRansomTmpCountdown
        {
            get { return itemInvRansomTmpCountdown; }
            set
            {
                itemInvRansomTmpCountdown = value;
            }
        }

        public int ItemInvRansom
        {
            get { return itemInvRansom; }
            set
            {
                itemInvRansom = value;
            }
        }

        public int ItemInvCount
        {
            get { return itemInvCount; }
            set
            {
                int idx = itemType;
                if (itemType == 17) // this is Misc and needs to be broken out
                {
                    idx = physObjectType;
                }

                Totals[idx] += value - itemInvCount;
                TotalsMV[idx] += (value - itemInvCount) * UnitActualPrice;

                if (sellable && (value - itemInvCount) > 0 ) // valuable item
                {
                    TotalsValueItemsFound += (value - itemInvCount) * UnitActualPrice;
                }

                // determine if part of ransom or to sell
                if (itemInvCount > value)
                {
                    if (pirateListGroup == -1 || Globals.DataStorePirateList.GetGroup(pirateListGroup).NeededQty == Globals.DataStorePirateList.GetGroup(pirateListGroup).GivenQty)
                    {

                        ItemInvSell += itemInvCount - value;
                    }
                    else
                    {
                        ItemInvRansom += itemInvCount - value;
                    }
                }

                itemInvCount = value;
                isDirty = true;

            }
        }
        public string InfoDesc
        {
            get { return infoDesc; }
            set
            {
                infoDesc = value;
                isDirty = true;
            }
        }

        public bool ItemLocked
        {
            get { return itemLocked; }
            set
            {
                itemLocked = value;
                isDirty = true;
            }
        }

        public List<itemMaterialData> ItemMaterials
        {
            get { return itemMaterials; }
            set
            {
                itemMaterials = value;
            }
        }

        public List<buildData> IncludedInBuilding
        {
            get { return includedInBuilding; }
            set
            {
                includedInBuilding = value;
            }
        }

        public int DeviceBaseDamageAmt { get => deviceBaseDamageAmt; set => deviceBaseDamageAmt = value; }
        public int DeviceMaxDistrance { get => deviceMaxDistrance; set => deviceMaxDistrance = value; }
        public int DeviceMaxDuration { get => deviceMaxDuration; set => deviceMaxDuration = value; }
        public int DeviceDamageFalloff { get => deviceDamageFalloff; set => deviceDamageFalloff = value; }
        public float DeviceDamageFalloffMul { get => deviceDamageFalloffMul; set => deviceDamageFalloffMul = value; }
        public float DeviceDamageTerratorMod { get => deviceDamageTerratorMod; set => deviceDamageTerratorMod = value; }
        public float DeviceContinuousFireDur { get => deviceContinuousFireDur; set => deviceContinuousFireDur = value; }
        public float DeviceContinuousFireReload { get => deviceContinuousFireReload; set => deviceContinuousFireReload = value; }
        public float DeviceAutoFireRate { get => deviceAutoFireRate; set => deviceAutoFireRate = value; }
        public bool DeviceAoE { get => deviceAoE; set => deviceAoE = value; }
        public float DeviceAoERadiusOuter { get => deviceAoERadiusOuter; set => deviceAoERadiusOuter = value; }
        public float DeviceAoERadiusFull { get => deviceAoERadiusFull; set => deviceAoERadiusFull = value; }
        public bool DeviceAoEIncPlayer { get => deviceAoEIncPlayer; set => deviceAoEIncPlayer = value; }
        public float DeviceAoEPlayerDamageAmt { get => deviceAoEPlayerDamageAmt; set => deviceAoEPlayerDamageAmt = value; }
        public float DeviceAoEPlayerKnockback { get => deviceAoEPlayerKnockback; set => deviceAoEPlayerKnockback = value; }

    }


}
