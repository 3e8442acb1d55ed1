/*
 * Builds the game's item catalogue from scratch each time InitItems runs. It clears the static
 * tallies kept on InventoryItem and makes a fresh Inventory list with one category slot for each
 * type number from 0 to 30. It then registers each item with AddItem, grouped by type in a fixed
 * order. Once the devices are in, it raises one device's damage on difficulty levels 2 and 3 and
 * calls LoadInPlanetCounts. Finally it replaces each type-20 animal's weight with the sum of its
 * type-3 fossil parts, so the slots must exist before any AddItem call and that pass must follow
 * every type-3 and type-20 entry.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class DataStoreInventory : MonoBehaviour
{  
    // This is the main initaliser of inventory items array
    // Below is a list of all item types and their definition
    // 0 = Currency - Word
    // 1 = Special - Word
    // 2 = Basic Ore's - Word
    // 3 = Fossils - Word - These do add onto the animals fossil count as a separate catagary - 1) Head 2) Tail 3) Spine/Body  4) 2 x Fore legs 5) 1 x hind leg
    // 4 = Artifact - Word
    // 8 = Alien Minerals
    // 9 = Alien Minerals 2
    /////////WORD COLOUR//////////////////
    // 11 = Basic Parts

    // 14 = Consumable
    // 17 = Utils

    // 20 = AnimalFossilTotals
    // 24 = Devices
    // 25 = Laser Upgrades
    // 26 = Device Upgrades

    // 27 = Player Upgrades
    // 28 = Suit Upgrades
    // 29 = Suit Animal Tokens
    // 30 = Relics
    public void InitItems()
    {
        // The field is given a new list rather than having the old one cleared. A second call of
        // InitItems therefore starts from an empty catalogue, and nothing from an earlier call
        // carries over: not the entries, not the difficulty damage change and not the summed
        // animal weights. Any other reference that still holds the previous list keeps seeing the
        // old entries, because only this field is pointed at the new list.
        Inventory = new List<InventoryTypes>();  

        // Makes 31 slots, for types 0 to 30, so that Inventory[n] is the slot for ItemType n. The
        // highest type used below is 30, for relics. Types that no entry uses, such as 0, 1 and 5
        // to 7, still get a slot so the positions stay aligned with the type numbers. The static
        // arrays cleared in this same pass must each hold at least 31 elements, or the loop throws
        // IndexOutOfRangeException. Raising the top type number means changing this bound and
        // those array sizes together.
        for (int i = 0; i < 31; i++)
        {
            // Totals and the other arrays in this loop are reached through the class name, so they
            // are static and shared by every InventoryItem. Zeroing them here clears the running
            // figures for type i across the whole program, not for one item.
            InventoryItem.Totals[i] = 0;
            // TotalsMV is cleared in the same pass as Totals, so both per-type figures start at
            // zero together for each of the 31 types.
            InventoryItem.TotalsMV[i] = 0;
            // Adding in loop order makes each slot's list position equal its type number i, and
            // later lookups such as Inventory[24] and Inventory[3] depend on that. The slot's
            // display name comes from GetItemTypeText for the same number. Recipe entries below
            // name their ingredients by itemType and itemID. Read by position, as the Magnacer
            // lookup further down is, itemType 17 with itemID 5 is the sixth type-17 entry added,
            // Energy, and itemType 20 with itemID 0 is Withering Rat. Inserting an entry anywhere
            // but at the end of its type therefore shifts what the later ids point to.
            Inventory.Add(new InventoryTypes() { name = GetItemTypeText(i) });
            // TotalsFoundTypes is a separate per-type static figure from Totals. It is zeroed for
            // every i, so no type keeps a found count from an earlier call.
            InventoryItem.TotalsFoundTypes[i] = 0;
            // TotalsCountTypes pairs with TotalsFoundTypes and is cleared in the same pass, so
            // both start at zero for all 31 types before any item is registered.
            InventoryItem.TotalsCountTypes[i] = 0;
        }

        // The counters from here on are single static fields rather than per-type arrays, so the
        // 31-slot loop does not reach them and each needs its own reset. The value, ransom and
        // sellable found counts all start from zero on every call of InitItems.
        InventoryItem.TotalsValueItemsFound = 0;
        // Cleared next to the value and sellable counts so that all three found-count figures
        // restart together.
        InventoryItem.TotalsRansomItemsFound = 0;
        // Reset along with the other found counts. The catalogue below marks most type-2, type-4,
        // type-8, type-9 and type-20 entries with Sellable = true.
        InventoryItem.TotalsSellableItemsFound = 0;
        // Mining Madness is registered below as type 14 entry 3. Its found and count figures are
        // separate static fields, so zeroing Totals[14] in the loop above does not clear them.
        InventoryItem.TotalsFoundMiningMadness = 0;
        // The found figure for hearts is cleared here, and its count partner is cleared just
        // below, so both halves of the pair are zero before the catalogue is built.
        InventoryItem.TotalsFoundHearts = 0;

        // The count half of the Mining Madness pair. It is cleared in step with the found half
        // above, so the two cannot start the run out of step.
        InventoryItem.TotalsCountMiningMadness = 0;
        // The count half of the hearts pair, reset like the others before any AddItem call.
        InventoryItem.TotalsCountHearts = 0;

        // Rokabium is registered below as type 2 entry 25, and Robinium as type 17 entry 0. Their
        // tallies live in named static fields rather than in the per-type arrays, so clearing
        // Totals[2] or Totals[17] above does not touch them and they need these separate resets.
        InventoryItem.TotalsFoundRokabium = 0;
        // The found figure for Robinium, the first type-17 entry, is cleared on its own here, next
        // to the Rokabium one.
        InventoryItem.TotalsFoundRobinium = 0;

        // The count half of the Rokabium pair. Both halves are zero before the Rokabium entry is
        // added further down.
        InventoryItem.TotalsCountRokabium = 0;

        // nextIconSprite is cleared before the first AddItem call. Whatever advances it while the
        // catalogue is built therefore starts from zero on each call of InitItems, instead of
        // carrying on from an earlier run.
        nextIconSprite = 0;

        // 20 = Animals/Fossils
        //  20 0  - Animal - 08: Withering Rat  - English
        AddItem(new InventoryItem
        { ItemType = 20, ItemName = "Withering Rat", Weight = 58f, Rarity = 4, ItemDistribution = 4, FossilAnimal = 0, AnimalFossilID = 8, UnitBasePrice = 942, Sellable = true });

        // 20 1  - Animal - 05: Crumble Crab - English
        AddItem(new InventoryItem
        { ItemType = 20, ItemName = "Crumble Crab", Weight = 23f, Rarity = 4, ItemDistribution = 4, FossilAnimal = 1, AnimalFossilID = 5, UnitBasePrice = 698, Sellable = true });

        // 20 2  - Animal - 04: Giant Worm - English
        AddItem(new InventoryItem
        { ItemType = 20, ItemName = "Giant Worm", Weight = 12f, Rarity = 4, ItemDistribution = 4, FossilAnimal = 2, AnimalFossilID = 4, UnitBasePrice = 380, Sellable = true });

        // 20 3  - Animal - 06: Sky Train - English
        AddItem(new InventoryItem
        { ItemType = 20, ItemName = "Sky Train", Weight = 30f, Rarity = 4, ItemDistribution = 2, FossilAnimal = 3, AnimalFossilID = 6, UnitBasePrice = 715, Sellable = true });

        // 20 4  - Animal - 06: Hingle Bingle - English
        AddItem(new InventoryItem
        { ItemType = 20, ItemName = "Hingle Bingle", Weight = 46f, Rarity = 4, ItemDistribution = 2, FossilAnimal = 4, AnimalFossilID = 6, UnitBasePrice = 560, Sellable = true });

        // 20 5  - Animal - 03: Wood Herring - English
        AddItem(new InventoryItem
        { ItemType = 20, ItemName = "Wood Herring", Weight = 18f, Rarity = 4, ItemDistribution = 8, FossilAnimal = 5, AnimalFossilID = 3, UnitBasePrice = 380, Sellable = true });

        // 20 6  - Animal - 06: Blue Termite - English
        AddItem(new InventoryItem
        { ItemType = 20, ItemName = "Blue Termite", Weight = 25f, Rarity = 4, ItemDistribution = 8, FossilAnimal = 6, AnimalFossilID = 6, UnitBasePrice = 1123, Sellable = true });

        // 20 7  - Animal - 04: Retina Lion - English
        AddItem(new InventoryItem
        { ItemType = 20, ItemName = "Retina Lion", Weight = 37f, Rarity = 4, ItemDistribution = 8, FossilAnimal = 7, AnimalFossilID = 4, UnitBasePrice = 450, Sellable = true });

        // 20 8  - Animal - 06: Ton Ton - English
        AddItem(new InventoryItem
        { ItemType = 20, ItemName = "Ton Ton", Weight = 15f, Rarity = 4, ItemDistribution = 8, FossilAnimal = 8, AnimalFossilID = 6, UnitBasePrice = 342, Sellable = true });

        // 20 9  - Animal - 04: Crystal Bug - English
        AddItem(new InventoryItem
        { ItemType = 20, ItemName = "Crystal Bug", Weight = 29f, Rarity = 4, ItemDistribution = 1, FossilAnimal = 9, AnimalFossilID = 4, UnitBasePrice = 1800, Sellable = true });

        // 20 10 - Animal - 06: Tunnel Horse - English
        AddItem(new InventoryItem
        { ItemType = 20, ItemName = "Tunnel Horse", Weight = 39f, Rarity = 4, ItemDistribution = 1, FossilAnimal = 10, AnimalFossilID = 6, UnitBasePrice = 2035, Sellable = true });

        // 20 11 - Animal - 06: Track Ray - English
        AddItem(new InventoryItem
        { ItemType = 20, ItemName = "Track Ray", Weight = 47f, Rarity = 4, ItemDistribution = 1, FossilAnimal = 11, AnimalFossilID = 6, UnitBasePrice = 1120, Sellable = true });

        // These two assignments sit between the twelve type-20 animal entries and the first type-2
        // mineral, and they run on every call. Anything that reads DefAccessLevel or DefCrackLevel
        // while entries are being added sees the earlier values for the animals and these values
        // for every entry after them. Moving these assignments changes which entries fall on which
        // side.
        DefAccessLevel = 4 ;
        // DefCrackLevel is set right after DefAccessLevel and does not depend on it, so the two
        // assignments can be swapped without changing the result.
        DefCrackLevel = 3;

        // 2 = Minerals
        // 2 0  - Ore - Deranium - English
        AddItem(new InventoryItem
        { ItemType = 2, ItemName = "Deranium", ItemShortName = "De", Weight = 2f, Rarity = 0, ItemDistribution = 1, UnitBasePrice = 10, Sellable = true });

        // 2 1  - Ore - Grittium - English
        AddItem(new InventoryItem
        { ItemType = 2, ItemName = "Grittium", ItemShortName = "Gt", Weight = 1f, Rarity = 0, ItemDistribution = 4, UnitBasePrice = 11, Sellable = true });

        // 2 2  - Ore - MoMium - English
        AddItem(new InventoryItem
        { ItemType = 2, ItemName = "Momium", ItemShortName = "Mm", Weight = 1f, Rarity = 2, ItemDistribution = 1, UnitBasePrice = 36, Sellable = true });

        // 2 3  - Ore - Aspium - English
        AddItem(new InventoryItem
        { ItemType = 2, ItemName = "Aspium", ItemShortName = "Ap", Weight = 1f, Rarity = 1, ItemDistribution = 2, UnitBasePrice = 18, Sellable = true });

        // 2 4  - Ore - Aniom - English
        AddItem(new InventoryItem
        { ItemType = 2, ItemName = "Aniom", ItemShortName = "An", ItemKnown = false, Weight = 4f, Rarity = 2, ItemDistribution = 6, UnitBasePrice = 50, Sellable = true });

        // 2 5  - Ore - Gumom - English
        AddItem(new InventoryItem
        { ItemType = 2, ItemName = "Gumom", ItemShortName = "Gm", Weight = 2f, Rarity = 1, ItemDistribution = 4, UnitBasePrice = 16, Sellable = true });

        // 2 6  - Ore - Vintum - English
        AddItem(new InventoryItem
        { ItemType = 2, ItemName = "Vintum", ItemShortName = "Vi", ItemKnown = false, Weight = 2f, Rarity = 2, ItemDistribution = 8, UnitBasePrice = 34, Sellable = true });

        // 2 7  - Ore - Swellom - English
        AddItem(new InventoryItem
        { ItemType = 2, ItemName = "Swellom", ItemShortName = "Sw", Weight = 2f, Rarity = 0, ItemDistribution = 8, UnitBasePrice = 9, Sellable = true });

        // 2 8  - Ore - Nightom - English
        AddItem(new InventoryItem
        { ItemType = 2, ItemName = "Nightom", ItemShortName = "Ng", Weight = 1f, Rarity = 0, ItemDistribution = 2, UnitBasePrice = 12, Sellable = true });

        // 2 9  - Ore - Quotum - English
        AddItem(new InventoryItem
        { ItemType = 2, ItemName = "Quotum", ItemShortName = "Qu", Weight = 4f, Rarity = 2, ItemDistribution = 4, UnitBasePrice = 49, Sellable = true });

        // 2 10 - Ore - Katiom -English
        AddItem(new InventoryItem
        { ItemType = 2, ItemName = "Katiom", ItemShortName = "KaT", ItemKnown = false, Weight = 5f, Rarity = 2, ItemDistribution = 1, UnitBasePrice = 42, Sellable = true });

        // 2 11  - Ore - Inkium - English
        AddItem(new InventoryItem
        { ItemType = 2, ItemName = "Inkium", ItemShortName = "Ik", Weight = 2f, Rarity = 2, ItemDistribution = 12, UnitBasePrice = 54, Sellable = true });

        // 2 12  - Ore - Zipium - English
        AddItem(new InventoryItem
        { ItemType = 2, ItemName = "Zipium", ItemShortName = "Zi", ItemKnown = false, Weight = 3f, Rarity = 2, ItemDistribution = 8, UnitBasePrice = 40, Sellable = true });

        // 2 13  - Ore - Hellium - English
        AddItem(new InventoryItem
        { ItemType = 2, ItemName = "Hellium", ItemShortName = "Hl", ItemKnown = false, Weight = 3f, Rarity = 2, ItemDistribution = 2, UnitBasePrice = 61, Sellable = true });

        // 2 14  - Ore - Pintum - English
        AddItem(new InventoryItem
        { ItemType = 2, ItemName = "Pintum", ItemShortName = "Pi", Weight = 3f, Rarity = 1, ItemDistribution = 8, UnitBasePrice = 16, Sellable = true });

        // 2 15  - Ore - Skylium - English
        AddItem(new InventoryItem
        { ItemType = 2, ItemName = "Skylium", ItemShortName = "Sy", Weight = 3f, Rarity = 1, ItemDistribution = 1, UnitBasePrice = 16, Sellable = true });

        // 2 16  - Ore - Endom - English
        AddItem(new InventoryItem
        { ItemType = 2, ItemName = "Endom", ItemShortName = "En", Weight = 3f, Rarity = 2, ItemDistribution = 8, UnitBasePrice = 48, Sellable = true });

        // 2 17  - Ore - Xom - English
        AddItem(new InventoryItem
        { ItemType = 2, ItemName = "Xom", ItemShortName = "Xo", ItemKnown = false, Weight = 4f, Rarity = 3, ItemDistribution = 2, UnitBasePrice = 86, Sellable = true });

        // 2 18  - Ore - Netium - English
        AddItem(new InventoryItem
        { ItemType = 2, ItemName = "Netium", ItemShortName = "Nt", ItemKnown = false, Weight = 2f, Rarity = 1, ItemDistribution = 4, UnitBasePrice = 17, Sellable = true });

        // 2 19  - Ore - Lentum - English
        AddItem(new InventoryItem
        { ItemType = 2, ItemName = "Lentum", ItemShortName = "Le", Weight = 2f, Rarity = 2, ItemDistribution = 2, UnitBasePrice = 42, Sellable = true });

        // 2 20  - Ore - Battium - English
        AddItem(new InventoryItem
        { ItemType = 2, ItemName = "Battium", ItemShortName = "Bm", Weight = 2f, Rarity = 1, ItemDistribution = 10, UnitBasePrice = 20, Sellable = true });

        // 2 21  - Ore - Whyium - English
        AddItem(new InventoryItem
        { ItemType = 2, ItemName = "Whyium", ItemShortName = "Wm", ItemKnown = false, Weight = 4f, Rarity = 3, ItemDistribution = 8, UnitBasePrice = 106, Sellable = true });

        // 2 22  - Ore - Firmium - English
        AddItem(new InventoryItem
        { ItemType = 2, ItemName = "Firmium", ItemShortName = "Fi", ItemKnown = false, Weight = 6f, Rarity = 3, ItemDistribution = 3, UnitBasePrice = 70, Sellable = true });

        // 2 23  - Ore - Restium - English
        AddItem(new InventoryItem
        { ItemType = 2, ItemName = "Restium", ItemShortName = "Rt", Weight = 4f, Rarity = 3, ItemDistribution = 1, UnitBasePrice = 75, Sellable = true });

        // 2 24  - Ore - Zoomium - English
        AddItem(new InventoryItem
        { ItemType = 2, ItemName = "Zoomium", ItemShortName = "Zo", Weight = 3f, Rarity = 1, ItemDistribution = 1, UnitBasePrice = 17, Sellable = true });

        // 2 25  - Ore - Rokabium - English
        AddItem(new InventoryItem
        { ItemType = 2, ItemName = "Rokabium", ItemShortName = "Rk", ItemKnown = false, Weight = 2f, Rarity = 4, ItemDistribution = 5, UnitBasePrice = 540, Sellable = true });

        // 3 = Fossils
        //  3 0  - Fossils - Skull - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Skull", Weight = 11f, Rarity = 1, ItemDistribution = 4, FossilAnimal = 0, AnimalFossilID = 0 });

        // 3 1  - Fossils - Tail - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Tail", Weight = 5f, Rarity = 1, ItemDistribution = 4, FossilAnimal = 0, AnimalFossilID = 7 });

        // 3 2  - Fossils - Rib Cage - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Rib Cage", Weight = 7f, Rarity = 1, ItemDistribution = 4, FossilAnimal = 0, AnimalFossilID = 2 });

        // 3 3  - Fossils - Scapula - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Scapula", Weight = 5f, Rarity = 1, ItemDistribution = 4, FossilAnimal = 0, AnimalFossilID = 4 });

        // 3 4  - Fossils - Hips - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Hips", Weight = 12f, Rarity = 1, ItemDistribution = 4, FossilAnimal = 0, AnimalFossilID = 5 });

        // 3 5  - Fossils - Forelegs - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Forelegs", Weight = 4f, Rarity = 1, ItemDistribution = 4, FossilAnimal = 0, AnimalFossilID = 3 });

        // 3 6  - Fossils - Hindlegs - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Hindlegs", Weight = 4f, Rarity = 1, ItemDistribution = 4, FossilAnimal = 0, AnimalFossilID = 6 });

        // 3 7  - Fossils - Spine - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Spine", Weight = 10f, Rarity = 1, ItemDistribution = 4, FossilAnimal = 0, AnimalFossilID = 1 });

        // 3 8  - Fossils - Skull - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Skull", Weight = 5f, Rarity = 1, ItemDistribution = 4, FossilAnimal = 1, AnimalFossilID = 0 });

        // 3 9  - Fossils - Tail - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Tail", Weight = 2f, Rarity = 1, ItemDistribution = 4, FossilAnimal = 1, AnimalFossilID = 1 });

        // 3 10 - Fossils - Legs - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Legs", Weight = 3f, Rarity = 1, ItemDistribution = 4, FossilAnimal = 1, AnimalFossilID = 4 });

        // 3 11 - Fossils - Abdomen - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Abdomen", Weight = 7f, Rarity = 1, ItemDistribution = 4, FossilAnimal = 1, AnimalFossilID = 2 });

        // 3 12 - Fossils - Thorax - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Thorax", Weight = 6f, Rarity = 1, ItemDistribution = 4, FossilAnimal = 1, AnimalFossilID = 3 });

        // 3 13 - Fossils - Skull - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Skull", Weight = 3f, Rarity = 1, ItemDistribution = 4, FossilAnimal = 2, AnimalFossilID = 0 });

        // 3 14 - Fossils - Neck - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Neck", Weight = 3f, Rarity = 1, ItemDistribution = 4, FossilAnimal = 2, AnimalFossilID = 1 });

        // 3 15 - Fossils - Spine - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Spine", Weight = 3f, Rarity = 1, ItemDistribution = 4, FossilAnimal = 2, AnimalFossilID = 2 });

        // 3 16 - Fossils - Tail - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Tail", Weight = 3f, Rarity = 1, ItemDistribution = 4, FossilAnimal = 2, AnimalFossilID = 3 });

        // 3 17 - Fossils - Skull - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Skull", Weight = 3f, Rarity = 1, ItemDistribution = 2, FossilAnimal = 3, AnimalFossilID = 0 });

        // 3 18 - Fossils - Rib Cage - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Rib Cage", Weight = 5f, Rarity = 1, ItemDistribution = 2, FossilAnimal = 3, AnimalFossilID = 1 });

        // 3 19 - Fossils - Wings - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Wings", Weight = 8f, Rarity = 1, ItemDistribution = 2, FossilAnimal = 3, AnimalFossilID = 2 });

        // 3 20 - Fossils - Forelegs - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Forelegs", Weight = 5f, Rarity = 1, ItemDistribution = 2, FossilAnimal = 3, AnimalFossilID = 3 });

        // 3 21 - Fossils - Hindlegs - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Hindlegs", Weight = 6f, Rarity = 1, ItemDistribution = 2, FossilAnimal = 3, AnimalFossilID = 4 });

        // 3 22 - Fossils - Tail - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Tail", Weight = 3f, Rarity = 1, ItemDistribution = 2, FossilAnimal = 3, AnimalFossilID = 5 });

        // 3 23 - Fossils - Skull - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Skull", Weight = 9f, Rarity = 1, ItemDistribution = 2, FossilAnimal = 4, AnimalFossilID = 0 });

        // 3 24 - Fossils - Spine - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Spine", Weight = 10f, Rarity = 1, ItemDistribution = 2, FossilAnimal = 4, AnimalFossilID = 1 });

        // 3 25 - Fossils - Forearms - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Forearms", Weight = 3f, Rarity = 1, ItemDistribution = 2, FossilAnimal = 4, AnimalFossilID = 2 });

        // 3 26 - Fossils - Hips - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Hips", Weight = 9f, Rarity = 1, ItemDistribution = 2, FossilAnimal = 4, AnimalFossilID = 3 });

        // 3 27 - Fossils - Hindlegs - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Hindlegs", Weight = 9f, Rarity = 1, ItemDistribution = 2, FossilAnimal = 4, AnimalFossilID = 4 });

        // 3 28 - Fossils - Tail - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Tail", Weight = 6f, Rarity = 1, ItemDistribution = 2, FossilAnimal = 4, AnimalFossilID = 5 });

        // 3 29 - Fossils - Skull - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Skull", Weight = 7f, Rarity = 1, ItemDistribution = 8, FossilAnimal = 5, AnimalFossilID = 0 });

        // 3 30 - Fossils - Rib Cage - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Rib Cage", Weight = 8f, Rarity = 1, ItemDistribution = 8, FossilAnimal = 5, AnimalFossilID = 1 });

        // 3 31 - Fossils - Fins - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Fins", Weight = 3f, Rarity = 1, ItemDistribution = 8, FossilAnimal = 5, AnimalFossilID = 2 });

        // 3 32 - Fossils - Forelegs - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Forelegs", Weight = 3f, Rarity = 1, ItemDistribution = 8, FossilAnimal = 6, AnimalFossilID = 0 });

        // 3 33 - Fossils - Skull - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Skull", Weight = 3f, Rarity = 1, ItemDistribution = 8, FossilAnimal = 6, AnimalFossilID = 1 });

        // 3 34 - Fossils - Hindlegs - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Hindlegs", Weight = 4f, Rarity = 1, ItemDistribution = 8, FossilAnimal = 6, AnimalFossilID = 2 });

        // 3 35 - Fossils - Abdomen - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Abdomen", Weight = 5f, Rarity = 1, ItemDistribution = 8, FossilAnimal = 6, AnimalFossilID = 3 });

        // 3 36 - Fossils - Shell - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Shell", Weight = 6f, Rarity = 1, ItemDistribution = 8, FossilAnimal = 6, AnimalFossilID = 4 });

        // 3 37 - Fossils - Tail - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Tail", Weight = 4f, Rarity = 1, ItemDistribution = 8, FossilAnimal = 6, AnimalFossilID = 5 });

        // 3 38 - Fossils - Spine - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Spine", Weight = 12f, Rarity = 1, ItemDistribution = 8, FossilAnimal = 7, AnimalFossilID = 0 });

        // 3 39 - Fossils - Skull - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Skull", Weight = 9f, Rarity = 1, ItemDistribution = 8, FossilAnimal = 7, AnimalFossilID = 1 });

        // 3 40 - Fossils - Forelegs - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Forelegs", Weight = 8f, Rarity = 1, ItemDistribution = 8, FossilAnimal = 7, AnimalFossilID = 2 });

        // 3 41 - Fossils - Hindlegs - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Hindlegs", Weight = 8f, Rarity = 1, ItemDistribution = 8, FossilAnimal = 7, AnimalFossilID = 3 });

        // 3 42 - Fossils - Skull - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Skull", Weight = 5f, Rarity = 1, ItemDistribution = 8, FossilAnimal = 8, AnimalFossilID = 0 });

        // 3 43 - Fossils - 5th Arm - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Arm5", Weight = 2f, Rarity = 1, ItemDistribution = 8, FossilAnimal = 8, AnimalFossilID = 1 });

        // 3 44 - Fossils - 3rd Arm - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Arm3", Weight = 2f, Rarity = 1, ItemDistribution = 8, FossilAnimal = 8, AnimalFossilID = 2 });

        // 3 45 - Fossils - 4th Arm - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Arm4", Weight = 2f, Rarity = 1, ItemDistribution = 8, FossilAnimal = 8, AnimalFossilID = 3 });

        // 3 46 - Fossils - 2nd Arm - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Arm2", Weight = 2f, Rarity = 1, ItemDistribution = 8, FossilAnimal = 8, AnimalFossilID = 4 });

        // 3 47 - Fossils - 1st Arm - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Arm1", Weight = 2f, Rarity = 1, ItemDistribution = 8, FossilAnimal = 8, AnimalFossilID = 5 });

        // 3 48 - Fossils - Flippers - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Flippers", Weight = 4f, Rarity = 1, ItemDistribution = 1, FossilAnimal = 9, AnimalFossilID = 0 });

        // 3 49 - Fossils - Skull - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Skull", Weight = 9f, Rarity = 1, ItemDistribution = 1, FossilAnimal = 9, AnimalFossilID = 1 });

        // 3 50 - Fossils - Rib Cage - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Rib Cage", Weight = 12f, Rarity = 1, ItemDistribution = 1, FossilAnimal = 9, AnimalFossilID = 2 });

        // 3 51 - Fossils - Tail - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Tail", Weight = 4f, Rarity = 1, ItemDistribution = 1, FossilAnimal = 9, AnimalFossilID = 3 });

        // 3 52 - Fossils - Neck - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Neck", Weight = 5f, Rarity = 1, ItemDistribution = 1, FossilAnimal = 10, AnimalFossilID = 0 });

        // 3 53 - Fossils - Skull - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Skull", Weight = 8f, Rarity = 1, ItemDistribution = 1, FossilAnimal = 10, AnimalFossilID = 1 });

        // 3 54 - Fossils - Spine - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Spine", Weight = 11f, Rarity = 1, ItemDistribution = 1, FossilAnimal = 10, AnimalFossilID = 2 });

        // 3 55 - Fossils - Forelegs - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Forelegs", Weight = 6f, Rarity = 1, ItemDistribution = 1, FossilAnimal = 10, AnimalFossilID = 3 });

        // 3 56 - Fossils - Lumbar - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Lumbar", Weight = 5f, Rarity = 1, ItemDistribution = 1, FossilAnimal = 10, AnimalFossilID = 4 });

        // 3 57 - Fossils - Tail - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Tail", Weight = 4f, Rarity = 1, ItemDistribution = 1, FossilAnimal = 10, AnimalFossilID = 5 });

        // 3 58 - Fossils - Skull - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Skull", Weight = 4f, Rarity = 1, ItemDistribution = 1, FossilAnimal = 11, AnimalFossilID = 0 });

        // 3 59 - Fossils - Rib Cage - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Rib Cage", Weight = 10f, Rarity = 1, ItemDistribution = 1, FossilAnimal = 11, AnimalFossilID = 1 });

        // 3 60 - Fossils - Neck - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Neck", Weight = 10f, Rarity = 1, ItemDistribution = 1, FossilAnimal = 11, AnimalFossilID = 2 });

        // 3 61 - Fossils - 4 legs - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Legs", Weight = 11f, Rarity = 1, ItemDistribution = 1, FossilAnimal = 11, AnimalFossilID = 3 });

        // 3 62 - Fossils - Tail - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Tail", Weight = 8f, Rarity = 1, ItemDistribution = 1, FossilAnimal = 11, AnimalFossilID = 4 });

        // 3 63 - Fossils - Hips - English
        AddItem(new InventoryItem
        { ItemType = 3, ItemName = "Hips", Weight = 4f, Rarity = 1, ItemDistribution = 1, FossilAnimal = 11, AnimalFossilID = 5 });

        // 4 = Artifacts
        //  4 0  - Artifact - Armour - English
        AddItem(new InventoryItem
        { ItemType = 4, ItemName = "Armour", ItemKnown = false, Weight = 4f, Rarity = 1, ItemDistribution = 1, UnitBasePrice = 55, Sellable = true });

        // 4 1  - Artifact - Chest - English
        AddItem(new InventoryItem
        { ItemType = 4, ItemName = "Chest", Weight = 2f, Rarity = 1, ItemDistribution = 1, UnitBasePrice = 115, Sellable = true });

        // 4 2  - Artifact - Weapon - English
        AddItem(new InventoryItem
        { ItemType = 4, ItemName = "Weapon", ItemKnown = false, Weight = 2f, Rarity = 1, ItemDistribution = 1, UnitBasePrice = 35, Sellable = true });

        // 4 3  - Artifact - Shield - English
        AddItem(new InventoryItem
        { ItemType = 4, ItemName = "Shield", ItemKnown = false, Weight = 3f, Rarity = 1, ItemDistribution = 1, UnitBasePrice = 10, Sellable = true });

        // 4 4  - Artifact - Statue - English
        AddItem(new InventoryItem
        { ItemType = 4, ItemName = "Statue", ItemKnown = false, Weight = 4f, Rarity = 1, ItemDistribution = 1, UnitBasePrice = 46, Sellable = true });

        // 4 5  - Artifact - Mask - English
        AddItem(new InventoryItem
        { ItemType = 4, ItemName = "Mask", Weight = 1f, Rarity = 1, ItemDistribution = 1, UnitBasePrice = 80, Sellable = true });

        // 4 6  - Artifact - Bowl - English
        AddItem(new InventoryItem
        { ItemType = 4, ItemName = "Bowl", ItemKnown = false, Weight = 1f, Rarity = 1, ItemDistribution = 1, UnitBasePrice = 240, Sellable = true });

        // 4 7  - Artifact - Armour - English
        AddItem(new InventoryItem
        { ItemType = 4, ItemName = "Armour", Weight = 5f, Rarity = 1, ItemDistribution = 2, UnitBasePrice = 126, Sellable = true });

        // 4 8  - Artifact - Chest - English
        AddItem(new InventoryItem
        { ItemType = 4, ItemName = "Chest", ItemKnown = false, Weight = 3f, Rarity = 1, ItemDistribution = 2, UnitBasePrice = 90, Sellable = true });

        // 4 9  - Artifact - Weapon - English
        AddItem(new InventoryItem
        { ItemType = 4, ItemName = "Weapon", Weight = 2f, Rarity = 1, ItemDistribution = 2, UnitBasePrice = 44, Sellable = true });

        // 4 10 - Artifact - Shield - English
        AddItem(new InventoryItem
        { ItemType = 4, ItemName = "Shield", Weight = 2f, Rarity = 1, ItemDistribution = 2, UnitBasePrice = 65, Sellable = true });

        // 4 11 - Artifact - Statue - English
        AddItem(new InventoryItem
        { ItemType = 4, ItemName = "Statue", Weight = 4f, Rarity = 1, ItemDistribution = 2, UnitBasePrice = 80, Sellable = true });

        // 4 12 - Artifact - Mask - English
        AddItem(new InventoryItem
        { ItemType = 4, ItemName = "Mask", ItemKnown = false, Weight = 3f, Rarity = 1, ItemDistribution = 2, UnitBasePrice = 52, Sellable = true });

        // 4 13 - Artifact - Bowl - English
        AddItem(new InventoryItem
        { ItemType = 4, ItemName = "Bowl", ItemKnown = false, Weight = 1f, Rarity = 1, ItemDistribution = 2, UnitBasePrice = 101, Sellable = true });

        // 4 14 - Artifact - Armour - English
        AddItem(new InventoryItem
        { ItemType = 4, ItemName = "Armour", ItemKnown = false, Weight = 3f, Rarity = 1, ItemDistribution = 4, UnitBasePrice = 42, Sellable = true });

        // 4 15 - Artifact - Chest - English
        AddItem(new InventoryItem
        { ItemType = 4, ItemName = "Chest", Weight = 4f, Rarity = 1, ItemDistribution = 4, UnitBasePrice = 31, Sellable = true });

        // 4 16 - Artifact - Weapon - English
        AddItem(new InventoryItem
        { ItemType = 4, ItemName = "Weapon", Weight = 1f, Rarity = 1, ItemDistribution = 4, UnitBasePrice = 70, Sellable = true });

        // 4 17 - Artifact - Shield - English
        AddItem(new InventoryItem
        { ItemType = 4, ItemName = "Shield", ItemKnown = false, Weight = 2f, Rarity = 1, ItemDistribution = 4, UnitBasePrice = 60, Sellable = true });

        // 4 18 - Artifact - Statue - English
        AddItem(new InventoryItem
        { ItemType = 4, ItemName = "Statue", Weight = 3f, Rarity = 1, ItemDistribution = 4, UnitBasePrice = 201, Sellable = true });

        // 4 19 - Artifact - Mask - English
        AddItem(new InventoryItem
        { ItemType = 4, ItemName = "Mask", Weight = 2f, Rarity = 1, ItemDistribution = 4, UnitBasePrice = 70, Sellable = true });

        // 4 20 - Artifact - Bowl - English
        AddItem(new InventoryItem
        { ItemType = 4, ItemName = "Bowl", Weight = 1f, Rarity = 1, ItemDistribution = 4, UnitBasePrice = 30, Sellable = true });

        // 4 21 - Artifact - Armour - English
        AddItem(new InventoryItem
        { ItemType = 4, ItemName = "Armour", ItemKnown = false, Weight = 2f, Rarity = 1, ItemDistribution = 8, UnitBasePrice = 69, Sellable = true });

        // 4 22 - Artifact - Chest - English
        AddItem(new InventoryItem
        { ItemType = 4, ItemName = "Chest", ItemKnown = false, Weight = 1f, Rarity = 1, ItemDistribution = 8, UnitBasePrice = 95, Sellable = true });

        // 4 23 - Artifact - Weapon - English
        AddItem(new InventoryItem
        { ItemType = 4, ItemName = "Weapon", Weight = 1f, Rarity = 1, ItemDistribution = 8, UnitBasePrice = 83, Sellable = true });

        // 4 24 - Artifact - Shield - English
        AddItem(new InventoryItem
        { ItemType = 4, ItemName = "Shield", Weight = 2f, Rarity = 1, ItemDistribution = 8, UnitBasePrice = 145, Sellable = true });

        // 4 25 - Artifact - Statue - English
        AddItem(new InventoryItem
        { ItemType = 4, ItemName = "Statue", ItemKnown = false, Weight = 3f, Rarity = 1, ItemDistribution = 8, UnitBasePrice = 185, Sellable = true });

        // 4 26 - Artifact - Mask - English
        AddItem(new InventoryItem
        { ItemType = 4, ItemName = "Mask", ItemKnown = false, Weight = 1f, Rarity = 1, ItemDistribution = 8, UnitBasePrice = 167, Sellable = true });

        // 4 27 - Artifact - Bowl - English
        AddItem(new InventoryItem
        { ItemType = 4, ItemName = "Bowl", Weight = 2f, Rarity = 1, ItemDistribution = 8, UnitBasePrice = 47, Sellable = true });

        // 8 = Alien Minerals Pt1
        // 8 0  - Ore - Kitika - English
        AddItem(new InventoryItem
        { ItemType = 8, ItemName = "Kitika", ItemShortName = "Ki", ItemKnown = false, Weight = 5f, Rarity = 2, ItemDistribution = 12, UnitBasePrice = 118, Sellable = true });

        // 8 1  - Ore - Quarky - English
        AddItem(new InventoryItem
        { ItemType = 8, ItemName = "Quarky", ItemShortName = "Qk", ItemKnown = false, Weight = 6f, Rarity = 3, ItemDistribution = 2, UnitBasePrice = 132, Sellable = true });

        // 8 2  - Ore - Cristilla - English
        AddItem(new InventoryItem
        { ItemType = 8, ItemName = "Cristilla", ItemShortName = "Ct", Weight = 4f, Rarity = 1, ItemDistribution = 9, UnitBasePrice = 88, Sellable = true });

        // 8 3  - Ore - Misty - English
        AddItem(new InventoryItem
        { ItemType = 8, ItemName = "Misty", ItemShortName = "Mi", Weight = 5f, Rarity = 2, ItemDistribution = 4, UnitBasePrice = 100, Sellable = true });

        // 8 4  - Ore - Wundbat - English
        AddItem(new InventoryItem
        { ItemType = 8, ItemName = "Wundbat", ItemShortName = "Wu", Weight = 7f, Rarity = 3, ItemDistribution = 2, UnitBasePrice = 185, Sellable = true });

        // 8 5  - Ore - Sparkles - English
        AddItem(new InventoryItem
        { ItemType = 8, ItemName = "Sparkles", ItemShortName = "Sp", ItemKnown = false, Weight = 5f, Rarity = 1, ItemDistribution = 1, UnitBasePrice = 90, Sellable = true });

        // 8 6  - Ore - Pale - English
        AddItem(new InventoryItem
        { ItemType = 8, ItemName = "Pale", ItemShortName = "Pl", Weight = 6f, Rarity = 3, ItemDistribution = 1, UnitBasePrice = 125, Sellable = true });

        // 8 7  - Ore - Lemoni - English
        AddItem(new InventoryItem
        { ItemType = 8, ItemName = "Lemoni", ItemShortName = "Lm", ItemKnown = false, Weight = 6f, Rarity = 3, ItemDistribution = 1, UnitBasePrice = 140, Sellable = true });

        // 8 8  - Ore - Stardust - English
        AddItem(new InventoryItem
        { ItemType = 8, ItemName = "Stardust", ItemShortName = "Sd", ItemKnown = false, Weight = 10f, Rarity = 4, ItemDistribution = 10, UnitBasePrice = 592, Sellable = true });

        // 9 = Alien Minerals Pt2
        // 9 0  - Ore - Gasium - English
        AddItem(new InventoryItem
        { ItemType = 9, ItemName = "Gasium", ItemShortName = "Gs", Weight = 1f, Rarity = 1, ItemDistribution = 8, UnitBasePrice = 56, Sellable = true });

        // 9 1  - Ore - Smokium - English
        AddItem(new InventoryItem
        { ItemType = 9, ItemName = "Smokium", ItemShortName = "So", ItemKnown = false, Weight = 1f, Rarity = 1, ItemDistribution = 10, UnitBasePrice = 45, Sellable = true });

        // 9 2  - Ore - Eggium - English
        AddItem(new InventoryItem
        { ItemType = 9, ItemName = "Eggium", ItemShortName = "Eg", Weight = 1f, Rarity = 1, ItemDistribution = 8, UnitBasePrice = 49, Sellable = true });

        // 9 3  - Ore - Chokium - English
        AddItem(new InventoryItem
        { ItemType = 9, ItemName = "Chokium", ItemShortName = "Ch", ItemKnown = false, Weight = 2f, Rarity = 2, ItemDistribution = 4, UnitBasePrice = 76, Sellable = true });

        // 9 4  - Ore - Rosium - English
        AddItem(new InventoryItem
        { ItemType = 9, ItemName = "Rosium", ItemShortName = "Rs", Weight = 2f, Rarity = 2, ItemDistribution = 2, UnitBasePrice = 87, Sellable = true });

        // 9 5  - Ore - Lightium - English
        AddItem(new InventoryItem
        { ItemType = 9, ItemName = "Lightium", ItemShortName = "Lg", Weight = 2f, Rarity = 3, ItemDistribution = 8, UnitBasePrice = 174, Sellable = true });

        // 14 - Consumables
        //  14 0 - Health +10 - English
        AddItem(new InventoryItem
        {
            ItemType = 14,
            ItemName = "Health +10",
            Rarity = 0,
            ItemDistribution = 15,
            Consumable = true
        });

        //  14 1 - Health +20 - English
        AddItem(new InventoryItem
        {
            ItemType = 14,
            ItemName = "Health +20",
            Rarity = 0,
            ItemDistribution = 15,
            Consumable = true
        });

        //  14 2 - Health +30 - English
        AddItem(new InventoryItem
        {
            ItemType = 14,
            ItemName = "Health +30",
            Rarity = 0,
            ItemDistribution = 15,
            Consumable = true
        });

        //  14 3 - Mining Madness - English
        AddItem(new InventoryItem
        {
            ItemType = 14,
            ItemName = "Mining Madness",
            Rarity = 0,
            ItemDistribution = 15,
            Consumable = true
        });

        //  14 4 - Explosive Madness - English
        AddItem(new InventoryItem
        {
            ItemType = 14,
            ItemName = "Explosive Madness",
            Rarity = 0,
            ItemDistribution = 15,
            Consumable = true
        });

        //  14 5 - Invin Madness - English
        AddItem(new InventoryItem
        {
            ItemType = 14,
            ItemName = "Invincibility Madness",
            Rarity = 0,
            ItemDistribution = 15,
            Consumable = true
        });

        //  14 6 - Quick Feet - English
        AddItem(new InventoryItem
        {
            ItemType = 14,
            ItemName = "Quick Feet",
            Rarity = 0,
            ItemDistribution = 15,
            Consumable = true
        });

        // 17 - Utils
        //  17 0 - Ore - Robinium - English
        AddItem(new InventoryItem
        { ItemType = 17, ItemName = "Robinium", ItemShortName = "RoB", ItemKnown = false, Weight = 5f, Rarity = 3, ItemDistribution = 5, UnitBasePrice = 99, Sellable = true, PhysObjectType = 2, DroppedLifeTime = 10.0f });

        //  17 1  - Consumable - Mini Health - English
        AddItem(new InventoryItem
        {
            ItemType = 17,
            ItemName = "Mini Health",
            Rarity = 0,
            ItemDistribution = 15,
            DroppedLifeTime = 10.0f,
            Consumable = true,
            PhysObjectType = 14
        });

        //  17 2 - Consumable - Mini Oxygen - English
        AddItem(new InventoryItem
        {
            ItemType = 17,
            ItemName = "Mini Oxygen",
            Rarity = 0,
            ItemDistribution = 15,
            DroppedLifeTime = 10.0f,
            Consumable = true,
            PhysObjectType = 14
        });

        //  17 3 - Consumable - Grave - English
        AddItem(new InventoryItem
        {
            ItemType = 17,
            ItemName = "Grave",
            Rarity = 0,
            ItemDistribution = 15,
            Consumable = true,
            PhysObjectType = 22,
        });

        // 17 4  - Utils - Wow - English
        AddItem(new InventoryItem
        { ItemType = 17, ItemName = "Wowium", ItemShortName = "WW", ItemKnown = false, Weight = 10f, Rarity = 4, ItemDistribution = 1, DroppedLifeTime = 0f, UnitBasePrice = 99999, Sellable = false, PhysObjectType = 2 });

        //  17 5  - Consumable - Energy - English
        AddItem(new InventoryItem
        {
            ItemType = 17,
            ItemName = "Energy",
            Weight = 0f,
            Rarity = 0,
            ItemDistribution = 15,
            DroppedLifeTime = 10.0f,
            PhysObjectType = 17
        });

        //  17 6  - Mini Guld Bomb - English
        AddItem(new InventoryItem
        {
            ItemType = 17,
            ItemName = "Guld Bomb",
            Weight = 0f,
            Rarity = 0,
            ItemDistribution = 2,
            DroppedLifeTime = 3.0f,
            Consumable = true,
            PhysObjectType = 17
        });

        //  17 7  - Draker Egg - English
        AddItem(new InventoryItem
        {
            ItemType = 17,
            ItemName = "Draker Egg",
            Weight = 0f,
            Rarity = 0,
            ItemDistribution = 8,
            DroppedLifeTime = 1.0f,
            Consumable = true,
            PhysObjectType = 17
        });
        // 25 = Laser Upgrades
        // 25 0  - Upgrade - Mine Laser Level 1 - Mining Beam Power
        AddItem(new InventoryItem
        {
            ItemType = 25,
            ItemName = "Laser Efficiency +1",
            UnitBasePrice = 1000,
            InfoDesc = "Increases the mining laser strength and speeds up mining time.",
            ItemLocked = false,
            ItemMaterials = new List<itemMaterialData>()
                { new itemMaterialData { itemType = 2, itemID = 5, itemQty = 2 },new itemMaterialData { itemType = 9, itemID = 3, itemQty = 1 }, new itemMaterialData { itemType = 4, itemID = 18, itemQty = 1 },
                  new itemMaterialData { itemType = 17, itemID = 5, itemQty = 10 }
                }
        });

        // 25 1  - Upgrade - Mine Laser Level 2 - Mining Beam Power
        AddItem(new InventoryItem
        {
            ItemType = 25,
            ItemName = "Laser Efficiency +2",
            UnitBasePrice = 1700,
            InfoDesc = "Increases the mining laser strength and speeds up mining time.",
            ItemLocked = true,
            ItemMaterials = new List<itemMaterialData>()
                { new itemMaterialData { itemType = 4, itemID = 14, itemQty = 2 },new itemMaterialData { itemType = 4, itemID = 17, itemQty = 2 },new itemMaterialData { itemType = 4, itemID = 18, itemQty = 2 },
                  new itemMaterialData { itemType = 17, itemID = 5, itemQty = 20 }
                }
        });

        // 25 2  - Upgrade - Mine Laser Level 3 - Mining Beam Power
        AddItem(new InventoryItem
        {
            ItemType = 25,
            ItemName = "Laser Efficiency +3",
            UnitBasePrice = 2400,
            InfoDesc = "Increases the mining laser strength and speeds up mining time.",
            ItemLocked = true,
            ItemMaterials = new List<itemMaterialData>()
                { new itemMaterialData { itemType = 4, itemID = 9, itemQty = 2 },new itemMaterialData { itemType = 4, itemID = 11, itemQty = 3 },new itemMaterialData { itemType = 4, itemID = 12, itemQty = 2 },new itemMaterialData { itemType = 4, itemID = 13, itemQty = 2 },
                  new itemMaterialData { itemType = 17, itemID = 5, itemQty = 30 }
                }
        });

        // 26 = Device Upgrades
        // 26 0  - Upgrade - Backpack Storage +10
        AddItem(new InventoryItem()
        {
            ItemType = 26,
            ItemName = "Backpack Storage +10",
            UnitBasePrice = 250,
            InfoDesc = "Increases the carrying capacity of the backpack by 10kg",
            ItemLocked = false,
            ItemMaterials = new List<itemMaterialData> {
                new itemMaterialData {itemType = 2, itemID = 5, itemQty = 10 }, new itemMaterialData {itemType = 2, itemID = 9, itemQty = 4 }, new itemMaterialData { itemType = 17, itemID = 5, itemQty = 12 } }
        });

        // 26 1
        AddItem(new InventoryItem()
        {
            ItemType = 26,
            ItemName = "Backpack Storage +20",
            UnitBasePrice = 500,
            InfoDesc = "Increases the carrying capacity of the backpack by 20kg",
            ItemLocked = true,
            ItemMaterials = new List<itemMaterialData> {
                new itemMaterialData {itemType = 2, itemID = 4, itemQty = 15 }, new itemMaterialData {itemType = 2, itemID = 8, itemQty = 40 }, new itemMaterialData { itemType = 17, itemID = 5, itemQty = 18 } }
        });

        // 26 2
        AddItem(new InventoryItem()
        {
            ItemType = 26,
            ItemName = "Backpack Storage +30",
            UnitBasePrice = 800,
            InfoDesc = "Increases the carrying capacity of the backpack by 30kg",
            ItemLocked = true,
            ItemMaterials = new List<itemMaterialData> {
                new itemMaterialData {itemType = 2, itemID = 14, itemQty = 15 }, new itemMaterialData {itemType = 2, itemID = 20, itemQty = 20 }, new itemMaterialData { itemType = 17, itemID = 5, itemQty = 24 } }
        });

        // 26 3
        AddItem(new InventoryItem()
        {
            ItemType = 26,
            ItemName = "Backpack Storage +40",
            UnitBasePrice = 1200,
            InfoDesc = "Increases the carrying capacity of the backpack by 40kg",
            ItemLocked = true,
            ItemMaterials = new List<itemMaterialData> {
                new itemMaterialData {itemType = 2, itemID = 2, itemQty = 18 }, new itemMaterialData {itemType = 2, itemID = 15, itemQty = 30 }, new itemMaterialData { itemType = 4, itemID = 6, itemQty = 2 }, new itemMaterialData { itemType = 17, itemID = 5, itemQty = 30 } }
        });

        // 26 4  - Upgrade - Oxygen Scanner
        AddItem(new InventoryItem()
        {
            ItemType = 26,
            ItemName = "Oxygen Scanner",
            UnitBasePrice = 750,
            InfoDesc = "Scans the surroundings for the nearest Oxygen Station and displays the direction with an Oxygen Station symbol.",
            ItemLocked = false,
            ItemMaterials = new List<itemMaterialData> {
                new itemMaterialData {itemType = 2, itemID = 5, itemQty = 8 }, new itemMaterialData {itemType = 9, itemID = 3, itemQty = 2 }, new itemMaterialData { itemType = 17, itemID = 5, itemQty = 12 } }
        });

        // 26 5  - Upgrade - Teleporter Scanner
        AddItem(new InventoryItem()
        {
            ItemType = 26,
            ItemName = "Teleporter Scanner",
            UnitBasePrice = 900,
            InfoDesc = "Scans the surroundings for the nearest Teleporter and displays the direction with a Teleporter symbol.",
            ItemLocked = false,
            ItemMaterials = new List<itemMaterialData> {
                new itemMaterialData {itemType = 2, itemID = 11, itemQty = 4 }, new itemMaterialData {itemType = 17, itemID = 0, itemQty = 2 }, new itemMaterialData { itemType = 17, itemID = 5, itemQty = 12 } }
        });

        // 26 6  - Upgrade - Danger Scanner
        AddItem(new InventoryItem()
        {
            ItemType = 26,
            ItemName = "Danger Scanner",
            UnitBasePrice = 1500,
            InfoDesc = "Scans the surroundings for approaching \"Somethings\" and displays it's location with an Exclamation symbol.",
            ItemLocked = false,
            ItemMaterials = new List<itemMaterialData> {
                new itemMaterialData {itemType = 2, itemID = 3, itemQty = 20 }, new itemMaterialData {itemType = 2, itemID = 20, itemQty = 30 }, new itemMaterialData { itemType = 9, itemID = 1, itemQty = 30 },
                new itemMaterialData {itemType = 17, itemID = 5, itemQty = 30 } }
        });

        // 26 7  - Upgrade - Puzzle Room Scanner
        AddItem(new InventoryItem()
        {
            ItemType = 26,
            ItemName = "Puzzle Room Scanner",
            UnitBasePrice = 1200,
            InfoDesc = "Scans the surroundings for the nearest unsolved Puzzle Room and displays the direction with a Crystal symbol.",
            ItemLocked = false,
            ItemMaterials = new List<itemMaterialData> {
                new itemMaterialData {itemType = 2, itemID = 1, itemQty = 20 }, new itemMaterialData {itemType = 2, itemID = 8, itemQty = 20 },
                new itemMaterialData { itemType = 9, itemID = 1, itemQty = 20 },
                new itemMaterialData {itemType = 17, itemID = 5, itemQty = 22 } }
        });

        // 26 8  - Upgrade - Grave Scanner
        AddItem(new InventoryItem()
        {
            ItemType = 26,
            ItemName = "Grave Scanner",
            UnitBasePrice = 1200,
            InfoDesc = "Scans the surroundings for the nearest Graves and displays the direction with a Grave symbol.",
            ItemLocked = false,
            ItemMaterials = new List<itemMaterialData> {
                new itemMaterialData {itemType = 2, itemID = 11, itemQty = 20 }, new itemMaterialData {itemType = 2, itemID = 14, itemQty = 10 },
                new itemMaterialData { itemType = 9, itemID = 1, itemQty = 10 },
                new itemMaterialData {itemType = 17, itemID = 5, itemQty = 14 } }
        });

        // 26 9  - Upgrade - Mini-map Item Scanner
        AddItem(new InventoryItem()
        {
            ItemType = 26,
            ItemName = "Mini-map Item Scanner",
            UnitBasePrice = 1200,
            InfoDesc = "Upgrade to the mini-map to allow items to be found. Select items from the mini-map with the '=' button when on a planet.",
            ItemLocked = false,
            ItemMaterials = new List<itemMaterialData> {
                new itemMaterialData {itemType = 2, itemID = 5, itemQty = 6 }, new itemMaterialData {itemType = 2, itemID = 11, itemQty = 4 },
                new itemMaterialData { itemType = 2, itemID = 18, itemQty = 10 },
                new itemMaterialData {itemType = 17, itemID = 5, itemQty = 28 } }
        });

        // 26 10
        AddItem(new InventoryItem()
        {
            ItemType = 26,
            ItemName = "Jetpack Fuel Amount +1",
            UnitBasePrice = 800,
            InfoDesc = "Increases the height that can be reached on a single burst to 8 blocks.",
            ItemLocked = false,
            ItemMaterials = new List<itemMaterialData> {
                new itemMaterialData {itemType = 2, itemID = 5, itemQty = 10 }, new itemMaterialData {itemType = 2, itemID = 8, itemQty = 20 }, new itemMaterialData { itemType = 17, itemID = 5, itemQty = 17 } }
        });

        // 26 11
        AddItem(new InventoryItem()
        {
            ItemType = 26,
            ItemName = "Jetpack Fuel Amount +2",
            UnitBasePrice = 1500,
            InfoDesc = "Increases the height that can be reached on a single burst to 10 blocks.",
            ItemLocked = true,
            ItemMaterials = new List<itemMaterialData> {
                new itemMaterialData {itemType = 2, itemID = 5, itemQty = 10 }, new itemMaterialData {itemType = 2, itemID = 17, itemQty = 2 }, new itemMaterialData { itemType = 2, itemID = 22, itemQty = 4 }, new itemMaterialData { itemType = 17, itemID = 5, itemQty = 23 } }
        });

        // 26 12
        AddItem(new InventoryItem()
        {
            ItemType = 26,
            ItemName = "Jetpack Fuel Amount +3",
            UnitBasePrice = 2000,
            InfoDesc = "Increases the height that can be reached on a single burst to 12 blocks.",
            ItemLocked = true,
            ItemMaterials = new List<itemMaterialData> {
                new itemMaterialData {itemType = 2, itemID = 6, itemQty = 8 }, new itemMaterialData {itemType = 2, itemID = 12, itemQty = 14 }, new itemMaterialData { itemType = 9, itemID = 0, itemQty = 12 },
                new itemMaterialData { itemType = 17, itemID = 5, itemQty = 30 } }
        });

        // 26 13
        AddItem(new InventoryItem()
        {
            ItemType = 26,
            ItemName = "Cushion of Air",
            UnitBasePrice = 1200,
            InfoDesc = "A device that has a small amount of air automatically released when falling to decrease fall damage by half.",
            ItemLocked = false,
            ItemMaterials = new List<itemMaterialData> {
                new itemMaterialData {itemType = 2, itemID = 15, itemQty = 10 }, new itemMaterialData {itemType = 9, itemID = 0, itemQty = 8 }, new itemMaterialData { itemType = 17, itemID = 5, itemQty = 15 } }
        });

        // 27 = Player Upgrades
        // 27 0
        AddItem(new InventoryItem()
        {
            ItemType = 27,
            ItemName = "Health +1",
            UnitBasePrice = 600,
            InfoDesc = "Increases the health bar by one segment making the total 5 bars.",
            ItemLocked = false,
            ItemMaterials = new List<itemMaterialData> {
                new itemMaterialData {itemType = 9, itemID = 3, itemQty = 8 }, new itemMaterialData {itemType = 20, itemID = 0, itemQty = 1 }, new itemMaterialData { itemType = 17, itemID = 5, itemQty = 10 } }
        });

        // 27 1
        AddItem(new InventoryItem()
        {
            ItemType = 27,
            ItemName = "Health +2",
            UnitBasePrice = 850,
            InfoDesc = "Increases the health bar by one segment making the total 6 bars.",
            ItemLocked = true,
            ItemMaterials = new List<itemMaterialData> {
                new itemMaterialData {itemType = 8, itemID = 4, itemQty = 6 }, new itemMaterialData {itemType = 20, itemID = 4, itemQty = 1 }, new itemMaterialData { itemType = 17, itemID = 5, itemQty = 20 } }
        });

        // 27 2
        AddItem(new InventoryItem()
        {
            ItemType = 27,
            ItemName = "Health +3",
            UnitBasePrice = 1100,
            InfoDesc = "Increases the health bar by one segment making the total 7 bars.",
            ItemLocked = true,
            ItemMaterials = new List<itemMaterialData> {
                new itemMaterialData {itemType = 9, itemID = 2, itemQty = 10 }, new itemMaterialData {itemType = 20, itemID = 6, itemQty = 1 }, new itemMaterialData { itemType = 17, itemID = 5, itemQty = 30 } }
        });

        // 27 3
        AddItem(new InventoryItem()
        {
            ItemType = 27,
            ItemName = "Health +4",
            UnitBasePrice = 1250,
            InfoDesc = "Increases the health bar by one segment making the total 8 bars.",
            ItemLocked = true,
            ItemMaterials = new List<itemMaterialData> {
                new itemMaterialData {itemType = 8, itemID = 5, itemQty = 14 }, new itemMaterialData {itemType = 20, itemID = 10, itemQty = 1 }, new itemMaterialData { itemType = 17, itemID = 5, itemQty = 40 } }
        });

        // 27 4
        AddItem(new InventoryItem()
        {
            ItemType = 27,
            ItemName = "Oxygen +1",
            UnitBasePrice = 600,
            InfoDesc = "Increases the oxygen bar by one segment making the total 5 bars.",
            ItemLocked = false,
            ItemMaterials = new List<itemMaterialData> {
                new itemMaterialData {itemType = 8, itemID = 3, itemQty = 5}, new itemMaterialData {itemType = 20, itemID = 0, itemQty = 1 },  new itemMaterialData { itemType = 17, itemID = 5, itemQty = 10 } }
        });

        // 27 5
        AddItem(new InventoryItem()
        {
            ItemType = 27,
            ItemName = "Oxygen +2",
            UnitBasePrice = 850,
            InfoDesc = "Increases the oxygen bar by one segment making the total 6 bars.",
            ItemLocked = true,
            ItemMaterials = new List<itemMaterialData> {
                new itemMaterialData {itemType = 2, itemID = 17, itemQty = 4 }, new itemMaterialData {itemType = 20, itemID = 3, itemQty = 2 }, new itemMaterialData { itemType = 17, itemID = 5, itemQty = 20 } }
        });

        // 27 6
        AddItem(new InventoryItem()
        {
            ItemType = 27,
            ItemName = "Oxygen +3",
            UnitBasePrice = 1100,
            InfoDesc = "Increases the oxygen bar by one segment making the total 7 bars.",
            ItemLocked = true,
            ItemMaterials = new List<itemMaterialData> {
                new itemMaterialData {itemType = 8, itemID = 0, itemQty = 8 }, new itemMaterialData {itemType = 20, itemID = 7, itemQty = 2 }, new itemMaterialData { itemType = 17, itemID = 5, itemQty = 30 } }
        });

        // 27 7
        AddItem(new InventoryItem()
        {
            ItemType = 27,
            ItemName = "Oxygen +4",
            UnitBasePrice = 1250,
            InfoDesc = "Increases the oxygen bar by one segment making the total 8 bars.",
            ItemLocked = true,
            ItemMaterials = new List<itemMaterialData> {
                new itemMaterialData {itemType = 8, itemID = 2, itemQty = 4 }, new itemMaterialData {itemType = 20, itemID = 9, itemQty = 2 }, new itemMaterialData { itemType = 17, itemID = 5, itemQty = 40 } }
        });

        // 28 = Suit Upgrades
        // 28 0
        AddItem(new InventoryItem()
        {
            ItemType = 28,
            ItemName = "Suit Protection Hazmat",
            UnitBasePrice = 1600,
            InfoDesc = "A protective coating that makes the suit withstand corrosive and toxic liquids.",
            ItemLocked = false,
            ItemMaterials = new List<itemMaterialData> {
                new itemMaterialData {itemType = 2, itemID = 6, itemQty = 8 }, new itemMaterialData {itemType = 2, itemID = 14, itemQty = 10 }, new itemMaterialData { itemType = 9, itemID = 4, itemQty = 6 },
                new itemMaterialData { itemType = 17, itemID = 5, itemQty = 25 } }
        });

        // 28 1
        AddItem(new InventoryItem()
        {
            ItemType = 28,
            ItemName = "Suit Protection Lava",
            UnitBasePrice = 1800,
            InfoDesc = "A protective coating that makes the suit withstand direct contact with lava.",
            ItemLocked = false,
            ItemMaterials = new List<itemMaterialData> {
                new itemMaterialData { itemType = 2, itemID = 8, itemQty = 30 }, new itemMaterialData { itemType = 2, itemID = 13, itemQty = 4 }, new itemMaterialData { itemType = 8, itemID = 8, itemQty = 1 },
                new itemMaterialData { itemType = 17, itemID = 5, itemQty = 25 } }
        });

        // 28 2
        AddItem(new InventoryItem()
        {
            ItemType = 28,
            ItemName = "Suit Protection Ice",
            UnitBasePrice = 1800,
            InfoDesc = "A protective coating that makes the suit withstand extremely cold temperatures.",
            ItemLocked = false,
            ItemMaterials = new List<itemMaterialData> {
                new itemMaterialData { itemType = 2, itemID = 2, itemQty = 2 }, new itemMaterialData { itemType = 2, itemID = 15, itemQty = 10 }, new itemMaterialData { itemType = 4, itemID = 0, itemQty = 1 },
                new itemMaterialData { itemType = 4, itemID = 3, itemQty = 3 }, new itemMaterialData { itemType = 17, itemID = 5, itemQty = 25 } }
        });

        // 28 3
        AddItem(new InventoryItem()
        {
            ItemType = 28,
            ItemName = "Lockjaw Emitter 25%",
            UnitBasePrice = 1600,
            InfoDesc = "A suit upgrade that releases a disabling sonic attack when huge threats are nearby decreasing eating incidents with 25%",
            ItemLocked = false,
            ItemMaterials = new List<itemMaterialData> {
                new itemMaterialData { itemType = 2, itemID = 13, itemQty = 12 }, new itemMaterialData { itemType = 8, itemID = 1, itemQty = 4 }, new itemMaterialData { itemType = 9, itemID = 4, itemQty = 5 },
                new itemMaterialData { itemType = 17, itemID = 5, itemQty = 28 } }
        });

        // 28 4
        AddItem(new InventoryItem()
        {
            ItemType = 28,
            ItemName = "Lockjaw Emitter 50%",
            UnitBasePrice = 2200,
            InfoDesc = "A suit upgrade that releases a disabling sonic attack when huge threats are nearby decreasing eating incidents with 50%",
            ItemLocked = true,
            ItemMaterials = new List<itemMaterialData> {
                new itemMaterialData { itemType = 2, itemID = 21, itemQty = 7 }, new itemMaterialData { itemType = 8, itemID = 8, itemQty = 1 }, new itemMaterialData { itemType = 9, itemID = 5, itemQty = 4 },
                new itemMaterialData { itemType = 17, itemID = 5, itemQty = 42 } }
        });

        // 28 5
        AddItem(new InventoryItem()
        {
            ItemType = 28,
            ItemName = "Lockjaw Emitter 75%",
            UnitBasePrice = 2200,
            InfoDesc = "A suit upgrade that releases a disabling sonic attack when huge threats are nearby decreasing eating incidents with 75%",
            ItemLocked = true,
            ItemMaterials = new List<itemMaterialData> {
                new itemMaterialData { itemType = 2, itemID = 10, itemQty = 16 }, new itemMaterialData { itemType = 2, itemID = 23, itemQty = 4 }, new itemMaterialData { itemType = 8, itemID = 7, itemQty = 8 },
                new itemMaterialData { itemType = 8, itemID = 8, itemQty = 1 }, new itemMaterialData { itemType = 4, itemID = 3, itemQty = 1 }, new itemMaterialData { itemType = 4, itemID = 4, itemQty = 2 },
                new itemMaterialData { itemType = 17, itemID = 0, itemQty = 4 }, new itemMaterialData { itemType = 17, itemID = 5, itemQty = 66 } }
        });

        // 24 = Devices
        // 24 0  - Device - None
        AddItem(new InventoryItem
        {
            ItemType = 24,
            ItemName = "None",
            UnitBasePrice = 0,
            InfoDesc = "",
            ItemInvCount = 1
        });

        // 24 1  - Device - Magnacer
        AddItem(new InventoryItem
        {
            ItemType = 24,
            ItemName = "Magnacer",
            UnitBasePrice = 0,
            InfoDesc = "Basic semiautomatic weapon that delivers low to medium damage on enemies. A decent all around gun for exploring.",
            DeviceBaseDamageAmt = 20,
            DeviceMaxDistrance = 6,
            DeviceDamageFalloff = 3,
            DeviceDamageFalloffMul = 0.3f,
            DeviceDamageTerratorMod = 1.0f,
            DeviceContinuousFireDur = 0,
            DeviceContinuousFireReload = 0,
            DeviceAutoFireRate = 0.1f,
            ItemMaterials = new List<itemMaterialData>()
        });

        // This override must come after the Magnacer's AddItem call. It relies on the Magnacer
        // being the second type-24 entry, after "None", so that Items[1] is the Magnacer. Because
        // the list is rebuilt on each call, the change does not stack: calling InitItems again
        // after the difficulty changes starts from the initializer's damage and applies only the
        // current level's value. Levels other than 2 and 3 keep the initializer's damage.
        if(Globals.DataStoreGeneral.DifficultyLevel == 2) { Inventory[24].Items[1].DeviceBaseDamageAmt = 25; }          // Magnacer on difficulty level 2 - Damage of 25 (default 20)

        // The two checks are independent and test different values, so at most one of them fires.
        // At level 3 the damage goes straight to 35 without passing through 25. No other device's
        // damage is changed by difficulty in this method.
        if (Globals.DataStoreGeneral.DifficultyLevel == 3) { Inventory[24].Items[1].DeviceBaseDamageAmt = 35; }          // Magnacer on difficulty level 3 - Damage of 35

        // 24 2  - Device - Netgun
        AddItem(new InventoryItem
        {
            ItemType = 24,
            ItemName = "Netgun",
            UnitBasePrice = 6000,
            InfoDesc = "Advanced automatic weapon that delivers medium damage on enemies. Needs cool down time between longer bursts.",
            ItemLocked = false,
            DeviceBaseDamageAmt = 25,
            DeviceMaxDistrance = 7,
            DeviceDamageFalloff = 3,
            DeviceDamageFalloffMul = 0.3f,
            DeviceDamageTerratorMod = 0.75f,
            DeviceContinuousFireDur = 2.0f,
            DeviceContinuousFireReload = 3.0f,
            DeviceAutoFireRate = 0.1f,
            ItemMaterials = new List<itemMaterialData>()
                {
                    new itemMaterialData { itemType = 2, itemID = 4, itemQty = 10 }, new itemMaterialData { itemType = 2, itemID = 18, itemQty = 40 }, new itemMaterialData { itemType = 17, itemID = 0, itemQty = 4 }, 
                    new itemMaterialData { itemType = 17, itemID = 5, itemQty = 52 }
                }
        });

        // 24 3  - Device - Pyroblaster
        AddItem(new InventoryItem
        {
            ItemType = 24,
            ItemName = "Pyroblaster",
            UnitBasePrice = 2900,
            InfoDesc = "Flame thrower that can take out webs and enemies that crawls on the outside of blocks. ",
            ItemLocked = false,
            DeviceBaseDamageAmt = 25,
            DeviceDamageTerratorMod = 1.0f,
            DeviceContinuousFireDur = 1.5f,
            DeviceContinuousFireReload = 1.0f,
            DeviceAutoFireRate = 0.0f,
            ItemMaterials = new List<itemMaterialData>()
                {
                    new itemMaterialData(){ itemType = 2, itemID = 5, itemQty = 20 }, new itemMaterialData(){ itemType = 8, itemID = 0, itemQty = 2 }, new itemMaterialData(){ itemType = 9, itemID = 3, itemQty = 8 },
                    new itemMaterialData(){ itemType = 4, itemID = 18, itemQty = 2 }, new itemMaterialData(){ itemType = 4, itemID = 19, itemQty = 2 }, new itemMaterialData(){ itemType = 17, itemID = 5, itemQty = 40 } }
        });

        // 24 4  - Device - Boom Box
        AddItem(new InventoryItem
        {
            ItemType = 24,
            ItemName = "Boom Box",
            UnitBasePrice = 3700,
            InfoDesc = "A high AoE bomb thrower that shoots out up to 3 bombs at a time to blow those nasty enemies up.<br>Hold fire button to extend fire distance.",
            ItemLocked = false,
            DeviceBaseDamageAmt = 350,
            DeviceMaxDuration = 3,
            DeviceDamageFalloff = 6,
            DeviceDamageFalloffMul = 0.0f,
            DeviceDamageTerratorMod = 0.1f,
            DeviceContinuousFireDur = 0,
            DeviceContinuousFireReload = 0,
            DeviceAutoFireRate = 0.3f,
            DeviceAoE = true,
            DeviceAoERadiusOuter = 2.0f,
            DeviceAoERadiusFull = 1.0f,
            DeviceAoEIncPlayer = true,
            DeviceAoEPlayerDamageAmt = 20.0f,
            DeviceAoEPlayerKnockback = 5.0f,
            ItemMaterials = new List<itemMaterialData>()
                {
                    new itemMaterialData(){ itemType = 8, itemID = 1, itemQty = 4 }, new itemMaterialData(){ itemType = 8, itemID = 4, itemQty = 3 }, new itemMaterialData(){ itemType = 8, itemID = 8, itemQty = 1 },
                    new itemMaterialData(){ itemType = 17, itemID = 5, itemQty = 40 }
                }
        });

        // 24 5  - Device - Glob Spitter
        AddItem(new InventoryItem
        {
            ItemType = 24,
            ItemName = "Glob Spitter",
            UnitBasePrice = 8200,
            InfoDesc = "Advanced plasma weapon with high AoE. Burn through webs and can reach enemies on blocks if they are near the impact area. ",
            ItemLocked = false,
            DeviceBaseDamageAmt = 100,
            DeviceMaxDistrance = 6,
            DeviceDamageFalloff = 6,
            DeviceDamageFalloffMul = 0f,
            DeviceDamageTerratorMod = 0.25f,
            DeviceContinuousFireDur = 0,
            DeviceContinuousFireReload = 0,
            DeviceAutoFireRate = 0.3f,
            DeviceAoE = true,
            DeviceAoERadiusOuter = 1f,
            DeviceAoERadiusFull = 0.3f,
            ItemMaterials = new List<itemMaterialData>()
                {
                    new itemMaterialData(){ itemType = 9, itemID = 2, itemQty = 10 }, new itemMaterialData(){ itemType = 9, itemID = 5, itemQty = 6 }, new itemMaterialData(){ itemType = 4, itemID = 21, itemQty = 2 },
                    new itemMaterialData(){ itemType = 4, itemID = 24, itemQty = 2 }, new itemMaterialData(){ itemType = 4, itemID = 27, itemQty = 4 }, new itemMaterialData(){ itemType = 17, itemID = 5, itemQty = 50 }
                }
        });

        // 24 6  - Device - Sniper Tiger
        AddItem(new InventoryItem
        {
            ItemType = 24,
            ItemName = "Sniper Tiger",
            UnitBasePrice = 6700,
            InfoDesc = "Advanced sniper rifle that has a very high damage on all enemies. Projectile passes through rock. Especially good for fighting \"Somethings\".",
            ItemLocked = false,
            DeviceBaseDamageAmt = 100,
            DeviceMaxDistrance = 9,
            DeviceDamageFalloff = 7,
            DeviceDamageFalloffMul = 0.3f,
            DeviceDamageTerratorMod = 0.65f,
            DeviceContinuousFireDur = 0,
            DeviceContinuousFireReload = 0,
            DeviceAutoFireRate = 0.4f,
            ItemMaterials = new List<itemMaterialData>()
                {
                    new itemMaterialData(){ itemType = 2, itemID = 22, itemQty = 5 }, new itemMaterialData(){ itemType = 2, itemID = 23, itemQty = 5 }, new itemMaterialData(){ itemType = 2, itemID = 25, itemQty = 3 },
                    new itemMaterialData(){ itemType = 8, itemID = 0, itemQty = 5 }, new itemMaterialData(){ itemType = 8, itemID = 6, itemQty = 5 }, new itemMaterialData(){ itemType = 17, itemID = 5, itemQty = 38 }
                }
        });

        // 29 = Animal Items
        //  29 0 - Animal Item 1 English - Token 1
        AddItem(new InventoryItem
        {
            ItemType = 29,
            ItemName = "Token 1",
            ItemKnown = false,
            Weight = 0,
            Rarity = 1,
            ItemDistribution = 1
        });
        //  29 1 - Animal Item 2 English - Token 2
        AddItem(new InventoryItem
        {
            ItemType = 29,
            ItemName = "Token 2",
            ItemKnown = false,
            Weight = 0,
            Rarity = 1,
            ItemDistribution = 1
        });
        //  29 2 - Animal Item 3 English - Token 3
        AddItem(new InventoryItem
        {
            ItemType = 29,
            ItemName = "Token 3",
            ItemKnown = false,
            Weight = 0,
            Rarity = 1,
            ItemDistribution = 1
        });
        //  29 3 - Animal Item 4 English - Token 4
        AddItem(new InventoryItem
        {
            ItemType = 29,
            ItemName = "Token 4",
            ItemKnown = false,
            Weight = 0,
            Rarity = 1,
            ItemDistribution = 1
        });
        //  29 4 - Animal Item 5 English - Token 5
        AddItem(new InventoryItem
        {
            ItemType = 29,
            ItemName = "Token 5",
            ItemKnown = false,
            Weight = 0,
            Rarity = 1,
            ItemDistribution = 1
        });
        //  29 5 - Animal Item 6 English - Token 6
        AddItem(new InventoryItem
        {
            ItemType = 29,
            ItemName = "Token 6",
            ItemKnown = false,
            Weight = 0,
            Rarity = 1,
            ItemDistribution = 1
        });
        //  29 6 - Animal Item 7 English - Token 7
        AddItem(new InventoryItem
        {
            ItemType = 29,
            ItemName = "Token 7",
            ItemKnown = false,
            Weight = 0,
            Rarity = 1,
            ItemDistribution = 1
        });
        //  29 7 - Animal Item 8 English - Token 8
        AddItem(new InventoryItem
        {
            ItemType = 29,
            ItemName = "Token 8",
            ItemKnown = false,
            Weight = 0,
            Rarity = 1,
            ItemDistribution = 1
        });
        //  29 8 - Animal Item 9 English - Token 9
        AddItem(new InventoryItem
        {
            ItemType = 29,
            ItemName = "Token 9",
            ItemKnown = false,
            Weight = 0,
            Rarity = 1,
            ItemDistribution = 1
        });
        //  29 9 - Animal Item 10 English - Token 10
        AddItem(new InventoryItem
        {
            ItemType = 29,
            ItemName = "Token 10",
            ItemKnown = false,
            Weight = 0,
            Rarity = 1,
            ItemDistribution = 1
        });
        //  29 10 - Animal Item 11 English - Token 11
        AddItem(new InventoryItem
        {
            ItemType = 29,
            ItemName = "Token 11",
            ItemKnown = false,
            Weight = 0,
            Rarity = 1,
            ItemDistribution = 1
        });
        //  29 11 - Animal Item 1 English - Token 1
        AddItem(new InventoryItem
        {
            ItemType = 29,
            ItemName = "Token 1",
            ItemKnown = false,
            Weight = 0,
            Rarity = 1,
            ItemDistribution = 2
        });
        //  29 12 - Animal Item 2 English - Token 2
        AddItem(new InventoryItem
        {
            ItemType = 29,
            ItemName = "Token 2",
            ItemKnown = false,
            Weight = 0,
            Rarity = 1,
            ItemDistribution = 2
        });
        //  29 13 - Animal Item 3 English - Token 3
        AddItem(new InventoryItem
        {
            ItemType = 29,
            ItemName = "Token 3",
            ItemKnown = false,
            Weight = 0,
            Rarity = 1,
            ItemDistribution = 2
        });
        //  29 14 - Animal Item 4 English - Token 4
        AddItem(new InventoryItem
        {
            ItemType = 29,
            ItemName = "Token 4",
            ItemKnown = false,
            Weight = 0,
            Rarity = 1,
            ItemDistribution = 2
        });
        //  29 15 - Animal Item 5 English - Token 5
        AddItem(new InventoryItem
        {
            ItemType = 29,
            ItemName = "Token 5",
            ItemKnown = false,
            Weight = 0,
            Rarity = 1,
            ItemDistribution = 2
        });
        //  29 16 - Animal Item 6 English - Token 6
        AddItem(new InventoryItem
        {
            ItemType = 29,
            ItemName = "Token 6",
            ItemKnown = false,
            Weight = 0,
            Rarity = 1,
            ItemDistribution = 2
        });
        //  29 17 - Animal Item 7 English - Token 7
        AddItem(new InventoryItem
        {
            ItemType = 29,
            ItemName = "Token 7",
            ItemKnown = false,
            Weight = 0,
            Rarity = 1,
            ItemDistribution = 2

        });
        //  29 18 - Animal Item 8 English - Token 8
        AddItem(new InventoryItem
        {
            ItemType = 29,
            ItemName = "Token 8",
            ItemKnown = false,
            Weight = 0,
            Rarity = 1,
            ItemDistribution = 2
        });
        //  29 19 - Animal Item 9 English - Token 9
        AddItem(new InventoryItem
        {
            ItemType = 29,
            ItemName = "Token 9",
            ItemKnown = false,
            Weight = 0,
            Rarity = 1,
            ItemDistribution = 2
        });
        //  29 20 - Animal Item 10 English - Token 10
        AddItem(new InventoryItem
        {
            ItemType = 29,
            ItemName = "Token 10",
            ItemKnown = false,
            Weight = 0,
            Rarity = 1,
            ItemDistribution = 2
        });
        //  29 21 - Animal Item 11 English - Token 11
        AddItem(new InventoryItem
        {
            ItemType = 29,
            ItemName = "Token 11",
            ItemKnown = false,
            Weight = 0,
            Rarity = 1,
            ItemDistribution = 2
        });

        //  29 22 - Animal Item 1 English - Token 1
        AddItem(new InventoryItem
        {
            ItemType = 29,
            ItemName = "Token 1",
            ItemKnown = false,
            Weight = 0,
            Rarity = 1,
            ItemDistribution = 4
        });
        //  29 23 - Animal Item 2 English - Token 2
        AddItem(new InventoryItem
        {
            ItemType = 29,
            ItemName = "Token 2",
            ItemKnown = false,
            Weight = 0,
            Rarity = 1,
            ItemDistribution = 4
        });
        //  29 24 - Animal Item 3 English - Token 3
        AddItem(new InventoryItem
        {
            ItemType = 29,
            ItemName = "Token 3",
            ItemKnown = false,
            Weight = 0,
            Rarity = 1,
            ItemDistribution = 4
        });
        //  29 25 - Animal Item 4 English - Token 4
        AddItem(new InventoryItem
        {
            ItemType = 29,
            ItemName = "Token 4",
            ItemKnown = false,
            Weight = 0,
            Rarity = 1,
            ItemDistribution = 4
        });
        //  29 26 - Animal Item 5 English - Token 5
        AddItem(new InventoryItem
        {
            ItemType = 29,
            ItemName = "Token 5",
            ItemKnown = false,
            Weight = 0,
            Rarity = 1,
            ItemDistribution = 4
        });
        //  29 27 - Animal Item 6 English - Token 6
        AddItem(new InventoryItem
        {
            ItemType = 29,
            ItemName = "Token 6",
            ItemKnown = false,
            Weight = 0,
            Rarity = 1,
            ItemDistribution = 4
        });
        //  29 28 - Animal Item 7 English - Token 7
        AddItem(new InventoryItem
        {
            ItemType = 29,
            ItemName = "Token 7",
            ItemKnown = false,
            Weight = 0,
            Rarity = 1,
            ItemDistribution = 4
        });
        //  29 29 - Animal Item 8 English - Token 8
        AddItem(new InventoryItem
        {
            ItemType = 29,
            ItemName = "Token 8",
            ItemKnown = false,
            Weight = 0,
            Rarity = 1,
            ItemDistribution = 4
        });
        //  29 30 - Animal Item 9 English - Token 9
        AddItem(new InventoryItem
        {
            ItemType = 29,
            ItemName = "Token 9",
            ItemKnown = false,
            Weight = 0,
            Rarity = 1,
            ItemDistribution = 4
        });
        //  29 31 - Animal Item 10 English - Token 10
        AddItem(new InventoryItem
        {
            ItemType = 29,
            ItemName = "Token 10",
            ItemKnown = false,
            Weight = 0,
            Rarity = 1,
            ItemDistribution = 4
        });
        //  29 32 - Animal Item 11 English - Token 11
        AddItem(new InventoryItem
        {
            ItemType = 29,
            ItemName = "Token 11",
            ItemKnown = false,
            Weight = 0,
            Rarity = 1,
            ItemDistribution = 4
        });

        //  29 33 - Animal Item 1 English - Token 1
        AddItem(new InventoryItem
        {
            ItemType = 29,
            ItemName = "Token 1",
            ItemKnown = false,
            Weight = 0,
            Rarity = 1,
            ItemDistribution = 8
        });
        //  29 34 - Animal Item 2 English - Token 2
        AddItem(new InventoryItem
        {
            ItemType = 29,
            ItemName = "Token 2",
            ItemKnown = false,
            Weight = 0,
            Rarity = 1,
            ItemDistribution = 8
        });
        //  29 35 - Animal Item 3 English - Token 3
        AddItem(new InventoryItem
        {
            ItemType = 29,
            ItemName = "Token 3",
            ItemKnown = false,
            Weight = 0,
            Rarity = 1,
            ItemDistribution = 8
        });
        //  29 36 - Animal Item 4 English - Token 4
        AddItem(new InventoryItem
        {
            ItemType = 29,
            ItemName = "Token 4",
            ItemKnown = false,
            Weight = 0,
            Rarity = 1,
            ItemDistribution = 8
        });
        //  29 37 - Animal Item 5 English - Token 5
        AddItem(new InventoryItem
        {
            ItemType = 29,
            ItemName = "Token 5",
            ItemKnown = false,
            Weight = 0,
            Rarity = 1,
            ItemDistribution = 8
        });
        //  29 38 - Animal Item 6 English - Token 6
        AddItem(new InventoryItem
        {
            ItemType = 29,
            ItemName = "Token 6",
            ItemKnown = false,
            Weight = 0,
            Rarity = 1,
            ItemDistribution = 8
        });
        //  29 39 - Animal Item 7 English - Token 7
        AddItem(new InventoryItem
        {
            ItemType = 29,
            ItemName = "Token 7",
            ItemKnown = false,
            Weight = 0,
            Rarity = 1,
            ItemDistribution = 8
        });
        //  29 40 - Animal Item 8 English - Token 8
        AddItem(new InventoryItem
        {
            ItemType = 29,
            ItemName = "Token 8",
            ItemKnown = false,
            Weight = 0,
            Rarity = 1,
            ItemDistribution = 8
        });
        //  29 41 - Animal Item 9 English - Token 9
        AddItem(new InventoryItem
        {
            ItemType = 29,
            ItemName = "Token 9",
            ItemKnown = false,
            Weight = 0,
            Rarity = 1,
            ItemDistribution = 8
        });
        //  29 42 - Animal Item 10 English - Token 10
        AddItem(new InventoryItem
        {
            ItemType = 29,
            ItemName = "Token 10",
            ItemKnown = false,
            Weight = 0,
            Rarity = 1,
            ItemDistribution = 8
        });
        //  29 43 - Animal Item 11 English - Token 11
        AddItem(new InventoryItem
        {
            ItemType = 29,
            ItemName = "Token 11",
            ItemKnown = false,
            Weight = 0,
            Rarity = 1,
            ItemDistribution = 8
        });
        // 30 = Relics
        //  30 0 - Relic - English
        AddItem(new InventoryItem
        {
            ItemType = 30,
            ItemName = "Relic",
            ItemKnown = false,
            Weight = 0,
            Rarity = 3,
            ItemDistribution = 1
        });
        //  30 1 - Relic - English
        AddItem(new InventoryItem
        {
            ItemType = 30,
            ItemName = "Relic",
            ItemKnown = false,
            Weight = 0,
            Rarity = 3,
            ItemDistribution = 2
        });
        //  30 2 - Relic - English
        AddItem(new InventoryItem
        {
            ItemType = 30,
            ItemName = "Relic",
            ItemKnown = false,
            Weight = 0,
            Rarity = 3,
            ItemDistribution = 4
        });
        //  30 3 - Relic - English
        AddItem(new InventoryItem
        {
            ItemType = 30,
            ItemName = "Relic",
            ItemKnown = false,
            Weight = 0,
            Rarity = 3,
            ItemDistribution = 8
        });


        // Load in Inventory
        LoadInPlanetCounts();


        // Runs after LoadInPlanetCounts and after every entry is registered. The weights given to
        // the type-20 animals in their initializers are discarded here and replaced in the next
        // loop by the sums of their fossil parts. They must be zeroed first because that loop adds
        // with +=. Without the reset, Withering Rat would end at 58 + 58 = 116 instead of 58.
        for (int i = 0; i < GetItemsCount(20); i++)
        {
            // The reset covers every index below GetItemsCount(20), so an animal appended to type
            // 20 later gets the same treatment and its initializer weight is likewise overwritten.
            Inventory[20].Items[i].Weight = 0f;
        }

        // Walks every index below GetItemsCount(3); the catalogue above adds 64 type-3 entries,
        // numbered 0 to 63. Each one's weight goes to exactly one animal, chosen by its
        // FossilAnimal value. An animal's weight therefore equals the total of all its parts,
        // wherever those parts sit in the list and however many there are.
        for (int i = 0; i < GetItemsCount(3); i++)
        {
            // FossilAnimal is used directly as a position in the type-20 list. This works because
            // the twelve animals were added with FossilAnimal 0 to 11 in that same order, so
            // position and value agree. A fossil whose FossilAnimal is outside 0 to 11 would index
            // past the animal entries and throw. AnimalFossilID plays no part in this sum.
            int TypeOfAnimal = Inventory[3].Items[i].FossilAnimal;
            // Worked example: the eight parts with FossilAnimal 0 weigh 11 + 5 + 7 + 5 + 12 + 4 +
            // 4 + 10 = 58, giving Withering Rat 58. The five with FossilAnimal 1 give Crumble Crab
            // 5 + 2 + 3 + 7 + 6 = 23. The six with FossilAnimal 11 give Track Ray 4 + 10 + 10 + 11
            // + 8 + 4 = 47. Changing a part's Weight above changes its animal's total, while
            // editing an animal's own Weight literal has no effect once this loop has run.
            Inventory[20].Items[TypeOfAnimal].Weight += Inventory[3].Items[i].Weight;
        }


    }  // END InitItems
}
