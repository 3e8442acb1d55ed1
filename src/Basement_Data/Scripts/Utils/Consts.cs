/*
 * Holds the game's fixed tuning data as constants nested under Consts, grouped by area: sound ids
 * and fade values, player stats and boosts, per-world projectile light tables, device ids,
 * physics-block direction and bit values, physics-object type numbers and liquid limits. Most
 * values are compile-time const, so changing one means recompiling every caller that uses it. The
 * arrays are static readonly and are read by index, often in parallel with the matching integer
 * constants. A few groups are plain static fields and can be reassigned at run time.
 */
using UnityEngine;

public static partial class  Consts
{	
	/// <summary>
	/// Sound ids are plain ints that callers pass around by name. Every value in this class is
	/// distinct, but the numbering has gaps: 19 is absent, and 35 and 72 to 77 appear only inside
	/// the two liquid arrays at the bottom. Renumbering a const changes which sound every use of
	/// that name refers to.
	/// </summary>
	public static class SOUNDS
	{
		public const int OXYGEN_STATION_EMPTY = 0;
		public const int NOT_USED0 = 1;
		public const int NOT_USED3 = 2;
		public const int PLAYER_MINE_ITEM = 3;
		public const int PLAYER_GET_OXYGEN = 4;
		public const int OXYGEN_FINISHED = 5;
		public const int DEVICE_CHANGE = 6;
		public const int NOT_USED4 = 7;
		public const int PHYSBLOCK_STOP = 8;
		public const int UI_CLICK = 9;
		public const int PLAYER_TAKE_DAMAGE = 10;
		public const int MUSIC_MENU = 11;
		public const int NOT_USED1 = 12;
		public const int TERRATOR_SEG_DIE_EXPLODE = 13;
		public const int PLAYER_JETPAK = 14;
		public const int DOOR_OPEN_CLOSE = 15;
		public const int NOT_USED_94 = 16;
		public const int PHYS_BLOCK_DRAG_PUSH = 17;
		public const int PLAYER_FALL_DAMAGE = 18;
		public const int TERRATOR_APPROACH2 = 20;
		public const int INPUT_ERROR = 21;
		public const int PUZLLE_COMPLETE = 22;
		public const int PUZLLE_CORRECT_BLOCK = 23;
		public const int PUZLLE_WRONG_BLOCK = 24;
		public const int PUZLLE_RESET = 25;
		public const int MINING = 26;
		public const int TELEPORT_START = 27;
		public const int TELEPORT_END = 28;
		public const int OXYGEN_LOW = 29;
		public const int MUSIC_AI = 30;
		public const int BUTTON_PATH_START = 31;
		public const int BUTTON_PATH_END = 32;
		public const int BACKPACK_FULL = 33;
		public const int DOOR_UNLOCK = 34;
		public const int UI_WHEEL = 36;
		public const int FLAME_THROWER = 37;
		public const int PLAYER_DEATH = 38;
		public const int MAGNACER_FIRE = 39;
		public const int MAGNACER_IMPACT = 40;
		public const int NETGUN_FIRE = 41;
		public const int NETGUN_IMPACT = 42;
		public const int PLAYER_MINE_CONSUMABLE = 43;
		public const int NOTUSED20 = 44;
		public const int NOTUSED21 = 45;
		public const int NEW_MESSAGE = 46;
		public const int TERRATOR_SHIELD_HIT = 47;
		public const int LAST_TOKEN_FOUND = 48;
		public const int NOT_USED2 = 49;
		public const int TOUCH_LOCKED_DOOR = 50;
		public const int TERRATOR_EAT_CRUNCH = 51;
		public const int TERRATOR_EAT_SWALLOW = 52;
		public const int TOKEN_COLLECT = 53;
		public const int NOTUSED54 = 54;
		public const int BUILT_CUSTOMIZE_ITEM = 55;
		public const int SNIPER_TIGER_FIRE = 56;
		public const int SNIPER_TIGER_IMPACT = 57;
		public const int GLOB_SPITTER_FIRE = 58;
		public const int GLOB_SPITTER_IMPACT = 59;
		public const int PLAYER_MINE_PROHIBIT = 60;
		public const int NOTUSED22 = 61;
		public const int NOTUSED23 = 62;
		public const int TERRATOR_APPROACH0_0 = 63;
		public const int TERRATOR_APPROACH1_0 = 64;
		public const int TERRATOR_APPROACH3 = 65;
		public const int ICICLE_DROP = 66;
		public const int TERRATOR_PROJECTILE_FIRE3 = 67;
		public const int TERRATOR_PROJECTILE_IMPACT3 = 68;
		public const int ENEMY_ATTACK_MONODON_IMPACT = 69;
		public const int TERRATOR_ATTACK1_CRUMBLING = 70;
		public const int TERRATOR_ATTACK1_IMPACT = 71;
		public const int MAGNACER_IMPACT_ENEMY_HIT = 78;
		public const int NETGUN_IMPACT_ENEMY_HIT = 79;
		public const int SNIPER_TIGER_IMPACT_ENEMY_HIT = 80;
		public const int GLOB_SPITTER_IMPACT_ENEMY_HIT = 81;
		public const int MAG_BLOCKS = 82;
		public const int TERRATOR_APPROACH0_1 = 83;
		public const int TERRATOR_ATTACK0_CRUMBLING = 84;
		public const int TERRATOR_ATTACK0_IMPACT = 85;
		public const int ICE_BLOCK_DESTROY = 86;
		public const int PLANET_UNLOCK = 87;
		public const int MUSIC_GAME_AURA = 88;
		public const int MUSIC_GAME_TARTARUS = 89;
		public const int MUSIC_GAME_METIS = 90;
		public const int MUSIC_GAME_LELANTOS = 91;
		public const int MUSIC_GAME_TERRATOR_BATTLE_AURA = 92;
		public const int MUSIC_GAME_TERRATOR_BATTLE_TARTARUS = 93;
		public const int MUSIC_GAME_TERRATOR_BATTLE_METIS = 94;
		public const int MUSIC_GAME_TERRATOR_BATTLE_LELANTOS = 95;
		public const int BOMB_LAUNCHER_FIRE = 96;
		public const int BOMB_LAUNCHER_BOMB1 = 97;
		public const int BOMB_LAUNCHER_BOMB2 = 98;
		public const int BOMB_LAUNCHER_BOMB3 = 99;
		public const int BOMB_LAUNCHER_EXPLODE = 100;
		public const int TARTARUS_EARTHQUAKE = 101;
		public const int MUSIC_NEW_GAME = 102;
		public const int MUSIC_FINAL = 103;
		public const int PLANET_ENV_EFFECTS_TARTARUS = 104;
		public const int PLANET_ENV_EFFECTS_AURA = 105;
		public const int PORTAL_EFFECT = 106;
		public const int PLAYER_MINE_COMPLETE_AURA = 107;
		public const int PLAYER_MINE_COMPLETE_TARTARUS = 108;
		public const int PLAYER_MINE_COMPLETE_METIS = 109;
		public const int PLAYER_MINE_COMPLETE_LELANTOS = 110;
		public const int PLAYER_MINE_ITEM_MINERAL = 111;
		public const int PLAYER_MINE_ITEM_GEM = 112;
		public const int PLAYER_MINE_ITEM_GAS = 113;
		public const int PLAYER_MINE_ITEM_FOSSIL = 114;
		public const int PLAYER_MINE_ITEM_ARTEFACT = 115;
		public const int TERRATOR_APPROACH1_1 = 116;
		public const int PHYS_BLOCK_DRAG_PULL = 117;
		public const int TERRATOR_FLAMES0 = 118;
		public const int TERRATOR_FLAMES1 = 119;
		public const int TERRATOR_FLAMES2 = 120;
		public const int TERRATOR_FLAMES3 = 121;
		public const int HEALTH_LOW = 122;
		public const int FREEZER_TIC_TOK = 123;
		public const int FREEZER_FAIL = 124;
		public const int NOT_USED_125 = 125;
		public const int FREEZER_TERRATOR_ELECTRIC = 126;
		public const int FREEZER_BUTTON_PRESS = 127;
		public const int FREEZER_PULSE = 128;
		public const int FREEZER_TERRATOR_ATTACK = 129;
		public const int OXYGEN_LOW_PIP = 130;
		public const int OUTRO_0 = 131;
		public const int OUTRO_1 = 132;
		public const int OUTRO_2_0 = 133;
		public const int OUTRO_2_1 = 134;
		public const int OUTRO_3 = 135;
		public const int OUTRO_4 = 136;
		public const int OUTRO_5 = 137;
		public const int OUTRO_6 = 138;
		public const int GULD_BOMB_TICK = 139;
		public const int GULD_BOMB_EXPLODE = 140;
		public const int TERRATOR_ROAR2_0_0 = 141;
		public const int TERRATOR_ROAR2_0_1 = 142;
		public const int TERRATOR_ROAR2_1 = 143;
		public const int TERRATOR_ROAR2_2 = 144;
		public const int TERRATOR_ROAR2_3 = 145;
		public const int PLAYER_CRUSH = 146;
		public const int DRAKER_EGG_LAUNCH = 147;
		public const int DRAKER_EGG_IMPACT = 148;
		public const int PHYS_BLOCK_GRAB = 149;
		public const int TELEPORT_DEATH = 150;
		public const int CRACKED_BLOCK_EXPLODE = 151;
		public const int RELIC_PICKUP = 152;
		public const int CHATTER_PIRATE = 153;
		public const int CHATTER_AI = 154;
		public const int CHATTER_RELIC_AURA = 155;
		public const int CHATTER_RELIC_TARTARUS = 156;
		public const int CHATTER_RELIC_METIS = 157;
		public const int CHATTER_RELIC_LELANTOS = 158;
		public const int AURA_GLITCH = 159;
		public const int LOCK_JAW_SONIC = 160;
		
		/// <summary>
		/// The three fade values for menu, game and boss music share 0.25, while
		/// MUSIC_FADE_IN_SPEED and the new-game and final music use the smaller 0.1, so they differ
		/// by a factor of 2.5.
		/// </summary>
		public const float MUSIC_MENU_FADE_SPEED = 0.25f;
		public const float MUSIC_GAME_FADE_SPEED = 0.25f;
		public const float SOUNDS_FADE_SPEED = 0.2f;
		public const float PLAYER_JETPAK_FADE_SPEED = 1f;
		public const float MUSIC_FADE_IN_SPEED = 0.1f;
		public const float MUSIC_FADE_SPEED_BOSS = 0.25f;
		public const float MUSIC_NEW_GAME_FADE_SPEED = 0.1f;
		public const float MUSIC_FINAL_FADE_SPEED = 0.1f;
		public const float PLANET_ENV_EFFECTS_TARTARUS_FADE_SPEED = 0.5f;
		public const float PLANET_ENV_EFFECTS_AURA_FADE_SPEED = 0.5f;
		public const float TERRATOR_FLAMES_FADE_SPEED = 1f;
		public const float OXYGEN_LOW_PIP_1 = 1f;
		public const float OXYGEN_LOW_PIP_2 = 2f;
		public const float HEALTH_LOW_PIP_1 = 2f;
		public const float PHYS_BLOCK_GRAB_FADE_SPEED = 1f;
		public const float TELEPORT_DEATH_FADE_SPEED = 0.25f;
		
		public const float GAME_PAUSE_SOUND_MOD = 0.3f;
		public const float TERRATOR_BACK_ROAR_MOD = 0.3f;
						
		/// <summary>
		/// These are four-entry id arrays picked by index rather than by name. Index 0 of
		/// LIQUID_WATER_DROP is -1, a value that no sound id above uses, whereas LIQUID_SPLASH has
		/// a real id (35) in that slot.
		/// </summary>
		public static readonly int[] LIQUID_WATER_DROP = 	{ -1, 72, 73, 74 };
		public static readonly int[] LIQUID_SPLASH = 		{ 35, 75, 76, 77 };

	}
	
	public static class PLAYER
	{
		public static class BOOSTS
		{
			/// <summary>
			/// These numbers index DESCRIPTION, DURATION and MINING_SPEED_BOOST below, which each
			/// hold four entries in this order. For example, WALK_SPEED (3) selects "QUICK FEET
			/// [{0}]", a duration of 10 and a mining boost of 0.
			/// </summary>
			public static class TYPES
			{
				public const int MINING_MADNESS = 0;
				public const int EXPLOSIVE_MADNESS = 1;
				public const int INVINCIBILITY_MADNESS = 2;
				public const int WALK_SPEED = 3;
			}

			/// <summary>
			/// Each {0} is a composite-format placeholder, so these strings are meant to go through
			/// string.Format with one argument filling the brackets.
			/// </summary>
			public const string SUIT_PROTECTION = "SUIT PROTECTION [{0}]";
			public static readonly string[] DESCRIPTION = { "MINING MADNESS [{0}]", "EXPLOSIVE MADNESS [{0}]", "INVINCIBILITY MADNESS [{0}]", "QUICK FEET [{0}]" };
			public static readonly float[] DURATION = { 15f, 20f, 20f, 10f };
			public static readonly float[] MINING_SPEED_BOOST = { 0.3f, 0.3f, 0.3f, 0f };
			/// <summary>
			/// As plain arithmetic, WALK_SPEED 3 times WALK_SPEED_MUL 2 gives 6, and dividing that
			/// by WALK_SPEED_DIV_FROZEN 2 gives back 3.
			/// </summary>
			public const float WALK_SPEED_MUL = 2f;
			public const float WALK_SPEED_DIV_FROZEN = 2f;
			public const float MUSIC_PITCH = 2f;
		}

		public const float KNOCKBACK_TIME = 0.1f;
		public const int LOCKED_DOOR_DAMAGE = 10;
		
		/// <summary>
		/// The arrays are parallel, so one index picks a count, a light and an impact light for the
		/// same slot across all of them. Because this is a class with public array fields, any
		/// holder of an instance can overwrite its values.
		/// </summary>
		public class PROJECTILE_PROPERTIES
		{
			public int[] NUM_OF;

			public float[] LIGHT_Z_POS;
			public float[] LIGHT_RANGE;
			public Color32[] LIGHT_COLOR;
			public float[] LIGHT_INTENSITY;

			public float[] IMPACT_LIGHT_Z_POS;
			public float[] IMPACT_LIGHT_RANGE;
			public Color32[] IMPACT_LIGHT_COLOR;
			public float[] IMPACT_LIGHT_INTENSITY;
			public float[] IMPACT_LIGHT_DIM_TIME;
		}
		
		public static class PROJECTILES
		{
			/// <summary>
			/// There are four entries, one per index into this array. The readonly modifier fixes
			/// only the array reference: the entries and their inner arrays can still be written at
			/// run time. Across all four entries, NUM_OF and IMPACT_LIGHT_DIM_TIME are identical,
			/// slot 0 is zero or white throughout, and slot 3 has zero impact range, intensity and
			/// dim time.
			/// </summary>
			public static readonly PROJECTILE_PROPERTIES[] WORLD = new PROJECTILE_PROPERTIES[]
			{
				new PROJECTILE_PROPERTIES 
				{
					// Each inner table has seven slots, the same count as DEVICES.NUM_OF.
					NUM_OF = new int[] 		{ 0, 10, 10, 1, 3, 10, 10 }, 
					
					LIGHT_Z_POS = new float[]		{ 0, -0.5f, -0.5f, -2, 0, -0.5f, -0.5f },
					LIGHT_RANGE = new float[] 		{ 0, 4, 4, 6, 0, 4, 3 },
					LIGHT_COLOR = new Color32[] 	{ Color.white, new Color32( 200, 104, 0, 255 ), new Color32( 5, 86, 197, 255 ), new Color32( 224, 18, 7, 255 ), Color.white, new Color32( 108, 152, 7, 255 ), new Color32( 255, 0, 79, 255 ) },
					LIGHT_INTENSITY = new float[] 	{ 0, 2, 2, 5, 0, 2, 2 },
					
					IMPACT_LIGHT_Z_POS = new float[]	{ 0, -1, -1, 0, -1, -1, -1 },
					IMPACT_LIGHT_RANGE = new float[] 	{ 0, 5, 4, 0, 4, 5, 0, 5 },
					IMPACT_LIGHT_COLOR = new Color32[] 	{ Color.white, new Color32( 200, 104, 0, 255 ), new Color32( 5, 86, 197, 255 ), Color.white, new Color32( 255, 116, 0, 255 ), new Color32( 108, 152, 7, 255 ), new Color32( 255, 0, 79, 255 )  },
					IMPACT_LIGHT_INTENSITY = new float[] { 0, 2, 3, 0, 3, 2, 2.5f },
					IMPACT_LIGHT_DIM_TIME = new float[] { 0, 0.2f, 0.2f, 0f, 1f, 0.5f, 0.2f }
				},
				new PROJECTILE_PROPERTIES 
				{
					NUM_OF = new int[] 		{ 0, 10, 10, 1, 3, 10, 10 }, 
					
					LIGHT_Z_POS = new float[] 	{ 0, -0.5f, -0.5f, -2, 0, -0.5f, -0.5f },
					LIGHT_RANGE = new float[] 	{ 0, 4, 3, 7, 0, 5, 4 },
					LIGHT_COLOR = new Color32[] 	{ Color.white, new Color32( 200, 104, 0, 255 ), new Color32( 5, 86, 197, 255 ), new Color32( 224, 38, 7, 255 ), Color.white, new Color32( 0, 183, 85, 255 ), new Color32( 255, 0, 79, 255 ) },
					LIGHT_INTENSITY = new float[] 	{ 0, 3, 2.5f, 6, 0, 3, 2.5f },

					IMPACT_LIGHT_Z_POS = new float[] 	{ 0, -1, -1, 0, -1, -1, -1 },
					IMPACT_LIGHT_RANGE = new float[] 	{ 0, 6, 4, 0, 5, 5, 6 },
					IMPACT_LIGHT_COLOR = new Color32[] 	{ Color.white, new Color32( 200, 104, 0, 255 ), new Color32( 5, 86, 197, 255 ), Color.white, new Color32( 255, 116, 0, 255 ), new Color32( 0, 183, 85, 255 ), new Color32( 255, 0, 79, 255 )  },
					IMPACT_LIGHT_INTENSITY = new float[] { 0, 4, 3, 0, 4, 3, 3 },
					IMPACT_LIGHT_DIM_TIME = new float[] { 0, 0.2f, 0.2f, 0f, 1f, 0.5f, 0.2f }
				},
				new PROJECTILE_PROPERTIES 
				{
					NUM_OF = new int[] 		{ 0, 10, 10, 1, 3, 10, 10 }, 
					
					LIGHT_Z_POS = new float[] 	{ 0, -0.5f, -0.5f, -2, 0, -0.5f, -0.5f },
					LIGHT_RANGE = new float[] 	{ 0, 4, 4, 7, 0, 4, 4 },
					LIGHT_COLOR = new Color32[] 	{ Color.white, new Color32( 200, 104, 0, 255 ), new Color32( 5, 86, 197, 255 ), new Color32( 224, 38, 7, 255 ), Color.white, new Color32( 113, 183, 0, 255 ), new Color32( 255, 0, 79, 255 ) },
					LIGHT_INTENSITY = new float[] 	{ 0, 3, 3, 6, 0, 2.5f, 2.5f },

					IMPACT_LIGHT_Z_POS = new float[] 	{ 0, -1, -1, 0, -1, -1, -1 },
					IMPACT_LIGHT_RANGE = new float[] 	{ 0, 6, 5, 0, 6, 6, 6 },
					IMPACT_LIGHT_COLOR = new Color32[] 	{ Color.white, new Color32( 200, 104, 0, 255 ), new Color32( 5, 86, 197, 255 ), Color.white, new Color32( 255, 116, 0, 255 ), new Color32( 113, 183, 0, 255 ), new Color32( 255, 0, 79, 255 )  },
					IMPACT_LIGHT_INTENSITY = new float[] { 0, 4, 4, 0, 4, 3, 3 },
					IMPACT_LIGHT_DIM_TIME = new float[] { 0, 0.2f, 0.2f, 0f, 1f, 0.5f, 0.2f }
				},
				new PROJECTILE_PROPERTIES 
				{
					NUM_OF = new int[] 		{ 0, 10, 10, 1, 3, 10, 10 }, 
					
					LIGHT_Z_POS = new float[] 	{ 0, -0.5f, -0.5f, -2, 0, -0.5f, -0.5f },
					LIGHT_RANGE = new float[] 	{ 0, 4, 4, 7, 0, 4, 4 },
					LIGHT_COLOR = new Color32[] 	{ Color.white, new Color32( 200, 104, 0, 255 ), new Color32( 8, 58, 236, 255 ), new Color32( 224, 38, 7, 255 ), Color.white, new Color32( 113, 183, 0, 255 ), new Color32( 255, 0, 79, 255 ) },
					LIGHT_INTENSITY = new float[] 	{ 0, 2, 2, 6, 0, 2.5f, 2 },

					IMPACT_LIGHT_Z_POS = new float[] 	{ 0, -1, -1, 0, -1, -1, -1 },
					IMPACT_LIGHT_RANGE = new float[] 	{ 0, 6, 6, 0, 5, 5, 6 },
					IMPACT_LIGHT_COLOR = new Color32[] 	{ Color.white, new Color32( 200, 104, 0, 255 ), new Color32( 8, 58, 236, 255 ), Color.white, new Color32( 255, 116, 0, 255 ), new Color32( 4, 185, 129, 255 ), new Color32( 255, 0, 79, 255 )  },
					IMPACT_LIGHT_INTENSITY = new float[] { 0, 2, 2.5f, 0, 4, 4, 2.5f },
					IMPACT_LIGHT_DIM_TIME = new float[] { 0, 0.2f, 0.2f, 0f, 1f, 0.5f, 0.2f }
				}
			};
		}
			
		/// <summary>
		/// These are mutable static fields rather than const, so any code can change them at run
		/// time, and the change is seen everywhere they are read.
		/// </summary>
		public static class MINING
		{
			public static float EXPLOSION_LIGHT1_RANGE = 1f;
			public static float EXPLOSION_LIGHT1_INT = 3f;
			public static float EXPLOSION_LIGHT2_INT = 1f;
			public static float EXPLOSION_LIGHT3_RANGE = 3f;
			public static float EXPLOSION_LIGHT3_INT = 2f;
		}
		
		public static class KNOCKBACK_FORCE
		{
			public const int LOCKED_DOOR = 5;
			public const int GLOB_SPLITTER = 5;
			public const int TARTARUS_FLAME = 5;

			public static class TERRATOR
			{
				/// <summary>
				/// Both arrays have four entries, and only PROJECTILE index 1 differs, with 10
				/// against 5 elsewhere.
				/// </summary>
				public static readonly int[] BODY = { 5, 5, 5, 5 };
				public static readonly int[] PROJECTILE = { 5, 10, 5, 5 };
			}
		}

		/// <summary>
		/// The segment values are derived: HEALTH_SEGMENT and OXYGEN_SEGMENT are 100 / 4 = 25, and
		/// OXYGEN_LOW_DANGER and JETPACK_MAX follow OXYGEN_SEGMENT and FUEL_DEFAULT. FUEL_SEGMENT
		/// is a literal 12.5 (one eighth of 100), so it does not follow a change to FUEL_DEFAULT.
		/// </summary>
		public const float HEALTH_DEFAULT = 100f;
		public const float HEALTH_SEGMENT = HEALTH_DEFAULT / 4f;
		public const float OXYGEN_DEFAULT = 100f;
		public const float OXYGEN_SEGMENT = OXYGEN_DEFAULT / 4f;
		public const float FUEL_DEFAULT = 100f;
		public const float FUEL_SEGMENT = 12.5f;
		public const float JETPACK_MAX = FUEL_DEFAULT;
		public const int SAFE_FALL_DIST = 5;
		public const float OXYGEN_LOW_DANGER = OXYGEN_SEGMENT;
		public const float OXYGEN_HEALTH_LOSS_PER_SEC = 5f;

		public const float WALK_SPEED = 3f;
		public const int WALKING_DUST_RATE = 20;
		public const int WALKING_DUST_RATE_SLIDE = 50;
		
		/// <summary>
		/// Each Color32 is converted implicitly to Color, so every channel is divided by 255; the
		/// alpha of 40 becomes about 0.157. Both dust arrays have four entries.
		/// </summary>
		public static readonly Color[] WALKING_DUST_COLOR1 = new Color[] { new Color32( 129, 212, 250, 40 ),
																		  new Color32( 56, 68, 132, 40 ),
																		  new Color32( 79, 73, 47, 40 ),
																		  new Color32( 120, 111, 54, 40 ) };
		public static readonly Color[] WALKING_DUST_COLOR2 = new Color[] { new Color32( 122, 159, 238, 40 ),
																		  new Color32( 29, 37, 79, 40 ),
																		  new Color32( 135, 124, 87, 40 ),
																		  new Color32( 67, 61, 28, 40 ) };

		/// <summary>
		/// There are four entries, and the last two hold the same colour.
		/// </summary>
		public static readonly Color32[] POISON_COLOR = { new Color32( 0, 147, 0, 255 ),
														  new Color32( 188, 16, 3, 255 ),
														  new Color32( 14, 94, 138, 255  ),
														  new Color32( 14, 94, 138, 255  ) };
		
		public static class INVINCIBILITY_DUR
		{
			public const float PUZZLE_RESET = 3f;
			public const float FROZEN = 2f;
		}
		public const float AURA_SLIDING_DUR = 2f;
	}

	/// <summary>
	/// Several names share a value: GUN_NONE, MINING_LASER and NONE are all 0, and GUN and FIRST
	/// equal MAGNACER (1). A switch therefore cannot list two of these as separate case labels,
	/// because that is a duplicate-case compile error. NUM_OF is 7, one past the highest id
	/// (SNIPER_TIGER = 6).
	/// </summary>
	public static class DEVICES
	{
		public const int GUN_NONE = 0;
		public const int MINING_LASER = 0;
		public const int MAGNACER = 1;
		public const int NETGUN = 2;
		public const int FLAME_THROWER = 3;
		public const int BOMB_LAUNCHER = 4;
		public const int GLOB_SPITTER = 5;
		public const int SNIPER_TIGER = 6;
		public const int NUM_OF = 7;

		public const int NONE = MINING_LASER;
		public const int FIRST = 1;
		public const int SECOND = 2;
		public const int FLAMER = FLAME_THROWER;
		public const int GUN = MAGNACER;

		public static class TYPE
		{
			public static class ID
			{
				public const int FLAMETHROWER = FLAME_THROWER;
			}
		}

		public static class KATOR_DEVICE_ID
		{
			public const int SCAVENGERSCOPE = MAGNACER;
		}

		public const float LOW_POWER_ALERT = 30f;
		public const float LOW_POWER_FLASH_SPEED = 4f;
		public const float FLAME_THROWER_DAMAGE_TIME = 1f;

		/// <summary>
		/// The Vector2 literals convert implicitly to Vector3 with z = 0. The array has seven
		/// entries, the same count as DEVICES.NUM_OF.
		/// </summary>
		public static readonly Vector3[] FIRE_POINT = { new Vector2( 0.273f, 0.02f ),
													new Vector2( 0.300f, 0.02f ),
													new Vector2( 0.256f, 0.02f ),
													new Vector2( 0.230f, 0.02f ), 
													new Vector2( 0.400f, 0.005f ),
													new Vector2( 0.400f, 0.005f ),
													new Vector2( 0.264f, 0.021f ) };

		public const float BOMB_LAUNCHER_MAX_DIST_TIME = 1.5f;
		public const float BOMB_LAUNCHER_OFFSCREEN_SOUND = 5f;
	}

	public static class DOOR_OPEN_LIGHT_COLORS
	{
		/// <summary>
		/// There are four entries, read by index.
		/// </summary>
		public static readonly Color32[] COLOR = { new Color32( 255, 232, 153, 255  ),
												   new Color32( 202, 122, 110, 255  ), 
												   new Color32( 217, 201, 138, 255  ), 
												   new Color32( 200, 173, 61, 255  ) };
	}


	
	public static class PHYS_BLOCKS
	{
		public static readonly Utils.IntVector2 PHYS_BLOCK_NOT_USED = new Utils.IntVector2(-1, -1);

		public const int MAX_BLOCKS_MOVE_AT_ONCE = 10;
		public const int BLOCK_TYPES = 10;
		public const int MAX_WIDTH = 3;
		public const int MAX_HEIGHT = 3;
		public const int IGNORE_FALL_DISTANCE = 99999;

		public static class TYPE
		{
			/// <summary>
			/// This uses NON_COLOR_ID, which is declared further down in the enclosing class; a
			/// const may refer to another const regardless of declaration order, so both are 3.
			/// NOT_A_BLOCK is 255, the largest value a byte can hold.
			/// </summary>
			public const int DARK_GREY = NON_COLOR_ID;
			public const int NOT_A_BLOCK = 255;
		}
		
		/// <summary>
		/// These fields are static but neither const nor readonly, so they can be reassigned and
		/// cannot be used as case labels.
		/// </summary>
		public static class MAG_PATH
		{
			public const byte NOT_APPLICABLE = 0;

			public static class TYPE
			{
				public static int ATTRACT = 0;
				public static int REPEL = 1;
			}

			/// <summary>
			/// The values read as bit positions within a byte. ATTRACT uses bits 0 to 3, and ANYSET
			/// 15 (0b00001111) covers exactly those bits.
			/// </summary>
			public static class ATTRACT
			{
				public static byte DOWN = 0;
				public static byte UP = 1;
				public static byte RIGHT = 2;
				public static byte LEFT = 3;
				public static byte ANYSET = 15;
			}

			/// <summary>
			/// REPEL uses bits 4 to 7, and ANYSET 240 (0b11110000) covers exactly those bits. The
			/// order differs from ATTRACT: here UP comes before DOWN and LEFT before RIGHT. So
			/// ONE_BIT_SET.UP shifted left by 4 gives 32, which is the bit for REPEL.DOWN (1
			/// &lt;&lt; 5), not REPEL.UP (1 &lt;&lt; 4 = 16).
			/// </summary>
			public static class REPEL
			{
				public static byte UP = 4;
				public static byte DOWN = 5;
				public static byte LEFT = 6;
				public static byte RIGHT = 7;
				public static byte ANYSET = 240;
			}

			/// <summary>
			/// Each value equals 1 shifted left by the ATTRACT position with the same name. For
			/// example, ATTRACT.RIGHT = 2 gives 1 &lt;&lt; 2 = 4.
			/// </summary>
			public static class ONE_BIT_SET
			{
				public static byte DOWN = 1; //0b00000001;
				public static byte UP = 2; //0b00000010;
				public static byte RIGHT = 4; //0b00000100;
				public static byte LEFT = 8; //0b00001000;
			}
		}

		public const float FALL_COLLIDER_OFFSET = 0.1f;
		public const float DELAY_BETWEEN_MULTIPLE_FALLS = 0.3f;

		/// <summary>
		/// The MOVE_ values are signed unit steps without an axis of their own: +1 means right when
		/// paired with MOVEMENT_HORIZONTAL and up when paired with MOVEMENT_VERTICAL.
		/// </summary>
		public const int MOVEMENT_VERTICAL = 0x00;
		public const int MOVEMENT_HORIZONTAL = 0x01;

		public const int MOVE_LEFT = -0x01;
		public const int MOVE_RIGHT = 0x01;
		public const int MOVE_UP = 0x01;
		public const int MOVE_DOWN = -0x01;
		
		public const int NON_COLOR_ID = 0x03;
		
		/// <summary>
		/// DISLODGE_DIR numbers the four directions UP, DOWN, LEFT, RIGHT from 0. MAGNETIZE_DIR
		/// reserves 0 for NONE and runs UP, RIGHT, DOWN, LEFT from 1. The same direction therefore
		/// has different numbers in the two sets, so a value from one set cannot be passed to the
		/// other unchanged.
		/// </summary>
		public static class DISLODGE_DIR
		{
			public const int UP = 0;
			public const int DOWN = 1;
			public const int LEFT = 2;
			public const int RIGHT = 3;
		}

		public static class MAGNETIZE_DIR
		{
			public const int NONE = 0;
			public const int UP = 1;
			public const int RIGHT = 2;
			public const int DOWN = 3;
			public const int LEFT = 4;
		}

		public static class MAGNETIZE_STAGE
		{
			public const int NONE = 0;
			public const int SHAKE = 1;
			public const int PAUSE = 2;
			public const int ATTRACT = 3;
		}

		public const float MAGNETIZE_SHAKE_DUR = 0.3f;
		public const float SHAKE_DUR = 0.3f;
	}

	
	/// <summary>
	/// The type numbers run from 0 to 7, and TOTAL_PHYS_OBJECTS is their count of 8. The names
	/// after it are aliases for existing numbers; for example, WEB_O is the same type number as
	/// MINI_HEALTH (1), so code that compares numbers cannot tell the two names apart.
	/// </summary>
	public static class PHYS_OBJECT_TYPES
	{
		public const int EFF_MINERAL = 0;
		public const int MINI_HEALTH = 1;
		public const int MINI_OXYGEN = 2;
		public const int GRAVE = 3;
		public const int WOWIUM = 4;
		public const int ENERGY = 5;
		public const int GULD_BOMB = 6;
		public const int DRAKE_EGG = 7;
		public const int TOTAL_PHYS_OBJECTS = 8;
		public const int DRAKER_EGG = DRAKE_EGG;
		public const int WEB_O = MINI_HEALTH;
		public const int WEB_X = MINI_OXYGEN;
		public const int VASE1 = WOWIUM;
		public const int SAND = ENERGY;

		public  const int ENERGY_AMT_MIN = 1;
		public  const int ENERGY_AMT_MAX = 3;

		public static readonly Vector2 GRAVE_TARTARUS_BLOCKS_MOVE_POS = new Vector2(133.5f, 49.5f);
		public static readonly Vector2 GRAVE_LELANTOS_BLOCKS_MOVE_POS = new Vector2(105.5f, 42.5f);

		public static class DRAKER_EGG_DATA
		{
			public const float DRAKER_EGG_LIFETIME_MIN = 1f;
			public const float DRAKER_EGG_LIFETIME_MAX = 3f;
			public const float DRAKER_EGG_PROJECTILE_KNOCKBACK = 8f;
			public const int DRAKER_EGG_PROJECTILE_SPLASH_DUR = 3;
			public const int DRAKER_EGG_PROJECTILE_SPLASH_DAM = 2;
			public const int DRAKER_EGG_PROJECTILE_SPLASH_TYPE = 1;
			public const float DRAKER_EGG_PROJECTILE_DELAY = 0.1f;
		}

		public static class GULD_BOMB_DATA
		{
			/// <summary>
			/// GULD_BOMB_DAMAGE_RANGE_MIN equals GULD_BOMB_RADIUS (2.5), and
			/// GULD_BOMB_DAMAGE_RANGE_MAX is the smaller value, 0.5.
			/// </summary>
			public const float GULD_BOMB_RADIUS = 2.5f;
			public const float GULD_BOMB_DAMAGE_RANGE_MAX = 0.5f;
			public const float GULD_BOMB_DAMAGE_RANGE_MIN = 2.5f;
			public const float GULD_BOMB_KNOCKBACK = 8f;
		}
	}

	public static partial class LIQUIDS
	{
		public const int MAX_OBJECTS_IN = 30;
		public const int SLAPSH_POOL = 5;
		public const int MIN_DEPTH_GRAVE = 2;
		public const float LIQUID_SMOKE_POISON_AMT = 3f;
		public const int LIQUID_SMOKE_POISON_DUR = 4;
	}
}
