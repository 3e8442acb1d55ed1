/*
 * Builds and holds the stats table for the enemy kinds, plus the per-world spawn templates that
 * decide which kind appears where. Awake publishes the component as Globals.DataStoreEnemy, and
 * Start fills the EnemyType list once, in order. Because of that, list position doubles as the
 * enemy type id that every lookup here uses. LoadEnemySpawnTemplates must run before any spawn
 * query, since the spawn methods index SpawnTemplateEnemies by the template id that Globals.Blocks
 * reports for a cell. Random spawns use a weighted pick filtered by
 * Globals.EnemyController.spawnRateLevel, while template spawns treat each template's first entry
 * as a capped, kill-timed spawner.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataStoreEnemy : MonoBehaviour
{
	/// <summary>
	/// Short aliases for the coarse state ids in Consts.ENEMY.ENEMY_STATES, with STAY mapped to
	/// IDLE. They are separate from the Consts.ENEMY.ENEMY_STATE values that index the per-state
	/// arrays in EnemyData.
	/// </summary>
	public static class ENEMY_STATE
	{
		public const int STAY = Consts.ENEMY.ENEMY_STATES.IDLE;
		public const int WALK = Consts.ENEMY.ENEMY_STATES.WALK;
		public const int RUN = Consts.ENEMY.ENEMY_STATES.RUN;
		public const int GROW = Consts.ENEMY.ENEMY_STATES.GROW;
		public const int HIDE = Consts.ENEMY.ENEMY_STATES.HIDE;
	}

	/// <summary>
	/// One row of the stats table, marked serializable so Unity can show and store it. The initial
	/// values given here apply to any entry that BuildEnemies leaves alone; for example,
	/// ProjectileType and SpecialEffectType stay at -1 unless a region assigns them.
	/// </summary>
	[System.Serializable]
	public class EnemyData
	{
		/// <summary>
		/// Entries 0 to 38 set this to their own list position. The lookups in this class index the
		/// list directly and never read this field, so order of insertion is what really decides an
		/// enemy's id.
		/// </summary>
		public int type;
		/// <summary>
		/// Shared between related entries; for example, Creeble, Greeble, Beeble and Heeble all use
		/// 4. The Terrator entries never set it, so they keep 0.
		/// </summary>
		public int FamilyType;
		/// <summary>
		/// NORMAL for the regular entries and TERRATOR for the last four entries in the table.
		/// </summary>
		public int Class;
		public string Name;
		public byte Distribution;
		/// <summary>
		/// Footprint in whole blocks. CalcHitBoxOffset reads both values, and IsBigEnemy treats any
		/// SizeX above 1 as a big enemy.
		/// </summary>
		public int SizeX;
		public int SizeY;

		//Sound
		public float soundAmbientMaxVol = 0.2f;
		public float soundAmbientMaxDist = 8;
		public float soundAmbientGapMin = 2;
		public float soundAmbientGapMax = 4;
		public float soundEvent0MaxVol = 0.2f;
		public float soundEvent0MaxDist = 8;
		public float soundEvent1MaxVol = 0.2f;
		public float soundEvent1MaxDist = 8;
		public float soundDeathMaxVol = 0.5f;
		public float soundFireMax = 0.2f;
		public float soundFireMaxDist = 8;
		public float soundFireImpactMax = 0.2f;
		public float soundFireImpactMaxDist = 8;

		//Combat
		public int PlayerAttractionZoneRadius;			//player has to be within this radius before this enemy is set active
		public int PlayerAttackZoneRadius;				//player has to be within this radius before this enemy will attack player if his other requirements are met (time, etc)
		public bool Static;								//ie cannot move
		public bool StaticHanging;						//enemy always hangs below a block, used when the enemy has to be placed on a block but can then move in the air
		public Vector2 HitBoxSize;						//this will collide with blocks
		/// <summary>
		/// When true, CalcHitBoxOffset centres the box vertically in the footprint instead of using
		/// its standing or hanging branch.
		/// </summary>
		public bool HitBoxAlignCenterY;
		/// <summary>
		/// Derived by CalcHitBoxOffset from the size fields and flags. Anything that changes
		/// HitBoxSize, SizeX, SizeY, HitBoxAlignCenterY or StaticHanging must be set before that
		/// call, and manual adjustments must come after it.
		/// </summary>
		public Vector2 HitBoxOffset;
		/// <summary>
		/// Holds one of the Consts.ENEMY.ENEMY_STATE ids, the same ids that key StateCan and the
		/// speed arrays.
		/// </summary>
		public int StartState;
		public bool LightColor;
		public bool JailIfSpawnInJail;
		/// <summary>
		/// A second box with its own size and offset, both set directly; CalcHitBoxOffset never
		/// touches it. Only Phantus assigns it.
		/// </summary>
		public Vector2 HitBox2Size;
		public Vector2 HitBox2Offset;
		public bool DontSpawnDuringBossFight;
		public int SpawnChance;
		public int DamageAmt;
		public int DamageAmtProjectile;
		/// <summary>
		/// Stays at -1 unless a region assigns a projectile type from Consts.PROJECTILE.TYPE.
		/// </summary>
		public int ProjectileType = -1;
		public int ProjectileSubType;
		/// <summary>
		/// One offset per projectile slot, numbered by the trailing comments in each region.
		/// Several entries list identical origin points, so slots can share a position.
		/// </summary>
		public Vector2[] ProjectileFirePoints;
		public float[] ProjectileDelay;
		/// <summary>
		/// -1 means no effect. Eff and Uff use 0, Kator uses 1 and Phantus uses 2, and each sets
		/// the two multipliers that follow.
		/// </summary>
		public int SpecialEffectType = -1;
		/// <summary>
		/// Paired with SpecialEffectType; entries without an effect leave both multipliers at 0.
		/// </summary>
		public float DamageSpecialEffectMultipler;
		public float DamageSpecialEffectKnockbackMultipler;
		public bool CanEnterLiquid;
		public float KnockBackAmt;
		public int OnBlocks;							//blocks the enemy can be placed on with Consts.ENEMY.ON_BLCOK_ID
		public bool OnBlockFacePlayer;
		public bool OnBlocksProhibitMining;
		public float HideWaitIdleMin;						//this enemy can hide and idle until player is in attraction zone, then come out
		public float HideWaitIdleMax;
		public float HideWaitMin;
		public float HideWaitMax;
		/// <summary>
		/// Eff and Uff are the only entries that set this, both to 2, with ROBINIUM as the dropped
		/// object.
		/// </summary>
		public int dropChance;
		public int dropPhysObject;

		/// <summary>
		/// Uses a percent scale: GetFlameThrowerDamageModifier divides it by 100, so 100 is
		/// neutral, 200 gives 2.0 and 37.5 gives 0.375.
		/// </summary>
		public float flameDamage;
		/// <summary>
		/// Set only by Octidon, Gorra, Kator and Guld; every other entry keeps 0.
		/// </summary>
		public float liquidDamgeTaken;

		// state info
		public bool[] StateCan = new bool[17];
		public float[] StateAnimSpeed = new float[17];
		public float[] StateSpeedMin = new float[17];
		public float[] StateSpeedMax = new float[17];

		public string Description;
		/// <summary>
		/// The regular entries use 0 to 2, and the Terrator entries use 3.
		/// </summary>
		public int ThreatLevel;

		/// <summary>
		/// CanSpawnAtThisTime compares this against the controller's spawnRateLevel. Regular
		/// entries use 0, 1 or 2; the Terrator entries never set it and keep 0.
		/// </summary>
		public int SpawnRateLevel;

		/// <summary>
		/// Only the Terrator entries use this. LoadData fills it per world from saved data, and
		/// SetTerratorSeen and IsTerratorSeen write and read it for the current world.
		/// </summary>
		public bool TerratorSeenFlag;

		/// <summary>
		/// Damage over time that an entry can apply; entries that never set these keep a duration
		/// of 0 and damage of 0.
		/// </summary>
		public float PoisonDur;
		public int PoisonDamage;
		public float HeatDur;
		public int HeatDamage;

	    public bool InfrontOfPlayer;

	    /// <summary>
	    /// Set by Damidon, Riverine and Octidon. These are the same entries whose StartState is
	    /// first set to IDLE_L and then overwritten with WALK_L.
	    /// </summary>
	    public bool DontIdle;

	    /// <summary>
	    /// Base health before difficulty scaling; only the SpawnHealth setter writes it.
	    /// </summary>
	    private int spawnHealth;
		/// <summary>
		/// Stores the raw value and scales it on every read. A later change to
		/// DataStoreGeneral.DifficultyLevel therefore affects all reads made afterwards, with no
		/// need to rebuild the table. DifficultyLevel must be a valid index into ENEMY_HEALTH_MOD.
		/// </summary>
		public int SpawnHealth
		{
			get
			{
				// CeilToInt rounds up. For example, a base of 75 with a multiplier of 1.5 gives
				// 112.5, which reads as 113; a base of 0, as in the Terrator entries, always reads
				// as 0.
				return Mathf.CeilToInt(spawnHealth *
					Consts.GAME_DIFFICULTY.ENEMY_HEALTH_MOD[Globals.DataStoreGeneral.DifficultyLevel]);
			}
		    set { spawnHealth = value; }
		}

		/// <summary>
		/// Places the hit box inside the SizeX by SizeY footprint and writes the result to
		/// HitBoxOffset. It reads HitBoxSize, SizeX, SizeY, HitBoxAlignCenterY and StaticHanging,
		/// so callers must set those first and make any manual tweak afterwards, as the Ovaline
		/// region does.
		/// </summary>
		public void CalcHitBoxOffset()
		{
			float yOffset;
			if (HitBoxAlignCenterY)
			{
				// In the centred case the two terms reduce to (SizeY-1)/2, so a one-block-tall
				// enemy gets 0 whatever its box height. Ribbet, with a box 0.5 tall: (0.5-1)/2 +
				// (1-0.5)/2 = -0.25 + 0.25 = 0.
				yOffset = (HitBoxSize.y-1)/2 + (SizeY - HitBoxSize.y)/2;
			}
			else
			{
				if (StaticHanging)
				{
					// In the hanging case the box moves up by half the spare height, less 0.02.
					// Hatter, 0.75 tall in a one-block footprint: (1-0.75)/2 - 0.02 = 0.105.
					yOffset = ((float) SizeY - HitBoxSize.y)/2 - 0.02f;
				}
				else
				{
					// In the standing case the box moves down by half the spare height. Strank,
					// 0.52 tall: -(1-0.52)/2 = -0.24. SizeY is an int, but subtracting the float
					// height makes the division a float division.
					yOffset = -(SizeY - HitBoxSize.y)/2;
				}
			}

			// Like the centred case, this reduces to (SizeX-1)/2 whatever the box width. It gives
			// 0 for one-block enemies and 0.5 for two-wide ones; for Eff, (1.15-1)/2 + (2-1.15)/2
			// = 0.075 + 0.425 = 0.5.
			float xOffset = (HitBoxSize.x-1)/2 + ((float) SizeX - HitBoxSize.x)/2;

			HitBoxOffset = new Vector2(xOffset, yOffset);
		}
	}

	/// <summary>
	/// Filled once by BuildEnemies. The list index is the enemy type id everywhere in this class,
	/// so entries must stay in type order.
	/// </summary>
	private List<EnemyData> EnemyType = new List<EnemyData>();

	/// <summary>
	/// The outer index is the template id taken from the spawn data rows. Each inner list holds
	/// that template's weighted entries, and its entry 0 also acts as the template's own spawner in
	/// the template methods. The list is empty until LoadEnemySpawnTemplates runs.
	/// </summary>
	private List<List<DataStoreDB.DataFields.EnemySpawnTemplates>> SpawnTemplateEnemies =
		new List<List<DataStoreDB.DataFields.EnemySpawnTemplates>>();

	// Use this for initialization
	private void Awake()
	{
		//Just make a handle to this store easily accessable
		Globals.DataStoreEnemy = this;
	}

	/// <summary>
	/// Unity calls Start after every Awake in the scene has run. Anything that reads the table from
	/// its own Awake therefore sees an empty list.
	/// </summary>
	private void Start()
	{
		// Must run before any GetEnemyData, IsStatic or LoadData call, since all of them index
		// EnemyType by position.
		BuildEnemies();
	}

	/// <summary>
	/// Appends one EnemyData per region, in ascending type order, so each entry's list position
	/// equals its region's type number. It only appends and never clears, so running it twice would
	/// duplicate every entry and shift nothing into place.
	/// </summary>
	private void BuildEnemies()
	{
		//EnemyData
		EnemyData EnemyData;

		#region EnemyType 0 - Strank

		// Each region starts from a fresh object. Reusing one object would make every list slot
		// refer to the same data, and the last region's values would win everywhere.
		EnemyData = new EnemyData();
		EnemyData.type = 0;
		EnemyData.FamilyType = 0;
		EnemyData.Name = "Strank";
		EnemyData.Class = Consts.ENEMY.ENEMY_CLASS.NORMAL;
		EnemyData.Distribution = 4;
		EnemyData.SizeX = 1;
		EnemyData.SizeY = 1;

		EnemyData.soundDeathMaxVol = 0.15f;
		EnemyData.soundEvent0MaxVol = 0.3f;

		EnemyData.PlayerAttractionZoneRadius = 5;
		EnemyData.PlayerAttackZoneRadius = 3;
		EnemyData.Static = false;
		EnemyData.StaticHanging = false;
		EnemyData.HitBoxSize = new Vector2(0.67f, 0.52f);
		// Gives HitBoxOffset (0, -0.24): x is (1-1)/2 = 0, and y is -(1-0.52)/2 from the standing
		// branch.
		EnemyData.CalcHitBoxOffset();
		EnemyData.DontSpawnDuringBossFight = false;
		EnemyData.StartState = Consts.ENEMY.ENEMY_STATE.WALK_L;

		//State info
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.IDLE_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.IDLE_L] = 0.06f;

		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.WALK_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.WALK_L] = 0.06f;
		// Walk speed is a min/max pair, here 1.3 to 1.7. The ATTACK_GROUND bounds below are equal,
		// so that state's speed is fixed at 10.
		EnemyData.StateSpeedMin[Consts.ENEMY.ENEMY_STATE.WALK_L] = 1.3f;
		EnemyData.StateSpeedMax[Consts.ENEMY.ENEMY_STATE.WALK_L] = 1.7f;
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.ATTACK_GROUND] = true;
		EnemyData.StateSpeedMin[Consts.ENEMY.ENEMY_STATE.ATTACK_GROUND] = 10;
		EnemyData.StateSpeedMax[Consts.ENEMY.ENEMY_STATE.ATTACK_GROUND] = 10;

		EnemyData.SpawnChance = 5;
		// Goes through the SpawnHealth setter, so 50 is stored raw and scaled by difficulty only
		// when read.
		EnemyData.SpawnHealth = 50;
		// Level 0 passes CanSpawnAtThisTime whenever the controller's spawnRateLevel is 1 or more.
		EnemyData.SpawnRateLevel = 0;

		EnemyData.DamageAmt = 5;
		EnemyData.DamageAmtProjectile = 0;

		EnemyData.CanEnterLiquid = true;
		EnemyData.KnockBackAmt = 5.0f;

		EnemyData.OnBlocks = Consts.ENEMY.ON_BLOCK_ID.NORMAL_GROUND;
		// A value of 100 gives a flame modifier of exactly 1.
		EnemyData.flameDamage = 100f;

		EnemyData.ThreatLevel = 0;

		EnemyData.Description = "Fast, thin exo skeleton";

		EnemyType.Add(EnemyData);

		#endregion

		#region EnemyType 1 - Oyse

		EnemyData = new EnemyData();
		EnemyData.type = 1;
		EnemyData.FamilyType = 13;
		EnemyData.Name = "Oyse";
		EnemyData.Class = Consts.ENEMY.ENEMY_CLASS.NORMAL;
		EnemyData.Distribution = 4;
		EnemyData.SizeX = 1;
		EnemyData.SizeY = 1;

		EnemyData.soundFireImpactMax = 1.0f;

		EnemyData.PlayerAttractionZoneRadius = 0;
		EnemyData.PlayerAttackZoneRadius = 2;
		EnemyData.Static = true;
		EnemyData.StaticHanging = false;
		EnemyData.HitBoxSize = new Vector2(0.5f, 0.55f);
		// A 0.5 by 0.55 box in the standing branch gives an offset of (0, -(1-0.55)/2) = (0,
		// -0.225).
		EnemyData.CalcHitBoxOffset();
		EnemyData.DontSpawnDuringBossFight = true;
		EnemyData.StartState = Consts.ENEMY.ENEMY_STATE.IDLE_L;

		//State info
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.IDLE_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.IDLE_L] = 0.09f;

		// Only IDLE_L and EXPLODE_L are enabled, with animation speeds and no movement bounds, so
		// every speed entry stays 0.
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.EXPLODE_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.EXPLODE_L] = 0.09f;

		EnemyData.SpawnChance = 5;
		EnemyData.SpawnHealth = 75;
		// Level 2 is admitted by CanSpawnAtThisTime only when the controller's spawnRateLevel is 3
		// or more.
		EnemyData.SpawnRateLevel = 2;

		EnemyData.DamageAmt = 2;
		EnemyData.DamageAmtProjectile = 15;

		EnemyData.ProjectileType = Consts.PROJECTILE.TYPE.TYPE_ROLLING_SPIKES;
		EnemyData.ProjectileSubType = 0;
		// A single fire point at the enemy's origin.
		EnemyData.ProjectileFirePoints = new[]
		{
			new Vector2(0.0f, 0.0f )			//Projectile 0
		};

		EnemyData.CanEnterLiquid = true;
		EnemyData.KnockBackAmt = 5.0f;

		EnemyData.OnBlocks = Consts.ENEMY.ON_BLOCK_ID.NORMAL_GROUND;

		EnemyData.flameDamage = 75f;

		EnemyData.ThreatLevel = 1;

		EnemyData.Description = "Doesn't move, but explodes and multiplies when threatened";

		EnemyType.Add(EnemyData);

		#endregion

		#region EnemyType 2 - Damidon

		EnemyData = new EnemyData();
		EnemyData.type = 2;
		EnemyData.FamilyType = 5;
		EnemyData.Name = "Damidon";
		EnemyData.Class = Consts.ENEMY.ENEMY_CLASS.NORMAL;
		EnemyData.Distribution = 4;
		EnemyData.SizeX = 1;
		EnemyData.SizeY = 1;

		EnemyData.soundEvent0MaxVol = 0.3f;

		EnemyData.PlayerAttractionZoneRadius = 4;
		EnemyData.PlayerAttackZoneRadius = 3;
		EnemyData.Static = false;
		EnemyData.StaticHanging = false;
		EnemyData.HitBoxSize = new Vector2(0.35f, 0.5f);
		// Standing branch with a box 0.5 tall: y = -(1-0.5)/2 = -0.25, and x = 0.
		EnemyData.CalcHitBoxOffset();
		EnemyData.DontIdle = true;
		EnemyData.DontSpawnDuringBossFight = true;
		// Overwritten by the WALK_L assignment further down, so this entry actually starts in
		// WALK_L. Riverine and Octidon repeat the same sequence.
		EnemyData.StartState = Consts.ENEMY.ENEMY_STATE.IDLE_L;

		//State info
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.IDLE_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.IDLE_L] = 0.12f;

		// This later assignment is the one that stays in StartState.
		EnemyData.StartState = Consts.ENEMY.ENEMY_STATE.WALK_L;
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.WALK_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.WALK_L] = 0.05f;
		EnemyData.StateSpeedMin[Consts.ENEMY.ENEMY_STATE.WALK_L] = 1.8f;
		EnemyData.StateSpeedMax[Consts.ENEMY.ENEMY_STATE.WALK_L] = 2.2f;
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.ATTACK_GROUND] = true;
		EnemyData.StateSpeedMin[Consts.ENEMY.ENEMY_STATE.ATTACK_GROUND] = 13;
		EnemyData.StateSpeedMax[Consts.ENEMY.ENEMY_STATE.ATTACK_GROUND] = 13;

		EnemyData.SpawnChance = 5;
		EnemyData.SpawnHealth = 75;
		EnemyData.SpawnRateLevel = 2;

		EnemyData.DamageAmt = 4;
		EnemyData.DamageAmtProjectile = 7;

		EnemyData.ProjectileType = Consts.PROJECTILE.TYPE.TYPE_BOMBER_BALLS;
		// Subtype 1 of the bomber balls; Octidon uses the same three fire points with subtype 0.
		EnemyData.ProjectileSubType = 1;
		EnemyData.ProjectileFirePoints = new[]
		{
			new Vector2(-0.14f, 0.07f ),			//Projectile 0
			new Vector2(0.0f, 0.23f ),				//Projectile 1
			new Vector2(0.14f, 0.08f )				//Projectile 2
		};

		EnemyData.CanEnterLiquid = true;
		EnemyData.KnockBackAmt = 5.0f;

		EnemyData.OnBlocks = Consts.ENEMY.ON_BLOCK_ID.NORMAL_GROUND;

		EnemyData.flameDamage = 75f;

		EnemyData.ThreatLevel = 2;

		EnemyData.Description = "Fast, fires projectiles, jumps 2 blocks high";

		EnemyType.Add(EnemyData);

		#endregion

		#region EnemyType 3 - Ribbet

		EnemyData = new EnemyData();
		EnemyData.type = 3;
		EnemyData.FamilyType = 0;
		EnemyData.Name = "Ribbet";
		EnemyData.Class = Consts.ENEMY.ENEMY_CLASS.NORMAL;
		EnemyData.Distribution = 4;
		EnemyData.SizeX = 1;
		EnemyData.SizeY = 1;

		EnemyData.soundDeathMaxVol = 0.4f;

		EnemyData.LightColor = true;

		EnemyData.PlayerAttractionZoneRadius = 7;
		EnemyData.PlayerAttackZoneRadius = 3;
		EnemyData.Static = false;
		EnemyData.StaticHanging = false;
		EnemyData.HitBoxSize = new Vector2(0.42f, 0.5f);
		// Must be set before the CalcHitBoxOffset call on the next line, which reads it. With
		// SizeY 1, the centred branch yields a y offset of 0.
		EnemyData.HitBoxAlignCenterY = true;
		EnemyData.CalcHitBoxOffset();
		EnemyData.DontSpawnDuringBossFight = false;
		EnemyData.StartState = Consts.ENEMY.ENEMY_STATE.FLY_L;

		//State info
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.FLY_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.FLY_L] = 0.06f;
		// Flight speed ranges from 2.0 to 2.6; FLY_L is the only state this entry enables.
		EnemyData.StateSpeedMin[Consts.ENEMY.ENEMY_STATE.FLY_L] = 2.0f;
		EnemyData.StateSpeedMax[Consts.ENEMY.ENEMY_STATE.FLY_L] = 2.6f;

		EnemyData.SpawnChance = 5;
		EnemyData.SpawnHealth = 75;
		EnemyData.SpawnRateLevel = 0;

		EnemyData.DamageAmt = 7;
		EnemyData.DamageAmtProjectile = 0;

		// No liquid entry and zero knockback, the same pairing used by the flyers Growly, Fanor,
		// Nibbler and Init.
		EnemyData.CanEnterLiquid = false;
		EnemyData.KnockBackAmt = 0.0f;

		EnemyData.OnBlocks = Consts.ENEMY.ON_BLOCK_ID.NORMAL_GROUND;
		// A value of 200 gives a flame modifier of 2.0.
		EnemyData.flameDamage = 200f;

		EnemyData.ThreatLevel = 1;

		EnemyData.InfrontOfPlayer = true;

		EnemyData.Description = "Flying creature attracted to movement, nasty bite";

		EnemyType.Add(EnemyData);

		#endregion

		#region EnemyType 4 - Hatter

		EnemyData = new EnemyData();
		EnemyData.type = 4;
		EnemyData.FamilyType = 3;
		EnemyData.Name = "Hatter";
		EnemyData.Class = Consts.ENEMY.ENEMY_CLASS.NORMAL;
		EnemyData.Distribution = 4;
		EnemyData.SizeX = 1;
		EnemyData.SizeY = 1;

		EnemyData.soundDeathMaxVol = 0.6f;

		EnemyData.PlayerAttractionZoneRadius = 3;
		// The attack radius of 6 is larger than the attraction radius of 3; Hatcap and Volavi use
		// the same pair.
		EnemyData.PlayerAttackZoneRadius = 6;
		EnemyData.Static = true;
		// Sends CalcHitBoxOffset into its hanging branch, which gives y = (1-0.75)/2 - 0.02 =
		// 0.105 for this box.
		EnemyData.StaticHanging = true;
		EnemyData.HitBoxSize = new Vector2(0.65f, 0.75f);
		EnemyData.CalcHitBoxOffset();
		EnemyData.DontSpawnDuringBossFight = false;
		EnemyData.StartState = Consts.ENEMY.ENEMY_STATE.IDLE_L;

		//State info
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.IDLE_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.IDLE_L] = 0.12f;

		EnemyData.SpawnChance = 5;
		EnemyData.SpawnHealth = 100;
		EnemyData.SpawnRateLevel = 1;

		EnemyData.DamageAmt = 10;
		EnemyData.DamageAmtProjectile = 10;

		EnemyData.ProjectileType = Consts.PROJECTILE.TYPE.TYPE_FLINGERS;
		EnemyData.ProjectileSubType = 0;
		// Three fire points; Hatcap reuses exactly the same points with subtype 1.
		EnemyData.ProjectileFirePoints = new[]
		{
			new Vector2(-0.21f, 0.23f ),			//Projectile 0
			new Vector2(0.0f, -0.34f ),						//Projectile 1
			new Vector2(0.18f, 0.0f )			//Projectile 2
		};

		EnemyData.CanEnterLiquid = true;
		EnemyData.KnockBackAmt = 5.0f;

		EnemyData.OnBlocks = Consts.ENEMY.ON_BLOCK_ID.NORMAL_GROUND;
		EnemyData.OnBlockFacePlayer = true;
		EnemyData.flameDamage = 40f;

		EnemyData.ThreatLevel = 1;

		EnemyData.Description = "Static, hangs underneath blocks, drops stinging projectiles";

		EnemyType.Add(EnemyData);

		#endregion

		#region EnemyType 5 - Arrog

		EnemyData = new EnemyData();
		EnemyData.type = 5;
		EnemyData.FamilyType = 2;
		EnemyData.Name = "Arrog";
		EnemyData.Class = Consts.ENEMY.ENEMY_CLASS.NORMAL;
		EnemyData.Distribution = 4;
		// Set between the size fields. None of these plain field writes depends on another, so
		// their order within the region does not matter.
		EnemyData.soundFireMax = 0.3f;
		EnemyData.SizeX = 1;
		EnemyData.SizeY = 1;

		EnemyData.soundEvent0MaxVol = 0.1f;

		EnemyData.PlayerAttractionZoneRadius = 7;
		EnemyData.PlayerAttackZoneRadius = 4;
		EnemyData.Static = false;
		EnemyData.StaticHanging = false;
		EnemyData.HitBoxSize = new Vector2(0.6f, 0.47f);
		// Standing branch: y = -(1-0.47)/2 = -0.265.
		EnemyData.CalcHitBoxOffset();
		EnemyData.DontSpawnDuringBossFight = true;
		EnemyData.StartState = Consts.ENEMY.ENEMY_STATE.WALK_L;

		//State info
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.IDLE_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.IDLE_L] = 0.06f;

		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.WALK_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.WALK_L] = 0.12f;
		EnemyData.StateSpeedMin[Consts.ENEMY.ENEMY_STATE.WALK_L] = 0.5f;
		EnemyData.StateSpeedMax[Consts.ENEMY.ENEMY_STATE.WALK_L] = 0.9f;

		EnemyData.SpawnChance = 5;
		EnemyData.SpawnHealth = 200;
		EnemyData.SpawnRateLevel = 2;

		EnemyData.DamageAmt = 20;
		EnemyData.DamageAmtProjectile = 7;

		EnemyData.ProjectileType = Consts.PROJECTILE.TYPE.TYPE_DIPPERS;
		EnemyData.ProjectileSubType = 0;
		// Five points, symmetric about x = 0; Gorra and Spekt repeat this set with subtypes 1 and
		// 3.
		EnemyData.ProjectileFirePoints = new[]
		{
			new Vector2(-0.27f, -0.09f ),			//Projectile 0
			new Vector2(-0.16f, 0.07f ),			//Projectile 1
			new Vector2(0.0f, 0.181f ),				//Projectile 2
			new Vector2(0.16f, 0.07f ),				//Projectile 3
			new Vector2(0.27f, -0.09f )				//Projectile 4
		};

		EnemyData.CanEnterLiquid = true;
		EnemyData.KnockBackAmt = 5.0f;

		EnemyData.OnBlocks = Consts.ENEMY.ON_BLOCK_ID.NORMAL_GROUND;

		// A value of 20 gives a flame modifier of 0.2.
		EnemyData.flameDamage = 20f;

		EnemyData.ThreatLevel = 2;

		EnemyData.Description = "Slow, strong exo skeleton, fires projectiles but can't jump";

		EnemyType.Add(EnemyData);

		#endregion

		#region EnemyType 6 - Ovaline

		EnemyData = new EnemyData();
		EnemyData.type = 6;
		EnemyData.FamilyType = 1;
		EnemyData.Name = "Ovaline";
		EnemyData.Class = Consts.ENEMY.ENEMY_CLASS.NORMAL;
		EnemyData.Distribution = 4;
		EnemyData.SizeX = 1;
		EnemyData.SizeY = 1;

		EnemyData.PlayerAttractionZoneRadius = 3;
		EnemyData.PlayerAttackZoneRadius = 3;
		EnemyData.Static = true;
		EnemyData.StaticHanging = false;
		EnemyData.HitBoxSize = new Vector2(0.43f, 0.35f);
		EnemyData.CalcHitBoxOffset();
		// Must follow CalcHitBoxOffset, which would otherwise overwrite it. The call gives y =
		// -(1-0.35)/2 = -0.325, and adding 0.05 leaves -0.275.
		EnemyData.HitBoxOffset = EnemyData.HitBoxOffset + new Vector2(0.0f, 0.05f);
		EnemyData.DontSpawnDuringBossFight = false;
		EnemyData.StartState = Consts.ENEMY.ENEMY_STATE.IDLE_L;

		//State info
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.IDLE_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.IDLE_L] = 0.2f;

		// SHOOT_L and EXPLODE_L are enabled with animation speeds only.
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.SHOOT_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.SHOOT_L] = 0.12f;

		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.EXPLODE_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.EXPLODE_L] = 0.12f;

		EnemyData.SpawnChance = 5;
		EnemyData.SpawnHealth = 100;
		EnemyData.SpawnRateLevel = 1;

		EnemyData.DamageAmt = 5;
		EnemyData.DamageAmtProjectile = 15;

		EnemyData.ProjectileType = Consts.PROJECTILE.TYPE.TYPE_SHROOM_RELEASE;
		EnemyData.ProjectileSubType = 0;
		EnemyData.ProjectileFirePoints = new[]
		{
			new Vector2(0.0f, 0.0f )			//Projectile 0
		};

		EnemyData.CanEnterLiquid = true;
		EnemyData.KnockBackAmt = 5.0f;

		EnemyData.OnBlocks = Consts.ENEMY.ON_BLOCK_ID.NORMAL_GROUND;

		EnemyData.flameDamage = 40f;

		EnemyData.ThreatLevel = 1;

		EnemyData.Description = "Static fungal flora, releases corrosive gas";

		EnemyType.Add(EnemyData);

		#endregion

		#region EnemyType 7 - Growly

		EnemyData = new EnemyData();
		EnemyData.type = 7;
		EnemyData.FamilyType = 0;
		EnemyData.Name = "Growly";
		EnemyData.Class = Consts.ENEMY.ENEMY_CLASS.NORMAL;
		EnemyData.Distribution = 8;
		EnemyData.SizeX = 1;
		EnemyData.SizeY = 1;

		EnemyData.soundDeathMaxVol = 0.5f;
		EnemyData.soundEvent0MaxVol = 0.3f;

		EnemyData.PlayerAttractionZoneRadius = 4;
		EnemyData.PlayerAttackZoneRadius = 3;
		EnemyData.Static = false;
		EnemyData.StaticHanging = false;
		EnemyData.HitBoxSize = new Vector2(0.390625f, 0.390625f);
		EnemyData.HitBoxAlignCenterY = true;
		// A square 0.390625 box in the centred branch within a 1 by 1 footprint gives an offset of
		// (0, 0).
		EnemyData.CalcHitBoxOffset();
		EnemyData.DontSpawnDuringBossFight = false;
		EnemyData.StartState = Consts.ENEMY.ENEMY_STATE.FLY_L;

		//State info
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.FLY_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.FLY_L] = 0.06f;
		// Flight speed ranges from 2.6 to 3.1; Fanor and Init use the same range.
		EnemyData.StateSpeedMin[Consts.ENEMY.ENEMY_STATE.FLY_L] = 2.6f;
		EnemyData.StateSpeedMax[Consts.ENEMY.ENEMY_STATE.FLY_L] = 3.1f;

		EnemyData.SpawnChance = 5;
		EnemyData.SpawnHealth = 75;
		EnemyData.SpawnRateLevel = 0;

		EnemyData.DamageAmt = 4;
		EnemyData.DamageAmtProjectile = 0;

		EnemyData.CanEnterLiquid = false;
		EnemyData.KnockBackAmt = 0.0f;

		EnemyData.OnBlocks = Consts.ENEMY.ON_BLOCK_ID.NORMAL_GROUND;
		EnemyData.flameDamage = 75f;

		EnemyData.ThreatLevel = 0;

		EnemyData.InfrontOfPlayer = true;

		EnemyData.Description = "Small, flying creature, hard to see";

		EnemyType.Add(EnemyData);

		#endregion

		#region EnemyType 8 - Eff

		EnemyData = new EnemyData();
		EnemyData.type = 8;
		EnemyData.FamilyType = 8;
		EnemyData.Name = "Eff";
		EnemyData.Class = Consts.ENEMY.ENEMY_CLASS.NORMAL;
		EnemyData.Distribution = 4;
		// Two blocks wide, so IsBigEnemy returns true and CalcHitBoxOffset gives an x offset of
		// 0.5.
		EnemyData.SizeX = 2;
		EnemyData.SizeY = 1;

		// Set by all five two-wide entries: Eff, Draker, Kator, Phantus and Uff.
		EnemyData.JailIfSpawnInJail = true;

		EnemyData.soundDeathMaxVol = 0.3f;
		EnemyData.soundAmbientMaxVol = 0.9f;

		EnemyData.PlayerAttractionZoneRadius = 7;
		EnemyData.PlayerAttackZoneRadius = 5;
		EnemyData.Static = false;
		EnemyData.StaticHanging = false;
		EnemyData.HitBoxSize = new Vector2(1.15f, 0.75f);
		// Offset (0.5, -0.125): x = 0.075 + 0.425, and y = -(1-0.75)/2.
		EnemyData.CalcHitBoxOffset();
		EnemyData.DontSpawnDuringBossFight = true;
		EnemyData.StartState = Consts.ENEMY.ENEMY_STATE.WALK_L;

		//State info
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.IDLE_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.IDLE_L] = 0.10f;

		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.WALK_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.WALK_L] = 0.08f;
		EnemyData.StateSpeedMin[Consts.ENEMY.ENEMY_STATE.WALK_L] = 0.8f;
		EnemyData.StateSpeedMax[Consts.ENEMY.ENEMY_STATE.WALK_L] = 1.2f;

		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.RUN_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.RUN_L] = 0.05f;
		// Derived from the walk bounds, so these two lines must stay after them: 0.8 * 5 = 4.0 and
		// 1.2 * 5 = 6.0. Retuning the walk speed moves the run speed with it.
		EnemyData.StateSpeedMin[Consts.ENEMY.ENEMY_STATE.RUN_L] = EnemyData.StateSpeedMin[Consts.ENEMY.ENEMY_STATE.WALK_L] * 5;
		EnemyData.StateSpeedMax[Consts.ENEMY.ENEMY_STATE.RUN_L] = EnemyData.StateSpeedMax[Consts.ENEMY.ENEMY_STATE.WALK_L] * 5;

		// RUN_FAST_L gets an animation speed but no speed bounds, so both of its bounds stay 0.
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.RUN_FAST_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.RUN_FAST_L] = 0.05f;

		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.ATTACK_GROUND] = true;
		EnemyData.StateSpeedMin[Consts.ENEMY.ENEMY_STATE.ATTACK_GROUND] = 10;
		EnemyData.StateSpeedMax[Consts.ENEMY.ENEMY_STATE.ATTACK_GROUND] = 10;

		EnemyData.SpawnChance = 5;
		EnemyData.SpawnHealth = 300;
		EnemyData.SpawnRateLevel = 1;

		EnemyData.DamageAmt = 12;
		EnemyData.DamageAmtProjectile = 0;

		// Special effect 0, with damage and knockback multipliers of 2.
		EnemyData.SpecialEffectType = 0;
		EnemyData.DamageSpecialEffectMultipler = 2;
		EnemyData.DamageSpecialEffectKnockbackMultipler = 2;

		EnemyData.CanEnterLiquid = true;
		EnemyData.KnockBackAmt = 5.0f;

		EnemyData.OnBlocks = Consts.ENEMY.ON_BLOCK_ID.NORMAL_GROUND;
		EnemyData.flameDamage = 60f;

		// One of the two entries with a drop; Uff uses the same chance and item.
		EnemyData.dropChance = 2;
		EnemyData.dropPhysObject = Consts.ITEM_ID.ROBINIUM;

		EnemyData.ThreatLevel = 2;

		EnemyData.Description = "Causes high damage when charging, can drop Robinium";

		EnemyType.Add(EnemyData);

		#endregion

		#region EnemyType 9 - Riverine

		EnemyData = new EnemyData();
		EnemyData.type = 9;
		EnemyData.FamilyType = 0;
		EnemyData.Name = "Riverine";
		EnemyData.Class = Consts.ENEMY.ENEMY_CLASS.NORMAL;
		EnemyData.Distribution = 8;
		EnemyData.SizeX = 1;
		EnemyData.SizeY = 1;

		EnemyData.soundDeathMaxVol = 0.2f;

		EnemyData.PlayerAttractionZoneRadius = 6;
		EnemyData.PlayerAttackZoneRadius = 4;
		EnemyData.Static = false;
		EnemyData.StaticHanging = false;
		EnemyData.HitBoxSize = new Vector2(0.8f, 0.2f);
		// Standing branch with a flat 0.2-tall box: y = -(1-0.2)/2 = -0.4.
		EnemyData.CalcHitBoxOffset();
		EnemyData.DontIdle = true;
		EnemyData.DontSpawnDuringBossFight = true;
		EnemyData.StartState = Consts.ENEMY.ENEMY_STATE.IDLE_L;

		//State info
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.IDLE_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.IDLE_L] = 0.2f;

		// Replaces IDLE_L from above as the start state.
		EnemyData.StartState = Consts.ENEMY.ENEMY_STATE.WALK_L;
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.WALK_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.WALK_L] = 0.08f;
		EnemyData.StateSpeedMin[Consts.ENEMY.ENEMY_STATE.WALK_L] = 0.5f;
		EnemyData.StateSpeedMax[Consts.ENEMY.ENEMY_STATE.WALK_L] = 0.7f;

		EnemyData.SpawnChance = 5;
		EnemyData.SpawnHealth = 75;
		EnemyData.SpawnRateLevel = 2;

		EnemyData.DamageAmt = 20;
		EnemyData.DamageAmtProjectile = 0;

		EnemyData.CanEnterLiquid = true;
		EnemyData.KnockBackAmt = 2.0f;

		EnemyData.OnBlocks = Consts.ENEMY.ON_BLOCK_ID.NORMAL_GROUND;
		EnemyData.flameDamage = 20f;

		EnemyData.ThreatLevel = 1;

		EnemyData.Description = "Slow crawler, poisonous bite";
		// Poison values are written after Description; the order of these plain field writes has
		// no effect.
		EnemyData.PoisonDur = 5;
		EnemyData.PoisonDamage = 4;

		EnemyType.Add(EnemyData);

		#endregion

		#region EnemyType 10 - Draker

		EnemyData = new EnemyData();
		EnemyData.type = 10;
		EnemyData.FamilyType = 15;
		EnemyData.Name = "Draker";
		EnemyData.Class = Consts.ENEMY.ENEMY_CLASS.NORMAL;
		EnemyData.Distribution = 8;
		EnemyData.SizeX = 2;
		EnemyData.SizeY = 1;

		EnemyData.JailIfSpawnInJail = true;

		EnemyData.soundFireMax = 0.3f;
		// Raises the fire sound distance from the default 8 to 10.
		EnemyData.soundFireMaxDist = 10f;

		EnemyData.soundDeathMaxVol = 0.4f;

		EnemyData.PlayerAttractionZoneRadius = 8;
		EnemyData.PlayerAttackZoneRadius = 8;
		EnemyData.Static = false;
		EnemyData.StaticHanging = false;
		EnemyData.HitBoxSize = new Vector2(1.1f, 0.52f);
		// Two-wide footprint: x = 0.5, and y = -(1-0.52)/2 = -0.24.
		EnemyData.CalcHitBoxOffset();
		EnemyData.DontSpawnDuringBossFight = true;
		EnemyData.StartState = Consts.ENEMY.ENEMY_STATE.WALK_L;

		//State info
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.IDLE_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.IDLE_L] = 0.11f;

		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.WALK_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.WALK_L] = 0.08f;
		EnemyData.StateSpeedMin[Consts.ENEMY.ENEMY_STATE.WALK_L] = 1.5f;
		EnemyData.StateSpeedMax[Consts.ENEMY.ENEMY_STATE.WALK_L] = 1.7f;

		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.ATTACK_GROUND] = true;
		EnemyData.StateSpeedMin[Consts.ENEMY.ENEMY_STATE.ATTACK_GROUND] = 10;
		EnemyData.StateSpeedMax[Consts.ENEMY.ENEMY_STATE.ATTACK_GROUND] = 10;

		EnemyData.SpawnChance = 5;
		EnemyData.SpawnHealth = 200;
		EnemyData.SpawnRateLevel = 1;

		EnemyData.DamageAmt = 10;
		EnemyData.DamageAmtProjectile = 15;

		EnemyData.ProjectileFirePoints = new[]
		{
			new Vector2(-0.4f, 0.0f ),			//Projectile 0
			new Vector2(0.4f, 0.0f )			//Projectile 1
		};

		EnemyData.CanEnterLiquid = true;
		EnemyData.KnockBackAmt = 6.0f;

		EnemyData.OnBlocks = Consts.ENEMY.ON_BLOCK_ID.NORMAL_GROUND;
		EnemyData.flameDamage = 80f;

		EnemyData.ThreatLevel = 2;

		EnemyData.Description = "Large creature, lays eggs that shoot out explosive seeds";

		EnemyType.Add(EnemyData);

		#endregion

		#region EnemyType 11 - Creeble

		EnemyData = new EnemyData();
		EnemyData.type = 11;
		EnemyData.FamilyType = 4;
		EnemyData.Name = "Creeble";
		EnemyData.Class = Consts.ENEMY.ENEMY_CLASS.NORMAL;
		EnemyData.Distribution = 4;
		EnemyData.SizeX = 1;
		EnemyData.SizeY = 1;

		EnemyData.soundEvent0MaxVol = 0.5f;
		EnemyData.soundEvent1MaxVol = 0.8f;

		EnemyData.PlayerAttractionZoneRadius = 5;
		EnemyData.PlayerAttackZoneRadius = 3;
		EnemyData.Static = false;
		EnemyData.StaticHanging = false;
		EnemyData.OnBlockFacePlayer = true;
		// This region has zero box width and no CalcHitBoxOffset call, so HitBoxOffset keeps its
		// default (0, 0). The call would also give (0, 0) here, because the centred branch on a 1
		// by 1 footprint yields 0 on both axes. Wallstar, Greeble, Beeble, Heeble, Lilliac and
		// Murderia follow the same pattern.
		EnemyData.HitBoxSize = new Vector2(0f, 0.35f);
		EnemyData.HitBoxAlignCenterY = true;
		EnemyData.DontSpawnDuringBossFight = false;
		EnemyData.StartState = Consts.ENEMY.ENEMY_STATE.CRAWL_L;

		//State info
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.IDLE_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.IDLE_L] = 0.06f;

		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.CRAWL_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.CRAWL_L] = 0.06f;
		// Crawl speed ranges from 1 to 3; Greeble, Beeble and Heeble use the same range.
		EnemyData.StateSpeedMin[Consts.ENEMY.ENEMY_STATE.CRAWL_L] = 1;
		EnemyData.StateSpeedMax[Consts.ENEMY.ENEMY_STATE.CRAWL_L] = 3;

		EnemyData.SpawnChance = 5;
		EnemyData.SpawnHealth = 50;
		EnemyData.SpawnRateLevel = 0;

		EnemyData.DamageAmt = 3;
		EnemyData.DamageAmtProjectile = 0;

		EnemyData.CanEnterLiquid = true;
		EnemyData.KnockBackAmt = 5.0f;

		// Limits placement to the SOFT_GROUND_CORPSE_FLESH_GILDED block set, which Wallstar and
		// Greeble share.
		EnemyData.OnBlocks = Consts.ENEMY.ON_BLOCK_ID.SOFT_GROUND_CORPSE_FLESH_GILDED;
		EnemyData.flameDamage = 100f;

		EnemyData.ThreatLevel = 0;

		EnemyData.Description = "Crawls across soft bedrock, spins webs";

		EnemyType.Add(EnemyData);

		#endregion

		#region EnemyType 12 - Octidon

		EnemyData = new EnemyData();
		EnemyData.type = 12;
		EnemyData.FamilyType = 5;
		EnemyData.Name = "Octidon";
		EnemyData.Class = Consts.ENEMY.ENEMY_CLASS.NORMAL;
		EnemyData.Distribution = 2;
		EnemyData.SizeX = 1;
		EnemyData.SizeY = 1;

		EnemyData.soundEvent0MaxVol = 0.3f;

		EnemyData.PlayerAttractionZoneRadius = 6;
		EnemyData.PlayerAttackZoneRadius = 4;
		EnemyData.Static = false;
		EnemyData.StaticHanging = false;
		EnemyData.HitBoxSize = new Vector2(0.35f, 0.5f);
		EnemyData.CalcHitBoxOffset();
		EnemyData.DontIdle = true;
		EnemyData.DontSpawnDuringBossFight = true;
		EnemyData.StartState = Consts.ENEMY.ENEMY_STATE.IDLE_L;

		//State info
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.IDLE_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.IDLE_L] = 0.12f;

		// Replaces the IDLE_L start state set above, as in Damidon.
		EnemyData.StartState = Consts.ENEMY.ENEMY_STATE.WALK_L;
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.WALK_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.WALK_L] = 0.04f;
		EnemyData.StateSpeedMin[Consts.ENEMY.ENEMY_STATE.WALK_L] = 1.8f;
		EnemyData.StateSpeedMax[Consts.ENEMY.ENEMY_STATE.WALK_L] = 2.2f;

		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.ATTACK_GROUND] = true;
		EnemyData.StateSpeedMin[Consts.ENEMY.ENEMY_STATE.ATTACK_GROUND] = 16;
		// The ATTACK_GROUND speed is fixed at 16 by equal bounds; Buton uses the same value.
		EnemyData.StateSpeedMax[Consts.ENEMY.ENEMY_STATE.ATTACK_GROUND] = 16;

		EnemyData.SpawnChance = 5;
		EnemyData.SpawnHealth = 75;
		EnemyData.SpawnRateLevel = 2;

		EnemyData.DamageAmt = 6;
		EnemyData.DamageAmtProjectile = 9;

		EnemyData.ProjectileType = Consts.PROJECTILE.TYPE.TYPE_BOMBER_BALLS;
		EnemyData.ProjectileSubType = 0;
		EnemyData.ProjectileFirePoints = new[]
		{
			new Vector2(-0.14f, 0.07f ),			//Projectile 0
			new Vector2(0.0f, 0.23f ),				//Projectile 1
			new Vector2(0.14f, 0.08f )				//Projectile 2
		};

		EnemyData.CanEnterLiquid = true;
		EnemyData.KnockBackAmt = 7.0f;

		EnemyData.OnBlocks = Consts.ENEMY.ON_BLOCK_ID.NORMAL_GROUND;

		// A value of 37.5 gives a flame modifier of 0.375.
		EnemyData.flameDamage = 37.5f;
		// One of the four entries with liquidDamgeTaken set.
		EnemyData.liquidDamgeTaken = 25f;

		EnemyData.ThreatLevel = 2;

		EnemyData.Description = "Fast, fires projectiles, jumps 3 blocks high";

		EnemyType.Add(EnemyData);

		#endregion

		#region EnemyType 13 - Gorra

		EnemyData = new EnemyData();
		EnemyData.type = 13;
		EnemyData.FamilyType = 2;
		EnemyData.Name = "Gorra";
		EnemyData.Class = Consts.ENEMY.ENEMY_CLASS.NORMAL;
		EnemyData.Distribution = 2;
		EnemyData.soundFireMax = 0.3f;
		EnemyData.SizeX = 1;
		EnemyData.SizeY = 1;

		EnemyData.soundEvent0MaxVol = 0.1f;

		// An attraction radius of 9 is the largest in the table.
		EnemyData.PlayerAttractionZoneRadius = 9;
		EnemyData.PlayerAttackZoneRadius = 6;
		EnemyData.Static = false;
		EnemyData.StaticHanging = false;
		EnemyData.HitBoxSize = new Vector2(0.6f, 0.47f);
		// Standing branch: y = -(1-0.47)/2 = -0.265, the same result as Arrog.
		EnemyData.CalcHitBoxOffset();
		EnemyData.DontSpawnDuringBossFight = true;
		EnemyData.StartState = Consts.ENEMY.ENEMY_STATE.WALK_L;

		//State info
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.IDLE_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.IDLE_L] = 0.06f;

		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.WALK_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.WALK_L] = 0.08f;
		EnemyData.StateSpeedMin[Consts.ENEMY.ENEMY_STATE.WALK_L] = 0.9f;
		EnemyData.StateSpeedMax[Consts.ENEMY.ENEMY_STATE.WALK_L] = 1.3f;

		EnemyData.SpawnChance = 5;
		EnemyData.SpawnHealth = 300;
		EnemyData.SpawnRateLevel = 1;

		EnemyData.DamageAmt = 28;
		EnemyData.DamageAmtProjectile = 11;

		EnemyData.ProjectileType = Consts.PROJECTILE.TYPE.TYPE_DIPPERS;
		EnemyData.ProjectileSubType = 1;
		EnemyData.ProjectileFirePoints = new[]
		{
			new Vector2(-0.27f, -0.09f ),			//Projectile 0
			new Vector2(-0.16f, 0.07f ),			//Projectile 1
			new Vector2(0.0f, 0.181f ),				//Projectile 2
			new Vector2(0.16f, 0.07f ),				//Projectile 3
			new Vector2(0.27f, -0.09f )				//Projectile 4
		};

		EnemyData.CanEnterLiquid = true;
		EnemyData.KnockBackAmt = 8.0f;

		EnemyData.OnBlocks = Consts.ENEMY.ON_BLOCK_ID.NORMAL_GROUND;

		EnemyData.flameDamage = 30f;
		EnemyData.liquidDamgeTaken = 60f;

		EnemyData.ThreatLevel = 2;

		EnemyData.Description = "Slow, fires projectiles, hard to kill but can't jump";

		EnemyType.Add(EnemyData);

		#endregion

		#region EnemyType 14 - Elytron

		EnemyData = new EnemyData();
		EnemyData.type = 14;
		EnemyData.FamilyType = 0;
		EnemyData.Name = "Elytron";
		EnemyData.Class = Consts.ENEMY.ENEMY_CLASS.NORMAL;
		EnemyData.Distribution = 8;
		EnemyData.SizeX = 1;
		EnemyData.SizeY = 1;

		EnemyData.soundDeathMaxVol = 0.25f;

		EnemyData.PlayerAttractionZoneRadius = 6;
		EnemyData.PlayerAttackZoneRadius = 4;
		EnemyData.Static = false;
		EnemyData.StaticHanging = false;
		EnemyData.HitBoxSize = new Vector2(0.3f, 0.18f);
		// Standing branch with a 0.18-tall box: y = -(1-0.18)/2 = -0.41.
		EnemyData.CalcHitBoxOffset();
		EnemyData.DontSpawnDuringBossFight = true;
		EnemyData.StartState = Consts.ENEMY.ENEMY_STATE.WALK_L;

		//State info
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.IDLE_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.IDLE_L] = 0.06f;

		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.WALK_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.WALK_L] = 0.06f;
		EnemyData.StateSpeedMin[Consts.ENEMY.ENEMY_STATE.WALK_L] = 2.0f;
		EnemyData.StateSpeedMax[Consts.ENEMY.ENEMY_STATE.WALK_L] = 2.6f;
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.ATTACK_GROUND] = true;
		EnemyData.StateSpeedMin[Consts.ENEMY.ENEMY_STATE.ATTACK_GROUND] = 10;
		EnemyData.StateSpeedMax[Consts.ENEMY.ENEMY_STATE.ATTACK_GROUND] = 10;

		EnemyData.SpawnChance = 5;
		EnemyData.SpawnHealth = 75;
		EnemyData.SpawnRateLevel = 0;

		EnemyData.DamageAmt = 5;
		EnemyData.DamageAmtProjectile = 0;

		EnemyData.CanEnterLiquid = true;
		EnemyData.KnockBackAmt = 3.0f;

		EnemyData.OnBlocks = Consts.ENEMY.ON_BLOCK_ID.NORMAL_GROUND;
		// A value of 150 gives a flame modifier of 1.5.
		EnemyData.flameDamage = 150f;

		EnemyData.ThreatLevel = 0;

		EnemyData.InfrontOfPlayer = true;

		EnemyData.Description = "Small beetle, very fast and annoying";

		EnemyType.Add(EnemyData);

		#endregion

		#region EnemyType 15 - Kator

		EnemyData = new EnemyData();
		EnemyData.type = 15;
		EnemyData.FamilyType = 0;
		EnemyData.Name = "Kator";
		EnemyData.Class = Consts.ENEMY.ENEMY_CLASS.NORMAL;
		EnemyData.Distribution = 2;
		EnemyData.SizeX = 2;
		EnemyData.SizeY = 1;

		EnemyData.JailIfSpawnInJail = true;

		EnemyData.soundAmbientMaxVol = 0.3f;
		EnemyData.soundDeathMaxVol = 0.1f;
		EnemyData.soundEvent0MaxVol = 0.9f;
		// Raises both event sound distances from the default 8 to 10.
		EnemyData.soundEvent0MaxDist = 10f;

		EnemyData.soundEvent1MaxVol = 0.3f;
		EnemyData.soundEvent1MaxDist = 10f;

		EnemyData.PlayerAttractionZoneRadius = 8;
		EnemyData.PlayerAttackZoneRadius = 6;
		EnemyData.Static = false;
		EnemyData.StaticHanging = false;
		EnemyData.HitBoxSize = new Vector2(1.3f, 0.33f);
		// Two-wide footprint: x = 0.5, and y = -(1-0.33)/2 = -0.335.
		EnemyData.CalcHitBoxOffset();
		EnemyData.DontSpawnDuringBossFight = true;
		EnemyData.StartState = Consts.ENEMY.ENEMY_STATE.WALK_L;

		//State info
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.IDLE_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.IDLE_L] = 0.2f;

		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.WALK_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.WALK_L] = 0.08f;
		EnemyData.StateSpeedMin[Consts.ENEMY.ENEMY_STATE.WALK_L] = 0.6f;
		EnemyData.StateSpeedMax[Consts.ENEMY.ENEMY_STATE.WALK_L] = 0.8f;

		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.ROLL_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.ROLL_L] = 0.04f;
		// The roll bounds are ten times the walk bounds (0.6 gives 6, 0.8 gives 8), so they must
		// come after the walk lines.
		EnemyData.StateSpeedMin[Consts.ENEMY.ENEMY_STATE.ROLL_L] = EnemyData.StateSpeedMin[Consts.ENEMY.ENEMY_STATE.WALK_L] * 10;
		EnemyData.StateSpeedMax[Consts.ENEMY.ENEMY_STATE.ROLL_L] = EnemyData.StateSpeedMax[Consts.ENEMY.ENEMY_STATE.WALK_L] * 10;

		EnemyData.SpawnChance = 5;
		// A base of 400 is the highest SpawnHealth in the table, before difficulty scaling.
		EnemyData.SpawnHealth = 400;
		EnemyData.SpawnRateLevel = 1;

		EnemyData.DamageAmt = 35;
		EnemyData.DamageAmtProjectile = 0;

		EnemyData.SpecialEffectType = 1;
		EnemyData.DamageSpecialEffectMultipler = 1.5f;
		EnemyData.DamageSpecialEffectKnockbackMultipler = 1.5f;

		EnemyData.CanEnterLiquid = true;
		EnemyData.KnockBackAmt = 9.0f;

		EnemyData.OnBlocks = Consts.ENEMY.ON_BLOCK_ID.NORMAL_GROUND;
		EnemyData.flameDamage = 40f;
		// A liquidDamgeTaken of 100 is the highest of the four entries that set it.
		EnemyData.liquidDamgeTaken = 100f;

		EnemyData.ThreatLevel = 2;

		EnemyData.Description = "Slow lizard that can roll and smash at speed";

		EnemyType.Add(EnemyData);

		#endregion

		#region EnemyType 16 - Wallstar

		EnemyData = new EnemyData();
		EnemyData.type = 16;
		EnemyData.FamilyType = 6;
		EnemyData.Name = "Wallstar";
		EnemyData.Class = Consts.ENEMY.ENEMY_CLASS.NORMAL;
		EnemyData.Distribution = 2;
		EnemyData.SizeX = 1;
		EnemyData.SizeY = 1;

		EnemyData.soundDeathMaxVol = 0.3f;

		EnemyData.PlayerAttractionZoneRadius = 5;
		EnemyData.PlayerAttackZoneRadius = 3;
		EnemyData.Static = false;
		EnemyData.StaticHanging = false;
		EnemyData.HitBoxSize = new Vector2(0.0f, 0.35f);
		EnemyData.HitBoxAlignCenterY = true;
		EnemyData.DontSpawnDuringBossFight = false;
		EnemyData.StartState = Consts.ENEMY.ENEMY_STATE.CRAWL_L;

		//State info
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.CRAWL_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.CRAWL_L] = 0.07f;
		EnemyData.StateSpeedMin[Consts.ENEMY.ENEMY_STATE.CRAWL_L] = 0.5f;
		EnemyData.StateSpeedMax[Consts.ENEMY.ENEMY_STATE.CRAWL_L] = 0.7f;

		EnemyData.SpawnChance = 5;
		EnemyData.SpawnHealth = 75;
		EnemyData.SpawnRateLevel = 1;

		// No contact damage, only projectile damage; Lilliac and Murderia also use 0 contact
		// damage.
		EnemyData.DamageAmt = 0;
		EnemyData.DamageAmtProjectile = 5;

		EnemyData.ProjectileType = Consts.PROJECTILE.TYPE.TYPE_FIRE_CRAWLERS;
		EnemyData.ProjectileSubType = 3;
		// Two fire points, both at the origin.
		EnemyData.ProjectileFirePoints = new[]
		{
			new Vector2(0.0f, 0.0f ),			//Projectile 0
			new Vector2(0.0f, 0.0f )			//Projectile 1
		};

		EnemyData.CanEnterLiquid = true;
		EnemyData.KnockBackAmt = 0.0f;

		EnemyData.OnBlocks = Consts.ENEMY.ON_BLOCK_ID.SOFT_GROUND_CORPSE_FLESH_GILDED;
		EnemyData.flameDamage = 75f;

		EnemyData.ThreatLevel = 1;

		EnemyData.Description = "Crawls across soft bedrock, emits burning projectiles";
		// The only entry that sets heat values.
		EnemyData.HeatDur = 4;
		EnemyData.HeatDamage = 2;

		EnemyType.Add(EnemyData);

		#endregion

		#region EnemyType 17 - Greeble

		EnemyData = new EnemyData();
		EnemyData.type = 17;
		EnemyData.FamilyType = 4;
		EnemyData.Name = "Greeble";
		EnemyData.Class = Consts.ENEMY.ENEMY_CLASS.NORMAL;
		EnemyData.Distribution = 2;
		EnemyData.SizeX = 1;
		EnemyData.SizeY = 1;

		EnemyData.soundEvent0MaxVol = 0.5f;
		EnemyData.soundEvent1MaxVol = 0.8f;

		EnemyData.PlayerAttractionZoneRadius = 5;
		EnemyData.PlayerAttackZoneRadius = 3;
		EnemyData.Static = false;
		EnemyData.StaticHanging = false;
		EnemyData.OnBlockFacePlayer = true;
		// Same zero-width, centred layout as Creeble, so HitBoxOffset stays (0, 0).
		EnemyData.HitBoxSize = new Vector2(0.0f, 0.39f);
		EnemyData.HitBoxAlignCenterY = true;
		EnemyData.DontSpawnDuringBossFight = false;
		EnemyData.StartState = Consts.ENEMY.ENEMY_STATE.CRAWL_L;

		//State info
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.IDLE_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.IDLE_L] = 0.06f;

		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.CRAWL_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.CRAWL_L] = 0.06f;
		EnemyData.StateSpeedMin[Consts.ENEMY.ENEMY_STATE.CRAWL_L] = 1;
		EnemyData.StateSpeedMax[Consts.ENEMY.ENEMY_STATE.CRAWL_L] = 3;

		EnemyData.SpawnChance = 5;
		EnemyData.SpawnHealth = 75;
		EnemyData.SpawnRateLevel = 0;

		EnemyData.DamageAmt = 4;
		EnemyData.DamageAmtProjectile = 0;

		EnemyData.CanEnterLiquid = true;
		EnemyData.KnockBackAmt = 5.0f;

		EnemyData.OnBlocks = Consts.ENEMY.ON_BLOCK_ID.SOFT_GROUND_CORPSE_FLESH_GILDED;
		// A value of 60 gives a flame modifier of 0.6.
		EnemyData.flameDamage = 60f;

		EnemyData.ThreatLevel = 0;

		EnemyData.Description = "Crawls across soft bedrock, spins webs, somewhat heat resistant";

		EnemyType.Add(EnemyData);

		#endregion

		#region EnemyType 18 - Fanor

		EnemyData = new EnemyData();
		EnemyData.type = 18;
		EnemyData.FamilyType = 0;
		EnemyData.Name = "Fanor";
		EnemyData.Class = Consts.ENEMY.ENEMY_CLASS.NORMAL;
		EnemyData.Distribution = 2;
		EnemyData.SizeX = 1;
		EnemyData.SizeY = 1;

		EnemyData.soundDeathMaxVol = 0.5f;
		EnemyData.soundEvent0MaxVol = 0.3f;

		EnemyData.PlayerAttractionZoneRadius = 4;
		EnemyData.PlayerAttackZoneRadius = 3;
		EnemyData.Static = false;
		EnemyData.StaticHanging = false;
		EnemyData.HitBoxSize = new Vector2(0.390625f, 0.390625f);
		EnemyData.HitBoxAlignCenterY = true;
		// Same box and branch as Growly, giving an offset of (0, 0).
		EnemyData.CalcHitBoxOffset();
		EnemyData.DontSpawnDuringBossFight = false;
		EnemyData.StartState = Consts.ENEMY.ENEMY_STATE.FLY_L;

		//State info
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.FLY_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.FLY_L] = 0.06f;
		EnemyData.StateSpeedMin[Consts.ENEMY.ENEMY_STATE.FLY_L] = 2.6f;
		EnemyData.StateSpeedMax[Consts.ENEMY.ENEMY_STATE.FLY_L] = 3.1f;

		EnemyData.SpawnChance = 5;
		EnemyData.SpawnHealth = 75;
		EnemyData.SpawnRateLevel = 0;

		EnemyData.DamageAmt = 2;
		EnemyData.DamageAmtProjectile = 0;

		EnemyData.CanEnterLiquid = false;
		EnemyData.KnockBackAmt = 0.0f;

		EnemyData.OnBlocks = Consts.ENEMY.ON_BLOCK_ID.NORMAL_GROUND;
		EnemyData.flameDamage = 150f;

		EnemyData.ThreatLevel = 0;

		EnemyData.InfrontOfPlayer = true;

		EnemyData.Description = "Small, flying creature that gives a nasty bite";

		EnemyType.Add(EnemyData);

		#endregion
		
		#region EnemyType 19 - Monodon

		EnemyData = new EnemyData();
		EnemyData.type = 19;
		EnemyData.FamilyType = 0;
		EnemyData.Name = "Monodon";
		EnemyData.Class = Consts.ENEMY.ENEMY_CLASS.NORMAL;
		EnemyData.Distribution = 2;
		EnemyData.SizeX = 1;
		EnemyData.SizeY = 1;

		EnemyData.soundAmbientMaxVol = 0.4f;

		EnemyData.PlayerAttractionZoneRadius = 7;
		EnemyData.PlayerAttackZoneRadius = 3;
		EnemyData.Static = false;
		EnemyData.StaticHanging = false;
		EnemyData.HitBoxSize = new Vector2(0.28f, 0.48f);
		// Standing branch: y = -(1-0.48)/2 = -0.26.
		EnemyData.CalcHitBoxOffset();
		EnemyData.DontSpawnDuringBossFight = false;
		EnemyData.StartState = Consts.ENEMY.ENEMY_STATE.WALK_L;

		//State info
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.IDLE_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.IDLE_L] = 0.06f;

		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.WALK_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.WALK_L] = 0.12f;
		EnemyData.StateSpeedMin[Consts.ENEMY.ENEMY_STATE.WALK_L] = 1.0f;
		EnemyData.StateSpeedMax[Consts.ENEMY.ENEMY_STATE.WALK_L] = 1.5f;

		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.ATTACK_GROUND] = true;
		EnemyData.StateSpeedMin[Consts.ENEMY.ENEMY_STATE.ATTACK_GROUND] = 10;
		EnemyData.StateSpeedMax[Consts.ENEMY.ENEMY_STATE.ATTACK_GROUND] = 10;
		// EXPLODE_L is enabled next to ATTACK_GROUND, with an animation speed only.
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.EXPLODE_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.EXPLODE_L] = 0.083f;


		EnemyData.SpawnChance = 5;
		EnemyData.SpawnHealth = 120;
		EnemyData.SpawnRateLevel = 0;

		EnemyData.DamageAmt = 10;
		EnemyData.DamageAmtProjectile = 5;

		EnemyData.CanEnterLiquid = true;
		EnemyData.KnockBackAmt = 5.0f;

		EnemyData.OnBlocks = Consts.ENEMY.ON_BLOCK_ID.NORMAL_GROUND;
		EnemyData.flameDamage = 30f;

		EnemyData.ThreatLevel = 1;

		EnemyData.Description = "Mostly spawns during quakes, excretes burning steam. Jumps 1 block";

		EnemyType.Add(EnemyData);

		#endregion

		#region EnemyType 20 - Guld

		EnemyData = new EnemyData();
		EnemyData.type = 20;
		EnemyData.FamilyType = 2;
		EnemyData.Name = "Guld";
		EnemyData.Class = Consts.ENEMY.ENEMY_CLASS.NORMAL;
		EnemyData.Distribution = 2;
		EnemyData.soundFireMax = 0.3f;
		EnemyData.SizeX = 1;
		EnemyData.SizeY = 1;

		EnemyData.soundDeathMaxVol = 0.3f;
		EnemyData.soundEvent0MaxVol = 0.1f;

		EnemyData.PlayerAttractionZoneRadius = 7;
		EnemyData.PlayerAttackZoneRadius = 4;
		EnemyData.Static = false;
		EnemyData.StaticHanging = false;
		EnemyData.HitBoxSize = new Vector2(0.6f, 0.4f);
		// Standing branch: y = -(1-0.4)/2 = -0.3.
		EnemyData.CalcHitBoxOffset();
		EnemyData.DontSpawnDuringBossFight = true;
		EnemyData.StartState = Consts.ENEMY.ENEMY_STATE.WALK_L;

		//State info
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.IDLE_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.IDLE_L] = 0.06f;

		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.WALK_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.WALK_L] = 0.12f;
		EnemyData.StateSpeedMin[Consts.ENEMY.ENEMY_STATE.WALK_L] = 0.9f;
		EnemyData.StateSpeedMax[Consts.ENEMY.ENEMY_STATE.WALK_L] = 1.3f;

		EnemyData.SpawnChance = 5;
		EnemyData.SpawnHealth = 200;
		EnemyData.SpawnRateLevel = 2;

		EnemyData.DamageAmt = 20;
		EnemyData.DamageAmtProjectile = 20;

		EnemyData.ProjectileFirePoints = new[]
		{
			new Vector2(-0.22f, -0.04f ),
			new Vector2(0.22f, -0.04f )
		};

		EnemyData.CanEnterLiquid = true;
		EnemyData.KnockBackAmt = 5.0f;

		EnemyData.OnBlocks = Consts.ENEMY.ON_BLOCK_ID.NORMAL_GROUND;

		EnemyData.flameDamage = 32f;
		EnemyData.liquidDamgeTaken = 50f;

		EnemyData.ThreatLevel = 2;

		EnemyData.Description = "Heat resistant, drops bombs, can't jump";

		EnemyType.Add(EnemyData);

		#endregion

		#region EnemyType 21 - Buton

		EnemyData = new EnemyData();
		EnemyData.type = 21;
		EnemyData.FamilyType = 0;
		EnemyData.Name = "Buton";
		EnemyData.Class = Consts.ENEMY.ENEMY_CLASS.NORMAL;
		EnemyData.Distribution = 8;
		EnemyData.SizeX = 1;
		EnemyData.SizeY = 1;

		EnemyData.soundDeathMaxVol = 0.4f;

		EnemyData.PlayerAttractionZoneRadius = 5;
		EnemyData.PlayerAttackZoneRadius = 3;
		EnemyData.Static = false;
		EnemyData.StaticHanging = false;
		EnemyData.HitBoxSize = new Vector2(0.7f, 0.55f);
		// Standing branch: y = -(1-0.55)/2 = -0.225.
		EnemyData.CalcHitBoxOffset();
		EnemyData.DontSpawnDuringBossFight = true;
		EnemyData.StartState = Consts.ENEMY.ENEMY_STATE.WALK_L;

		//State info
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.IDLE_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.IDLE_L] = 0.06f;

		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.WALK_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.WALK_L] = 0.06f;
		EnemyData.StateSpeedMin[Consts.ENEMY.ENEMY_STATE.WALK_L] = 1.8f;
		EnemyData.StateSpeedMax[Consts.ENEMY.ENEMY_STATE.WALK_L] = 2.0f;
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.ATTACK_GROUND] = true;
		// The ATTACK_GROUND speed is fixed at 16 by equal bounds.
		EnemyData.StateSpeedMin[Consts.ENEMY.ENEMY_STATE.ATTACK_GROUND] = 16;
		EnemyData.StateSpeedMax[Consts.ENEMY.ENEMY_STATE.ATTACK_GROUND] = 16;

		EnemyData.SpawnChance = 5;
		EnemyData.SpawnHealth = 100;
		EnemyData.SpawnRateLevel = 0;

		EnemyData.DamageAmt = 5;
		EnemyData.DamageAmtProjectile = 0;

		EnemyData.CanEnterLiquid = true;
		EnemyData.KnockBackAmt = 5.0f;

		EnemyData.OnBlocks = Consts.ENEMY.ON_BLOCK_ID.NORMAL_GROUND;
		EnemyData.flameDamage = 50f;

		EnemyData.ThreatLevel = 0;

		EnemyData.Description = "Fast and can jump 3 tiles";

		EnemyType.Add(EnemyData);

		#endregion

		#region EnemyType 22 - Hatcap

		EnemyData = new EnemyData();
		EnemyData.type = 22;
		EnemyData.FamilyType = 3;
		EnemyData.Name = "Hatcap";
		EnemyData.Class = Consts.ENEMY.ENEMY_CLASS.NORMAL;
		EnemyData.Distribution = 8;
		EnemyData.SizeX = 1;
		EnemyData.SizeY = 1;

		EnemyData.PlayerAttractionZoneRadius = 3;
		EnemyData.PlayerAttackZoneRadius = 6;
		EnemyData.Static = true;
		EnemyData.StaticHanging = true;
		EnemyData.HitBoxSize = new Vector2(0.65f, 0.45f);
		// Hanging branch: y = (1-0.45)/2 - 0.02 = 0.255.
		EnemyData.CalcHitBoxOffset();
		EnemyData.DontSpawnDuringBossFight = false;
		EnemyData.StartState = Consts.ENEMY.ENEMY_STATE.IDLE_L;

		//State info
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.IDLE_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.IDLE_L] = 0.12f;

		EnemyData.SpawnChance = 5;
		EnemyData.SpawnHealth = 150;
		EnemyData.SpawnRateLevel = 1;

		EnemyData.DamageAmt = 15;
		EnemyData.DamageAmtProjectile = 15;

		EnemyData.ProjectileType = Consts.PROJECTILE.TYPE.TYPE_FLINGERS;
		EnemyData.ProjectileSubType = 1;
		EnemyData.ProjectileFirePoints = new[]
		{
			new Vector2(-0.21f, 0.23f ),			//Projectile 0
			new Vector2(0.0f, -0.34f ),						//Projectile 1
			new Vector2(0.18f, 0.0f )			//Projectile 2
		};

		EnemyData.CanEnterLiquid = true;
		EnemyData.KnockBackAmt = 7.0f;

		EnemyData.OnBlocks = Consts.ENEMY.ON_BLOCK_ID.NORMAL_GROUND;
		EnemyData.flameDamage = 50f;

		EnemyData.ThreatLevel = 1;

		EnemyData.Description = "Static, drops poisonous spores";

		EnemyType.Add(EnemyData);

		#endregion

		#region EnemyType 23 - Gooaline

		EnemyData = new EnemyData();
		EnemyData.type = 23;
		EnemyData.FamilyType = 1;
		EnemyData.Name = "Gooaline";
		EnemyData.Class = Consts.ENEMY.ENEMY_CLASS.NORMAL;
		EnemyData.Distribution = 8;
		EnemyData.SizeX = 1;
		EnemyData.SizeY = 1;

		EnemyData.PlayerAttractionZoneRadius = 3;
		EnemyData.PlayerAttackZoneRadius = 3;
		EnemyData.Static = true;
		EnemyData.StaticHanging = false;
		EnemyData.HitBoxSize = new Vector2(0.37f, 0.37f);
		// Standing branch: y = -(1-0.37)/2 = -0.315.
		EnemyData.CalcHitBoxOffset();
		EnemyData.DontSpawnDuringBossFight = false;
		EnemyData.StartState = Consts.ENEMY.ENEMY_STATE.IDLE_L;

		//State info
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.IDLE_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.IDLE_L] = 0.2f;

		EnemyData.SpawnChance = 5;
		EnemyData.SpawnHealth = 100;
		EnemyData.SpawnRateLevel = 2;

		EnemyData.DamageAmt = 5;
		EnemyData.DamageAmtProjectile = 15;

		EnemyData.ProjectileType = Consts.PROJECTILE.TYPE.TYPE_SHROOM_RELEASE;
		EnemyData.ProjectileSubType = 1;
		EnemyData.ProjectileFirePoints = new[]
		{
			new Vector2(0.0f, 0.0f )			//Projectile 0
		};

		EnemyData.CanEnterLiquid = true;
		EnemyData.KnockBackAmt = 6.0f;

		EnemyData.OnBlocks = Consts.ENEMY.ON_BLOCK_ID.NORMAL_GROUND;
		EnemyData.flameDamage = 87.5f;

		EnemyData.ThreatLevel = 1;

		EnemyData.Description = "Static, releases toxic gas";
		// A shorter, weaker poison than Riverine's (5 seconds, 4 damage).
		EnemyData.PoisonDur = 2;
		EnemyData.PoisonDamage = 2;

		EnemyType.Add(EnemyData);

		#endregion

		#region EnemyType 24 - Nibbler

		EnemyData = new EnemyData();
		EnemyData.type = 24;
		EnemyData.FamilyType = 9;
		EnemyData.Name = "Nibbler";
		EnemyData.Class = Consts.ENEMY.ENEMY_CLASS.NORMAL;
		EnemyData.Distribution = 8;
		EnemyData.SizeX = 1;
		EnemyData.SizeY = 1;

		EnemyData.soundFireMax = 0.6f;

		EnemyData.PlayerAttractionZoneRadius = 5;
		EnemyData.PlayerAttackZoneRadius = 5;
		EnemyData.Static = false;
		EnemyData.StaticHanging = false;
		EnemyData.HitBoxSize = new Vector2(0.3f, 0.2f);
		EnemyData.HitBoxAlignCenterY = true;
		// Centred branch on a 1 by 1 footprint, giving an offset of (0, 0).
		EnemyData.CalcHitBoxOffset();
		EnemyData.DontSpawnDuringBossFight = false;
		EnemyData.StartState = Consts.ENEMY.ENEMY_STATE.FLY_L;

		//State info
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.FLY_L] = true;
		// An animation speed of 0.015 is the smallest value in the table, and Phantus uses it for
		// FLY_L too.
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.FLY_L] = 0.015f;
		EnemyData.StateSpeedMin[Consts.ENEMY.ENEMY_STATE.FLY_L] = 2.3f;
		EnemyData.StateSpeedMax[Consts.ENEMY.ENEMY_STATE.FLY_L] = 2.7f;

		EnemyData.SpawnChance = 5;
		EnemyData.SpawnHealth = 75;
		EnemyData.SpawnRateLevel = 1;

		EnemyData.DamageAmt = 4;
		EnemyData.DamageAmtProjectile = 8;

		EnemyData.ProjectileType = Consts.PROJECTILE.TYPE.TYPE_NIBADOOS;
		EnemyData.ProjectileSubType = 0;
		EnemyData.ProjectileFirePoints = new[]
		{
			new Vector2(0.0f, -0.07f )			//Projectile 0
		};

		EnemyData.CanEnterLiquid = false;
		EnemyData.KnockBackAmt = 0.0f;

		EnemyData.OnBlocks = Consts.ENEMY.ON_BLOCK_ID.NORMAL_GROUND;
		EnemyData.flameDamage = 75f;

		EnemyData.ThreatLevel = 0;

		EnemyData.InfrontOfPlayer = true;

		EnemyData.Description = "Relentless biter that can fly, spits projectiles";

		EnemyType.Add(EnemyData);

		#endregion

		#region EnemyType 25 - Phantus

		EnemyData = new EnemyData();
		EnemyData.type = 25;
		EnemyData.FamilyType = 14;
		EnemyData.Name = "Phantus";
		EnemyData.Class = Consts.ENEMY.ENEMY_CLASS.NORMAL;
		EnemyData.Distribution = 8;
		EnemyData.SizeX = 2;
		EnemyData.SizeY = 1;

		EnemyData.JailIfSpawnInJail = true;

		EnemyData.soundEvent0MaxVol = 0.05f;

		EnemyData.soundDeathMaxVol = 0.3f;
		EnemyData.soundEvent1MaxVol = 0.3f;

		EnemyData.PlayerAttractionZoneRadius = 7;
		EnemyData.PlayerAttackZoneRadius = 5;
		EnemyData.Static = false;
		EnemyData.StaticHanging = false;
		EnemyData.HitBoxSize = new Vector2(1.0f, 0.45f);
		// HitBox2Size and HitBox2Offset are fixed values. The CalcHitBoxOffset call below derives
		// only the first box: x = 0.5 and y = -(1-0.45)/2 = -0.275.
		EnemyData.HitBox2Size = new Vector2(0.5f, 0.75f);
		EnemyData.HitBox2Offset = new Vector2(0.5f, -0.05f);

		EnemyData.CalcHitBoxOffset();
		EnemyData.DontSpawnDuringBossFight = true;
		EnemyData.StartState = Consts.ENEMY.ENEMY_STATE.WALK_L;

		//State info
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.IDLE_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.IDLE_L] = 0.2f;

		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.WALK_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.WALK_L] = 0.06f;
		EnemyData.StateSpeedMin[Consts.ENEMY.ENEMY_STATE.WALK_L] = 1.8f;
		EnemyData.StateSpeedMax[Consts.ENEMY.ENEMY_STATE.WALK_L] = 2.2f;

		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.ATTACK_GROUND] = true;
		EnemyData.StateSpeedMin[Consts.ENEMY.ENEMY_STATE.ATTACK_GROUND] = 13;
		EnemyData.StateSpeedMax[Consts.ENEMY.ENEMY_STATE.ATTACK_GROUND] = 13;

		// Enables both walking and flying; the FLY_L bounds of 4.0 to 4.4 are the highest fly
		// speeds in the table.
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.FLY_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.FLY_L] = 0.015f;
		EnemyData.StateSpeedMin[Consts.ENEMY.ENEMY_STATE.FLY_L] = 4.0f;
		EnemyData.StateSpeedMax[Consts.ENEMY.ENEMY_STATE.FLY_L] = 4.4f;

		EnemyData.SpawnChance = 5;
		EnemyData.SpawnHealth = 300;
		EnemyData.SpawnRateLevel = 2;

		EnemyData.DamageAmt = 20;
		EnemyData.DamageAmtProjectile = 25;

		EnemyData.ProjectileType = Consts.PROJECTILE.TYPE.TYPE_PHANTUS;
		EnemyData.ProjectileSubType = 0;
		EnemyData.ProjectileFirePoints = new[]
		{
			new Vector2(-0.17f, -0.39f )
		};

		// Special effect 2, with both multipliers at 1.
		EnemyData.SpecialEffectType = 2;
		EnemyData.DamageSpecialEffectMultipler = 1;
		EnemyData.DamageSpecialEffectKnockbackMultipler = 1;

		EnemyData.CanEnterLiquid = true;
		EnemyData.KnockBackAmt = 8.0f;

		EnemyData.OnBlocks = Consts.ENEMY.ON_BLOCK_ID.NORMAL_GROUND;
		EnemyData.flameDamage = 80f;

		EnemyData.ThreatLevel = 2;

		EnemyData.Description = "Can walk & fly, shoots projectiles, lives in hives";

		EnemyType.Add(EnemyData);
		#endregion

		#region EnemyType 26 - Beeble

		EnemyData = new EnemyData();
		EnemyData.type = 26;
		EnemyData.FamilyType = 4;
		EnemyData.Name = "Beeble";
		EnemyData.Class = Consts.ENEMY.ENEMY_CLASS.NORMAL;
		EnemyData.Distribution = 8;
		EnemyData.SizeX = 1;
		EnemyData.SizeY = 1;

		EnemyData.soundEvent0MaxVol = 0.5f;
		EnemyData.soundEvent1MaxVol = 0.8f;

		EnemyData.PlayerAttractionZoneRadius = 5;
		EnemyData.PlayerAttackZoneRadius = 3;
		EnemyData.Static = false;
		EnemyData.StaticHanging = false;
		EnemyData.OnBlockFacePlayer = true;
		// Same zero-width, centred layout as Creeble, so HitBoxOffset stays (0, 0).
		EnemyData.HitBoxSize = new Vector2(0.0f, 0.28f);
		EnemyData.HitBoxAlignCenterY = true;
		EnemyData.DontSpawnDuringBossFight = false;
		EnemyData.StartState = Consts.ENEMY.ENEMY_STATE.CRAWL_L;

		//State info
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.IDLE_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.IDLE_L] = 0.06f;

		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.CRAWL_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.CRAWL_L] = 0.06f;
		EnemyData.StateSpeedMin[Consts.ENEMY.ENEMY_STATE.CRAWL_L] = 1;
		EnemyData.StateSpeedMax[Consts.ENEMY.ENEMY_STATE.CRAWL_L] = 3;

		EnemyData.SpawnChance = 5;
		EnemyData.SpawnHealth = 50;
		EnemyData.SpawnRateLevel = 0;

		EnemyData.DamageAmt = 4;
		EnemyData.DamageAmtProjectile = 0;

		EnemyData.CanEnterLiquid = true;
		EnemyData.KnockBackAmt = 5.0f;

		// Limits placement to the SOFT_GROUND_FLESH_TRIP_GILDED block set, which Heeble and
		// Murderia share.
		EnemyData.OnBlocks = Consts.ENEMY.ON_BLOCK_ID.SOFT_GROUND_FLESH_TRIP_GILDED;
		EnemyData.flameDamage = 50f;

		EnemyData.ThreatLevel = 0;

		EnemyData.Description = "Crawls across all bedrock, spins toxic webs";
		EnemyData.PoisonDur = 3;
		EnemyData.PoisonDamage = 1;

		EnemyType.Add(EnemyData);

		#endregion

		#region EnemyType 27 - Heeble

		EnemyData = new EnemyData();
		EnemyData.type = 27;
		EnemyData.FamilyType = 4;
		EnemyData.Name = "Heeble";
		EnemyData.Class = Consts.ENEMY.ENEMY_CLASS.NORMAL;
		EnemyData.Distribution = 1;
		EnemyData.SizeX = 1;
		EnemyData.SizeY = 1;

		EnemyData.soundEvent0MaxVol = 0.5f;
		EnemyData.soundEvent1MaxVol = 0.8f;

		EnemyData.PlayerAttractionZoneRadius = 5;
		EnemyData.PlayerAttackZoneRadius = 3;
		EnemyData.Static = false;
		EnemyData.StaticHanging = false;
		EnemyData.OnBlockFacePlayer = true;
		EnemyData.HitBoxSize = new Vector2(0.0f, 0.35f);
		EnemyData.HitBoxAlignCenterY = true;
		EnemyData.DontSpawnDuringBossFight = false;
		EnemyData.StartState = Consts.ENEMY.ENEMY_STATE.CRAWL_L;

		//State info
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.IDLE_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.IDLE_L] = 0.06f;

		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.CRAWL_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.CRAWL_L] = 0.06f;
		EnemyData.StateSpeedMin[Consts.ENEMY.ENEMY_STATE.CRAWL_L] = 1;
		EnemyData.StateSpeedMax[Consts.ENEMY.ENEMY_STATE.CRAWL_L] = 3;

		EnemyData.SpawnChance = 5;
		EnemyData.SpawnHealth = 100;
		EnemyData.SpawnRateLevel = 0;

		EnemyData.DamageAmt = 4;
		EnemyData.DamageAmtProjectile = 0;

		EnemyData.CanEnterLiquid = true;
		EnemyData.KnockBackAmt = 5.0f;

		EnemyData.OnBlocks = Consts.ENEMY.ON_BLOCK_ID.SOFT_GROUND_FLESH_TRIP_GILDED;
		// A value of 200 gives a flame modifier of 2.0, matching Ribbet.
		EnemyData.flameDamage = 200f;

		EnemyData.ThreatLevel = 0;

		EnemyData.Description = "Crawls across all bedrock, spins ice webs";
		EnemyType.Add(EnemyData);
		#endregion

		#region EnemyType 28 - Lilliac

		EnemyData = new EnemyData();
		EnemyData.type = 28;
		EnemyData.FamilyType = 6;
		EnemyData.Name = "Lilliac";
		EnemyData.Class = Consts.ENEMY.ENEMY_CLASS.NORMAL;
		EnemyData.Distribution = 1;
		EnemyData.SizeX = 1;
		EnemyData.SizeY = 1;

		EnemyData.soundDeathMaxVol = 0.2f;

		EnemyData.PlayerAttractionZoneRadius = 5;
		EnemyData.PlayerAttackZoneRadius = 3;
		EnemyData.Static = false;
		EnemyData.StaticHanging = false;
		EnemyData.HitBoxSize = new Vector2(0.0f, 0.35f);
		EnemyData.HitBoxAlignCenterY = true;
		EnemyData.DontSpawnDuringBossFight = true;
		EnemyData.StartState = Consts.ENEMY.ENEMY_STATE.CRAWL_L;

		//State info
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.IDLE_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.IDLE_L] = 0.08f;

		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.CRAWL_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.CRAWL_L] = 0.04f;
		// A crawl speed of 0.2 to 0.4 is the slowest movement range in the table.
		EnemyData.StateSpeedMin[Consts.ENEMY.ENEMY_STATE.CRAWL_L] = 0.2f;
		EnemyData.StateSpeedMax[Consts.ENEMY.ENEMY_STATE.CRAWL_L] = 0.4f;

		EnemyData.SpawnChance = 5;
		EnemyData.SpawnHealth = 75;
		EnemyData.SpawnRateLevel = 1;

		EnemyData.DamageAmt = 0;
		EnemyData.DamageAmtProjectile = 7;

		EnemyData.ProjectileType = Consts.PROJECTILE.TYPE.TYPE_FIRE_CRAWLERS;
		EnemyData.ProjectileSubType = 1;
		// Four fire points, all at the origin.
		EnemyData.ProjectileFirePoints = new[]
		{
			new Vector2(0.0f, 0.0f ),			//Projectile 0
			new Vector2(0.0f, 0.0f ),			//Projectile 1
			new Vector2(0.0f, 0.0f ),			//Projectile 2
			new Vector2(0.0f, 0.0f )			//Projectile 3
		};

		EnemyData.CanEnterLiquid = true;
		EnemyData.KnockBackAmt = 0.0f;

		// The only entry placed on the HARD_GROUND_TRIP_GILDED block set.
		EnemyData.OnBlocks = Consts.ENEMY.ON_BLOCK_ID.HARD_GROUND_TRIP_GILDED;
		EnemyData.flameDamage = 75f;

		EnemyData.ThreatLevel = 1;

		EnemyData.Description = "Shoots projectiles, sits on hard blocks";
		EnemyType.Add(EnemyData);
		#endregion

		#region EnemyType 29 - Bagice

		EnemyData = new EnemyData();
		EnemyData.type = 29;
		EnemyData.FamilyType = 7;
		EnemyData.Name = "Bagice";
		EnemyData.Class = Consts.ENEMY.ENEMY_CLASS.NORMAL;
		EnemyData.Distribution = 1;
		EnemyData.SizeX = 1;
		EnemyData.SizeY = 1;

		EnemyData.soundDeathMaxVol = 0.4f;

		// Written as 00, which is the integer 0; both radii are 0 for this entry.
		EnemyData.PlayerAttractionZoneRadius = 00;
		EnemyData.PlayerAttackZoneRadius = 0;
		EnemyData.Static = true;
		EnemyData.StaticHanging = false;
		EnemyData.HitBoxSize = new Vector2(0.75f, 0.45f);
		// Standing branch: y = -(1-0.45)/2 = -0.275.
		EnemyData.CalcHitBoxOffset();
		EnemyData.DontSpawnDuringBossFight = true;
		EnemyData.StartState = Consts.ENEMY.ENEMY_STATE.IDLE_L;

		//State info
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.IDLE_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.IDLE_L] = 0.2f;

		// SHOW_L and EXPLODE_L are enabled with animation speeds only.
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.SHOW_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.SHOW_L] = 0.12f;

		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.EXPLODE_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.EXPLODE_L] = 0.12f;

		EnemyData.SpawnChance = 5;
		EnemyData.SpawnHealth = 150;
		EnemyData.SpawnRateLevel = 0;

		EnemyData.DamageAmt = 8;
		EnemyData.DamageAmtProjectile = 0;

		EnemyData.CanEnterLiquid = true;
		EnemyData.KnockBackAmt = 7.0f;

		EnemyData.OnBlocks = Consts.ENEMY.ON_BLOCK_ID.NORMAL_GROUND;

		// The only entry that sets the hide timings; each pair is a min/max range from 1 to 5.
		EnemyData.HideWaitIdleMin = 1.0f;
		EnemyData.HideWaitIdleMax = 5.0f;
		EnemyData.HideWaitMin = 1.0f;
		EnemyData.HideWaitMax = 5.0f;

		EnemyData.flameDamage = 150f;

		EnemyData.ThreatLevel = 1;

		EnemyData.Description = "Ice clusters that emerge from blocks";

		EnemyType.Add(EnemyData);

		#endregion

		#region EnemyType 30 - Murderia

		EnemyData = new EnemyData();
		EnemyData.type = 30;
		EnemyData.FamilyType = 6;
		EnemyData.Name = "Murderia";
		EnemyData.Class = Consts.ENEMY.ENEMY_CLASS.NORMAL;
		EnemyData.Distribution = 1;
		EnemyData.soundFireMax = 0.1f;
		EnemyData.SizeX = 1;
		EnemyData.SizeY = 1;

		EnemyData.PlayerAttractionZoneRadius = 5;
		EnemyData.PlayerAttackZoneRadius = 3;
		EnemyData.Static = false;
		EnemyData.StaticHanging = false;
		EnemyData.HitBoxSize = new Vector2(0.0f, 0.35f);
		EnemyData.HitBoxAlignCenterY = true;
		EnemyData.DontSpawnDuringBossFight = false;
		EnemyData.StartState = Consts.ENEMY.ENEMY_STATE.CRAWL_L;

		//State info
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.IDLE_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.IDLE_L] = 0.10f;

		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.CRAWL_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.CRAWL_L] = 0.08f;
		EnemyData.StateSpeedMin[Consts.ENEMY.ENEMY_STATE.CRAWL_L] = 0.6f;
		EnemyData.StateSpeedMax[Consts.ENEMY.ENEMY_STATE.CRAWL_L] = 1.0f;

		EnemyData.SpawnChance = 5;
		EnemyData.SpawnHealth = 100;
		EnemyData.SpawnRateLevel = 2;

		EnemyData.DamageAmt = 0;
		EnemyData.DamageAmtProjectile = 10;

		EnemyData.ProjectileType = Consts.PROJECTILE.TYPE.TYPE_SPORE_PODS_BLUE;
		EnemyData.ProjectileSubType = 0;
		// Eight fire points, all at the origin.
		EnemyData.ProjectileFirePoints = new[]
		{
			new Vector2(0.0f, 0.0f ),			//Projectile 0
			new Vector2(0.0f, 0.0f ),			//Projectile 1
			new Vector2(0.0f, 0.0f ),			//Projectile 2
			new Vector2(0.0f, 0.0f ),			//Projectile 3
			new Vector2(0.0f, 0.0f ),			//Projectile 4
			new Vector2(0.0f, 0.0f ),			//Projectile 5
			new Vector2(0.0f, 0.0f ),			//Projectile 6
			new Vector2(0.0f, 0.0f )			//Projectile 7
		};

		EnemyData.CanEnterLiquid = true;
		EnemyData.KnockBackAmt = 0.0f;

		EnemyData.OnBlocks = Consts.ENEMY.ON_BLOCK_ID.SOFT_GROUND_FLESH_TRIP_GILDED;
		// The only entry that sets OnBlocksProhibitMining.
		EnemyData.OnBlocksProhibitMining = true;
		EnemyData.flameDamage = 80f;

		EnemyData.ThreatLevel = 2;

		EnemyData.Description = "Shoots projectiles, sits on all block types and prohibits mining";
		EnemyType.Add(EnemyData);
		#endregion

		#region EnemyType 31 - Cawn

		EnemyData = new EnemyData();
		EnemyData.type = 31;
		EnemyData.FamilyType = 0;
		EnemyData.Name = "Cawn";
		EnemyData.Class = Consts.ENEMY.ENEMY_CLASS.NORMAL;
		EnemyData.Distribution = 1;
		EnemyData.SizeX = 1;
		EnemyData.SizeY = 1;

		EnemyData.PlayerAttractionZoneRadius = 5;
		EnemyData.PlayerAttackZoneRadius = 3;
		EnemyData.Static = false;
		EnemyData.StaticHanging = false;
		EnemyData.HitBoxSize = new Vector2(0.83f, 0.43f);
		// Standing branch: y = -(1-0.43)/2 = -0.285.
		EnemyData.CalcHitBoxOffset();
		EnemyData.DontSpawnDuringBossFight = true;
		EnemyData.StartState = Consts.ENEMY.ENEMY_STATE.WALK_L;

		//State info
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.IDLE_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.IDLE_L] = 0.10f;

		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.WALK_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.WALK_L] = 0.1f;
		EnemyData.StateSpeedMin[Consts.ENEMY.ENEMY_STATE.WALK_L] = 0.8f;
		EnemyData.StateSpeedMax[Consts.ENEMY.ENEMY_STATE.WALK_L] = 1.0f;

		EnemyData.SpawnChance = 5;
		EnemyData.SpawnHealth = 150;
		EnemyData.SpawnRateLevel = 1;

		EnemyData.DamageAmt = 10;
		EnemyData.DamageAmtProjectile = 0;

		EnemyData.CanEnterLiquid = true;
		EnemyData.KnockBackAmt = 7.0f;

		EnemyData.OnBlocks = Consts.ENEMY.ON_BLOCK_ID.NORMAL_GROUND;
		EnemyData.flameDamage = 40f;

		EnemyData.ThreatLevel = 0;

		EnemyData.Description = "Medium speed, doesn't do much";

		EnemyType.Add(EnemyData);

		#endregion

		#region EnemyType 32 - Stinger

		EnemyData = new EnemyData();
		EnemyData.type = 32;
		EnemyData.FamilyType = 10;
		EnemyData.Name = "Stinger";
		EnemyData.Class = Consts.ENEMY.ENEMY_CLASS.NORMAL;
		EnemyData.Distribution = 1;
		EnemyData.soundFireMax = 0.8f;
		EnemyData.SizeX = 1;
		EnemyData.SizeY = 1;

		EnemyData.PlayerAttractionZoneRadius = 5;
		EnemyData.PlayerAttackZoneRadius = 3;
		EnemyData.Static = false;
		EnemyData.StaticHanging = false;
		EnemyData.HitBoxSize = new Vector2(0.83f, 0.43f);
		// Same box as Cawn, so the offset is also (0, -0.285).
		EnemyData.CalcHitBoxOffset();
		EnemyData.DontSpawnDuringBossFight = true;
		EnemyData.StartState = Consts.ENEMY.ENEMY_STATE.WALK_L;

		//State info
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.IDLE_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.IDLE_L] = 0.10f;

		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.WALK_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.WALK_L] = 0.1f;
		EnemyData.StateSpeedMin[Consts.ENEMY.ENEMY_STATE.WALK_L] = 0.8f;
		EnemyData.StateSpeedMax[Consts.ENEMY.ENEMY_STATE.WALK_L] = 1.0f;

		EnemyData.SpawnChance = 5;
		EnemyData.SpawnHealth = 200;
		EnemyData.SpawnRateLevel = 2;

		EnemyData.DamageAmt = 15;
		EnemyData.DamageAmtProjectile = 0;

		EnemyData.ProjectileType = Consts.PROJECTILE.TYPE.TYPE_SLINGERS;
		EnemyData.ProjectileSubType = 0;
		// A single fire point, offset to the left and slightly up.
		EnemyData.ProjectileFirePoints = new[]
		{
			new Vector2(-0.42f, 0.13f)
		};

		EnemyData.CanEnterLiquid = true;
		EnemyData.KnockBackAmt = 8.0f;

		EnemyData.OnBlocks = Consts.ENEMY.ON_BLOCK_ID.NORMAL_GROUND;
		EnemyData.flameDamage = 32f;

		EnemyData.ThreatLevel = 1;

		EnemyData.Description = "Medium speed, cousin of Cawn but spits poisonous projectiles";
		// Poison lasts 5 seconds at 2 damage.
		EnemyData.PoisonDur = 5;
		EnemyData.PoisonDamage = 2;

		EnemyType.Add(EnemyData);

		#endregion

		#region EnemyType 33 - Spekt

		EnemyData = new EnemyData();
		EnemyData.type = 33;
		EnemyData.FamilyType = 2;
		EnemyData.Name = "Spekt";
		EnemyData.Class = Consts.ENEMY.ENEMY_CLASS.NORMAL;
		EnemyData.Distribution = 1;
		EnemyData.soundFireMax = 0.3f;
		EnemyData.SizeX = 1;
		EnemyData.SizeY = 1;

		EnemyData.soundEvent0MaxVol = 0.1f;

		EnemyData.PlayerAttractionZoneRadius = 7;
		EnemyData.PlayerAttackZoneRadius = 4;
		EnemyData.Static = false;
		EnemyData.StaticHanging = false;
		EnemyData.HitBoxSize = new Vector2(0.57f, 0.4f);
		// Standing branch: y = -(1-0.4)/2 = -0.3.
		EnemyData.CalcHitBoxOffset();
		EnemyData.DontSpawnDuringBossFight = true;
		EnemyData.StartState = Consts.ENEMY.ENEMY_STATE.WALK_L;

		//State info
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.IDLE_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.IDLE_L] = 0.06f;

		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.WALK_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.WALK_L] = 0.12f;
		EnemyData.StateSpeedMin[Consts.ENEMY.ENEMY_STATE.WALK_L] = 0.9f;
		EnemyData.StateSpeedMax[Consts.ENEMY.ENEMY_STATE.WALK_L] = 1.3f;

		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.ATTACK_GROUND] = true;
		EnemyData.StateSpeedMin[Consts.ENEMY.ENEMY_STATE.ATTACK_GROUND] = 13;
		EnemyData.StateSpeedMax[Consts.ENEMY.ENEMY_STATE.ATTACK_GROUND] = 13;

		EnemyData.SpawnChance = 5;
		EnemyData.SpawnHealth = 300;
		EnemyData.SpawnRateLevel = 2;

		EnemyData.DamageAmt = 25;
		EnemyData.DamageAmtProjectile = 10;

		EnemyData.ProjectileType = Consts.PROJECTILE.TYPE.TYPE_DIPPERS;
		// Subtype 3 of the dippers, with the same five points as Arrog and Gorra.
		EnemyData.ProjectileSubType = 3;
		EnemyData.ProjectileFirePoints = new[]
		{
			new Vector2(-0.27f, -0.09f ),			//Projectile 0
			new Vector2(-0.16f, 0.07f ),			//Projectile 1
			new Vector2(0.0f, 0.181f ),				//Projectile 2
			new Vector2(0.16f, 0.07f ),				//Projectile 3
			new Vector2(0.27f, -0.09f )				//Projectile 4
		};

		EnemyData.CanEnterLiquid = true;
		EnemyData.KnockBackAmt = 8.0f;

		EnemyData.OnBlocks = Consts.ENEMY.ON_BLOCK_ID.NORMAL_GROUND;

		EnemyData.flameDamage = 30f;

		EnemyData.ThreatLevel = 2;

		EnemyData.Description = "The only armoured creature that can jump, shoots projectiles";

		EnemyType.Add(EnemyData);

		#endregion
		
		#region EnemyType 34 - Uff

		EnemyData = new EnemyData();
		EnemyData.type = 34;
		EnemyData.FamilyType = 8;
		EnemyData.Name = "Uff";
		EnemyData.Class = Consts.ENEMY.ENEMY_CLASS.NORMAL;
		EnemyData.Distribution = 1;
		EnemyData.SizeX = 2;
		EnemyData.SizeY = 1;

		EnemyData.JailIfSpawnInJail = true;

		EnemyData.soundDeathMaxVol = 0.3f;
		EnemyData.soundAmbientMaxVol = 0.9f;

		EnemyData.PlayerAttractionZoneRadius = 7;
		EnemyData.PlayerAttackZoneRadius = 5;
		EnemyData.Static = false;
		EnemyData.StaticHanging = false;
		EnemyData.HitBoxSize = new Vector2(1.0f, 0.68f);
		// Two-wide footprint: x = 0.5, and y = -(1-0.68)/2 = -0.16.
		EnemyData.CalcHitBoxOffset();
		EnemyData.DontSpawnDuringBossFight = true;
		EnemyData.StartState = Consts.ENEMY.ENEMY_STATE.WALK_L;

		//State info
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.IDLE_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.IDLE_L] = 0.2f;
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.WALK_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.WALK_L] = 0.06f;
		EnemyData.StateSpeedMin[Consts.ENEMY.ENEMY_STATE.WALK_L] = 1.0f;
		EnemyData.StateSpeedMax[Consts.ENEMY.ENEMY_STATE.WALK_L] = 1.4f;

		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.RUN_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.RUN_L] = 0.05f;
		// Five times the walk bounds: 1.0 gives 5.0 and 1.4 gives 7.0. These lines must stay after
		// the walk lines.
		EnemyData.StateSpeedMin[Consts.ENEMY.ENEMY_STATE.RUN_L] = EnemyData.StateSpeedMin[Consts.ENEMY.ENEMY_STATE.WALK_L] * 5;
		EnemyData.StateSpeedMax[Consts.ENEMY.ENEMY_STATE.RUN_L] = EnemyData.StateSpeedMax[Consts.ENEMY.ENEMY_STATE.WALK_L] * 5;

		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.RUN_FAST_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.RUN_FAST_L] = 0.05f;

		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.ATTACK_GROUND] = true;
		EnemyData.StateSpeedMin[Consts.ENEMY.ENEMY_STATE.ATTACK_GROUND] = 10;
		EnemyData.StateSpeedMax[Consts.ENEMY.ENEMY_STATE.ATTACK_GROUND] = 10;

		EnemyData.SpawnChance = 5;
		EnemyData.SpawnHealth = 350;
		EnemyData.SpawnRateLevel = 0;

		EnemyData.DamageAmt = 15;
		EnemyData.DamageAmtProjectile = 0;

		EnemyData.SpecialEffectType = 0;
		// Special effect 0 with multipliers of 2, the same as Eff.
		EnemyData.DamageSpecialEffectMultipler = 2;
		EnemyData.DamageSpecialEffectKnockbackMultipler = 2;

		EnemyData.CanEnterLiquid = true;
		EnemyData.KnockBackAmt = 6.0f;

		EnemyData.OnBlocks = Consts.ENEMY.ON_BLOCK_ID.NORMAL_GROUND;
		EnemyData.flameDamage = 70f;

		EnemyData.dropChance = 2;
		EnemyData.dropPhysObject = Consts.ITEM_ID.ROBINIUM;

		EnemyData.ThreatLevel = 2;

		EnemyData.Description = "Causes very high damage when charging, can drop Robinium.";

		EnemyType.Add(EnemyData);

		#endregion

		#region EnemyType 35 - Portis

		EnemyData = new EnemyData();
		EnemyData.type = 35;
		EnemyData.FamilyType = 0;
		EnemyData.Name = "Portis";
		EnemyData.Class = Consts.ENEMY.ENEMY_CLASS.NORMAL;
		EnemyData.Distribution = 1;
		EnemyData.SizeX = 1;
		EnemyData.SizeY = 1;

		EnemyData.soundDeathMaxVol = 0.25f;

		EnemyData.PlayerAttractionZoneRadius = 6;
		EnemyData.PlayerAttackZoneRadius = 4;
		EnemyData.Static = false;
		EnemyData.StaticHanging = false;
		EnemyData.HitBoxSize = new Vector2(0.4f, 0.23f);
		// Standing branch: y = -(1-0.23)/2 = -0.385.
		EnemyData.CalcHitBoxOffset();
		EnemyData.DontSpawnDuringBossFight = true;
		EnemyData.StartState = Consts.ENEMY.ENEMY_STATE.WALK_L;

		//State info
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.IDLE_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.IDLE_L] = 0.06f;

		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.WALK_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.WALK_L] = 0.06f;
		EnemyData.StateSpeedMin[Consts.ENEMY.ENEMY_STATE.WALK_L] = 2.0f;
		EnemyData.StateSpeedMax[Consts.ENEMY.ENEMY_STATE.WALK_L] = 2.6f;
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.ATTACK_GROUND] = true;
		EnemyData.StateSpeedMin[Consts.ENEMY.ENEMY_STATE.ATTACK_GROUND] = 13;
		EnemyData.StateSpeedMax[Consts.ENEMY.ENEMY_STATE.ATTACK_GROUND] = 13;

		EnemyData.SpawnChance = 5;
		EnemyData.SpawnHealth = 75;
		EnemyData.SpawnRateLevel = 0;

		EnemyData.DamageAmt = 5;
		EnemyData.DamageAmtProjectile = 0;

		EnemyData.CanEnterLiquid = true;
		EnemyData.KnockBackAmt = 3.0f;

		EnemyData.OnBlocks = Consts.ENEMY.ON_BLOCK_ID.NORMAL_GROUND;
		EnemyData.flameDamage = 150f;

		EnemyData.ThreatLevel = 0;

		EnemyData.InfrontOfPlayer = true;

		EnemyData.Description = "Fast and annoying little bug";

		EnemyType.Add(EnemyData);

		#endregion

		#region EnemyType 36 - Init

		EnemyData = new EnemyData();
		EnemyData.type = 36;
		EnemyData.FamilyType = 12;
		EnemyData.Name = "Init";
		EnemyData.Class = Consts.ENEMY.ENEMY_CLASS.NORMAL;
		EnemyData.Distribution = 1;
		EnemyData.soundFireMax = 0.6f;
		EnemyData.soundEvent0MaxVol = 0.1f;

		EnemyData.SizeX = 1;
		EnemyData.SizeY = 1;

		EnemyData.soundDeathMaxVol = 0.9f;
		EnemyData.soundAmbientMaxVol = 0.3f;

		EnemyData.PlayerAttractionZoneRadius = 4;
		EnemyData.PlayerAttackZoneRadius = 3;
		EnemyData.Static = false;
		EnemyData.StaticHanging = false;
		EnemyData.HitBoxSize = new Vector2(0.390625f, 0.375f);
		EnemyData.HitBoxAlignCenterY = true;
		// Centred branch on a 1 by 1 footprint, giving an offset of (0, 0).
		EnemyData.CalcHitBoxOffset();
		EnemyData.DontSpawnDuringBossFight = false;
		EnemyData.StartState = Consts.ENEMY.ENEMY_STATE.FLY_L;

		//State info
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.FLY_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.FLY_L] = 0.06f;
		EnemyData.StateSpeedMin[Consts.ENEMY.ENEMY_STATE.FLY_L] = 2.6f;
		EnemyData.StateSpeedMax[Consts.ENEMY.ENEMY_STATE.FLY_L] = 3.1f;

		EnemyData.SpawnChance = 5;
		EnemyData.SpawnHealth = 75;
		EnemyData.SpawnRateLevel = 0;

		EnemyData.DamageAmt = 4;
		EnemyData.DamageAmtProjectile = 8;

		EnemyData.ProjectileType = Consts.PROJECTILE.TYPE.TYPE_NIBADOOS;
		// Subtype 1 of the same projectile Nibbler fires with subtype 0.
		EnemyData.ProjectileSubType = 1;
		EnemyData.ProjectileFirePoints = new[]
		{
			new Vector2(0.0f, -0.07f )			//Projectile 0
		};

		EnemyData.CanEnterLiquid = false;
		EnemyData.KnockBackAmt = 0.0f;

		EnemyData.OnBlocks = Consts.ENEMY.ON_BLOCK_ID.NORMAL_GROUND;
		EnemyData.flameDamage = 75f;

		EnemyData.ThreatLevel = 1;

		EnemyData.InfrontOfPlayer = true;

		EnemyData.Description = "Flying creature, low damage but can squirt out harmful projectiles";

		EnemyType.Add(EnemyData);
		#endregion
		
		#region EnemyType 37 - Volavi

		EnemyData = new EnemyData();
		EnemyData.type = 37;
		EnemyData.FamilyType = 11;
		EnemyData.Name = "Volavi";
		EnemyData.Class = Consts.ENEMY.ENEMY_CLASS.NORMAL;
		EnemyData.Distribution = 1;
		EnemyData.SizeX = 1;
		EnemyData.SizeY = 1;

		EnemyData.soundDeathMaxVol = 0.5f;
		EnemyData.soundFireMax = 0.4f;

		EnemyData.PlayerAttractionZoneRadius = 3;
		EnemyData.PlayerAttackZoneRadius = 6;
		EnemyData.Static = true;
		EnemyData.StaticHanging = true;
		EnemyData.HitBoxSize = new Vector2(0.45f, 0.32f);
		// Hanging branch: y = (1-0.32)/2 - 0.02 = 0.32.
		EnemyData.CalcHitBoxOffset();
		EnemyData.DontSpawnDuringBossFight = false;
		EnemyData.StartState = Consts.ENEMY.ENEMY_STATE.IDLE_L;

		//State info
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.IDLE_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.IDLE_L] = 0.12f;

		EnemyData.SpawnChance = 5;
		EnemyData.SpawnHealth = 150;
		EnemyData.SpawnRateLevel = 1;

		EnemyData.DamageAmt = 15;
		EnemyData.DamageAmtProjectile = 15;

		EnemyData.ProjectileType = Consts.PROJECTILE.TYPE.TYPE_FINGERS;
		EnemyData.ProjectileSubType = 0;
		// Five fire points; the last two repeat the positions of points 1 and 2.
		EnemyData.ProjectileFirePoints = new[]
		{
			new Vector2(-0.21f, 0.23f ),			//Projectile 0
			new Vector2(0.0f, -0.34f ),						//Projectile 1
			new Vector2(0.18f, 0.0f ),			//Projectile 2
			new Vector2(0.0f, -0.34f ),						//Projectile 3
			new Vector2(0.18f, 0.0f )			//Projectile 4
		};

		EnemyData.CanEnterLiquid = true;
		EnemyData.KnockBackAmt = 5.0f;

		EnemyData.OnBlocks = Consts.ENEMY.ON_BLOCK_ID.NORMAL_GROUND;
		EnemyData.flameDamage = 80f;

		EnemyData.ThreatLevel = 1;

		EnemyData.Description = "Static, hangs underneath blocks, drops sharp ice crystals";

		EnemyType.Add(EnemyData);

		#endregion
		
		#region EnemyType 38 - Jaxer

		EnemyData = new EnemyData();
		EnemyData.type = 38;
		EnemyData.FamilyType = 0;
		EnemyData.Name = "Jaxer";
		EnemyData.Class = Consts.ENEMY.ENEMY_CLASS.NORMAL;
		EnemyData.Distribution = 1;
		EnemyData.SizeX = 1;
		EnemyData.SizeY = 1;

		EnemyData.soundDeathMaxVol = 0.7f;
		EnemyData.soundAmbientMaxVol = 0.5f;
		// Raises the ambient sound distance from the default 8 to 10.
		EnemyData.soundAmbientMaxDist = 10;

		EnemyData.soundEvent0MaxVol = 0.3f;

		EnemyData.PlayerAttractionZoneRadius = 0;
		EnemyData.PlayerAttackZoneRadius = 0;
		EnemyData.Static = false;
		EnemyData.StaticHanging = false;
		EnemyData.HitBoxSize = new Vector2(0.35f, 0.9f);
		EnemyData.HitBoxAlignCenterY = true;
		// Even a 0.9-tall box gives y = 0 in the centred branch: (0.9-1)/2 + (1-0.9)/2 = 0.
		EnemyData.CalcHitBoxOffset();
		EnemyData.DontSpawnDuringBossFight = true;
		EnemyData.StartState = Consts.ENEMY.ENEMY_STATE.IDLE_L;

		//State info
		EnemyData.StateCan[Consts.ENEMY.ENEMY_STATE.IDLE_L] = true;
		EnemyData.StateAnimSpeed[Consts.ENEMY.ENEMY_STATE.IDLE_L] = 0.12f;

		EnemyData.SpawnChance = 5;
		EnemyData.SpawnHealth = 300;
		EnemyData.SpawnRateLevel = 1;

		EnemyData.DamageAmt = 15;
		EnemyData.DamageAmtProjectile = 0;

		EnemyData.CanEnterLiquid = false;
		EnemyData.KnockBackAmt = 5.0f;

		EnemyData.OnBlocks = Consts.ENEMY.ON_BLOCK_ID.NORMAL_GROUND;
		EnemyData.flameDamage = 80f;

		EnemyData.ThreatLevel = 2;

		EnemyData.Description = "Hides in blocks and shoots out when approached";

		EnemyType.Add(EnemyData);

		#endregion

		#region EnemyType 39 - Terrator Enemy (Bemore)

		EnemyData = new EnemyData();
		// The id comes from Consts.ENEMY.TERRATOR.ID. Since lookups go by list position, this
		// entry is found at that id only if the constant equals the 39 entries added before it.
		EnemyData.type = Consts.ENEMY.TERRATOR.ID;
		// The string literal includes the quote characters themselves.
		EnemyData.Name = "\"Something\"";
		// The Terrator entries set only identity, size, flame, threat and description. Hit box,
		// states, radii and spawn health keep their EnemyData defaults, so SpawnHealth reads as 0.
		EnemyData.Class = Consts.ENEMY.ENEMY_CLASS.TERRATOR;
		EnemyData.Distribution = 1;
		EnemyData.SizeX = 1;
		EnemyData.SizeY = 1;

		EnemyData.flameDamage = 100f;

		EnemyData.ThreatLevel = 3;

		EnemyData.Description =
			"Protected by a force field, burrows and flies through bedrock and air";
		EnemyData.LightColor = true;
		EnemyType.Add(EnemyData);

		#endregion

		#region EnemyType 40 - Terrator Enemy (Furtile)

		EnemyData = new EnemyData();
		// The +1, +2 and +3 entries give one Terrator entry per world offset, which LoadData,
		// SetTerratorSeen and IsTerratorSeen add to TERRATOR.ID.
		EnemyData.type = Consts.ENEMY.TERRATOR.ID + 1;
		EnemyData.Name = "\"Something\"";
		EnemyData.Class = Consts.ENEMY.ENEMY_CLASS.TERRATOR;
		EnemyData.Distribution = 2;
		EnemyData.SizeX = 1;
		EnemyData.SizeY = 1;

		EnemyData.flameDamage = 50f;

		EnemyData.ThreatLevel = 3;

		EnemyData.Description =
			"Protected by a force field, burrows and flies through bedrock and air";

		EnemyType.Add(EnemyData);

		#endregion

		#region EnemyType 41 - Terrator Enemy (Jail)

		EnemyData = new EnemyData();
		EnemyData.type = Consts.ENEMY.TERRATOR.ID + 2;
		EnemyData.Name = "\"Something\"";
		EnemyData.Class = Consts.ENEMY.ENEMY_CLASS.TERRATOR;
		EnemyData.Distribution = 4;
		EnemyData.SizeX = 1;
		EnemyData.SizeY = 1;

		EnemyData.flameDamage = 100f;

		EnemyData.ThreatLevel = 3;

		EnemyData.Description =
			"Protected by a force field, burrows and flies through bedrock and air";

		EnemyType.Add(EnemyData);

		#endregion

		#region EnemyType 42 - Terrator Enemy (Draker)

		EnemyData = new EnemyData();
		EnemyData.type = Consts.ENEMY.TERRATOR.ID + 3;
		EnemyData.Name = "\"Something\"";
		EnemyData.Class = Consts.ENEMY.ENEMY_CLASS.TERRATOR;
		EnemyData.Distribution = 8;
		EnemyData.SizeX = 1;
		EnemyData.SizeY = 1;

		EnemyData.flameDamage = 50f;

		EnemyData.ThreatLevel = 3;

		EnemyData.Description =
			"Protected by a force field, burrows and flies through bedrock and air";

		EnemyType.Add(EnemyData);

		#endregion
	}

	/// <summary>
	/// Turns the percent-style flameDamage into a multiplier: 75 gives 0.75, and 150 gives 1.5. e
	/// is a list index, so it must be below GetEnemyTypeCount(), or the List indexer throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public float GetFlameThrowerDamageModifier(int e)
	{
		return EnemyType[e].flameDamage/100;
	}

	/// <summary>
	/// Returns the stored object itself, since EnemyData is a class. Any change made through the
	/// result alters the shared table for every caller.
	/// </summary>
	public EnemyData GetEnemyData(int e)
	{
		return EnemyType[e];
	}

	/// <summary>
	/// Returns the entry count after BuildEnemies, or 0 before Start has run.
	/// </summary>
	public int GetEnemyTypeCount()
	{
		return EnemyType.Count;
	}

	/// <summary>
	/// Makes a weighted random pick from the spawn template at (x, y). The first pass sums the
	/// weights of the entries that CanSpawnAtThisTime admits. The second pass walks the same
	/// entries in the same order, adding weights until the running sum exceeds a random draw, so
	/// each admitted entry wins with probability weight / total.
	/// </summary>
	public int GetRandomEnemyToSpawn(int x, int y)
	{
		// Returned when the cell has no template or when no entry is admitted.
		int val = Consts.ENEMY.NO_TYPE;

		//Work out the total weight
		int totalWeight = 0;
		int tID = -1;
		// Runs once, for ring 0 only. Both passes use the same bounds, so the weight sum and the
		// walk see the same entries.
		for (ushort rings = 0; rings < 1; rings++)
		{
			tID = Globals.Blocks.GetEnemiesSpawnTemplate(x, y, rings);
			// A blank template stops the pass and leaves totalWeight at 0.
			if (tID == Consts.MISC.SPAWN_TEMPLATE_BLANK)
			{
				break;
			}

			for (var i = 0; i < SpawnTemplateEnemies[tID].Count; i++)
			{
				if (CanSpawnAtThisTime(tID, i))
				{
					totalWeight += SpawnTemplateEnemies[tID][i].EnemySpawnWeight;
				}
			}
		}

		// The integer overload of Random.Range excludes the maximum, so the draw runs from 0 to
		// totalWeight-1. With admitted weights 3, 5 and 2, the total is 10; a draw of 4 skips the
		// first entry (3 is not above 4) and picks the second (8 is above 4). When the total is 0,
		// the draw is 0 and nothing can exceed it, so NO_TYPE comes back.
		int randWeight = Random.Range(0, totalWeight);

		//Run through the templates until we find the enemy
		int pos = 0;
		// Reset before the second pass, which repeats the template lookup of the first.
		tID = -1;
		for (ushort rings = 0; rings < 1; rings++)
		{
			tID = Globals.Blocks.GetEnemiesSpawnTemplate(x, y, rings);
			if (tID == Consts.MISC.SPAWN_TEMPLATE_BLANK)
			{
				break;
			}

			for (int i = 0; i < SpawnTemplateEnemies[tID].Count; i++)
			{
				if (CanSpawnAtThisTime(tID, i))
				{
					pos += SpawnTemplateEnemies[tID][i].EnemySpawnWeight;
					// Uses a strict comparison: a draw equal to the running sum belongs to the
					// next entry, which keeps each entry's share equal to its weight.
					if (pos > randWeight)
					{
						val = SpawnTemplateEnemies[tID][i].EnemySpawnType;
						// Leaves only the inner loop; the outer loop ends anyway after its single
						// pass.
						break;
					}
				}
			}
		}

		return val;
	}

	/// <summary>
	/// True for the two-block-wide entries: Eff, Draker, Kator, Phantus and Uff.
	/// </summary>
	public bool IsBigEnemy(int e)
	{
		return (EnemyType[e].SizeX > 1);
	}

	/// <summary>
	/// Admits an entry only when its enemy's SpawnRateLevel is below the controller's current
	/// spawnRateLevel. With the controller at 1, only level-0 enemies pass; at 0, none do. tempID
	/// and e must be valid indexes into the loaded templates.
	/// </summary>
	private bool CanSpawnAtThisTime(int tempID, int e)
	{
		bool canSpawn = true;

		if (EnemyType[SpawnTemplateEnemies[tempID][e].EnemySpawnType].SpawnRateLevel >= Globals.EnemyController.spawnRateLevel)
		{
			canSpawn = false;
		}
		return canSpawn;
	}

	/// <summary>
	/// Rebuilds the template lists for DataStoreGeneral.CurrWorldID from the database. Each row is
	/// copied into a fresh object with EnemysCurrentlySpawned reset to 0. This discards any live
	/// counts held by the previous lists.
	/// </summary>
	public void LoadEnemySpawnTemplates()
	{
		//Clear out templates
		SpawnTemplateEnemies.Clear();

		int templateID;
		foreach (DataStoreDB.DataFields.EnemySpawnTemplates data in
			Globals.DataStoreDB.ReadDataFile(Consts.DB_INFO.Tables.EnemySpawnTemplates, null, -1, Globals.DataStoreGeneral.CurrWorldID))
		{
			// The cast fixes the inner list the row goes into; the id must not run ahead of the
			// lists created so far.
			templateID = (int) data.EnemySpawnTemplateID;

			// A new inner list is appended only when a row's id equals the current count, so ids
			// must start at 0 and never skip ahead. For example, ids arriving as 0, 0, 1, 1, 1
			// create list 0 on the first row and list 1 on the third row. A row whose id is above
			// the count would index past the end.
			if (SpawnTemplateEnemies.Count == templateID)
			{
				//Add the template array
				SpawnTemplateEnemies.Add(new List<DataStoreDB.DataFields.EnemySpawnTemplates>());
			}

			//Add the element, yeah the ordering of these lists breaks but we don't care
			SpawnTemplateEnemies[templateID].Add(
				new DataStoreDB.DataFields.EnemySpawnTemplates()
				{
					EnemySpawnType = data.EnemySpawnType,
					EnemySpawnWeight = data.EnemySpawnWeight,
					EnemysCurrentlySpawned = 0
				});
		}
	}

	/// <summary>
	/// Keeps the live count on entry 0 of template tID. The count changes only when enemyType
	/// matches entry 0's type, so other types spawned from the same template leave it alone. The
	/// &amp;&amp; short-circuits, so a blank tID is rejected before any indexing happens.
	/// </summary>
	public void SetSpawnTemplateEnemies(int tID, bool add, int enemyType)
	{
		//Add or remove a count to the spawn template

		if (tID != Consts.MISC.SPAWN_TEMPLATE_BLANK &&  SpawnTemplateEnemies[tID][0].EnemySpawnType == enemyType)
		{
			// Callers pair each add with a later remove for the same template and type, which
			// keeps the count equal to the number alive.
			if (add)
			{
				//Increment number of template enemies
				SpawnTemplateEnemies[tID][0].EnemysCurrentlySpawned++;
			}
			else
			{
				//Decrement number of template enemies
				SpawnTemplateEnemies[tID][0].EnemysCurrentlySpawned--;
			}
		}
	}

	/// <summary>
	/// Checks whether the template in ring 1 around (x, y) should spawn. Entry 0's type is returned
	/// when nothing has been killed yet (kill time 0) or more than 180 seconds of Time.time have
	/// passed since the last kill, and only while its live count is below its EnemySpawnWeight,
	/// which serves here as a cap.
	/// </summary>
	public int EnemyToSpawnForTemplate(int x, int y)
	{
		int spawnEnemyType = Consts.ENEMY.NO_TYPE;

		//Has an enemy been killed in this ring?
		int tID = Globals.Blocks.GetEnemiesSpawnTemplate(x, y, 1);
		// A blank template returns NO_TYPE without touching the lists.
		if (tID != Consts.MISC.SPAWN_TEMPLATE_BLANK)
		{
			// Example: with the last kill at 100 s, at Time.time 250 the gap is 150, not above
			// 180, so nothing spawns. At 281 the gap is 181 and the cap is checked: with 2 alive
			// and a weight of 3, the type is returned; with 3 alive, it is not.
			if (
				SpawnTemplateEnemies[tID][0].timeLastEnemyKilled == 0 ||
				Time.time - SpawnTemplateEnemies[tID][0].timeLastEnemyKilled >
				180f
				)
			{
				//Are we still under our limit?
				if (SpawnTemplateEnemies[tID][0].EnemysCurrentlySpawned <
					SpawnTemplateEnemies[tID][0].EnemySpawnWeight)
				{
					//Yes, spawn the enemy
					spawnEnemyType = SpawnTemplateEnemies[tID][0].EnemySpawnType;
				}
			}
		}

		return spawnEnemyType;
	}

	/// <summary>
	/// Scans templates from index 1 upward, skipping template 0. It returns entry 0's type from the
	/// first template that already has at least one live enemy but fewer than its EnemySpawnWeight.
	/// Templates with nothing alive are passed over, so this only tops up groups that have already
	/// started.
	/// </summary>
	public int ChkToSpawnTemplateEnemy()
	{
		int spawnEnemyType = Consts.ENEMY.NO_TYPE;

		//Run through templates and check their min/max value
		for (int i = 1; i < SpawnTemplateEnemies.Count; i++)
		{
			// Every template from 1 upward must have at least one entry, since entry 0 is read
			// without a length check.
			if (SpawnTemplateEnemies[i][0].EnemysCurrentlySpawned > 0)
			{
				if (
					SpawnTemplateEnemies[i][0].EnemysCurrentlySpawned < SpawnTemplateEnemies[i][0].EnemySpawnWeight
					)
				{
					//This already spawned enemy still has room to spawn more
					spawnEnemyType = SpawnTemplateEnemies[i][0].EnemySpawnType;
					// The first match wins, and later templates are not examined even if they also
					// have room.
					break;
				}
			}
		}

		return spawnEnemyType;
	}

	/// <summary>
	/// Stamps the current Time.time on entry 0 of templateID, which starts the 180-second wait that
	/// EnemyToSpawnForTemplate checks.
	/// </summary>
	public void SetTemplateEnemyKillTime(int x, int y, int templateID)
	{
		SpawnTemplateEnemies[templateID][0].timeLastEnemyKilled = Time.time;
	}

	/// <summary>
	/// Restores the Terrator sighting flags for each world of the current game. Each flag is
	/// cleared first, so a world with no saved row reads as unseen; if several rows come back, the
	/// last one wins. Entries TERRATOR.ID through TERRATOR.ID + MAX_GAME_WORLDS - 1 must exist, one
	/// per world, and BuildEnemies must already have run.
	/// </summary>
	public void LoadData()
	{
		for (int i = 0; i < Consts.LEVELS.MAX_GAME_WORLDS; i++)
		{
			EnemyType[Consts.ENEMY.TERRATOR.ID + i].TerratorSeenFlag = false;

			foreach (DataStoreDB.DataFields.GameWorldData data in
			Globals.DataStoreDB.ReadDataFile(Consts.DB_INFO.Tables.GameWorldData, null, Globals.DataStoreGeneral.CurrGameID, i))
			{
				EnemyType[Consts.ENEMY.TERRATOR.ID + i].TerratorSeenFlag = data.SeenTerrator.Value;
			}
		}
	}

	/// <summary>
	/// Marks the Terrator entry for the current world in memory only; nothing in this method writes
	/// the flag to the database.
	/// </summary>
	public void SetTerratorSeen()
	{
		EnemyType[Consts.ENEMY.TERRATOR.ID + Globals.DataStoreGeneral.CurrWorldID].TerratorSeenFlag = true;
	}

	/// <summary>
	/// Reads the flag that LoadData or SetTerratorSeen last wrote for the current world's Terrator
	/// entry.
	/// </summary>
	public bool IsTerratorSeen()
	{
		return EnemyType[Consts.ENEMY.TERRATOR.ID + Globals.DataStoreGeneral.CurrWorldID].TerratorSeenFlag;
	}

	/// <summary>
	/// Reads the Static flag. Oyse, Hatter, Ovaline, Hatcap, Gooaline, Bagice and Volavi set it to
	/// true; every other entry leaves it false.
	/// </summary>
	public bool IsStatic(int e)
	{
		return EnemyType[e].Static;
	}
}
