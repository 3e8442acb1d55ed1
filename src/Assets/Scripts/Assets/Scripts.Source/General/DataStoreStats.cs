using UnityEngine;


//
// Handles passive statistics (ie Keys tracked unobtrusively)
//
public class DataStoreStats : MonoBehaviour 
{
    public int[] NumBlocksSeen = new int[4];        			// note: currently isn't setup to work for Island of Bones (IsenIndex #4)
    public int[] NumTimesEaten = new int[4];        			// Times eaten									(IsenIndex #0,#1,#3)
    public int[] NumTimesDied = new int[4];			        	// Times died									(IsenIndex #1)
    public int[] NumTimesTeleportedUp = new int[4]; 			// Times teleported up							(IsenIndex #3)
    public float[] NumOxygenBoost = new float[4];           	// Hits passed through oxygen stations			(IsenIndex #2,#3)
    public int[] NumPickupHealth = new int[4];	        		// Pickups Picked Up in world (non toggle-able)	(not used anymore for Isenguard)
    public int[] NumPickupOxygen = new int[4];      			// Pickups Picked Up in world (non toggle-able)	(not used anymore for Isenguard)
    public int[] NumPuzzlesCompleted = new int[4];				// Puzzles completed							(IsenIndex #2,#3,#4)
    public int[] NumTimesResetPuzzle = new int[4];				// Times puzzles reset							(IsenIndex #2,#3,#4)
    public int[] NumEnemiesKilled = new int[4]; 				// Enemies killed								(IsenIndex #0)
    public float[] PlayTime = new float[4]; 					// Playtime in seconds							(IsenIndex #0,#1,#2,#3,#4)
    public int[] NumTeleportersSeen = new int[4];				// Teleporters seen (for mini map use)			(IsenIndex #0,#2,#3)
    public int[] NumOxygenStationsSeen = new int[4];			// Oxygen stations seen (for mini map use)		(IsenIndex #0,#2,#3)
    public int[] NumBlocksMined = new int[4];					// Blocks Mined from Stage						(IsenIndex #0,#1,#3)
    public int[] NumDoorsUnlocked = new int[4];					// Doors unlocked								(IsenIndex #0,#2,#3)

    public int[] NumBlocksCanMine = new int[4];					// Blocks able to be mined (ie Mineable)		(IsenIndex #0,#1,#3)

    public int[] NumOxygenStations = new int[4];            	// Full count of all oxygen stations			(not used now - but kept as its likely will be used as more mechanics/stats/achievements introduced later)
    public int[] NumTeleporters = new int[4];               	// Full count of all teleporters					(not used now - but kept as its likely will be used as more mechanics/stats/achievements introduced later)
    public int[] NumPuzzles = new int[4];                    	// Full count of all puzzles						(not used now - but kept as its likely will be used as more mechanics/stats/achievements introduced later)
    public int[] NumBlocksPushed = new int[4];               	// Total count of all blocks pushed 			(Not used right now We currently use NumBlocksPushedDetail[])
    public int[] NumDoorsOpened = new int[4];                	// Full count of all doors that open without keys (as opposed to unlocked) - (not used now)
    public int[] NumButtons = new int[4];						// Full count of all button switches for type:door toggles (IsenIndex #0,#2,#3))

    public int[,] NumBlocksPushedDetail = new int[4, 10];		// detailed detail by Level						(IsenIndex #0,#1,#2,#3)
    public int[,] NumTimesResetPuzzleDetail = new int[4, 10];	// detailed detail by Level						(IsenIndex #2,#3,#4)
    public int[,] NumPuzzlesCompletedDetail = new int[4, 10];	// detailed detail by Level						(IsenIndex #2,#3,#4)


    public float fpsTotal;
    public float fpsMax;
    public float fpsMin;
    public float fpsSeconds;

	private int achievementsTotalUnlockedDoors;
	private int achievementsTotalButtons;
	private int achievementsTotalEaten;

    void Awake()
    {
        // Registers this instance as the shared one. If several instances exist, the last one to
        // wake wins.
        Globals.DataStoreStats = this;
    }

    public float GetPlayTime(int p)
    {
        // Stored play time for world p. If p is the current world, the unsaved time since the
        // level's StartTime is added on top. For example, 100 stored plus 25 elapsed gives 125.
        float _time = PlayTime[p];
        if (Globals.DataStoreGeneral.CurrWorldID == p)
            _time += (Time.time - Globals.LevelController.CurrInfo.StartTime);
        return _time;
    }


    // --------------------------------------------
    // Data methods
    // --------------------------------------------
    public string GetData(int p)    // Gets | separated data ready for storing in database
    {
        // A world index of -1 gives an empty string. Any other index outside 0..3 throws.
        if (p == -1) return "";     // Island of Bone hub doesn't have stats

        string _data = NumBlocksSeen[p] + "|" + NumTimesEaten[p] + "|" + NumTimesDied[p] + "|" + NumTimesTeleportedUp[p] + "|" + NumOxygenBoost[p] + "|" +
                       NumPickupHealth[p] + "|" + NumPickupOxygen[p] + "|" + NumPuzzlesCompleted[p] + "|" + NumTimesResetPuzzle[p] + "|" + NumEnemiesKilled[p] + "|" +
                       PlayTime[p] + "|" + NumTeleportersSeen[p] + "|" + NumOxygenStationsSeen[p] + "|" + 
                       NumTeleporters[p] + "|" + NumPuzzles[p] + "|" + NumBlocksPushed[p] + "|" + NumDoorsUnlocked[p] + "|" + NumDoorsOpened[p] ;
		// Detail values are interleaved per level as completed, reset, pushed. Level 0 fills
		// values 19 to 21, and level 9 fills values 46 to 48.
		for (int _i = 0; _i < 10; _i++) 
        {
			_data += "|" + NumPuzzlesCompletedDetail[p,_i];
			_data += "|" + NumTimesResetPuzzleDetail[p,_i];
			_data += "|" + NumBlocksPushedDetail[p,_i];
		}
		
        _data += "|0";
        return _data;
    }

    // called when game is saved
    public void SaveData()         
    {
        int _p = Globals.DataStoreGeneral.CurrWorldID;
        // PlayTime only holds time up to the last fold-in. This adds the time spent in the current
        // level so far before the value is written.
        PlayTime[_p] += (Time.time - Globals.LevelController.CurrInfo.StartTime);		// Adds the amount of additional time passed since last save/load to stats

        // CurrWorldID must be 0..3 here, since it indexes the arrays and keys the rows.
        Globals.DataStoreDB.TableWriteInit(Consts.DB_INFO.Tables.GameMiscStatsData, Globals.DataStoreGeneral.CurrGameID, _p);
        // Rows have no names, so their write order is the layout. LoadData maps the nth row read
        // to case n-1 (#01 is case 0), so any reorder or insert must be mirrored there. Counters
        // are floats, so integer stats above 2^24 lose precision.
        Globals.DataStoreDB.TableWriteData(Consts.DB_INFO.Tables.GameMiscStatsData, new DataStoreDB.DataFields.GameMiscStatsData { Counter = (float)NumBlocksSeen[_p] });      // #01
        Globals.DataStoreDB.TableWriteData(Consts.DB_INFO.Tables.GameMiscStatsData, new DataStoreDB.DataFields.GameMiscStatsData { Counter = (float)NumTimesEaten[_p] });	// #02
        Globals.DataStoreDB.TableWriteData(Consts.DB_INFO.Tables.GameMiscStatsData, new DataStoreDB.DataFields.GameMiscStatsData { Counter = (float)NumTimesDied[_p] });		// #03
        Globals.DataStoreDB.TableWriteData(Consts.DB_INFO.Tables.GameMiscStatsData, new DataStoreDB.DataFields.GameMiscStatsData { Counter = (float)NumTimesTeleportedUp[_p] });// #04
        Globals.DataStoreDB.TableWriteData(Consts.DB_INFO.Tables.GameMiscStatsData, new DataStoreDB.DataFields.GameMiscStatsData { Counter = (float)NumOxygenBoost[_p] });		// #05
        Globals.DataStoreDB.TableWriteData(Consts.DB_INFO.Tables.GameMiscStatsData, new DataStoreDB.DataFields.GameMiscStatsData { Counter = (float)NumPickupHealth[_p] });		// #06
        Globals.DataStoreDB.TableWriteData(Consts.DB_INFO.Tables.GameMiscStatsData, new DataStoreDB.DataFields.GameMiscStatsData { Counter = (float)NumPickupOxygen[_p] });		// #07
        Globals.DataStoreDB.TableWriteData(Consts.DB_INFO.Tables.GameMiscStatsData, new DataStoreDB.DataFields.GameMiscStatsData { Counter = (float)NumPuzzlesCompleted[_p] });	// #08
        Globals.DataStoreDB.TableWriteData(Consts.DB_INFO.Tables.GameMiscStatsData, new DataStoreDB.DataFields.GameMiscStatsData { Counter = (float)NumTimesResetPuzzle[_p] }); // #09
        Globals.DataStoreDB.TableWriteData(Consts.DB_INFO.Tables.GameMiscStatsData, new DataStoreDB.DataFields.GameMiscStatsData { Counter = (float)NumEnemiesKilled[_p] });		// #10
        Globals.DataStoreDB.TableWriteData(Consts.DB_INFO.Tables.GameMiscStatsData, new DataStoreDB.DataFields.GameMiscStatsData { Counter = PlayTime[_p] });					// #11
        Globals.DataStoreDB.TableWriteData(Consts.DB_INFO.Tables.GameMiscStatsData, new DataStoreDB.DataFields.GameMiscStatsData { Counter = (float)NumTeleportersSeen[_p] });	// #12
        Globals.DataStoreDB.TableWriteData(Consts.DB_INFO.Tables.GameMiscStatsData, new DataStoreDB.DataFields.GameMiscStatsData { Counter = (float)NumOxygenStationsSeen[_p] });	// #13
        Globals.DataStoreDB.TableWriteData(Consts.DB_INFO.Tables.GameMiscStatsData, new DataStoreDB.DataFields.GameMiscStatsData { Counter = (float)NumBlocksMined[_p] });		// #14
        Globals.DataStoreDB.TableWriteData(Consts.DB_INFO.Tables.GameMiscStatsData, new DataStoreDB.DataFields.GameMiscStatsData { Counter = (float)NumDoorsUnlocked[_p] });		// #15
        Globals.DataStoreDB.TableWriteClose(Consts.DB_INFO.Tables.GameMiscStatsData);
    }

    public void LoadData() // called when loading game
    {
		// The running totals are rebuilt from scratch, because each world below adds to them.
		achievementsTotalUnlockedDoors = 0;
		achievementsTotalButtons = 0;
		achievementsTotalEaten = 0;
		for (int _p = 0; _p < 4; _p++) 
        {
			int _cntX = 0;
			int _val = 0;
			// This is cleared on every load, so per-level counts are the only source for pushed
			// blocks.
			NumBlocksPushed[_p] = 0;		// not used anymore (now use detailed)

			// This relies on NumButtons already holding each world's button count. With a total of
			// 0, the first door unlock already meets the Open Sesame threshold.
			achievementsTotalButtons += NumButtons[_p];

			foreach (DataStoreDB.DataFields.GameMiscStatsData _pData in Globals.DataStoreDB.ReadDataFile(Consts.DB_INFO.Tables.GameMiscStatsData, null, Globals.DataStoreGeneral.CurrGameID, _p))
            {
				// The cast truncates. NumOxygenBoost and PlayTime take the raw float instead. Rows
				// past the fifteenth match no case and are ignored.
				_val = (int)_pData.Counter;
				switch (_cntX++) 
                {
					case 0: NumBlocksSeen[_p] = _val; break;
					case 1: NumTimesEaten[_p] = _val; achievementsTotalEaten += _val; break;
					case 2: NumTimesDied[_p] = _val; break;
					case 3: NumTimesTeleportedUp[_p] = _val; break;
					case 4: NumOxygenBoost[_p] = _pData.Counter; break;
					case 5: NumPickupHealth[_p] = _val; break;
					case 6: NumPickupOxygen[_p] = _val; break;
					case 7: NumPuzzlesCompleted[_p] = _val; break;
					case 8: NumTimesResetPuzzle[_p] = _val; break;
					case 9: NumEnemiesKilled[_p] = _val; break;
					case 10: PlayTime[_p] = _pData.Counter; break;
					case 11: NumTeleportersSeen[_p] = _val; break;
					case 12: NumOxygenStationsSeen[_p] = _val; break;
					case 13: NumBlocksMined[_p] = _val; break;
					case 14: NumDoorsUnlocked[_p] = _val; achievementsTotalUnlockedDoors += _val; break;
				}
			}
			// default to 0 if no values stored
			if (_cntX == 0) 
            {
				NumBlocksSeen[_p] = 0;
				NumTimesEaten[_p] = 0;
				NumTimesDied[_p] = 0;
				NumTimesTeleportedUp[_p] = 0;
				NumOxygenBoost[_p] = 0;
				NumPickupHealth[_p] = 0;
				NumPickupOxygen[_p] = 0;
				NumPuzzlesCompleted[_p] = 0;
				NumTimesResetPuzzle[_p] = 0;
				NumEnemiesKilled[_p] = 0;
				PlayTime[_p] = 0;
				NumTeleportersSeen[_p] = 0;
				NumOxygenStationsSeen[_p] = 0;
				NumBlocksMined[_p] = 0;
				NumDoorsUnlocked[_p] = 0;
			}
			// Detail arrays are always cleared on load, since they are not read back from storage.
			for (int _d = 0; _d < 10; _d++ )
            {
				NumPuzzlesCompletedDetail[_p,_d] = 0;
				NumTimesResetPuzzleDetail[_p,_d] = 0;
				NumBlocksPushedDetail[_p,_d] = 0;
			}
		}
	}

    // ---------------------------
    // Stats check methods
    // ---------------------------
    private int TotalTimesEaten()
    {
        int _total = 0;
        for (int _i = 0; _i < NumTimesEaten.Length; _i++)
            _total += NumTimesEaten[_i];
        return _total;
    }

    public int TotalTimesTeleportedUp()
    {
        int _total = 0;
        for (int _i = 0; _i < NumTimesTeleportedUp.Length; _i++)
            _total += NumTimesTeleportedUp[_i];
        return _total;
    }

    public int TotalTimesDied()
    {
        int _total = 0;
        for (int _i = 0; _i < NumTimesDied.Length; _i++)
            _total += NumTimesDied[_i];
        return _total;
    }

    // ---------------------------
    // Stats methods
	// plus check if qualify for achievements (ie on thresholds and plateaus)
    // ---------------------------
	public void StatsIncreaseBlocksMined ()	// save blocks mined (not as big an increment as blocks mined) - wont be able to able to be mined 100% eg some will be on new puzzles
	{
		// CurrWorldID indexes the per-world arrays directly, so it must be 0..3. A value of -1
		// throws here and in the other StatsIncrease methods.
		NumBlocksMined [Globals.DataStoreGeneral.CurrWorldID] += 1;
		AchievementsBlocksMinedChk ();
	}
    public void AchievementsBlocksMinedChk()	// - wont be able to able to be mined 100% eg some will be on new puzzles
    {
        // Achievement 15 unlocks as soon as any single world reaches its mineable count.
        // Achievement 0 needs all four worlds. A world with NumBlocksCanMine of 0 counts as
        // reached immediately.
        bool _allworlds = true;
        for (int _i = 0; _i < 4; _i++)
        {
            if (NumBlocksMined[_i] >= NumBlocksCanMine[_i])
                Globals.Achievements.AchievementUnlock(15);						// Unlock: We're starting to dig ourselves out!
            else
                _allworlds = false;
        }
        if (_allworlds)
            Globals.Achievements.AchievementUnlock(0);							// Unlock: who's my buddy! dug up the majority of blocks in the game
    }

    public void StatsIncreaseUnlockedDoors ()	// save unlocked doors
	{
		NumDoorsUnlocked[Globals.DataStoreGeneral.CurrWorldID] ++;
        // The running total spans all worlds, so it cannot be re-derived from the current world's
        // array alone.
        achievementsTotalUnlockedDoors++;
        AchievementsUnlockedDoorsChk();
    }
    public void AchievementsUnlockedDoorsChk()
    {
        if (achievementsTotalUnlockedDoors >= achievementsTotalButtons)
            Globals.Achievements.AchievementUnlock(14);							// Unlock: Open Sesame! Opened all the doors in the game
    }

    public void StatsIncreaseEatenTimes ()
	{
		NumTimesEaten [Globals.DataStoreGeneral.CurrWorldID] ++;
        // This is the cross-world total seeded by LoadData, so being eaten in different worlds
        // adds up toward 10.
        achievementsTotalEaten++;
        AchievementsEaten10TimesChk();
    }

    public void AchievementsEaten10TimesChk()   // Player eaten 10 times
    {
        if(achievementsTotalEaten >= 10)
            Globals.Achievements.AchievementUnlock(30);							// Unlock: Good grief! That hurt! Player was eaten 10 times
    }           

    public void AchievementsEnemiesKilledChk()
    {
        int _total = 0;
        // The thresholds are checked independently, so one call can unlock several achievements.
        // For example, a total of 1200 unlocks both 25 and 26.
        for (int _p=0; _p < 4; _p++)
            _total += Globals.DataStoreStats.NumEnemiesKilled[_p];
        if (_total >= 500)
            Globals.Achievements.AchievementUnlock(25);								// Unlock: The Terminator
        if (_total >= 1000)
            Globals.Achievements.AchievementUnlock(26);								// Unlock: You're terminated! You can't live here anymore!
        if (_total >= 1500)
            Globals.Achievements.AchievementUnlock(27);
        if (_total >= 2000)
            Globals.Achievements.AchievementUnlock(28);								// Unlock: Jesus Hates Zombies
    }


    public void AchievementsPuzzelOrderChk ()
	{
		// Needs exactly 17 puzzles completed in world 0, on top of the in-order flag kept
		// elsewhere.
		if (Globals.DataStoreGeneral.PuzzlesSolvedInOrder && NumPuzzlesCompleted[0] == 17) 
        {
			Globals.Achievements.AchievementUnlock (18);							// Unlock: Completed All Puzzles in Order (ambique in #) on the first level only.  And NOT having reset any puzzles.
        }
    }


    // ---------------------------
    // Used by ai to perform arbitrary actions based on player stats
    // ---------------------------
    public bool HasBeenEaten()
    {
        bool _bEaten = false;
        // True if any world's count is non-zero. The loop stops at the first hit.
        for (int _i = 0; _i < NumTimesEaten.Length; _i++ )
        {
            if (NumTimesEaten[_i] != 0)
            {
                _bEaten = true;
                break;
            }
        }
        return _bEaten;
    }
    public bool PuzzleBeenReset()
    {
        bool _bReset = false;
        for (int _i = 0; _i < NumTimesResetPuzzle.Length; _i++)
        {
            if (NumTimesResetPuzzle[_i] != 0)
            {
                _bReset = true;
                break;
            }
        }
        return _bReset;
    }

    // ---------------------------
    // Helpers
    // ---------------------------    
    public string GetStatKey()
    {
        return Globals.GUIController._KeyBindings.GetComponent<KeyBindings>().GetActivityDesc(KeyBindings.Activity.STATS);
    }
}
