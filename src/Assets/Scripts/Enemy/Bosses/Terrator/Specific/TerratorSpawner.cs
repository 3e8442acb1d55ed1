/*
 * Builds and runs the segmented terrators for the current world, and decides when the boss music
 * and boss-area state switch on and off. InitTerrators is a coroutine that loads prefabs
 * asynchronously. It creates one controller for each terrator still alive in this world, each with
 * its head, body segments and ten rock particle systems, plus an optional projectile object, and
 * then fills WayPoints through BuildTracks. Summon gates new appearances on TerratorsActive and
 * hands off to SummonActual, which records the spawn type and starts each terrator, staggering
 * start delays for a boss. TerratorBossAreaCheck, SetBossArea and the music helpers share
 * playerInBossArea and the current music state, while the queries and debug calls loop over
 * theTerrators, which InitTerrators must have allocated first.
 */
using UnityEngine;
using System.Collections;

public class TerratorSpawner : MonoBehaviour
{
	public bool DEVCONSOLE_TerratorNoEat;
	public float DEVCONSOLE_TerratorSpeed;
	/// <summary>
	/// Parent transform for the ten exploding-rock particle systems that each terrator receives in
	/// InitTerrators.
	/// </summary>
	public GameObject TerratorExplodingRocksGroup;
	/// <summary>
	/// Material whose colour InitTerrators overwrites with the current world's entry in
	/// Consts.TERRATOR.EXPLODING_ROCKS_MAT_ROCK_COL; because the asset is changed directly, every
	/// renderer sharing it picks up that colour.
	/// </summary>
	public Material TerratorExplodingRocksMatRock;

	/// <summary>
	/// Half-width and half-height of the box around Globals.DataStoreGeneral.SpawnInPos inside
	/// which TerratorBossAreaCheck treats the player as in the boss area; the x limit is ignored in
	/// world 0.
	/// </summary>
	private Vector2 bossActiveMusicArea = new Vector2(30, 20);
	/// <summary>
	/// Type and subtype of the latest summon, written only by SummonActual and read by the music
	/// check, IsTerratorActive and Summon's entrance rule.
	/// </summary>
	private int spawnType = 0;
	private int spawnSubType = 0;
	/// <summary>
	/// Count of summoned terrators. SummonActual sets it to the array length for a boss or to 1
	/// otherwise, and Summon refuses a new summon while it is non-zero. The tutorial coroutine
	/// waits for it to reach 0, and ProjectilesStatus reads it when stopping projectiles.
	/// </summary>
	public int TerratorsActive = 0;
	public int TerratorEating = -1;
	
	/// <summary>
	/// One controller per remaining terrator, in sibling order, allocated and filled by
	/// InitTerrators. Index 0 is the one used by every single-terrator path: non-boss summons,
	/// roars, removal and projectile ownership.
	/// </summary>
	private TerratorController[] theTerrators;
	
	/// <summary>
	/// Mirrors the argument of the last SetBossArea call.
	/// </summary>
	private bool playerInBossArea = false;
	
	/// <summary>
	/// One point of a track. speedChangeMul stays 0 unless an initializer sets it; in BuildTracks
	/// only a few attack points set it, to 1.5 at the start of a section and 1 at its end.
	/// </summary>
	public class WAYPOINT_DATA
	{
		public Vector2 position;
		public float speedChangeMul;
	}
	/// <summary>
	/// Tracks nested as [WAYPOINT_TYPE][group][track][point]. BuildTracks gives FLYBY five tracks
	/// in group 0 and four in group 1, and gives ATTACK one track in group 0. Group 0 flyby tracks
	/// mostly exit past screenVisX and group 1 tracks past screenVisY, matching WAYPOINT_DIR's
	/// HORIZONTAL 0 and VERTICAL 1. The list is empty until InitTerrators finishes.
	/// </summary>
	public System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<WAYPOINT_DATA>>>> WayPoints = new System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<WAYPOINT_DATA>>>>();
	/// <summary>
	/// Spawn types re-exported from Consts.TERRATOR.TYPE for callers of Summon.
	/// </summary>
	public static class TERRATORSPAWNTYPE
	{
		public const int NORMAL = Consts.TERRATOR.TYPE.BACKGROUND;
		public const int SEMI_BOSS = Consts.TERRATOR.TYPE.FOREGROUND;
		public const int BOSS = Consts.TERRATOR.TYPE.BOSS;
	}
	
	public static class WAYPOINT_TYPE
	{
		public const int FLYBY = 0;
		public const int ATTACK = 1;
	}
	public static class WAYPOINT_DIR
	{
		public const int HORIZONTAL = 0;
		public const int VERTICAL = 1;
	}
	public const int TERRATOR_TYPE_EYETERROR = 0;
	public const int TERRATOR_TYPE_XTERROR = 1;
	/// <summary>
	/// Same value as Consts.TERRATOR.TYPE.BOSS, and therefore as TERRATORSPAWNTYPE.BOSS.
	/// </summary>
	public const int TERRATOR_TYPE_XERROR = Consts.TERRATOR.TYPE.BOSS;

	public int SpawnType
	{
		get { return spawnType; }
	}
	public int SpawnSubType
	{
		get { return spawnSubType; }
	}

	/// <summary>
	/// Sets the flag on every controller, so theTerrators must already be allocated.
	/// </summary>
	public void TestConstantFlames()
	{
		for (int t = 0; t < theTerrators.Length; t++)
		{
			theTerrators[t].TESTING_CONSTANT_FLAMES = true;
		}
	}
	/// <summary>
	/// Each yield on a ResourceRequest suspends until that asset has loaded, so the loads run one
	/// after another. The terrator count is NUMBER_TO_SPAWN for the world minus TerratorsKilled:
	/// with 3 to spawn and 1 killed, two controllers are built. With none left the array is empty,
	/// the loops are skipped and only BuildTracks runs. A kill count above the spawn count gives a
	/// negative array size, which C# rejects with an OverflowException. The caller must run this as
	/// a coroutine and let it complete before summoning or reading waypoints.
	/// </summary>
	public IEnumerator InitTerrators()
	{
		// Allocate Terrators
		theTerrators = new TerratorController[Consts.TERRATOR.NUMBER_TO_SPAWN[Globals.DataStoreGeneral.CurrWorldID] - Globals.DataStoreGeneral.TerratorsKilled];

		// Load terrator base
		ResourceRequest terratorBasePerfabLoadRequest = Resources.LoadAsync(string.Format("Prefabs/Terrator/TerratorBase", Globals.DataStoreGeneral.CurrWorldID));
		// The path string above has no {0} placeholder, so the world ID argument is ignored and
		// every world loads the same base prefab.
		yield return terratorBasePerfabLoadRequest;
		// The "as GameObject" cast yields null when the asset is missing or of another type.
		GameObject terratorBasePerfab = terratorBasePerfabLoadRequest.asset as GameObject;

		// Load terrator head
		ResourceRequest terratorHeadPerfabLoadRequest = Resources.LoadAsync(string.Format("Prefabs/Terrator/SegmentHead_{0:D1}", Globals.DataStoreGeneral.CurrWorldID));
		// {0:D1} writes the world ID with at least one digit, so world 2 loads
		// "Prefabs/Terrator/SegmentHead_2".
		yield return terratorHeadPerfabLoadRequest;
		GameObject terratorHeadPerfab = terratorHeadPerfabLoadRequest.asset as GameObject;

		// Load terrator segment
		ResourceRequest terratorSegPerfabLoadRequest = Resources.LoadAsync("Prefabs/Terrator/SegmentSeg");
		yield return terratorSegPerfabLoadRequest;
		// The segment prefab path carries no world ID, unlike the head, rock and projectile paths.
		GameObject terratorSegPerfab = terratorSegPerfabLoadRequest.asset as GameObject;

		// Set enhaust rock colour
		TerratorExplodingRocksMatRock.color = (Color)(Consts.TERRATOR.EXPLODING_ROCKS_MAT_ROCK_COL[Globals.DataStoreGeneral.CurrWorldID]);

		// The rock particle prefab is per world, so world 1 loads "TerratorExplodingRocks1"; each
		// terrator later gets ten instances of it.
		ResourceRequest terratorExplodingRocksPrefabLoadRequest = Resources.LoadAsync(string.Format("Prefabs/Terrator/TerratorExplodingRocks{0:D1}", Globals.DataStoreGeneral.CurrWorldID));
		yield return terratorExplodingRocksPrefabLoadRequest;
		GameObject terratorExplodingRocksPrefab = terratorExplodingRocksPrefabLoadRequest.asset as GameObject;

		// Load projectile
		
		GameObject terratorProjectilesPerfab = null;
		// Not every world's terrator has projectiles
		if (Globals.DataStoreGeneral.CurrWorldID == 1 || Globals.DataStoreGeneral.CurrWorldID == 3 || Globals.DataStoreGeneral.CurrWorldID == 0)
		{
			// Only worlds 0, 1 and 3 reach this load. In other worlds terratorProjectilesPerfab
			// stays null, theProjectiles is never created and ProjectilesStatus returns at once.
			ResourceRequest terratorProjectilesPerfabLoadRequest = Resources.LoadAsync(string.Format("Prefabs/Terrator/TerratorProjectiles_{0:D1}", Globals.DataStoreGeneral.CurrWorldID));
			yield return terratorProjectilesPerfabLoadRequest;
			terratorProjectilesPerfab = terratorProjectilesPerfabLoadRequest.asset as GameObject;
		}
		
		// Each pass builds one terrator fully (head, segments, rocks) and calls TerratorInit on it
		// before moving on. It yields a frame after every segment and every terrator, so creation
		// is spread over many frames.
		for (int t = 0; t < theTerrators.Length; t++)
		{
			// Parented under this spawner; the GetComponent call expects the base prefab to carry
			// a TerratorController.
			theTerrators[t] = (Instantiate(terratorBasePerfab, transform) as GameObject).GetComponent<TerratorController>();

			// Gives the controller a reference back to this spawner.
			theTerrators[t].TerratorSpawner = this;

			// The suffix and sibling index make names and hierarchy order match the array index;
			// the third controller gets "_2" and sibling index 2.
			theTerrators[t].name += "_" + t;
			theTerrators[t].transform.SetSiblingIndex(t);

			// The head is instantiated with no parent, unlike the base, segments and rocks.
			theTerrators[t].TheHead = Instantiate(terratorHeadPerfab);

			// Only one projectile object exists. It is made while building terrator 0 and is wired
			// to that controller.
			if (t == 0)
			{
				if (terratorProjectilesPerfab != null)
				{
					if (Globals.DataStoreGeneral.CurrWorldID == 3)
					{
						// The projectiles are attached to the first terrator.
						theProjectiles = GameObject.Instantiate(terratorProjectilesPerfab, theTerrators[t].transform);
					}
					else
					{
						// There's only one set of projectiles, and it's shared by all terrators.
						theProjectiles = Instantiate(terratorProjectilesPerfab, transform);
					}

					// Each world has its own projectile controller type. There is no case for
					// world 2 because world 2 never loads projectiles.
					switch (Globals.DataStoreGeneral.CurrWorldID)
					{
						case 0:
							theProjectiles.GetComponent<TerratorProjectileType0Controller>().TerratorSpawner = this;
							theProjectiles.GetComponent<TerratorProjectileType0Controller>().TheController = theTerrators[t];
							break;
						case 1:
							theProjectiles.GetComponent<TerratorProjectileType1Controller>().TerratorSpawner = this;
							theProjectiles.GetComponent<TerratorProjectileType1Controller>().TheController = theTerrators[t];
							break;
						case 3:
							theProjectiles.GetComponent<TerratorProjectileType3Controller>().TerratorSpawner = this;
							theProjectiles.GetComponent<TerratorProjectileType3Controller>().TheController = theTerrators[t];
							break;
					}
				}
			}
		
			// Segments fill slots 1 to SEG_SIZE inclusive, and slot 0 of the controller's arrays
			// is not written here. With a SEG_SIZE of 12, segments land in slots 1 to 12, so those
			// arrays need at least SEG_SIZE + 1 entries.
			for (int s = 1; s <= Consts.TERRATOR.SEG_SIZE[Globals.DataStoreGeneral.CurrWorldID]; s++)
			{
				// Segments become children of the controller's body object, so deactivating the
				// body deactivates them too.
				GameObject newSegment = Instantiate(terratorSegPerfab, theTerrators[t].body.transform) as GameObject;
				theTerrators[t].theSegmentsTransform[s] = newSegment.transform;
				theTerrators[t].theSegmentsScript[s] = newSegment.GetComponent<TerratorSegment>();
				// Caches the shield animation, its MeshRenderer and the health-bar transform per
				// slot, alongside the segment's transform and script.
				theTerrators[t].theSegmentsShieldAnim[s] = theTerrators[t].theSegmentsScript[s].TheShield;
				theTerrators[t].theSegmentsShieldMR[s] = theTerrators[t].theSegmentsShieldAnim[s].GetComponent<MeshRenderer>();
				theTerrators[t].theSegmentsHealthBarTransform[s] = theTerrators[t].theSegmentsScript[s].HealthBar.transform;

				// Links each segment back to its owning controller.
				theTerrators[t].theSegmentsScript[s].TheController = theTerrators[t];

				// One frame is yielded per segment.
				yield return null;
			}

			// A fixed pool of ten particle systems per terrator, all parented under
			// TerratorExplodingRocksGroup rather than under the terrator itself.
			theTerrators[t].TerratorExplodingRocks = new ParticleSystem[10];
			for (int r = 0; r < 10; r++)
			{
				theTerrators[t].TerratorExplodingRocks[r] = (Instantiate(terratorExplodingRocksPrefab, TerratorExplodingRocksGroup.transform) as GameObject).GetComponent<ParticleSystem>();
			}

			// Runs only after the head, segments and rocks are assigned, and for terrator 0 after
			// the projectile wiring.
			theTerrators[t].TerratorInit();
			
			yield return null;
		}

		// Waypoints are built last, so WayPoints stays empty until the whole coroutine completes.
		// BuildTracks also reads screenVisX and screenVisY from the level at this moment.
		BuildTracks();
	}
	
	/// <summary>
	/// Always routes to terrator 0, so at least one terrator must exist.
	/// </summary>
	public void TerratorBackRoar()
	{
		theTerrators[0].TerratorBackRoar();
	}
	
	/// <summary>
	/// Returns whether a summon started. Before checking the count, it may remove terrator 0:
	/// whenever a boss is requested while any terrator is active, and for a WORLD_ENTRANCE request
	/// only when the current spawn type is 0 and terrator 0 is off screen. TerratorsActive is read
	/// after those calls, so the summon proceeds only if they brought the count to zero; otherwise
	/// the request is dropped and false is returned.
	/// </summary>
	public bool Summon(int terratorType, int terratorSubType)
	{
		// In case one terrator is blocking the door and he decides to not attack the player.
		if (terratorType == Consts.TERRATOR.TYPE.BOSS && TerratorsActive != 0)
		{
			theTerrators[0].RemoveHim(false);
		}
		if (terratorType == Consts.TERRATOR.TYPE.WORLD_ENTRANCE && SpawnType == 0 && TerratorsActive != 0 && !theTerrators[0].IsOnScreen())
		{
			theTerrators[0].RemoveHim(false);
		}
		
		if (TerratorsActive == 0)
		{
			SummonActual(terratorType, terratorSubType);
			return true;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// Sound IDs are a base ID plus the world ID, so world 2 fades in
	/// sndMainStage01BossStartWorldID + 2 and fades out sndMainLevelID + 2, both over 0.25 seconds.
	/// FadeOutTerratorMusic performs the reverse swap.
	/// </summary>
	public void StartBossMusic()
	{
		Globals.SoundController.PlaySoundFadeIn(Consts.Sound.sndMainStage01BossStartWorldID + Globals.DataStoreGeneral.CurrWorldID, 0.25f);
		Globals.SoundController.FadeOut(Consts.Sound.sndMainLevelID + Globals.DataStoreGeneral.CurrWorldID, 0.25f, null, true);
	}
	/// <summary>
	/// Has no count check of its own; Summon calls it only when TerratorsActive is 0. It stores the
	/// type and subtype, then either releases every terrator with staggered delays for a boss, or
	/// releases only terrator 0 immediately.
	/// </summary>
	public void SummonActual(int terratorType, int terratorSubType)
	{
		// Start delay handed to the next boss terrator's Summon; it only grows across the loop.
		float delayToFirstWPHorWP = 0;
		
		// Add this to the seen list if it has not been already.
		// Do it here as this is the first time the player would know that a terrator has been detected.
		Globals.DataStoreEnemy.SetTerratorSeen();

		this.spawnType = terratorType;
		this.spawnSubType = terratorSubType;

		if (terratorType == Consts.TERRATOR.TYPE.BOSS)
		{
			// Skips restarting the boss track if it is already playing, for example after
			// TerratorBossAreaCheck has switched it on.
			if (!Globals.SoundController.IsPlaying(Consts.Sound.sndMainStage01BossStartWorldID + Globals.DataStoreGeneral.CurrWorldID))
			{
				StartBossMusic();
			}
			
			// World 01. Delay the first one so he comes in from the right.
			if (Globals.DataStoreGeneral.CurrWorldID == 0)
			{
				delayToFirstWPHorWP = 2;
			}
			
			SetBossArea(true);

			// Each terrator gets a later delay than the one before. Random.Range with int
			// arguments returns 5 to 14, so in world 0 three terrators might get 2, 9 and 20,
			// while in other worlds the first starts at 0.
			for (int t = 0; t < theTerrators.Length; t++)
			{
				theTerrators[t].Summon(delayToFirstWPHorWP);
				
				// Delay for the other two.
				delayToFirstWPHorWP += Random.Range(5, 15);
			}
				
			// The count covers every terrator, including any still waiting out its delay.
			TerratorsActive = theTerrators.Length;
		}
		else
		{
			// Non-boss summons use only terrator 0, with no delay, whatever the array length; an
			// empty array throws here.
			theTerrators[0].Summon(0);
			
			TerratorsActive = 1;
		}
	}
	
	public bool IsPlayerInBossArea()
	{
		return playerInBossArea;
	}
	/// <summary>
	/// Liquid drops are stopped exactly while the player counts as in the boss area, because the
	/// drop flag and playerInBossArea are always set together.
	/// </summary>
	public void SetBossArea(bool playerInArea)
	{
		// Disable liquid drops during a boss fight.
		if (playerInArea)
		{
			Globals.LevelController.TheLiquidDropController.StopLiquidDrops = true;
		}
		else
		{
			Globals.LevelController.TheLiquidDropController.StopLiquidDrops = false;
		}
		
		playerInBossArea = playerInArea;
	}
	/// <summary>
	/// Acts only while terrators remain in this world and the last summon was a boss. Each call
	/// compares the player's offset from SpawnInPos with bossActiveMusicArea and moves the music
	/// toward the level or boss track. It will not switch again within one second of the last music
	/// change.
	/// </summary>
	public void TerratorBossAreaCheck()
	{
		if (Globals.DataStoreGeneral.TerratorsKilled < Consts.TERRATOR.NUMBER_TO_SPAWN[Globals.DataStoreGeneral.CurrWorldID])
		{
			if (spawnType == Consts.TERRATOR.TYPE.BOSS)
			{
				// If they are out of the boss area then we need the normal music to play.
				Vector2 diff = (Vector2)(Globals.PlayerController.PlayerInfo.CachePlayerTransform.position) - Globals.DataStoreGeneral.SpawnInPos;

				// The player is outside when |dx| > 30 (not checked in world 0) or |dy| > 20. In
				// world 1 an offset of (35, 0) is outside, while in world 0 the same offset is
				// inside because only y is tested.
				if ((Globals.DataStoreGeneral.CurrWorldID != 0 && Mathf.Abs(diff.x) > bossActiveMusicArea.x) || Mathf.Abs(diff.y) > bossActiveMusicArea.y)
				{
					// Incase fade out isn't done as player leaves.
					// Make sure sound has actually stopped, need to wait a frame which is why this is here.
					if (Globals.SoundController.CurrMusic != Consts.Sound.sndMainLevelID + Globals.DataStoreGeneral.CurrWorldID)
						if (Time.time - Globals.SoundController.LastMusicChangeTime > 1)
						{
							// Returns to the level track and leaves the boss area together.
							FadeOutTerratorMusic();
							SetBossArea(false);
						}
				}
				else
				{
					// Fade between normal that has already been active and the boss.
					if (Globals.SoundController.CurrMusic != Consts.Sound.sndMainStage01BossStartWorldID + Globals.DataStoreGeneral.CurrWorldID)
						if (Time.time - Globals.SoundController.LastMusicChangeTime > 1)
						{
							// The same swap as StartBossMusic, followed by re-entering the boss
							// area.
							Globals.SoundController.FadeOut(Consts.Sound.sndMainLevelID + Globals.DataStoreGeneral.CurrWorldID, 0.25f, null, true);
							Globals.SoundController.PlaySoundFadeIn(Consts.Sound.sndMainStage01BossStartWorldID + Globals.DataStoreGeneral.CurrWorldID, 0.25f);
							
							SetBossArea(true);
						} 
				}
			}
		}
	}

	/// <summary>
	/// Returns the head-segment position of terrator t without any distance search, or Vector2.zero
	/// when t is at or past the array length. Only the upper bound is checked, so a negative t
	/// throws, and the z of the position is dropped.
	/// </summary>
	public Vector2 GetClosestTerrator(int t)
	{
		Vector2 terratorPos = Vector2.zero;
		if (t < theTerrators.Length)
		{
			terratorPos = theTerrators[t].theSegmentsTransform[Consts.TERRATOR.HEAD_SEG].position;
		}
		return terratorPos;
	}
	/// <summary>
	/// Scans in index order and returns the first terrator that is active, not eating, and whose
	/// head lies within dist (inclusive), or -1 if none qualifies. It returns the first match
	/// rather than the nearest: with heads at distances 4 and 2 and a dist of 5, it returns index
	/// 0.
	/// </summary>
	public int GetTerratorWithin(Vector2 pos, float dist)
	{
		int terratorFound = -1;
		for (int t = 0; t < theTerrators.Length; t++)
		{
			if (!theTerrators[t].IsTerratorEating())
			{
				if (theTerrators[t].IsActive())
				{
					if (Vector2.Distance(pos, theTerrators[t].theSegmentsTransform[Consts.TERRATOR.HEAD_SEG].position) <= dist)
					{
						terratorFound = t;
						break;
					}
				}
			}
		}
		return terratorFound;
	}
	/// <summary>
	/// No range check here, unlike GetClosestTerrator.
	/// </summary>
	public Vector2 GetTerratorHeadPos(int t)
	{
		return theTerrators[t].theSegmentsTransform[Consts.TERRATOR.HEAD_SEG].position;
	}
	/// <summary>
	/// Returns false for t at or past the array length instead of throwing; a negative t still
	/// throws.
	/// </summary>
	public bool IsSpecificTerratorActive(int t)
	{
		bool isActive = false;
		if (t < theTerrators.Length)
		{
			isActive = theTerrators[t].IsActive();
		}
		return isActive;
	}
	
	/// <summary>
	/// Does not change playerInBossArea; callers pair it with SetBossArea when needed.
	/// </summary>
	public void FadeOutTerratorMusic()
	{
		Globals.SoundController.FadeOut(Consts.Sound.sndMainStage01BossStartWorldID + Globals.DataStoreGeneral.CurrWorldID, 0.25f, null, true);
		Globals.SoundController.PlaySoundFadeIn(Consts.Sound.sndMainLevelID + Globals.DataStoreGeneral.CurrWorldID, 0.25f);
	}
	
	/// <summary>
	/// With onlyOne, kills terrator 0 if it is active and otherwise terrator 1, which needs at
	/// least two terrators. Without onlyOne, every terrator is passed the type.
	/// </summary>
	public void DEBUG_Kill(int type, bool onlyOne)
	{
		if (onlyOne)
		{
			if (theTerrators[0].IsActive())
			{
				theTerrators[0].DEBUG_Kill(type);
			}
			else
			{
				// Assume terrator 1 is second one...
				theTerrators[1].DEBUG_Kill(type);
			}
		}
		else
		{
			for (int t = 0; t < theTerrators.Length; t++)
			{
				theTerrators[t].DEBUG_Kill(type);
			}
		}
	}
	
	/// <summary>
	/// Acts only when terrator 0's body is active in the hierarchy.
	/// </summary>
	public void DEVCONSOLE_RemoveHim()
	{
		if (theTerrators[0].body.activeInHierarchy)
		{
			theTerrators[0].RemoveHim(false);
		}
	}
	/// <summary>
	/// Turning logging off also calls TrackOff on each controller; turning it on only sets the
	/// flag.
	/// </summary>
	public void DEVCONSOLE_SetLogPath(bool val)
	{
		for (int t = 0; t < theTerrators.Length; t++)
		{
			theTerrators[t].DEVCONSOLE_logPath = val;

		    if (!val)
		    {
		        theTerrators[t].TrackOff();
		    }
		}
	}
	public void DEVCONSOLE_SetLogMovement(bool val)
	{
		for (int t = 0; t < theTerrators.Length; t++)
		{
			theTerrators[t].DEVCONSOLE_logMovement = val;
		}
	}
	
	/// <summary>
	/// Applies the freeze to every terrator, while FreezeTerrator applies it to index t with no
	/// bounds check.
	/// </summary>
	public void DEBUG_Freeze(bool freeze)
	{
		for (int t = 0; t < theTerrators.Length; t++)
		{
			theTerrators[t].FreezeSingleTerrator(freeze);
		}
	}
	
	public void FreezeTerrator(int t, bool freeze)
	{
		theTerrators[t].FreezeSingleTerrator(freeze);
	}
	
	//==============
	// WAYPOINTS
	//==============	
	public void BuildTracks()
	{
		// Appends to WayPoints and then addresses entries by position, so WayPoints must be empty
		// on entry for FLYBY to land at index 0 and ATTACK at index 1.
		WayPoints.Add(new System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<WAYPOINT_DATA>>>());

		WayPoints[WAYPOINT_TYPE.FLYBY].Add(new System.Collections.Generic.List<System.Collections.Generic.List<WAYPOINT_DATA>>());
		// Every track starts with (0,0), (0,0), (2,0). Exit points that read screenVisX or
		// screenVisY take the level's values at build time, so later changes to those values are
		// not reflected.
		WayPoints[WAYPOINT_TYPE.FLYBY][0].Add(new System.Collections.Generic.List<WAYPOINT_DATA>());

		WayPoints[WAYPOINT_TYPE.FLYBY][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0, 0)});
		WayPoints[WAYPOINT_TYPE.FLYBY][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0, 0)});
		WayPoints[WAYPOINT_TYPE.FLYBY][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(2, 0)});
		WayPoints[WAYPOINT_TYPE.FLYBY][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(-6, 1.5f)});
		WayPoints[WAYPOINT_TYPE.FLYBY][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(-2, -0.5f)});
		WayPoints[WAYPOINT_TYPE.FLYBY][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(1.5f, 1.5f)});
		WayPoints[WAYPOINT_TYPE.FLYBY][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(5, -1.5f)});
		WayPoints[WAYPOINT_TYPE.FLYBY][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(2.5f, -4.5f)});
		WayPoints[WAYPOINT_TYPE.FLYBY][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(-3, -2)});
		WayPoints[WAYPOINT_TYPE.FLYBY][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(-4.5f, 0.5f)});
		WayPoints[WAYPOINT_TYPE.FLYBY][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(-2.5f, 3)});
		WayPoints[WAYPOINT_TYPE.FLYBY][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(1.5f, 3.5f)});
		WayPoints[WAYPOINT_TYPE.FLYBY][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(5, 3)});
		WayPoints[WAYPOINT_TYPE.FLYBY][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(9, 3.5f)});
		// The last two points sit at screenVisX and 5 beyond it, at y −0.5. Tracks 1 to 3 of this
		// group end the same way, except that track 1's first exit point is at y −2.5.
		WayPoints[WAYPOINT_TYPE.FLYBY][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(Globals.LevelController.CurrInfo.screenVisX, -0.5f)});
		WayPoints[WAYPOINT_TYPE.FLYBY][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(Globals.LevelController.CurrInfo.screenVisX + 5, -0.5f)});

		// Track 1, with 9 points.
		WayPoints[WAYPOINT_TYPE.FLYBY][0].Add(new System.Collections.Generic.List<WAYPOINT_DATA>());

		WayPoints[WAYPOINT_TYPE.FLYBY][0][1].Add(new WAYPOINT_DATA(){position=new Vector2(0, 0)});
		WayPoints[WAYPOINT_TYPE.FLYBY][0][1].Add(new WAYPOINT_DATA(){position=new Vector2(0, 0)});
		WayPoints[WAYPOINT_TYPE.FLYBY][0][1].Add(new WAYPOINT_DATA(){position=new Vector2(2, 0)});
		WayPoints[WAYPOINT_TYPE.FLYBY][0][1].Add(new WAYPOINT_DATA(){position = new Vector2(-7, 3.5f)});
		WayPoints[WAYPOINT_TYPE.FLYBY][0][1].Add(new WAYPOINT_DATA(){position=new Vector2(-2.51f, 0 - 0.11f)});
		WayPoints[WAYPOINT_TYPE.FLYBY][0][1].Add(new WAYPOINT_DATA(){position=new Vector2(4.87f, 2.2f)});
		WayPoints[WAYPOINT_TYPE.FLYBY][0][1].Add(new WAYPOINT_DATA(){position=new Vector2(8.66f, 0 - 0.82f)});
		WayPoints[WAYPOINT_TYPE.FLYBY][0][1].Add(new WAYPOINT_DATA(){position=new Vector2(Globals.LevelController.CurrInfo.screenVisX, -2.5f)});
		WayPoints[WAYPOINT_TYPE.FLYBY][0][1].Add(new WAYPOINT_DATA(){position=new Vector2(Globals.LevelController.CurrInfo.screenVisX + 5, -0.5f)});

		WayPoints[WAYPOINT_TYPE.FLYBY][0].Add(new System.Collections.Generic.List<WAYPOINT_DATA>());

		WayPoints[WAYPOINT_TYPE.FLYBY][0][2].Add(new WAYPOINT_DATA(){position=new Vector2(0, 0)});
		WayPoints[WAYPOINT_TYPE.FLYBY][0][2].Add(new WAYPOINT_DATA(){position=new Vector2(0, 0)});
		WayPoints[WAYPOINT_TYPE.FLYBY][0][2].Add(new WAYPOINT_DATA(){position=new Vector2(2, 0)});
		WayPoints[WAYPOINT_TYPE.FLYBY][0][2].Add(new WAYPOINT_DATA(){position=new Vector2(-4, -4)});
		WayPoints[WAYPOINT_TYPE.FLYBY][0][2].Add(new WAYPOINT_DATA(){position=new Vector2(3, -3)});
		WayPoints[WAYPOINT_TYPE.FLYBY][0][2].Add(new WAYPOINT_DATA(){position=new Vector2(8, 0)});
		WayPoints[WAYPOINT_TYPE.FLYBY][0][2].Add(new WAYPOINT_DATA(){position=new Vector2(4, 4)});
		WayPoints[WAYPOINT_TYPE.FLYBY][0][2].Add(new WAYPOINT_DATA(){position=new Vector2(0, 0)});
		WayPoints[WAYPOINT_TYPE.FLYBY][0][2].Add(new WAYPOINT_DATA(){position=new Vector2(-9, 2)});
		WayPoints[WAYPOINT_TYPE.FLYBY][0][2].Add(new WAYPOINT_DATA(){position=new Vector2(-7, 7)});
		WayPoints[WAYPOINT_TYPE.FLYBY][0][2].Add(new WAYPOINT_DATA(){position=new Vector2(-2, 6)});
		WayPoints[WAYPOINT_TYPE.FLYBY][0][2].Add(new WAYPOINT_DATA(){position=new Vector2(5, -2)});
		WayPoints[WAYPOINT_TYPE.FLYBY][0][2].Add(new WAYPOINT_DATA(){position=new Vector2(Globals.LevelController.CurrInfo.screenVisX, -0.5f)});
		WayPoints[WAYPOINT_TYPE.FLYBY][0][2].Add(new WAYPOINT_DATA(){position=new Vector2(Globals.LevelController.CurrInfo.screenVisX + 5, -0.5f)});

		WayPoints[WAYPOINT_TYPE.FLYBY][0].Add(new System.Collections.Generic.List<WAYPOINT_DATA>());

		WayPoints[WAYPOINT_TYPE.FLYBY][0][3].Add(new WAYPOINT_DATA(){position=new Vector2(0, 0)});
		WayPoints[WAYPOINT_TYPE.FLYBY][0][3].Add(new WAYPOINT_DATA(){position=new Vector2(0, 0)});
		WayPoints[WAYPOINT_TYPE.FLYBY][0][3].Add(new WAYPOINT_DATA(){position=new Vector2(2, 0)});
		WayPoints[WAYPOINT_TYPE.FLYBY][0][3].Add(new WAYPOINT_DATA(){position=new Vector2(-7, 0)});
		WayPoints[WAYPOINT_TYPE.FLYBY][0][3].Add(new WAYPOINT_DATA(){position=new Vector2(2, -1)});
		WayPoints[WAYPOINT_TYPE.FLYBY][0][3].Add(new WAYPOINT_DATA(){position=new Vector2(7, -6)});
		WayPoints[WAYPOINT_TYPE.FLYBY][0][3].Add(new WAYPOINT_DATA(){position=new Vector2(2, -9)});
		WayPoints[WAYPOINT_TYPE.FLYBY][0][3].Add(new WAYPOINT_DATA(){position=new Vector2(-3, -6)});
		WayPoints[WAYPOINT_TYPE.FLYBY][0][3].Add(new WAYPOINT_DATA(){position=new Vector2(-7, 1)});
		WayPoints[WAYPOINT_TYPE.FLYBY][0][3].Add(new WAYPOINT_DATA(){position=new Vector2(2, 4)});
		WayPoints[WAYPOINT_TYPE.FLYBY][0][3].Add(new WAYPOINT_DATA(){position=new Vector2(7, 1)});
		WayPoints[WAYPOINT_TYPE.FLYBY][0][3].Add(new WAYPOINT_DATA(){position=new Vector2(Globals.LevelController.CurrInfo.screenVisX, -0.5f)});
		WayPoints[WAYPOINT_TYPE.FLYBY][0][3].Add(new WAYPOINT_DATA(){position=new Vector2(Globals.LevelController.CurrInfo.screenVisX + 5, -0.5f)});

		WayPoints[WAYPOINT_TYPE.FLYBY][0].Add(new System.Collections.Generic.List<WAYPOINT_DATA>());

		WayPoints[WAYPOINT_TYPE.FLYBY][0][4].Add(new WAYPOINT_DATA(){position=new Vector2(0, 0)});
		WayPoints[WAYPOINT_TYPE.FLYBY][0][4].Add(new WAYPOINT_DATA(){position=new Vector2(0, 0)});
		WayPoints[WAYPOINT_TYPE.FLYBY][0][4].Add(new WAYPOINT_DATA(){position=new Vector2(2, 0)});
		WayPoints[WAYPOINT_TYPE.FLYBY][0][4].Add(new WAYPOINT_DATA(){position=new Vector2(-7, 3)});
		WayPoints[WAYPOINT_TYPE.FLYBY][0][4].Add(new WAYPOINT_DATA(){position=new Vector2(4, 0)});
		WayPoints[WAYPOINT_TYPE.FLYBY][0][4].Add(new WAYPOINT_DATA(){position=new Vector2(7, -5)});
		// Track 4, with 7 points, ends at a fixed x of 14 rather than at a screenVisX-based exit.
		WayPoints[WAYPOINT_TYPE.FLYBY][0][4].Add(new WAYPOINT_DATA(){position=new Vector2(14, 0)});

		// Group 1 holds four tracks whose last two points are at x 0.5 and above screenVisY,
		// offset by +0/+5, +2/+5, +6/+10 and +6/+10 respectively.
		WayPoints[WAYPOINT_TYPE.FLYBY].Add(new System.Collections.Generic.List<System.Collections.Generic.List<WAYPOINT_DATA>>());
		WayPoints[WAYPOINT_TYPE.FLYBY][1].Add(new System.Collections.Generic.List<WAYPOINT_DATA>());
		WayPoints[WAYPOINT_TYPE.FLYBY][1][0].Add(new WAYPOINT_DATA(){position=new Vector2(0, 0)});
		WayPoints[WAYPOINT_TYPE.FLYBY][1][0].Add(new WAYPOINT_DATA(){position=new Vector2(0, 0)});
		WayPoints[WAYPOINT_TYPE.FLYBY][1][0].Add(new WAYPOINT_DATA(){position=new Vector2(2, 0)});
		WayPoints[WAYPOINT_TYPE.FLYBY][1][0].Add(new WAYPOINT_DATA(){position=new Vector2(0, -2.9f)});
		WayPoints[WAYPOINT_TYPE.FLYBY][1][0].Add(new WAYPOINT_DATA(){position=new Vector2(-5.52f, 0 - 1.09f)});
		WayPoints[WAYPOINT_TYPE.FLYBY][1][0].Add(new WAYPOINT_DATA(){position=new Vector2(-8.35f, 2.2f)});
		WayPoints[WAYPOINT_TYPE.FLYBY][1][0].Add(new WAYPOINT_DATA(){position=new Vector2(-5.24f, 6.11f)});
		WayPoints[WAYPOINT_TYPE.FLYBY][1][0].Add(new WAYPOINT_DATA(){position=new Vector2(1.16f, 6.11f)});
		WayPoints[WAYPOINT_TYPE.FLYBY][1][0].Add(new WAYPOINT_DATA(){position=new Vector2(6.49f, 3.07f)});
		WayPoints[WAYPOINT_TYPE.FLYBY][1][0].Add(new WAYPOINT_DATA(){position=new Vector2(4.31f, 0 - 3.44f)});
		WayPoints[WAYPOINT_TYPE.FLYBY][1][0].Add(new WAYPOINT_DATA(){position=new Vector2(-6.17f, 0 - 5.05f)});
		WayPoints[WAYPOINT_TYPE.FLYBY][1][0].Add(new WAYPOINT_DATA(){position=new Vector2(-8.25f, 0 - 0.17f)});
		WayPoints[WAYPOINT_TYPE.FLYBY][1][0].Add(new WAYPOINT_DATA(){position=new Vector2(3.52f, 1.24f)});
		WayPoints[WAYPOINT_TYPE.FLYBY][1][0].Add(new WAYPOINT_DATA(){position=new Vector2(0.5f, Globals.LevelController.CurrInfo.screenVisY)});
		WayPoints[WAYPOINT_TYPE.FLYBY][1][0].Add(new WAYPOINT_DATA(){position=new Vector2(0.5f, Globals.LevelController.CurrInfo.screenVisY + 5)});

		WayPoints[WAYPOINT_TYPE.FLYBY][1].Add(new System.Collections.Generic.List<WAYPOINT_DATA>());
		WayPoints[WAYPOINT_TYPE.FLYBY][1][1].Add(new WAYPOINT_DATA(){position=new Vector2(0, 0)});
		WayPoints[WAYPOINT_TYPE.FLYBY][1][1].Add(new WAYPOINT_DATA(){position=new Vector2(0, 0)});
		WayPoints[WAYPOINT_TYPE.FLYBY][1][1].Add(new WAYPOINT_DATA(){position=new Vector2(2, 0)});
		WayPoints[WAYPOINT_TYPE.FLYBY][1][1].Add(new WAYPOINT_DATA(){position=new Vector2(8.64f, 0 - 4.46f)});
		WayPoints[WAYPOINT_TYPE.FLYBY][1][1].Add(new WAYPOINT_DATA(){position=new Vector2(8.58f, 4)});
		WayPoints[WAYPOINT_TYPE.FLYBY][1][1].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 1.14f, 2.46f)});
		WayPoints[WAYPOINT_TYPE.FLYBY][1][1].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 7.62f, 5.03f)});
		WayPoints[WAYPOINT_TYPE.FLYBY][1][1].Add(new WAYPOINT_DATA(){position=new Vector2(0.5f, Globals.LevelController.CurrInfo.screenVisY + 2)});
		WayPoints[WAYPOINT_TYPE.FLYBY][1][1].Add(new WAYPOINT_DATA(){position=new Vector2(0.5f, Globals.LevelController.CurrInfo.screenVisY + 5)});

		WayPoints[WAYPOINT_TYPE.FLYBY][1].Add(new System.Collections.Generic.List<WAYPOINT_DATA>());
		WayPoints[WAYPOINT_TYPE.FLYBY][1][2].Add(new WAYPOINT_DATA(){position=new Vector2(0, 0)});
		WayPoints[WAYPOINT_TYPE.FLYBY][1][2].Add(new WAYPOINT_DATA(){position=new Vector2(0, 0)});
		WayPoints[WAYPOINT_TYPE.FLYBY][1][2].Add(new WAYPOINT_DATA(){position=new Vector2(2, 0)});
		WayPoints[WAYPOINT_TYPE.FLYBY][1][2].Add(new WAYPOINT_DATA(){position=new Vector2(-6, 0 - 5)});
		WayPoints[WAYPOINT_TYPE.FLYBY][1][2].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 8, 0)});
		WayPoints[WAYPOINT_TYPE.FLYBY][1][2].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 4, 5)});
		WayPoints[WAYPOINT_TYPE.FLYBY][1][2].Add(new WAYPOINT_DATA(){position=new Vector2(4, 0 - 2)});
		WayPoints[WAYPOINT_TYPE.FLYBY][1][2].Add(new WAYPOINT_DATA(){position=new Vector2(8, 3)});
		WayPoints[WAYPOINT_TYPE.FLYBY][1][2].Add(new WAYPOINT_DATA(){position=new Vector2(4, 9)});
		WayPoints[WAYPOINT_TYPE.FLYBY][1][2].Add(new WAYPOINT_DATA(){position=new Vector2(0.5f, Globals.LevelController.CurrInfo.screenVisY + 6)});
		WayPoints[WAYPOINT_TYPE.FLYBY][1][2].Add(new WAYPOINT_DATA(){position=new Vector2(0.5f, Globals.LevelController.CurrInfo.screenVisY + 10)});

		WayPoints[WAYPOINT_TYPE.FLYBY][1].Add(new System.Collections.Generic.List<WAYPOINT_DATA>());
		WayPoints[WAYPOINT_TYPE.FLYBY][1][3].Add(new WAYPOINT_DATA(){position=new Vector2(0, 0)});
		WayPoints[WAYPOINT_TYPE.FLYBY][1][3].Add(new WAYPOINT_DATA(){position=new Vector2(0, 0)});
		WayPoints[WAYPOINT_TYPE.FLYBY][1][3].Add(new WAYPOINT_DATA(){position=new Vector2(2, 0)});
		WayPoints[WAYPOINT_TYPE.FLYBY][1][3].Add(new WAYPOINT_DATA(){position=new Vector2(5, 0 - 5)});
		WayPoints[WAYPOINT_TYPE.FLYBY][1][3].Add(new WAYPOINT_DATA(){position=new Vector2(0, 1)});
		WayPoints[WAYPOINT_TYPE.FLYBY][1][3].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 5, 5)});
		WayPoints[WAYPOINT_TYPE.FLYBY][1][3].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 9, 1)});
		WayPoints[WAYPOINT_TYPE.FLYBY][1][3].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 6, 0 - 5)});
		WayPoints[WAYPOINT_TYPE.FLYBY][1][3].Add(new WAYPOINT_DATA(){position=new Vector2(3, 0 - 2)});
		WayPoints[WAYPOINT_TYPE.FLYBY][1][3].Add(new WAYPOINT_DATA(){position=new Vector2(5, 5)});
		WayPoints[WAYPOINT_TYPE.FLYBY][1][3].Add(new WAYPOINT_DATA(){position=new Vector2(0.5f, Globals.LevelController.CurrInfo.screenVisY + 6)});
		WayPoints[WAYPOINT_TYPE.FLYBY][1][3].Add(new WAYPOINT_DATA(){position=new Vector2(0.5f, Globals.LevelController.CurrInfo.screenVisY + 10)});

		// ATTACK has a single group with a single track, [ATTACK][0][0]. Its first 14 points
		// repeat those of FLYBY[0][0].
		WayPoints.Add(new System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<WAYPOINT_DATA>>>());
		WayPoints[WAYPOINT_TYPE.ATTACK].Add(new System.Collections.Generic.List<System.Collections.Generic.List<WAYPOINT_DATA>>());
		WayPoints[WAYPOINT_TYPE.ATTACK][0].Add(new System.Collections.Generic.List<WAYPOINT_DATA>());
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0, 0)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0, 0)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(2, 0)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(-6, 1.5f)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(-2, -0.5f)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(1.5f, 1.5f)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(5, -1.5f)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(2.5f, -4.5f)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(-3, -2)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(-4.5f, 0.5f)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(-2.5f, 3)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(1.5f, 3.5f)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(5, 3)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(9, 3.5f)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(11, 0)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(9, 0 - 3.5f)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(2, 0 - 5.5f)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(-4, 0 - 6)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(-6, 0 - 3)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(-6, 5)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(1, 10)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(7, 2)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(10, 0 - 3)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(5, 0 - 8)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 6, 0 - 8)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 11, 0 - 4)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 11, 2)});
		// World 1 inserts 20 extra points, a zigzag at y 0 and ±4 that goes out to x 18 and back
		// to x −11. The first sets speedChangeMul to 1.5 and the last sets it back to 1, while the
		// points between leave it at 0.
		if (Globals.DataStoreGeneral.CurrWorldID == 1)
		{
			WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 8.25f, 4), speedChangeMul=1.5f});
			WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 5.5f, 0),});
			WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 2.75f, 0 - 4)});
			WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0, 0)});
			WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(2.75f, 4)});
			WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(5.5f, 0)});
			WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(8.25f, 0 - 4)});
			WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(11, 0)});
			WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position = new Vector2(14, 4)});
			WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(18, 0)});
			WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(14, 0 - 4)});
			WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(11, 0)});
			WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(8.25f, 4)});
			WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(5.5f, 0)});
			WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(2.75f, 0 - 4)});
			WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0, 0)});
			WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 2.75f, 4)});
			WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 5.5f, 0)});
			WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 8.25f, 0 - 4)});
			WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 11, 0), speedChangeMul=1});
		}
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 9, 8)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 2, 7)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(1, 0)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(8, 0 - 2)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(14, 0 - 1)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(15, 5)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(11, 10)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(4, 10)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 4, 5)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 11, 3)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 14, 0 - 3)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 15, 0 - 9)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 9, 0 - 10)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0, 0 - 9)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(6, 0 - 8)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(9, 0)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(10, 7)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(3, 10)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 5, 9)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 9, 1)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 5, 0 - 4)});

		// World 3 replaces the two points (7,6) and (13,4) with fifteen: three laps of the diamond
		// (0,−4), (4,0), (0,4), (−4,0) plus a return to (0,−4), then (7,6) and (13,4).
		// speedChangeMul is set to 1.5 on the fifth point and to 1 on (13,4).
		if (Globals.DataStoreGeneral.CurrWorldID == 3)
		{
			WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0, 0 - 4)});
			WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(4, 0)});
			WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0, 4)});
			WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 4, 0)});
			WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0, 0 - 4), speedChangeMul = 1.5f});
			WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(4, 0)});
			WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0, 4)});
			WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 4, 0)});
			WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0, 0 - 4)});
			WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(4, 0)});
			WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0, 4)});
			WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 4, 0)});
			WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0, 0 - 4)});
			WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(7, 6)});
			WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(13, 4), speedChangeMul=1});
		}
		else
		{
			WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(7, 6)});
			WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(13, 4)});
		}
		// This tail is shared by every world and ends at (−4,−1).
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(14, 0 - 1)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(12, 0 - 4)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(6, 0 - 6)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 1, 0 - 5)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 5, 0)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 4, 4)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(2, 6)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(8, 2)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(5, 0 - 3)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 4, 0 - 8)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 13, 0 - 1)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 8, 4)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0, 2)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(7, 0 - 3)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(14, 0)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(11, 6)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(2, 5)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 2, 0 - 5)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 7, 0 - 8)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 13, 0 - 5)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 7, 0 - 1)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(3, 0 - 5)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(11, 0 - 7)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(16, 0 - 4)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(15, 2)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(8, 6)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 2, 4)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 11, 7)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 15, 2)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 14, 0 - 4)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 10, 0 - 6)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 6, 0 - 3)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 6, 2)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 11, 7)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 16, 0 - 1)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 11, 0 - 8)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 3, 0 - 7)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(2, 0 - 2)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(5, 5)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(9, 10)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(15, 7)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(13, 0 - 2)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(3, 0 - 3)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 5, 6)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 13, 3)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 13, 0 - 7)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 5, 0 - 9)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(7, 0 - 5)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(14, 4)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(7, 9)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 3, 5)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 12, 0 - 3)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 13, 0 - 10)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 7, 0 - 11)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0, 0 - 7)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(2, 0 - 3)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 7, 4)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 5, 9)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(5, 9)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(12, 2)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(11, 0 - 5)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(3, 0 - 10)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 9, 0 - 9)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 12, 0 - 7)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 12, 0 - 3)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 8, 0 - 2)});
		WayPoints[WAYPOINT_TYPE.ATTACK][0][0].Add(new WAYPOINT_DATA(){position=new Vector2(0 - 4, 0 - 1)});
	}
	
	
	//===============
	// PROJECTILES
	//===============
	public void ProjectilesStatus(bool start, bool forceStop)
	{
		// Returns at once when no projectile object exists. Starting just activates the object.
		// Stopping only sets DisableOnFinish on the world's projectile controller, and only when
		// exactly one terrator is counted active or forceStop is set, so with two or more active a
		// normal stop leaves the projectiles running. The single | evaluates both operands but
		// gives the same result as || for bools.
		if (theProjectiles == null)
		{
			return;
		}
		
		if (start)
		{
			theProjectiles.SetActive(true);
		}
		else
		{
			if (TerratorsActive == 1 | forceStop)
			{
				// In case there are two, as if two close together at end, projectile wont display by the time used for the destruction has expired.
				switch (Globals.DataStoreGeneral.CurrWorldID)
				{
					case 0:
						theProjectiles.GetComponent<TerratorProjectileType0Controller>().DisableOnFinish = true;
						break;
					case 1:
						theProjectiles.GetComponent<TerratorProjectileType1Controller>().DisableOnFinish = true;
						break;
					// No projectile object is ever created for world 2, so there is nothing to
					// flag.
					case 2:
						break;
					case 3:
						theProjectiles.GetComponent<TerratorProjectileType3Controller>().DisableOnFinish = true;
						break;
				}
			}
		}
	}
	
	/// <summary>
	/// The single projectile object, created while building terrator 0 in worlds 0, 1 and 3; it is
	/// null in other worlds and before InitTerrators reaches that point.
	/// </summary>
	private GameObject theProjectiles;
		
	//==============
	// TUTORIAL
	//==============
	public IEnumerator TutorialWaitForTerratorRoarToEnd()
	{
		// Sets TutorialFirstStage01Message08 and shows modal 87, whose OK button issues that
		// message. It then resumes the minigun loop sound and waits for every terrator to go. If
		// the player has been killed by then, it stops without unlocking doors or showing further
		// messages.
		Globals.DataStoreGeneral.TutorialFirstStage01Message08 = true;
		
		Globals.GUIController.DisplayModalInfo(
				Globals.DataStorePirateMessages.AddStaticParams(87),
				new string[]{"OK"},
				new System.Action[]{()=>
				{
					Globals.DataStorePirateMessages.IssueMsg(87, false, true);
				}},
				0
				);

		Globals.SoundController.UnPauseSound(Consts.Sound.speMinigunply01LoopID);

		// Polls once per frame with no timeout, so it continues only once the count drops to 0.
		while (TerratorsActive != 0)
		{
			yield return null;
		}
		
		if (Globals.PlayerController.PlayerKilled())
		{
			yield break;
		}

		// Unlocks the doors at indices 0 and 11 of TheDoors; both must carry a FixtureDoor.
		Globals.LevelController.TheDoors[0].GetComponent<FixtureDoor>().TempLockDoor(false);
		Globals.LevelController.TheDoors[11].GetComponent<FixtureDoor>().TempLockDoor(false);
		
		Globals.DataStoreGeneral.TutorialFirstStage01Message09 = true;

		// Message09 is set before modal 88 appears. Its OK sets Message10 and opens modal 89 from
		// inside the callback, so 89 appears only after 88 is dismissed.
		Globals.GUIController.DisplayModalInfo(
				Globals.DataStorePirateMessages.AddStaticParams(88),
				new string[]{"OK"},
				new System.Action[]{()=>
				{
					Globals.DataStorePirateMessages.IssueMsg(88, false, true);
					
					Globals.DataStoreGeneral.TutorialFirstStage01Message10 = true;
					
					Globals.GUIController.DisplayModalInfo(
							Globals.DataStorePirateMessages.AddStaticParams(89),
							new string[]{"OK"},
							new System.Action[]{()=>
							{
								Globals.DataStorePirateMessages.IssueMsg(89, false, true);
							}},
							0
							);
				}},
				0,
				0,
				1,
				false,
				true
		);
	}
	
	//=============
	// SUMMONING
	//=============
	private WaitForSeconds WFS4_5 = new WaitForSeconds(4.5f);
	/// <summary>
	/// Cached WaitForSeconds objects of 4.5 and 4 seconds; a single instance can be yielded
	/// repeatedly without allocating each time.
	/// </summary>
	private WaitForSeconds WFS4 = new WaitForSeconds(4);
	
	// utilities
	public bool IsTerratorActive(int type = Consts.TERRATOR.TERRATOR_2)
	{
		// True only when the count is positive, at least one controller reports active, and the
		// last spawn type equals type. After a boss summon with a terrator still active, passing
		// BOSS returns true and passing any other type returns false.
		bool isActive = false;
		
		if (TerratorsActive > 0)
		{
			for (int i = 0; i < theTerrators.Length; i++)
			{
				if (theTerrators[i].IsActive())
				{
					isActive = true;
					break;
				}
			}
		}

		return isActive && spawnType == type;
	}
	public bool IsTerratorDying()
	{
		// True if any controller's AminateDeath flag is set; the scan stops at the first match.
		bool isDying = false;
		
		for (int i = 0; i < theTerrators.Length; i++)
		{
			if (theTerrators[i].AminateDeath)
			{
				isDying = true;
				break;
			}
		}
		return isDying;
	}
	public bool IsTerratorFreezingForHead()
	{
		// True if any controller reports IsFreezingForHead.
		bool isFreezing = false;
		
		for (int i = 0; i < theTerrators.Length; i++)
		{
			if (theTerrators[i].IsFreezingForHead())
			{
				isFreezing = true;
				break;
			}
		}
		return isFreezing;
	}
	public bool IsTerratorDyingOrFreezingForHead()
	{
		// The union of the two checks above, done in a single pass.
		bool isDyingOrFreezing = false;
		
		for (int i = 0; i < theTerrators.Length; i++)
		{
			if (theTerrators[i].IsFreezingForHead() || theTerrators[i].AminateDeath)
			{
				isDyingOrFreezing = true;
				break;
			}
		}
		return isDyingOrFreezing;
	}
	public bool IsAnyDelayingStart()
	{
		// True while any controller reports IsDelaying.
		bool isDelaying = false;
		
		for (int i = 0; i < theTerrators.Length; i++)
		{
			if (theTerrators[i].IsDelaying())
			{
				isDelaying = true;
				break;
			}
		}
		return isDelaying;
	}
	public bool TerratorBoss()
	{
		// True only if terrators remain in this world, the token count for this world equals
		// EXP_PER_WORLD, and either the world is not 0 or IsFinalTerratorActive is true. In world
		// 0 with all tokens but the final terrator inactive, it returns false. The test is an
		// equality, so a count above EXP_PER_WORLD also gives false.
		bool isBoss = false;
		
		if (Globals.DataStoreGeneral.TerratorsKilled < Consts.TERRATOR.NUMBER_TO_SPAWN[Globals.DataStoreGeneral.CurrWorldID])
		{
			if (Globals.DataStoreInventory.NumberOfTokensGot(Globals.DataStoreGeneral.CurrWorldID, true) == Consts.COSMIC_TOKEN.EXP_PER_WORLD)
			{
				if (Globals.DataStoreGeneral.CurrWorldID != 0 || Globals.DataStoreGeneral.IsFinalTerratorActive())
				{
					isBoss = true;
				}
			}
		}
		return isBoss;
	}
}
