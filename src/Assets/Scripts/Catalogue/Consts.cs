/*
 * Holds the game's fixed tables in one static partial class. Social media entries pair an enum
 * with a URL array. Difficulty settings are parallel arrays indexed by a difficulty value from 0
 * to 3. Button outlines are nested lists of points. No code here reads these tables; callers index
 * them directly, so array order and length are the contract.
 */
using UnityEngine;
using System.Collections.Generic;

///<summary>
/// A collection of general constants
///</summary>
public static partial class Consts
{
    public class STEAM 
    {
        public const int STEAM_APP_ID = 0;
        public const float RETRY_STEAM_CONNECT = 5;
    }

    ///<summary>
    /// So we don't have to worry about changing text or tex in multiple plcaes
    ///</summary>
    public static class SOCIAL_MEDIA 
    {
        /// <summary>
        /// Two fixed colours: mid grey for the faded state and opaque white for hover.
        /// </summary>
        public static Color32 FADED_COL = new Color32 (190, 190, 190, 255);
        public static Color32 HOVER_COL = new Color32 (255, 255, 255, 255);

        /// <summary>
        /// The member order matters: each value's integer position indexes URLS, so FACEBOOK (0)
        /// maps to the first entry and STEAM (6) to the last.
        /// </summary>
        public enum TYPES 
        {
            FACEBOOK,
            TWITTER,
            INSTAGRAM,
            YOUTUBE,
            DISCORD,
            EMAIL,
            STEAM,
        }

        /// <summary>
        /// Holds exactly seven entries, matching the seven TYPES members in the same order; adding
        /// a type without adding a URL here at the same position breaks that lookup.
        /// </summary>
        public static string[] URLS = 
        {
            "https://www.facebook.com/ExampleStudio/",
            "https://twitter.com/ExampleStudio",
            "https://www.instagram.com/examplestudio/",
            "https://www.youtube.com/channel/YOUR_CHANNEL_ID",
            "https://discord.gg/YOUR_INVITE_CODE",
            "mailto:info@studio.example",
            "https://store.steampowered.com/app/YOUR_APP_ID/Something_Ate_My_Alien/",
        };
    }

    public static class GAME_DIFFICULTY 
    {
        /// <summary>
        /// These numbers are the indices into every per-difficulty array below, so they must stay 0
        /// to 3 and contiguous.
        /// </summary>
        public static class VALUES 
        {
            public const int EASY = 0;
            public const int NORMAL = 1;
            public const int HARD = 2;
            public const int INSANE = 3;
        }

        /// <summary>
        /// Aliases that reuse the VALUES indices, so RELAXED looks up column 0 and SERIOUSSAM
        /// column 3.
        /// </summary>
        public static class ID
        {
            public const int RELAXED = VALUES.EASY;
            public const int SERIOUSSAM = VALUES.INSANE;
        }

        public static string[] TEXT = 
        {
            "Easy", "Normal", "Hard", "Insane",
        };

        /// <summary>
        /// Every array from here down has four entries, one per VALUES index; for example
        /// PLANET_EFFECT_MIN_MOD[VALUES.HARD] gives 1.5.
        /// </summary>
        public static float[] PLANET_EFFECT_MIN_MOD = 
        {
            1, 1, 1.5f, 2f,
        };
        public static float[] PLANET_EFFECT_MAX_MOD = 
        {
            1, 1, 1.25f, 1.6f,
        };
        public static float[] ENEMY_HEALTH_MOD = 
        {
            0.5f, 1, 1.75f, 2.5f,
        };
        public static float[] TERRATOR_HEALTH_MOD = 
        {
            0.5f, 1, 1.5f, 2f,
        };
        public static float[] PLAYER_HEALTH_MOD = 
        {
            0.5f, 1, 1.5f, 2f,
        };
        public static float[] HEALTH_PICKUPS_MOD = 
        {
            2, 1, 1, 1,
        };
        /// <summary>
        /// Whole numbers rather than multipliers, falling from 90 at EASY to 10 at INSANE.
        /// </summary>
        public static int[] PICKUP_SPAWN_CHANCE = 
        {
            90, 66, 33, 10,
        };
        public static float[] ENEMY_SPAWN_MOD = 
        {
            0.5f, 1, 1.5f, 2f,
        };
        /// <summary>
        /// Only EASY differs here (4.2); NORMAL, HARD and INSANE share 3.
        /// </summary>
        public static float[] OXYGEN_DEPLEATION_RATE = 
        {
            4.2f,3,3,3,
        };
        /// <summary>
        /// Jagged table: the outer index is the difficulty, and each row has five values. At NORMAL
        /// every value is 1; at INSANE the row is 1, 0.5, 0.5, 0.7, 1.
        /// </summary>
        public static float[][] TERRATOR_SPAWN_MOD = 
        {
            new float[]{1, 1.5f, 1.5f, 2, 2},
            new float[]{1, 1,   1,   1, 1},
            new float[]{1, 0.8f, 0.8f, 0.8f, 1f},
            new float[]{1, 0.5f, 0.5f, 0.7f, 1f},
        };

        public static float[] FLAME_THROWER_MOD = 
        {
            1, 1, 1.1f, 1.2f
        };
    }

    public static partial class BUTTON_PATHS 
    {
        /// <summary>
        /// Three groups in the order of the regions: Player, Enemy, Multiplayer Alien. Each group
        /// holds one or more point paths, with coordinates kept between 0 and 1.
        /// </summary>
        public static readonly List<List<List<Vector2>>> THE_PATH = new List<List<List<Vector2>>>() 
        {

            #region  Player
            new List<List<Vector2>>() 
            {
                // This loop starts at (0.9, 0), runs left along the bottom edge, then goes up,
                // across and down, and stops at (0.525, 0). That leaves the bottom edge between
                // 0.525 and 0.9 open.
                new List<Vector2> ()
                {
                       new Vector2 ( 0.9f, 0.0f ),
                       new Vector2 ( 0.45f, 0.0f ),
                       new Vector2 ( 0.0f, 0.0f ),
                       new Vector2 ( 0.0f, 1f ),
                       new Vector2 ( 1f, 1f ),
                       new Vector2 ( 1f, 0.0f ),
                       new Vector2 ( 0.525f, 0.0f ),
                   },
                   new List<Vector2> ()
                   {
                       new Vector2 ( 0.0f, 0.45f ),
                       new Vector2 ( 0.0f, 0.0f ),
                       new Vector2 ( 1f, 0.0f ),
                       new Vector2 ( 1f, 1f ),
                       new Vector2 ( 0.0f, 1f ),
                       new Vector2 ( 0.0f, 0.35f ),
                   }
            },
            #endregion
            #region  Enemy
            new List<List<Vector2>>() 
            {
                new List<Vector2>()
                {
                        // The only path for Enemy starts at (1, 0.45) and goes round the square,
                        // ending at (1, 0.35), which leaves a gap on the right edge.
                        new Vector2 ( 1f, 0.45f ),
                        new Vector2 ( 1f, 1f ),
                        new Vector2 ( 0.0f, 1f ),
                        new Vector2 ( 0.0f, 0.0f ),
                        new Vector2 ( 1f, 0.0f ),
                        new Vector2 ( 1f, 0.35f ),
                }
            },
        #endregion

            #region  Multiplayer Alien
            new List<List<Vector2>>()
            {
                new List<Vector2>
                {
                       // Same points as the Player group's two paths.
                       new Vector2 ( 0.9f, 0.0f ),
                       new Vector2 ( 0.45f, 0.0f ),
                       new Vector2 ( 0.0f, 0.0f ),
                       new Vector2 ( 0.0f, 1f ),
                       new Vector2 ( 1f, 1f ),
                       new Vector2 ( 1f, 0.0f ),
                       new Vector2 ( 0.525f, 0.0f ),
                   },
                   new List<Vector2>
                   {
                       new Vector2 ( 0.0f, 0.45f ),
                       new Vector2 ( 0.0f, 0.0f ),
                       new Vector2 ( 1f, 0.0f ),
                       new Vector2 ( 1f, 1f ),
                       new Vector2 ( 0.0f, 1f ),
                       new Vector2 ( 0.0f, 0.35f ),
                   }
            },

            #endregion
        };
    }
}
