/*
 * Defines fixed game data as static readonly fields of Consts: an array of link strings and two
 * nested loot tables, all built by static field initializers the first time the class is used.
 * Both tables have the same three-level shape. The outer list holds groups, each group holds
 * packets, and each packet is a list of PACKET_CONTENTS_DATA entries that pair a LOOT_TYPE with an
 * ID and a quantity. No entry carries its own group or packet number, so a list's position is its
 * only identity, and reordering or inserting lists changes what every later index returns. Some
 * IDs and quantities reuse the constants MAX_PUZZLES, MAX_DOORS and PHYS_OBJECTS_POOL, so changing
 * those constants also changes these loot entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public static partial class Consts
{
	/// <summary>
	/// Two link strings in a fixed order. readonly only stops the field from being pointed at
	/// another array; any code that writes an element changes it for every other reader for the
	/// rest of the run.
	/// </summary>
	public static readonly string[] DEMO_LINKS = new string[]
	{
		"https://store.steampowered.com/app/1047870/",
		"https://discord.gg/JuCYqYe",
	};


	// ---------------------------
	// Loot Tables
	// ---------------------------

	public static readonly List<List<List<PACKET_CONTENTS_DATA>>> PUZZLE_CHEST_CONTENTS = new()
	{
		new()
		{
			// Each inner list is one chest's payout. In every chest of this table the first entry
			// is a KEY_SILVER with Qty 1, followed by a mix of GEMS, COINS, POTION, PERK and ITEM
			// entries. Every ITEM entry in this table uses ID 5, and not every chest has one; for
			// example, the chest holding silver key 2 has none. As with the outer fields, readonly
			// does not freeze these lists: Add, Remove or Clear on them changes the table
			// globally.
			new() 
			{
				// The silver key IDs in this first group run 0 to 9, one per chest in list order,
				// so PUZZLE_CHEST_CONTENTS[0][3] is the chest whose first entry is KEY_SILVER ID
				// 3. That entry also holds 3 of GEMS 0, 2 of GEMS 24, 2 of COINS 2 and 20 of ITEM
				// 5.
				new() {Type = LOOT_TYPE.KEY_SILVER, ID = 0, Qty = 1},
				new() {Type = LOOT_TYPE.GEMS, ID = MAX_PUZZLES, Qty = 1},
				new() {Type = LOOT_TYPE.GEMS, ID = 15, Qty = 4},
				new() {Type = LOOT_TYPE.GEMS, ID = MAX_DOORS, Qty = 1},
				new() {Type = LOOT_TYPE.COINS, ID = 5, Qty = 2},
				new() {Type = LOOT_TYPE.ITEM, ID = 5, Qty = 12},
			},
			new() 
			{
				new() {Type = LOOT_TYPE.KEY_SILVER, ID = 1, Qty = 1},
				new() {Type = LOOT_TYPE.GEMS, ID = 22, Qty = 2},
				new() {Type = LOOT_TYPE.COINS, ID = 6, Qty = 1},
				new() {Type = LOOT_TYPE.COINS, ID = 7, Qty = 2},
				new() {Type = LOOT_TYPE.ITEM, ID = 5, Qty = PHYS_OBJECTS_POOL},
			},
			new()
			{
				new() {Type = LOOT_TYPE.KEY_SILVER, ID = 2, Qty = 1},
				new() {Type = LOOT_TYPE.GEMS, ID = 0, Qty = 4},
				new() {Type = LOOT_TYPE.GEMS, ID = 2, Qty = 2},
				new() {Type = LOOT_TYPE.POTION, ID = 6, Qty = 1},
				new() {Type = LOOT_TYPE.COINS, ID = 7, Qty = 1},
			},
			new()
			{
				new() {Type = LOOT_TYPE.KEY_SILVER, ID = 3, Qty = 1},
				new() {Type = LOOT_TYPE.GEMS, ID = 0, Qty = 3},
				new() {Type = LOOT_TYPE.GEMS, ID = 24, Qty = 2},
				new() {Type = LOOT_TYPE.COINS, ID = 2, Qty = 2},
				new() {Type = LOOT_TYPE.ITEM, ID = 5, Qty = 20},
			},
			new()
			{
				new() {Type = LOOT_TYPE.KEY_SILVER, ID = 4, Qty = 1},
				new() {Type = LOOT_TYPE.GEMS, ID = 0, Qty = 2},
				new() {Type = LOOT_TYPE.GEMS, ID = MAX_PUZZLES, Qty = 2},
				new() {Type = LOOT_TYPE.GEMS, ID = 15, Qty = 1},
				new() {Type = LOOT_TYPE.COINS, ID = 5, Qty = 1},
				new() {Type = LOOT_TYPE.POTION, ID = 4, Qty = 1},
				new() {Type = LOOT_TYPE.ITEM, ID = 5, Qty = MAX_PUZZLES},
			},
			new()
			{
				new() {Type = LOOT_TYPE.KEY_SILVER, ID = 5, Qty = 1},
				new() {Type = LOOT_TYPE.GEMS, ID = 2, Qty = 1},
				new() {Type = LOOT_TYPE.GEMS, ID = 22, Qty = 1},
				new() {Type = LOOT_TYPE.GEMS, ID = 24, Qty = 4},
				new() {Type = LOOT_TYPE.POTION, ID = 1, Qty = 1},
				new() {Type = LOOT_TYPE.POTION, ID = 5, Qty = 2},
				new() {Type = LOOT_TYPE.ITEM, ID = 5, Qty = 20},
			},
			new()
			{
				new() {Type = LOOT_TYPE.KEY_SILVER, ID = 6, Qty = 1},
				new() {Type = LOOT_TYPE.GEMS, ID = 0, Qty = 2},
				new() {Type = LOOT_TYPE.GEMS, ID = 2, Qty = 4},
				new() {Type = LOOT_TYPE.COINS, ID = 2, Qty = 2},
				new() {Type = LOOT_TYPE.ITEM, ID = 5, Qty = 35},
			},
			new()
			{
				new() {Type = LOOT_TYPE.KEY_SILVER, ID = 7, Qty = 1},
				new() {Type = LOOT_TYPE.GEMS, ID = 0, Qty = 8},
				new() {Type = LOOT_TYPE.POTION, ID = 1, Qty = 3},
				new() {Type = LOOT_TYPE.POTION, ID = 3, Qty = 1},
				new() {Type = LOOT_TYPE.ITEM, ID = 5, Qty = 5},
			},
			new()
			{
				new() {Type = LOOT_TYPE.KEY_SILVER, ID = 8, Qty = 1},
				new() {Type = LOOT_TYPE.GEMS, ID = 15, Qty = 4},
				new() {Type = LOOT_TYPE.GEMS, ID = 23, Qty = 2},
				new() {Type = LOOT_TYPE.GEMS, ID = 24, Qty = 2},
				new() {Type = LOOT_TYPE.COINS, ID = 6, Qty = 2},
				new() {Type = LOOT_TYPE.ITEM, ID = 5, Qty = 45},
			},
			new()
			{
				new() {Type = LOOT_TYPE.KEY_SILVER, ID = 9, Qty = 1},
				new() {Type = LOOT_TYPE.GEMS, ID = 0, Qty = 4},
				new() {Type = LOOT_TYPE.GEMS, ID = 23, Qty = 1},
				new() {Type = LOOT_TYPE.GEMS, ID = 24, Qty = 4},
				new() {Type = LOOT_TYPE.POTION, ID = 2, Qty = 2},
			},
		},
		new()
		{
			new()
			{
				// The second group also has ten chests, with silver key IDs 11 to 20, so ID 10
				// belongs to no chest here. This group is the only one to mix PERK entries with
				// COINS 1 and 4, for example PUZZLE_CHEST_CONTENTS[1][1], which holds key 12, 2 of
				// GEMS 20, and PERK 1 and PERK 4 in quantities 2 and 6.
				new() {Type = LOOT_TYPE.KEY_SILVER, ID = 11, Qty = 1},
				new() {Type = LOOT_TYPE.GEMS, ID = 8, Qty = 8},
				new() {Type = LOOT_TYPE.COINS, ID = 4, Qty = 1},
				new() {Type = LOOT_TYPE.POTION, ID = MAX_PUZZLES, Qty = 2},
				new() {Type = LOOT_TYPE.COINS, ID = 1, Qty = 1},
				new() {Type = LOOT_TYPE.ITEM, ID = 5, Qty = 20},
			},
			new()
			{
				new() {Type = LOOT_TYPE.KEY_SILVER, ID = 12, Qty = 1},
				new() {Type = LOOT_TYPE.GEMS, ID = 20, Qty = 2},
				new() {Type = LOOT_TYPE.PERK, ID = 1, Qty = 2},
				new() {Type = LOOT_TYPE.PERK, ID = 4, Qty = 6},
			},
			new()
			{
				new() {Type = LOOT_TYPE.KEY_SILVER, ID = 13, Qty = 1},
				new() {Type = LOOT_TYPE.GEMS, ID = 3, Qty = 3},
				new() {Type = LOOT_TYPE.GEMS, ID = 4, Qty = 2},
				new() {Type = LOOT_TYPE.GEMS, ID = 8, Qty = 2},
				new() {Type = LOOT_TYPE.GEMS, ID = 17, Qty = 1},
				new() {Type = LOOT_TYPE.ITEM, ID = 5, Qty = 44},
			},
			new()
			{
				new() {Type = LOOT_TYPE.KEY_SILVER, ID = 14, Qty = 1},
				new() {Type = LOOT_TYPE.GEMS, ID = 4, Qty = 1},
				new() {Type = LOOT_TYPE.GEMS, ID = 8, Qty = 2},
				new() {Type = LOOT_TYPE.GEMS, ID = 20, Qty = 2},
				new() {Type = LOOT_TYPE.POTION, ID = 8, Qty = 1},
				new() {Type = LOOT_TYPE.ITEM, ID = 5, Qty = 12},
			},
			new()
			{
				new() {Type = LOOT_TYPE.KEY_SILVER, ID = 15, Qty = 1},
				new() {Type = LOOT_TYPE.GEMS, ID = 8, Qty = 1},
				new() {Type = LOOT_TYPE.GEMS, ID = 22, Qty = 2},
				new() {Type = LOOT_TYPE.ITEM, ID = 5, Qty = 14},
			},
			new()
			{
				new() {Type = LOOT_TYPE.KEY_SILVER, ID = 16, Qty = 1},
				new() {Type = LOOT_TYPE.GEMS, ID = 19, Qty = 4},
				new() {Type = LOOT_TYPE.POTION, ID = 7, Qty = 1},
				new() {Type = LOOT_TYPE.POTION, ID = 11, Qty = 1},
				new() {Type = LOOT_TYPE.POTION, ID = 12, Qty = 1},
				new() {Type = LOOT_TYPE.ITEM, ID = 5, Qty = MAX_DOORS},
			},
			new()
			{
				new() {Type = LOOT_TYPE.KEY_SILVER, ID = 17, Qty = 1},
				new() {Type = LOOT_TYPE.GEMS, ID = 3, Qty = 3},
				new() {Type = LOOT_TYPE.COINS, ID = 8, Qty = 1},
				new() {Type = LOOT_TYPE.POTION, ID = 9, Qty = 2},
				new() {Type = LOOT_TYPE.ITEM, ID = 5, Qty = 15},
			},
			new()
			{
				new() {Type = LOOT_TYPE.KEY_SILVER, ID = 18, Qty = 1},
				new() {Type = LOOT_TYPE.GEMS, ID = 13, Qty = 2},
				new() {Type = LOOT_TYPE.PERK, ID = 1, Qty = MAX_PUZZLES},
				new() {Type = LOOT_TYPE.PERK, ID = 4, Qty = 3},
				new() {Type = LOOT_TYPE.COINS, ID = 1, Qty = 1},
			},
			new()
			{
				new() {Type = LOOT_TYPE.KEY_SILVER, ID = 19, Qty = 1},
				new() {Type = LOOT_TYPE.GEMS, ID = 13, Qty = 1},
				new() {Type = LOOT_TYPE.GEMS, ID = 19, Qty = 3},
				new() {Type = LOOT_TYPE.COINS, ID = 8, Qty = 1},
			},
			new()
			{
				new() {Type = LOOT_TYPE.KEY_SILVER, ID = 20, Qty = 1},
				new() {Type = LOOT_TYPE.GEMS, ID = 3, Qty = 4},
				new() {Type = LOOT_TYPE.GEMS, ID = 8, Qty = 3},
				new() {Type = LOOT_TYPE.GEMS, ID = 22, Qty = 1},
				new() {Type = LOOT_TYPE.PERK, ID = 1, Qty = 2},
				new() {Type = LOOT_TYPE.POTION, ID = 8, Qty = 1},
			},
		},
		new()
		{
			new()
			{
				// The third group also has ten chests. Its literal silver key IDs are 22, 23, 24
				// and 26 to 29, plus 31. The fourth and ninth chests take their key ID from
				// MAX_DOORS and PHYS_OBJECTS_POOL, so those two IDs follow the constants rather
				// than the numbering around them.
				new() {Type = LOOT_TYPE.KEY_SILVER, ID = 22, Qty = 1},
				new() {Type = LOOT_TYPE.GEMS, ID = 1, Qty = 2},
				new() {Type = LOOT_TYPE.COINS, ID = 3, Qty = 4},
				new() {Type = LOOT_TYPE.PERK, ID = 3, Qty = 2},
				new() {Type = LOOT_TYPE.POTION, ID = 17, Qty = 2},
				new() {Type = LOOT_TYPE.POTION, ID = 18, Qty = 1},
				new() {Type = LOOT_TYPE.ITEM, ID = 5, Qty = 12},
			},
			new()
			{
				new() {Type = LOOT_TYPE.KEY_SILVER, ID = 23, Qty = 1},
				new() {Type = LOOT_TYPE.GEMS, ID = 5, Qty = 6},
				new() {Type = LOOT_TYPE.GEMS, ID = 11, Qty = 2},
				new() {Type = LOOT_TYPE.GEMS, ID = 18, Qty = 2},
				new() {Type = LOOT_TYPE.ITEM, ID = 5, Qty = MAX_PUZZLES},
			},
			new()
			{
				new() {Type = LOOT_TYPE.KEY_SILVER, ID = 24, Qty = 1},
				new() {Type = LOOT_TYPE.GEMS, ID = 1, Qty = 2},
				new() {Type = LOOT_TYPE.GEMS, ID = 18, Qty = 2},
				new() {Type = LOOT_TYPE.PERK, ID = 3, Qty = 4},
				new() {Type = LOOT_TYPE.POTION, ID = 15, Qty = 1},
				new() {Type = LOOT_TYPE.POTION, ID = 16, Qty = 1},
				new() {Type = LOOT_TYPE.ITEM, ID = 5, Qty = 22},
			},
			new()
			{
				new() {Type = LOOT_TYPE.KEY_SILVER, ID = MAX_DOORS, Qty = 1},
				new() {Type = LOOT_TYPE.GEMS, ID = 5, Qty = 4},
				new() {Type = LOOT_TYPE.GEMS, ID = 9, Qty = 2},
				new() {Type = LOOT_TYPE.GEMS, ID = 11, Qty = 2},
				new() {Type = LOOT_TYPE.POTION, ID = 14, Qty = 2},
			},
			new()
			{
				new() {Type = LOOT_TYPE.KEY_SILVER, ID = 26, Qty = 1},
				new() {Type = LOOT_TYPE.GEMS, ID = 1, Qty = 6},
				new() {Type = LOOT_TYPE.GEMS, ID = MAX_DOORS, Qty = 1},
				new() {Type = LOOT_TYPE.COINS, ID = 0, Qty = 1},
				new() {Type = LOOT_TYPE.COINS, ID = 3, Qty = 1},
			},
			new()
			{
				new() {Type = LOOT_TYPE.KEY_SILVER, ID = 27, Qty = 1},
				new() {Type = LOOT_TYPE.GEMS, ID = 4, Qty = 1},
				new() {Type = LOOT_TYPE.GEMS, ID = 9, Qty = 4},
				new() {Type = LOOT_TYPE.ITEM, ID = 5, Qty = 15},
			},
			new()
			{
				new() {Type = LOOT_TYPE.KEY_SILVER, ID = 28, Qty = 1},
				new() {Type = LOOT_TYPE.GEMS, ID = 1, Qty = 1},
				new() {Type = LOOT_TYPE.GEMS, ID = 11, Qty = 1},
				new() {Type = LOOT_TYPE.COINS, ID = 3, Qty = 1},
				new() {Type = LOOT_TYPE.PERK, ID = 3, Qty = 2},
				new() {Type = LOOT_TYPE.POTION, ID = 15, Qty = 1},
				new() {Type = LOOT_TYPE.ITEM, ID = 5, Qty = 35},
			},
			new()
			{
				new() {Type = LOOT_TYPE.KEY_SILVER, ID = 29, Qty = 1},
				new() {Type = LOOT_TYPE.GEMS, ID = 11, Qty = 2},
				new() {Type = LOOT_TYPE.COINS, ID = 0, Qty = 2},
				new() {Type = LOOT_TYPE.ITEM, ID = 5, Qty = MAX_PUZZLES},
			},
			new()
			{
				new() {Type = LOOT_TYPE.KEY_SILVER, ID = PHYS_OBJECTS_POOL, Qty = 1},
				new() {Type = LOOT_TYPE.GEMS, ID = 1, Qty = MAX_PUZZLES},
				new() {Type = LOOT_TYPE.PERK, ID = 3, Qty = 1},
				new() {Type = LOOT_TYPE.POTION, ID = 16, Qty = 3},
				new() {Type = LOOT_TYPE.POTION, ID = 18, Qty = 1},
			},
			new()
			{
				new() {Type = LOOT_TYPE.KEY_SILVER, ID = 31, Qty = 1},
				new() {Type = LOOT_TYPE.COINS, ID = 3, Qty = 5},
				new() {Type = LOOT_TYPE.POTION, ID = 17, Qty = 1},
				new() {Type = LOOT_TYPE.POTION, ID = 19, Qty = 1},
				new() {Type = LOOT_TYPE.ITEM, ID = 5, Qty = MAX_DOORS},
			},
		},
		new()
		{
			new()
			{
				// The fourth group again has ten chests, with silver key IDs 33 to 42. Across the
				// table, the literal key IDs 10, 21 and 32 are never used, one between each pair
				// of groups. PUZZLE_CHEST_CONTENTS[3][9] is therefore the chest with key 42.
				new() {Type = LOOT_TYPE.KEY_SILVER, ID = 33, Qty = 1},
				new() {Type = LOOT_TYPE.GEMS, ID = 7, Qty = 6},
				new() {Type = LOOT_TYPE.GEMS, ID = 20, Qty = 1},
				new() {Type = LOOT_TYPE.COINS, ID = 0, Qty = 2},
				new() {Type = LOOT_TYPE.COINS, ID = 8, Qty = 1},
				new() {Type = LOOT_TYPE.POTION, ID = 26, Qty = 1},
				new() {Type = LOOT_TYPE.ITEM, ID = 5, Qty = MAX_PUZZLES},
			},
			new()
			{
				new() {Type = LOOT_TYPE.KEY_SILVER, ID = 34, Qty = 1},
				new() {Type = LOOT_TYPE.GEMS, ID = 6, Qty = 2},
				new() {Type = LOOT_TYPE.PERK, ID = 0, Qty = 6},
				new() {Type = LOOT_TYPE.PERK, ID = 2, Qty = 2},
				new() {Type = LOOT_TYPE.POTION, ID = 23, Qty = 1},
				new() {Type = LOOT_TYPE.POTION, ID = 24, Qty = 1},
				new() {Type = LOOT_TYPE.ITEM, ID = 5, Qty = 22},
			},
			new()
			{
				new() {Type = LOOT_TYPE.KEY_SILVER, ID = 35, Qty = 1},
				new() {Type = LOOT_TYPE.GEMS, ID = 12, Qty = 1},
				new() {Type = LOOT_TYPE.GEMS, ID = 14, Qty = 2},
				new() {Type = LOOT_TYPE.GEMS, ID = 20, Qty = 2},
				new() {Type = LOOT_TYPE.GEMS, ID = 21, Qty = 2},
				new() {Type = LOOT_TYPE.PERK, ID = 0, Qty = 2},
			},
			new()
			{
				new() {Type = LOOT_TYPE.KEY_SILVER, ID = 36, Qty = 1},
				new() {Type = LOOT_TYPE.GEMS, ID = 11, Qty = 1},
				new() {Type = LOOT_TYPE.POTION, ID = 22, Qty = 2},
				new() {Type = LOOT_TYPE.POTION, ID = 26, Qty = 2},
				new() {Type = LOOT_TYPE.ITEM, ID = 5, Qty = 40},
			},
			new()
			{
				new() {Type = LOOT_TYPE.KEY_SILVER, ID = 37, Qty = 1},
				new() {Type = LOOT_TYPE.GEMS, ID = 7, Qty = 3},
				new() {Type = LOOT_TYPE.GEMS, ID = 20, Qty = 3},
				new() {Type = LOOT_TYPE.POTION, ID = MAX_DOORS, Qty = 1},
				new() {Type = LOOT_TYPE.ITEM, ID = 5, Qty = 15},
			},
			new()
			{
				new() {Type = LOOT_TYPE.KEY_SILVER, ID = 38, Qty = 1},
				new() {Type = LOOT_TYPE.GEMS, ID = 12, Qty = 1},
				new() {Type = LOOT_TYPE.COINS, ID = 2, Qty = 3},
				new() {Type = LOOT_TYPE.PERK, ID = 0, Qty = 2},
				new() {Type = LOOT_TYPE.PERK, ID = 1, Qty = 2},
				new() {Type = LOOT_TYPE.PERK, ID = 5, Qty = 1},
				new() {Type = LOOT_TYPE.ITEM, ID = 5, Qty = MAX_PUZZLES},
			},
			new()
			{
				new() {Type = LOOT_TYPE.KEY_SILVER, ID = 39, Qty = 1},
				new() {Type = LOOT_TYPE.GEMS, ID = 7, Qty = 2},
				new() {Type = LOOT_TYPE.GEMS, ID = 14, Qty = 1},
				new() {Type = LOOT_TYPE.GEMS, ID = 20, Qty = 1},
				new() {Type = LOOT_TYPE.PERK, ID = 0, Qty = 2},
				new() {Type = LOOT_TYPE.ITEM, ID = 5, Qty = PHYS_OBJECTS_POOL},
			},
			new()
			{
				new() {Type = LOOT_TYPE.KEY_SILVER, ID = 40, Qty = 1},
				new() {Type = LOOT_TYPE.GEMS, ID = 6, Qty = 1},
				new() {Type = LOOT_TYPE.COINS, ID = 0, Qty = 1},
				new() {Type = LOOT_TYPE.COINS, ID = 2, Qty = 3},
				new() {Type = LOOT_TYPE.POTION, ID = 27, Qty = 2},
			},
			new()
			{
				new() {Type = LOOT_TYPE.KEY_SILVER, ID = 41, Qty = 1},
				new() {Type = LOOT_TYPE.GEMS, ID = 7, Qty = 4},
				new() {Type = LOOT_TYPE.GEMS, ID = 14, Qty = 2},
				new() {Type = LOOT_TYPE.GEMS, ID = 16, Qty = 1},
				new() {Type = LOOT_TYPE.GEMS, ID = 21, Qty = 1},
				new() {Type = LOOT_TYPE.ITEM, ID = 5, Qty = MAX_DOORS},
			},
			new()
			{
				new() {Type = LOOT_TYPE.KEY_SILVER, ID = 42, Qty = 1},
				new() {Type = LOOT_TYPE.GEMS, ID = 16, Qty = 3},
				new() {Type = LOOT_TYPE.PERK, ID = 2, Qty = 4},
				new() {Type = LOOT_TYPE.POTION, ID = 21, Qty = 1},
				new() {Type = LOOT_TYPE.POTION, ID = 26, Qty = 1},
				new() {Type = LOOT_TYPE.ITEM, ID = 5, Qty = MAX_PUZZLES},
			},
		}
	};

	/// <summary>
	/// This table uses the same List&lt;List&lt;List&lt;&gt;&gt;&gt; shape as the chest table, so
	/// both can be indexed the same way. Here there are four outer entries, and each holds exactly
	/// one packet, so the middle index is always 0 in valid lookups.
	/// </summary>
	public static readonly List<List<List<PACKET_CONTENTS_DATA>>> UNKNOWN_GRAVE_CONTENTS = new()
	{
		new() 
		{
			// This table's packets have exactly two entries, an ITEM 5 quantity and a single
			// WEAPON, and have no silver key entry.
			new()
			{
				// The weapon ID matches the outer index: entry 0 gives WEAPON 0, and the following
				// entries give weapons 1, 2 and 3 in order.
				new() {Type = LOOT_TYPE.ITEM, ID = 5, Qty = 40},
				new() {Type = LOOT_TYPE.WEAPON, ID = 0, Qty = 1},
			},
		},
		new() 
		{
			new()
			{
				// The ITEM quantity here follows MAX_DOORS, so it changes whenever that constant
				// does.
				new() {Type = LOOT_TYPE.ITEM, ID = 5, Qty = MAX_DOORS},
				new() {Type = LOOT_TYPE.WEAPON, ID = 1, Qty = 1},
			},
		},
		new() 
		{
			new()
			{
				// The worked case: UNKNOWN_GRAVE_CONTENTS[2][0] yields 50 of ITEM 5 followed by
				// WEAPON 2 with Qty 1.
				new() {Type = LOOT_TYPE.ITEM, ID = 5, Qty = 50},
				new() {Type = LOOT_TYPE.WEAPON, ID = 2, Qty = 1},
			},
		},
		new() 
		{
			new()
			{
				// This last entry takes its ITEM quantity from PHYS_OBJECTS_POOL. Index 3 is the
				// highest valid outer index, so index 4 or above throws
				// ArgumentOutOfRangeException on List access.
				new() {Type = LOOT_TYPE.ITEM, ID = 5, Qty = PHYS_OBJECTS_POOL},
				new() {Type = LOOT_TYPE.WEAPON, ID = 3, Qty = 1},
			},
		},
	};
}
