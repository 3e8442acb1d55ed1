public static partial class Consts
{
    // Prefix of the log file (Utils.Log).
    public const string LOG_FILE_PRE = "SAMA_Log";

    public static class DB_INFO
    {
        // The tables DataStoreDB reads and writes; the value is also the slot in its fileStreams (31).
        public enum Tables
        {
            /// <summary>
            /// Members count from 0: GameGridData is 0 and GameMiscStatsData is 10.
            /// </summary>
            GameGridData,
            GameDoorData,
            GameWorldData,
            GameOxygenData,
            GameTeleporterData,
            GamePuzzleChestData,
            GamePacketItemData,
            GamePhysObjPackItemData,
            GamePhysObjData,
            GameItemStatsData,
            GameMiscStatsData,
            /// <summary>
            /// This member takes SpriteInfo.SPRITE_TYPES.FIXTURE_ANIM, and every member after it
            /// counts on from that value, so GamePirateMessageData is that value + 1 and ChestData
            /// that value + 17. ChestData must stay below 31 to fit the slots, so FIXTURE_ANIM can
            /// be at most 13.
            /// </summary>
            BlocksFixtureInfo = SpriteInfo.SPRITE_TYPES.FIXTURE_ANIM,
            GamePirateMessageData,
            GamePirateListData,
            GameInventoryData,
            SettingsData,
            SettingsKeyBindData,
            AchievementData,
            GameData,
            FixtureData,
            SpriteData,
            /// <summary>
            /// This member holds its place in the count; removing it moves LiquidData through
            /// ChestData down one slot each.
            /// </summary>
            NOTUSED1,
            LiquidData,
            LevelData,
            ItemWorldCounts,
            GameGridPuzzleResetData,
            EnemySpawnTemplates,
            ItemData,
            ChestData
        }
    }

    // Settings.WindowMode
    public static class SCREEN
    {
        /// <summary>
        /// The window mode is 1 and full screen is 2; 0 has no name here.
        /// </summary>
        public const int WINSIZE_MODE_WINDOW = 1;
        public const int WINSIZE_MODE_FULL = 2;
    }

    // KeyBindingData.MouseButton
    public static class MOUSE_BUTTON
    {
        public const int WHEEL = -2;
    }

    // Panel names of GUIController.DisplayPanel
    public static class GUI
    {
        public static class PANELS
        {
            public const string ACHIEVEMENTS = "ACHIEVEMENTS";
            public const string GAME_DIFFICULTY = "GAME_DIFFICULTY";
        }
    }

    /// <summary>
    /// This class is Consts.PANELS, apart from Consts.GUI.PANELS above, so a bare PANELS means a
    /// different class depending on where it is used.
    /// </summary>
    public static class PANELS
    {
        public const string WORLD_MAP = "WORLD_MAP";
    }

    public static class WORLDS
    {
        /// <summary>
        /// The four worlds are numbered 0 to 3, and GAME_WORLDS below gives the same numbers under
        /// other names.
        /// </summary>
        public const int WORLD_AURA = 0;
        public const int WORLD_TARTARUS = 1;
        public const int WORLD_METIS = 2;
        public const int WORLD_LELANTOS = 3;

        // DataStoreGeneral.AuraTeleportedFrom
        public const int AURA_EDGE = 1;
        /// <summary>
        /// This value is 2, the same number as WORLD_METIS, but it is a different field
        /// (AuraTeleportedFrom). The two must not be compared with each other.
        /// </summary>
        public const int AURA_TERRATOR = 2;

        // Index into LevelController.SpriteAtlas
        public const int ATLAS_INDEX = 0;
        /// <summary>
        /// Two slots of LevelController.SpriteAtlas: the main atlas is slot 0 and the PFX atlas is
        /// slot 8.
        /// </summary>
        public const int PFX_ATLAS_INDEX = 8;
    }

    public static class GAME_WORLDS
    {
        public const int AURA = WORLDS.WORLD_AURA;
        public const int TARTARUS = WORLDS.WORLD_TARTARUS;
        public const int METIS = WORLDS.WORLD_METIS;
        public const int LELANTOS = WORLDS.WORLD_LELANTOS;
    }

    // Panels of the ship computer's wheel (PanelWheel)
    public static class SHIP
    {
        /// <summary>
        /// Each value is a PanelWheel member cast to int. COMPUTER_CUSTOMIZE,
        /// PLAYER_PANELS.CUSTOMIZE, GEAR_CUSTOMIZE and UPGRADE_OPTIONS all equal PanelWheel.BUILD,
        /// so these values can't tell those panels apart.
        /// </summary>
        public const int COMPUTER_MAP_MODE_TOKENS = (int)PanelWheel.TELEPORT;
        public const int COMPUTER_INVENTORY = (int)PanelWheel.INVENTORY;
        public const int COMPUTER_CUSTOMIZE = (int)PanelWheel.BUILD;
    }

    public enum PLAYER_PANELS
    {
        CUSTOMIZE = (int)PanelWheel.BUILD
    }

    // Sound indexes (SOUNDS) of the ship computer
    public static class SFX
    {
        /// <summary>
        /// The names are aliases of SOUNDS indexes: the thruster slot plays MUSIC_AI, and the
        /// game-start slot plays MUSIC_NEW_GAME.
        /// </summary>
        public const int IDX_THRUSTER = SOUNDS.MUSIC_AI;
        public const int IDX_GAME_START = SOUNDS.MUSIC_NEW_GAME;
        public const int IDX_RETURN_TOKEN = SOUNDS.TOKEN_COLLECT;
    }

    public static partial class UI_INFO
    {
        public static class KEYS
        {
            public static class ACTIONS
            {
                /// <summary>
                /// STATS is the STATISTICS control of KeyBindings cast to int, so it follows that
                /// enum's numbering.
                /// </summary>
                public const int STATS = (int)KeyBindings.Control.STATISTICS;
            }
        }

        public static class CONTROLLER_BUTTONS
        {
            /// <summary>
            /// R, RB_WIN and RB_MAC are all CONTROLLERS.BUTTON.RB, so checks against any of them
            /// behave the same on every platform.
            /// </summary>
            public const int R = CONTROLLERS.BUTTON.RB;
            public const int RB_WIN = CONTROLLERS.BUTTON.RB;
            public const int RB_MAC = CONTROLLERS.BUTTON.RB;
        }

        public static class UI_PANELS
        {
            public const int GEAR_CUSTOMIZE = (int)PanelWheel.BUILD;
            public const int UPGRADE_OPTIONS = (int)PanelWheel.BUILD;
        }
    }
}
