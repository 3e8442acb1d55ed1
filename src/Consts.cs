using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms.Impl;

/****************
 * GAME CONSTANTS
 * **************/
public static partial class Consts
{
    public const float		VERSION_NUM						= 1.001f;
    public static bool		ENV_ALPHA						= false;
#if UNITY_STANDALONE
	public readonly static bool	ENV_DEMO						= false;
#else // STEAMOS
	public readonly static bool ENV_DEMO = true;
#endif
#if UNITY_STANDALONE
	public readonly static bool ENV_ACHIEVEMENTS_ENABLED		= true;
	public readonly static bool ENV_DEBUG_DISABLE_STEAM			= false;
#else // STEAMOS
	public readonly static bool ENV_ACHIEVEMENTS_ENABLED		= false;
	public readonly static bool ENV_DEBUG_DISABLE_STEAM			= false;
#endif

	public const string		BAD_ERROR						= "*** Please contact us for help with this error: <link=\"mailto:support@studio.example\">support@studio.example</link> ***";

    public const string		ALPHA_URL						= "http://www.game.example/alpha/";
	public const string		ALPHA_VERSION_FILE				= "currversion.txt";
	public const string		ALPHA_DOWNLOAD					= "download/SAMA_Installer.exe";
	public const string		ALPHA_SEND						= "send.php";
	public const string		ALPHA_KEYCHK					= "keychk.php";


    //MUST BE LOWERCASE FOR COMPARISSON!
    public const string		COMMAND_LINE_ARG_DISABLE_STEAM					= "-nosteam";
	public const string		COMMAND_LINE_ARG_DISABLE_GC_CHK					= "-nogc";
	public const string		COMMAND_LINE_ARG_ENABLE_ALPHA					= "-beta";
	public const string		COMMAND_LINE_ARG_CONTROLLER_FORCE_XBOX			= "-xbox";
	public const string		COMMAND_LINE_ARG_CONTROLLER_FORCE_PS4			= "-ps4";
	public const string		COMMAND_LINE_ARG_CONTROLLER_FORCE_TRIG_AXIS		= "-ps4ta";
	public const string		COMMAND_LINE_ARG_DEV_CONSOLE					= "-console";
    
	public const float		GAME_LOADING_MIN_YIELD_TIME 			= 0.016666668f;	// 1/60 second
	public const int		OBJ_CREATE_YIELD 						= 5;
	public const int		GEN_YIELD 								= 100;
	public const int		MIN_TELEPORT_TIME 						= 3; // in seconds
	public const int		AURA_SECRET_TELEPORTER_NUM 				= 6; // one of the three entries in the room after you kill the boss 
	public const float		MIN_TIME_ON_PLANET						= 1; // in seconds
	public const bool		TRACE_ONLY_WORLD 						= false;
	public const bool 		TRACE_NO_LOADING 						= true;
	public const int		START_BLOCK_ACCESS_LEVEL				= 8; //0-7 public final destruct
	
	public const int		NUM_OF_PLANETS							= 4;

	public const int		MAX_DOORS								= 25;
	public const int		PHYS_OBJECTS_POOL						= 30;
	public const int		MAX_PUZZLES								= 10;
	public const int 		MAX_PUZZLES_AURA_T 						= 7;	
	public const int		MAX_PUZZLES_DEMO 						= 3;	

	// AURA CENTRAL AREA
	public const int AURA_CENTRAL_AREAD_PUZZLE_ID = 99;

	// blocks id
	public const int UNMINABLE_BLOCK_ID							= 3;		// id of unminable block type
	public const int CRACKABLE_BLOCK_ID							= 4;		// id of minable block type
	
	public const int MINABLE_TYPE0								= 0;

	// player
	public const int PLAYER_LIGHT_RADIUS 						= 5;	  // 1024 view
	public const float DOUBLE_CLICK_TIME 						= 0.5F; // in seconds
	public const int PLAYER_FALL_WITH_NO_DAMAGE 				= 5; // in blocks

	//body per form
	//0 - normal
	//1 - acid
	//2 - fire
	//3 - ice
	public readonly static float[][] BODY_SPEED_MOD			=	{
																	new[] {1.0f, 1.0f, 1.0f, 1.0f},	//max horiz,	normal= {1.0f, 1.0f} 
																	new[] {1.0f, 1.0f, 1.0f, 1.0f},	//max vert,		
																	new[] {6.0f, 4.0f, 8.0f, 3.0f},	//up/down/swim,	normal= {4.0f, 2.0f}
																	new[] {108f, 72f, 144f, 54f},	//air move,		normal= {60f, 30f}
																	new[] {1f, 1f, 1f, 1f}			//friction,		normal= {1f, 1f}
																};

	// doors

	public const float DOOR_COLLIDER_WIDTH_UNLOCKED				= 0.4F; // in blocks

	public const int FIXTURE_PUZZLE_CHEST_BOSS = 6;
}
