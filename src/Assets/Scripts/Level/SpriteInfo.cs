/*
 * Builds static tables that map a sprite type, sprite ID and sub-type to the atlas and index range
 * to draw from. Init clears and rebuilds them from the sprite rows of the current game and world,
 * yielding now and then so loading spreads over frames. It must finish before HasSubType or any
 * indexing into AtlasInfo. Gaps in the numbering are padded, so every number up to the highest one
 * read can be indexed directly. The nested constant classes name those type and per-type sub-type
 * numbers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Class to hold the info about a Sprite
public class SpriteInfo
{
	/// <summary>
	/// Highest crack stage, so CrackStagesXref gets eleven lists, for stages 0 to 10.
	/// </summary>
	const int MAX_CRACK_STAGES = 10;

    /// <summary>
    /// Drawing data for one sub-type; padding entries for sub-types missing from the data are all
    /// zero.
    /// </summary>
    public class AtlasData
    {
        public int  AtlasNum;           // Atlas Num sprite is to be Drawn from
        public int  AtlasIndexStart;    // Start Index In atlas
        public int  AtlasIndexNum;      // Num of sprites
        public int  AtlasIndexRandomNum;// Random Spread
    }

    /// <summary>
    /// Indexed as [sprite type][sprite ID][sub-type].
    /// </summary>
    public static List<List<List<AtlasData>>>   AtlasInfo = new List<List<List<AtlasData>>>();
    /// <summary>
    /// Indexed by crack stage; each list holds the IDs of the crack sprites that have that stage.
    /// </summary>
    public static List<List<int>>               CrackStagesXref = new List<List<int>>();

	public static IEnumerator Init()
	{
        AtlasInfo.Clear();
        CrackStagesXref.Clear();
		for (int cnt = 0; cnt <= MAX_CRACK_STAGES; cnt++)
		{
			var l = new List<int>();
			CrackStagesXref.Add(l);
		}

        // Rows must arrive sorted by type, then ID, then sub-type; these hold the previous row's
        // values so a new level is noticed and gaps are filled.
        int lastSpriteType = -1;
		int lastSpriteID = -1;
        int lastBlockSubType = -1;
        int recRead = 0;
        // Rows are filtered by the current game and world IDs, so both must be set before Init
        // runs.
        foreach (DataStoreDB.DataFields.SpriteData data in Globals.DataStoreDB.ReadDataFile(Consts.DB_INFO.Tables.SpriteData, null, Globals.DataStoreGeneral.CurrGameID, Globals.DataStoreGeneral.CurrWorldID))
		{
			recRead++;
			// Every 50 rows, yield one frame if more than 0.016666668 s of real time has passed
			// since the last yield time stored on LevelController.
			if (recRead == 50)
			{
				recRead = 0;
				if ((Time.realtimeSinceStartup - Globals.LevelController.lastLoadYieldTime) > 0.016666668f)
				{
					yield return null;
					Globals.LevelController.lastLoadYieldTime = Time.realtimeSinceStartup;
				}
			}

			if (data.SpriteType != lastSpriteType)
			{
				// Empty lists fill skipped type numbers, e.g. going from type 3 to 5 adds one for
				// 4, then one for 5; resetting the ID tracker makes the new type start from ID 0.
				for(var count=lastSpriteType+1; count < data.SpriteType; count++)
				{
					AtlasInfo.Add(new List<List<AtlasData>>());
				}
				AtlasInfo.Add(new List<List<AtlasData>>());
				lastSpriteID = -1;
			}
            if (data.SpriteID != lastSpriteID)
            {
				// Skipped IDs get empty lists the same way, and resetting the sub-type tracker
				// makes the new ID start from sub-type 0.
				for (var count = lastSpriteID + 1; count < data.SpriteID; count++)
				{
					AtlasInfo[data.SpriteType].Add(new List<AtlasData>());
				}
				AtlasInfo[data.SpriteType].Add(new List<AtlasData>());
				lastBlockSubType = -1;
			}
			if (data.SpriteSubType != lastBlockSubType)
            {
				// Missing sub-types get all-zero entries, e.g. sub-types 0 then 2 add a zero entry
				// at 1 before the real one at 2. A row that repeats the previous sub-type adds
				// nothing, so only the first row's data is kept.
				for (var count = lastBlockSubType + 1; count < data.SpriteSubType; count++)
				{
					AddNewData(data.SpriteType, data.SpriteID, 0,0,0,0);
				}
				AddNewData(data.SpriteType, data.SpriteID, data.AtlasID, data.AtlasIndexStart, data.AtlasIndexNum, data.AtlasIndexRandomNum);
			}

			// For crack stage rows, AtlasIndexNum is used as the stage number and must lie from 0
			// to MAX_CRACK_STAGES, or the index is out of range.
			if ((data.SpriteType == SPRITE_TYPES.CRACK) && (data.SpriteSubType == SPRITE_SUB_TYPES.CRACK.STAGE))
			{
				CrackStagesXref[data.AtlasIndexNum].Add(data.SpriteID);
			}

            lastSpriteType = (int)data.SpriteType;
			lastSpriteID = (int)data.SpriteID;
			lastBlockSubType = (int)data.SpriteSubType;
        }
    }

	/// <summary>
	/// True only when the sub-type exists and has a non-zero sprite count, so padding entries count
	/// as missing. The type and ID must already be in range or the indexing throws.
	/// </summary>
	public static bool HasSubType(int spriteType, int spriteID, int spriteSubType)
	{
		bool r = false;
		if (spriteSubType < AtlasInfo[spriteType][spriteID].Count)
		{
			if (AtlasInfo[spriteType][spriteID][spriteSubType].AtlasIndexNum != 0)
			{
				r = true;
			}
		}
		return r;
	}

	static void AddNewData(int spriteType, int spriteID, int atlasNum, int atlasIndexStart, int atlasIndexNum, int atlasIndexRandomNum)
    {
        var l = new AtlasData();
        l.AtlasNum = atlasNum;
        l.AtlasIndexStart = atlasIndexStart;
        l.AtlasIndexNum = atlasIndexNum;
        l.AtlasIndexRandomNum = atlasIndexRandomNum;
        AtlasInfo[spriteType][spriteID].Add(l);
    }

    /// <summary>
    /// Type numbers used as the first AtlasInfo index; 6 has no name, and NUM_OF_TYPES is one past
    /// the highest.
    /// </summary>
    public static class SPRITE_TYPES
    {
        public const int BLOCK = 0;
        public const int CRACK = 1;
        public const int MINERAL = 2;
        public const int FOSSIL = 3;
        public const int ARTEFACT = 4;
		public const int PLAYER = 5;
        public const int ENEMY = 7;
        public const int GEM = 8;
        public const int GAS = 9;
        public const int BLOCK_PHYS = 10;
        public const int FIXTURE_ANIM = 11;
        public const int PHYSBLOCK_DUST_ANIM = 12;
        public const int BLOCK_DECAL = 13;
        public const int CONSUMABLE = 14;
		public const int PLAYER_WEAPON = 15;
		public const int WEB = 16;
		public const int PHYS_OBJECT = 17;
		public const int LIQUID_DROP = 18;
		public const int TERRATOR = 19;

		public const int NUM_OF_TYPES = 20;
    }

    public static class SPRITE_SUB_TYPES
    {
        /// <summary>
        /// Sub-type numbers are counted per type, so the same number means different things under
        /// different classes.
        /// </summary>
        public static class BLOCK
        {
            public const int FACE = 0;
            public const int EDGE_TOP = 1;
            public const int EDGE_BTM = 2;
            public const int EDGE_SIDE_L = 3;
            public const int EDGE_SIDE_R = 4;
            public const int EDGE_CRN_TOP_OUT_L = 5;
            public const int EDGE_CRN_TOP_OUT_R = 6;
            public const int EDGE_CRN_TOP_IN_L = 7;
            public const int EDGE_CRN_TOP_IN_R = 8;
            public const int EDGE_CRN_BTM_OUT_L = 9;
            public const int EDGE_CRN_BTM_OUT_R = 10;
            public const int EDGE_CRN_BTM_IN_L = 11;
            public const int EDGE_CRN_BTM_IN_R = 12;
            public const int EDGE_CRN_DIAG_L = 13;
            public const int EDGE_CRN_DIAG_R = 14;
        };

        public static class CRACK
        {
            public const int STAGE = 0;
            public const int AMIN = 1;
        };

		public static class PLAYER
		{
            public const int IDLE           = 0;
            public const int WALK           = 1;
            public const int TAKEOFF        = 2;
            public const int TAKEOFF_SMOKE  = 3;
            public const int FLY            = 4;
            public const int FREEZE_CREATE	= 5;
            public const int FREEZE_DESTROY	= 6;
            public const int FREEZE_IDLE    = 7;
        };

        public static class WEAPON
		{
            public const int NORMAL     = 0;
            public const int RUN        = 1;
            public const int UPGRADE1   = 2;
        };

        public static class WEB
		{
            public const int IDLE      = 0;
            public const int SPAWN     = 1;
            public const int DESTROY   = 2;
            public const int BURN      = 3;
            public const int GLOB      = 4;
        };

        /// <summary>
        /// 4 and 8 to 10 have no name; with no rows for them, Init's zero padding makes HasSubType
        /// return false.
        /// </summary>
        public static class ENEMY
		{
			public const int IDLE		= 0;
            public const int WALK       = 1;
            public const int RUN        = 2;
            public const int FLY        = 3;
			public const int CRAWL      = 5;
            public const int ATTACK     = 6;
            public const int PREATTACK  = 7;
            public const int GROW       = 11;
            public const int HIDE       = 12;
            public const int ROLL       = 13;
            public const int ROLLUP     = 14;
            public const int FLY_LAND		= 15;
            public const int FLY_LAUNCH		= 16;
        };

        /// <summary>
        /// Several names share a number because each fixture kind, such as door, door button,
        /// puzzle chest and freezer, numbers its own states.
        /// </summary>
        public static class FIXTURE
        {
            public const int IDLE = 0;
            public const int DOOR_IDLE_LOCKED = 0;
            public const int DOOR_IDLE_OPEN = 1;
            public const int DOOR_IDLE_UNLOCKED = 2;
            public const int DOOR_OPENING = 3;
            public const int DOOR_UNLOCKING = 4;
            public const int DOORBUTTON_IDLE_LOCKED = 0;
            public const int DOORBUTTON_IDLE_UNLOCKED = 1;
            public const int DOORBUTTON_PRESSED = 2;
			public const int PUZZLE_CHEST_CLOSING = 0;
			public const int PUZZLE_CHEST_CREATE = 1;
			public const int PUZZLE_CHEST_IDLE = 2;
			public const int PUZZLE_CHEST_OPENING = 3;
			public const int PUZZLE_CHEST_IDLE_DEACT = 4;
			public const int PUZZLE_CHEST_FREEZE_IDLE = 5;
			public const int PUZZLE_CHEST_FREEZE_DESTROY = 6;
			public const int FREEZER_IDLE_DEACT = 0;
			public const int FREEZER_IDLE_PRESSED = 1;
			public const int FREEZER_IDLE_UNPRESSED = 2;
			public const int UNKNOWN_GRAVE_IDLE_DEACT = 1;
		};

		public static class ITEM
        {
            public const int SPRITE = 0;
        };

		public static class PHYS_OBJECT
		{
			public const int IDLE		= 0;
			public const int CREATE		= 1;
			public const int DESTROY	= 2;
			public const int CLOSE		= 3;
			public const int SPLIT		= 4;
		};

		public static class LIQUID_DROP
		{
			public const int FORM = 0;
			public const int DROP = 1;
			public const int GROUND = 2;
		};

		public static class TERRATOR
		{
			public const int HEAD = 0;
			public const int HEAD_CLOSE = 1;
			public const int HEAD_CLOSE_DEAD = 2;
			public const int HEAD_CLOSE_SHIELD = 3;
			public const int HEAD_DARK = 4;
			public const int HEAD_DEAD = 5;
			public const int HEAD_OPEN = 6;
			public const int HEAD_OPEN_DEAD = 7;
			public const int HEAD_OPEN_SHIELD = 8;
			public const int HEAD_SHEILD = 9;
			public const int BODYSEGS = 10;
			public const int BODYSEGS_DARK = 1;
			public const int BODYSEGS_DEAD = 2;
			public const int BODYSEGS_SHIELD = 3;
		};
	};

	public const int BORDER_BLOCK = 3;
}
