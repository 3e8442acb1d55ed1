/*
 * Stores game state in flat files of two kinds: pipe-separated text tables with one record per
 * line, and a compact binary grid format for level blocks. Text readers map each column to a
 * DataFields member by fixed position, so the column order in TableWriteData must match the
 * indexes in ReadDataFile. Writing a table takes three calls in order: TableWriteInit, then any
 * number of TableWriteData calls, then TableWriteClose. Each table has one stream slot in
 * fileStreams. The binary grid readers all refill one shared buffer and decode the skip-count
 * scheme that AddField2 encodes. CopyData seeds the GameData folder from bundled resources, and
 * the template readers depend on those files.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Registers itself as Globals.DataStoreDB in Awake. Every path it builds starts from GameFullPath,
/// which stays empty until SetPaths runs from Awake or CopyData, so a path built before then starts
/// from an empty base.
/// </summary>
public class DataStoreDB : MonoBehaviour {

    #region DataFields
    /// <summary>
    /// One record shape per table. TableUpdateData merges the nullable properties of GameWorldData,
    /// GameData and SettingsData by reflection. Plain public fields are not properties, so that
    /// merge never visits them.
    /// </summary>
    public class DataFields {
        /// <summary>
        /// Per-world record for a save, stored as a single text line of nine columns. Every member
        /// is a nullable property, so a TableUpdateData caller can set only what changed. Passing
        /// just TerratorsKilled = 3 keeps the other eight columns from the existing line.
        /// </summary>
        public class GameWorldData {
            /// <summary>
            /// Written with the invariant culture and read back with float.Parse, so the decimal
            /// mark is always '.' whatever the system locale.
            /// </summary>
            public float? SpawnPosX { get; set; }
            public float? SpawnPosY { get; set; }
            public bool? Visited { get; set; }
            public bool? SeenTerrator { get; set; }
            public bool? MsgFirstLiquid { get; set; }
            public int? TerratorsKilled { get; set; }
            public int? TerratorSpawns { get; set; }
            public bool? KilledDuringBossFight { get; set; }
            /// <summary>
            /// CreateNewWorld stores -1 here. An older line that lacks this column reads back as 0
            /// through ConvertInt instead.
            /// </summary>
            public int? CurrentTeleport { get; set; }
        }
        /// <summary>
        /// Read-only template rows of three integer columns. TableWriteData drops writes for this
        /// table in its default branch.
        /// </summary>
        public class ItemWorldCountsData {
            public int ItemType;
            public int ItemID;
            public int Total;
        }
        /// <summary>
        /// Read-only per-world settings. CreateNewWorld takes StartPosX and StartPosY from the last
        /// line read as the spawn point of a new world. The colour columns stay raw strings here.
        /// </summary>
        public class LevelData {
            public int LevelWidth;
            public int LevelHeight;
            public float StartPosX;
            public float StartPosY;
            public string ColorBackgroundSpot;
            public float ColorBackgroundSpotIntensity;
            public string ColorPlayerSpot;
            public float ColorPlayerSpotIntensity;
            public string ColorPlayerSpotEnh;
            public float ColorPlayerSpotEnhIntensity;
            public string ColorPlayerSpotClose;
            public float ColorPlayerSpotCloseIntensity;
            public string ColorAmbient;
        }
        /// <summary>
        /// Read-only template rows. Positions and sizes are parsed with the invariant culture, so
        /// the template files must use '.' as the decimal mark.
        /// </summary>
        public class LiquidData {
            public int LiquidType;
            public int LiquidID;
            public float LiquidPosX;
            public float LiquidPosY;
            public float LiquidWidth;
            public float LiquidHeight;
        }
        /// <summary>
        /// Read-only template rows. The colours stay as the raw strings from columns 2 and 4 to 7,
        /// and only the intensity in column 3 is parsed.
        /// </summary>
        public class ItemData {
            public int ItemType;
            public int ItemID;
            public string LightColor;
            public float LightColorIntensity;
            public string Particle1StartColor;
            public string Particle1EndColor;
            public string Particle2StartColor;
            public string Particle2EndColor;
        }
        public class ChestData {
            public int ItemType;
            public int ItemID;
            public int Allocated;
        }
        /// <summary>
        /// Four integer columns. Each is read through ConvertInt, so a blank column yields 0 rather
        /// than an exception. The file lives in the shared GameData folder, not in a save folder.
        /// </summary>
        public class AchievementData {
            public int AchievementID;
            public int AchievementUnlocked;
            public int AchievementUnlockTime;
            public int AchievementSentToSteam;
        }
        /// <summary>
        /// Only the first four members come from the file. EnemysCurrentlySpawned and
        /// timeLastEnemyKilled start at zero on every read, and nothing here writes them back
        /// because this table is read-only.
        /// </summary>
        public class EnemySpawnTemplates {
            /// <summary>
            /// Parsed with byte.Parse, so a template ID outside 0 to 255 throws while the file is
            /// read.
            /// </summary>
            public byte EnemySpawnTemplateID;
            public int EnemySpawnType;
            public int EnemySpawnWeight;
            /// <summary>
            /// The 1f initialiser only matters for objects built in code, because ReadDataFile
            /// always overwrites it from column 3.
            /// </summary>
            public float EnemySpawnMultiplier = 1f;
            public int EnemysCurrentlySpawned;
            public float timeLastEnemyKilled;
        } 
        /// <summary>
        /// Single-line per-save record of 182 columns, numbered 0 to 181 in declaration order.
        /// Column position is the only link between a property and its text, so a new member goes
        /// at the end of the class, of the parse list and of the write string together.
        /// TableWriteData reads most bool? and float? members with .Value, so they must be non-null
        /// at write time. TableUpdateData fills any gaps from the existing line.
        /// </summary>
        public class GameData {
            public int? Created { get; set; }
            public int? LastPlayed { get; set; }
            public int? CurrBlockAccessLevel { get; set; }
            public int? BackPackOpen { get; set; }
            public int? MessagesOpen { get; set; }
            public float? PlayTime { get; set; }
            public int? CurrEnergy { get; set; }
            public int? CurrPrimaryGun { get; set; }
            public int? CurrSecondaryGun { get; set; }
            public int? NumRansomItemsToGet { get; set; }
            public int? NumRansomItemsGot { get; set; }
            public float? MiniMapScale { get; set; }
            public float? MiniMapX { get; set; }
            public float? MiniMapY { get; set; }
            public float? StatsShipTime { get; set; }
            public int? HUDTabGroup { get; set; }
            public bool? MsgFirstBackpackFull { get; set; }
            public bool? MsgFirstLowHealth { get; set; }
            public bool? MsgFirstLowOxygen { get; set; }
            public bool? MsgFirstMiningMadness { get; set; }
            public bool? MsgFirstOutOfFuel { get; set; }
            public bool? MsgFirstStuckInWeb { get; set; }
            public bool? MsgFirstHitTerrator { get; set; }
            public bool? MsgFirstSeenTerrator { get; set; }
            public int? TotalValueItemFound { get; set; }
            public bool? MsgFirstInPuzzleRoom { get; set; }
            public bool? MsgFirstPuzzleComplete { get; set; }
            public bool? InfoBoxTeleporterIssued { get; set; }
            public bool? InfoBoxItemOxygenStationIssued { get; set; }
            public bool? InfoBoxPhysBlockIssued { get; set; }
            public bool? InfoBoxPuzzleResetIssued { get; set; }
            /// <summary>
            /// Column 31 is the last column parsed strictly with int.Parse. Every column after it
            /// tolerates blanks, because the blank-tolerant readers start at column 32.
            /// </summary>
            public int? DifficultyLevel { get; set; }
            public bool? InfoBoxItemDoorButtonIssued { get; set; }
            public bool? InfoBoxItemTeleporterIssued { get; set; }
            public bool? InfoBoxItemPuzzleChestIssued { get; set; }
            public bool? InfoBoxItemGraveIssued { get; set; }
            public bool? InfoBoxDoorZapIssued { get; set; }
            public bool? InfoBoxItemPortalIssued { get; set; }
            /// <summary>
            /// Written raw as column 38. A '|' or a line break inside the name would shift every
            /// later column on the next read, and Encoding.ASCII turns each non-ASCII character
            /// into '?'.
            /// </summary>
            public string GameName { get; set; }
            /// <summary>
            /// The only flag written with GetValueOrDefault, so a null here is saved as 0 instead
            /// of throwing during the write.
            /// </summary>
            public bool? MsgFirstPuzzleCompleteTerrator { get; set; }
            public bool? MsgFirstGetWowium { get; set; }
            public bool? MsgFirstTerratorWarningAura { get; set; }
            public bool? MsgFirstTerratorWarningTartarus { get; set; }
            public bool? MsgFirstTerratorWarningMetis { get; set; }
            public bool? MsgFirstTerratorWarningLelantos { get; set; }
            public bool? MsgFirstSale { get; set; }
            public int? Finished { get; set; }
            public int? AuraTeleportedFrom { get; set; }
            public int? DevInfoOpen { get; set; }
            public bool? PanelInventoryLocked { get; set; }
            public bool? PanelCustomizationLocked { get; set; }
            public int? TutorialStage { get; set; }
            public bool? TutorialFirstStage00Message00 { get; set; }
            public bool? TutorialFirstStage00Message01 { get; set; }
            public bool? TutorialFirstStage00Message02 { get; set; }
            public bool? TutorialFirstStage00Message03 { get; set; }
            public bool? TutorialFirstStage00Message04 { get; set; }
            public bool? TutorialFirstStage00Message05 { get; set; }
            public bool? TutorialFirstStage00Message06 { get; set; }
            public bool? TutorialFirstStage00Message07 { get; set; }
            public bool? TutorialFirstStage00Message08 { get; set; }
            public bool? TutorialFirstStage00Message09 { get; set; }
            public bool? TutorialFirstStage01Message00 { get; set; }
            public bool? TutorialFirstStage01Message01 { get; set; }
            public bool? TutorialFirstStage01Message02 { get; set; }
            public bool? TutorialFirstStage01Message03 { get; set; }
            public bool? TutorialFirstStage01Message04 { get; set; }
            public bool? TutorialFirstStage01Message05 { get; set; }
            public bool? TutorialFirstStage01Message06 { get; set; }
            public bool? TutorialFirstStage01Message07 { get; set; }
            public bool? TutorialFirstStage01Message08 { get; set; }
            public bool? TutorialFirstStage01Message09 { get; set; }
            public bool? TutorialFirstStage01Message10 { get; set; }
            public bool? TutorialFirstStage01Message11 { get; set; }
            public bool? TutorialFirstStage01Message12 { get; set; }
            public bool? TutorialFirstMessageScreen { get; set; }
            public bool? TutorialWasShown { get; set; }
            public bool? MsgFirstCantMine { get; set; }
            public bool? MiniMapFollow { get; set; }
            public float? MiniMapStaticPosX { get; set; }
            public float? MiniMapStaticPosY { get; set; }
            public bool? MiniMapIconsPuzzles { get; set; }
            public bool? MiniMapIconsPortals { get; set; }
            public bool? MiniMapIconsItems { get; set; }
            public int? MiniMapMetisIconsItems1Type { get; set; }
            public int? MiniMapMetisIconsItems1ID { get; set; }
            public int? MiniMapMetisIconsItems2Type { get; set; }
            public int? MiniMapMetisIconsItems2ID { get; set; }
            public int? MiniMapMetisIconsItems3Type { get; set; }
            public int? MiniMapMetisIconsItems3ID { get; set; }
            public int? MiniMapTartarusIconsItems1Type { get; set; }
            public int? MiniMapTartarusIconsItems1ID { get; set; }
            public int? MiniMapTartarusIconsItems2Type { get; set; }
            public int? MiniMapTartarusIconsItems2ID { get; set; }
            public int? MiniMapTartarusIconsItems3Type { get; set; }
            public int? MiniMapTartarusIconsItems3ID { get; set; }
            public int? MiniMapLelantosIconsItems1Type { get; set; }
            public int? MiniMapLelantosIconsItems1ID { get; set; }
            public int? MiniMapLelantosIconsItems2Type { get; set; }
            public int? MiniMapLelantosIconsItems2ID { get; set; }
            public int? MiniMapLelantosIconsItems3Type { get; set; }
            public int? MiniMapLelantosIconsItems3ID { get; set; }
            public int? MiniMapAuraIconsItems1Type { get; set; }
            public int? MiniMapAuraIconsItems1ID { get; set; }
            public int? MiniMapAuraIconsItems2Type { get; set; }
            public int? MiniMapAuraIconsItems2ID { get; set; }
            public int? MiniMapAuraIconsItems3Type { get; set; }
            public int? MiniMapAuraIconsItems3ID { get; set; }
            public bool? MsgPirateNag00 { get; set; }
            public bool? MsgPirateNag01 { get; set; }
            public bool? MsgPirateNag02 { get; set; }
            public bool? MsgPirateNag03 { get; set; }
            public bool? MsgPirateNag04 { get; set; }
            public bool? MsgPirateNag05 { get; set; }
            public bool? MsgPirateNagMetis00 { get; set; }
            public bool? MsgPirateNagMetis01 { get; set; }
            public bool? MsgPirateNagMetis02 { get; set; }
            public bool? MsgPirateNagMetis03 { get; set; }
            public bool? MsgPirateNagMetis04 { get; set; }
            public bool? MsgPirateNagTartarus00 { get; set; }
            public bool? MsgPirateNagTartarus01 { get; set; }
            public bool? MsgPirateNagTartarus02 { get; set; }
            public bool? MsgPirateNagTartarus03 { get; set; }
            public bool? MsgPirateNagTartarus04 { get; set; }
            public bool? MsgPirateNagTartarus05 { get; set; }
            public bool? MsgPirateNagTartarus06 { get; set; }
            public bool? MsgPirateNagLelantos00 { get; set; }
            public bool? MsgPirateNagLelantos01 { get; set; }
            public bool? MsgPirateNagLelantos02 { get; set; }
            public bool? MsgPirateNagLelantos03 { get; set; }
            public bool? MsgPirateNagLelantos04 { get; set; }
            public bool? MsgPirateNagLelantos05 { get; set; }
            public bool? MsgPirateNagLelantos06 { get; set; }
            public bool? MsgPirateNagAura00 { get; set; }
            public bool? MsgPirateNagAura01 { get; set; }
            public bool? MsgPirateNagAura02 { get; set; }
            public bool? MsgPirateNagAura03 { get; set; }
            public bool? MsgPirateNagAura04 { get; set; }
            public bool? MsgPirateNagAura05 { get; set; }
            public bool? MsgPirateNagPassedTutorialDoor { get; set; }
            public bool? MsgPirateNagMistyLastTeleportNon { get; set; }
            public bool? MsgAiNag00 { get; set; }
            public bool? MsgAiNag01 { get; set; }
            public bool? MsgAiNag02 { get; set; }
            public bool? MsgAiNag03 { get; set; }
            public bool? MsgAiNag04 { get; set; }
            public bool? MsgAiNag05 { get; set; }
            public bool? MsgAiNagMetis00 { get; set; }
            public bool? MsgAiNagMetis01 { get; set; }
            public bool? MsgAiNagTartarus00 { get; set; }
            public bool? MsgAiNagLelantos00 { get; set; }
            public bool? MsgAiNagLelantos01 { get; set; }
            public bool? MsgAiNagAura00 { get; set; }
            public bool? TutorialFirstStageExtraMessage00 { get; set; }
            public int? ShipSelectedPlanet { get; set; }
            public int? MsgStuckInCreebleWebTimes { get; set; }
            public int? MsgBeenInLavaTimes { get; set; }
            public int? MsgBeenInFrozenWaterTimes { get; set; }
            public int? MsgPoisenedByToxicWaterTimes { get; set; }
            public int? MsgLelantosPortalActivationTimes { get; set; }
            public bool? BeenToAuraTerratorCave { get; set; }
            public bool? FinalChestAvailable { get; set; }
            public bool? PuzzlesSolvedInOrder { get; set; }
            public int? LastPuzzleSolved { get; set; }
            public bool? MsgFirstPuzzleCrush { get; set; }
            /// <summary>
            /// Float column 165, read through ConvertFloat, so a line that lacks it loads as 0.
            /// Unlike the nullable ints, it is written with .Value and must be set.
            /// </summary>
            public float? CreatedInVersion { get; set; }
            public bool? MsgPirateNagTartarus07 { get; set; }
            public bool? MsgPirateNagTartarus08 { get; set; }
            public bool? MsgPirateNagTartarus09 { get; set; }
            public bool? MsgPirateNagLelantos07 { get; set; }
            public int? HelliumInBackpack { get; set; }
            public int? KatorRollAttacksHits { get; set; }
            public bool? AuraSeenSecretTeleporter { get; set; }
            public bool? WorldMapPuzzleIcons { get; set; }
            public bool? WorldMapPortalIcons { get; set; }
            public bool? WorldMapItemIcons { get; set; }
            public bool? WorldMapMiscIcons { get; set; }
            public bool? MiniMapIconsMisc { get; set; }
            public bool? TutorialWorldMapMessage { get; set; }
            public bool? GameCompleteTeleportMsg { get; set; }
            public int? DemoGotAllItems { get; set; }
            /// <summary>
            /// Column 181, the last one. ReadDataFile pads every GameData line to at least 182
            /// values, so this index exists even when reading an older save.
            /// </summary>
            public bool? TutorialControllerPressedLB { get; set; }
        }
        /// <summary>
        /// One line per bound key. The -1 initialisers apply only to objects built in code. When
        /// read, MouseButton must be present, a blank ControllerButton becomes 0 and a blank
        /// ControllerButtonMod becomes -1.
        /// </summary>
        public class SettingsKeyBindData {
            public int KeyID;
            public int KeyCode;
            public int MouseButton = -1;
            public int ControllerButton = -1;
            public int ControllerButtonMod = -1;
        }
        /// <summary>
        /// One-line global settings record in the shared GameData folder. TableUpdateData merges
        /// only the nullable properties. Plain fields such as HUDAlpha and AudioVolMaster take
        /// their values from the file line, or from these initialisers when the file has no line.
        /// </summary>
        public class SettingsData {
            /// <summary>
            /// Column 0. A blank value here sets ReadDataFile's bad-settings flag, and the
            /// corrupt-file report goes out once enumeration reaches the end.
            /// </summary>
            public float? VersionNum { get; set; }
            /// <summary>
            /// Column 1 is written empty and read back as 0. It exists only to keep the later
            /// columns at their indexes.
            /// </summary>
            public int unused;
            public float HUDAlpha = 0.7f;
            public int SoundMuteAll = 0;
            public int GraphicsResWidth = -1;
            public int GraphicsResHeight = -1;
            public int GraphicsWindowMode = 2;
            public int GraphicsVSync = 0;
            public int GraphicsFPS = 0;
            public float GraphicsBrightness = 1f;
            public float AudioVolMaster = 1f;
            public float AudioVolMusic = 1f;
            public float AudioVolEffects = 1f;
            public float AudioVolButtonClick = 1f;
            public float HUDscale = 1f;
            /// <summary>
            /// Written raw as column 15, so it must contain no '|' and no line break.
            /// </summary>
            public string SerialKey = "";
            public float HUDScaleInfo = 1f;
            public float HUDScaleMiniMap = 1f;
            public float HUDScaleInventory = 1f;
            public float HUDScaleScannerIcons = 1f;
            public float HUDScalePopups = 1f;
            public int ColorBlindFlag = 0;
            /// <summary>
            /// Nullable ints such as this one are concatenated without .Value, so a null prints as
            /// an empty column and reads back as 0 through ConvertInt.
            /// </summary>
            public int? ZoomLevel { get; set; }
            public int RunInBackground = 0;
            public int? SkipTutorial { get; set; }
            public int HUDCursorSize = 0;
            public float ShakeEffectMul = 1f;
            public int FogFlag = 1;
            public int TextureLevel = 0;
            public float AudioVolMining = 1f;
            public int? LockMouse { get; set; }
            public int? ControllerEnabled { get; set; }
            /// <summary>
            /// The six dead-zone values are written with .Value, so all of them must be non-null by
            /// the time TableWriteData formats the line.
            /// </summary>
            public float? ControllerDeadZoneLSH { get; set; }
            public float? ControllerDeadZoneLSV { get; set; }
            public float? ControllerDeadZoneRSH { get; set; }
            public float? ControllerDeadZoneRSV { get; set; }
            public float? ControllerDeadZoneLT { get; set; }
            public float? ControllerDeadZoneRT { get; set; }
            public int? ControllerHideCursor { get; set; }
            public float AudioVolVoices = 1f;
            public int? DontSendTestInfo { get; set; }
            public int? ControllerAutoAimEnemies { get; set; }
            public int? ControllerAutoAimSomethings { get; set; }
        }
        /// <summary>
        /// One line per inventory entry with thirteen columns. ItemLocked and PlayerSeen are stored
        /// as 0 or 1. The last three columns go through ConvertInt, so an older ten-column line
        /// still loads, with zeros there.
        /// </summary>
        public class GameInventoryData {
            public int ItemType;
            public int ItemID;
            public int ItemInvCount;
            public int ItemBackPackCount;
            public int ItemBackPackChildIdx;
            public int ItemPirateListGroup;
            public int UnitActualPrice;
            public int NewItems;
            public bool ItemLocked;
            public bool PlayerSeen;
            public int ItemSellCount;
            public int ItemRansomCount;
            public int ItemOrigPirateGroup;
        }
        /// <summary>
        /// ItemIDs is kept as one raw string column, so its own contents must not use '|'.
        /// </summary>
        public class GamePirateListData {
            public int GroupID;
            public int GroupType;
            public int SubGroup;
            public int ItemType;
            public string ItemIDs;
            public int NeededQty;
            public int GivenQty;
        }
        /// <summary>
        /// Arg1 to Arg3 are free text stored raw in columns 5 to 7. Because ReadDataFile pads each
        /// line, an argument missing from the line reads as an empty string.
        /// </summary>
        public class GamePirateMessageData {
            public int MsgID;
            public int Issued;
            public int Read;
            public bool Pirate;
            public int Order;
            public string Arg1;
            public string Arg2;
            public string Arg3;
        }
        public class GameItemStatsData {
            public int ItemType;
            public int ItemID;
            public int Found;
        }
        /// <summary>
        /// A single float per line with no key column, so counters can only be told apart by their
        /// line order.
        /// </summary>
        public class GameMiscStatsData{
            public float Counter;
        }
        /// <summary>
        /// UpgradeFindSeenTeleporters creates these with status 2 for each seen grid block whose
        /// fixture type is 1, using the block coordinates as the position.
        /// </summary>
        public class GameTeleporterData {
            public int TeleporterID;
            public int TeleporterStatus;
            public int TeleporterPosX;
            public int TeleporterPosY;
        }
        public class GamePacketItemData {
            public int FixtureType;
            public int FixtureID;
            public int PacketItemType;
            public int PacketItemID;
            public int PacketItemQty;
        }
        public class GamePuzzleChestData {
            public int ChestID;
            public int ChestState;
        }
        /// <summary>
        /// CreateNewWorld copies this table's template file into the save, so a new world starts
        /// from the GameData folder's rows.
        /// </summary>
        public class GamePhysObjData {
            public int ObjectType;
            public int ObjectID;
            public float PosX;
            public float PosY;
        }
        public class GamePhysObjPackItemData {
            public int ObjectType;
            public int ObjectID;
            public int PacketItemType;
            public int PacketItemID;
            public int PacketItemQty;
        }
        public class GameDoorData {
            public int DoorID;
            public int DoorState;
        }
        public class GameOxygenData {
            public int OxygenID;
            public float OxygenLevel;
        }
        /// <summary>
        /// Read-only template rows of seven integer columns.
        /// </summary>
        public class SpriteData {
            public int SpriteType;
            public int SpriteID;
            public int SpriteSubType;
            public int AtlasID;
            public int AtlasIndexStart;
            public int AtlasIndexNum;
            public int AtlasIndexRandomNum;
        }
        /// <summary>
        /// One block of the binary grid, with 41 byte columns in declaration order. The value 255
        /// means unset: it is never stored as a column value and marks a skip run instead, so a
        /// block with few set columns costs few bytes. Stored values must stay below 254, because
        /// 254 ends a record on read.
        /// </summary>
        public class GameGridData {
            public byte BlockPosX = 255;
            public byte BlockPosY = 255;
            public byte BlockID = 255;
            public byte SpriteFaceID = 255;
            public byte SpriteEdgeTopID = 255;
            public byte SpriteEdgeBtmID = 255;
            public byte SpriteEdgeSideLID = 255;
            public byte SpriteEdgeSideRID = 255;
            public byte SpriteEdgeCrnTopOutLID = 255;
            public byte SpriteEdgeCrnTopOutRID = 255;
            public byte SpriteEdgeCrnTopInLID = 255;
            public byte SpriteEdgeCrnTopInRID = 255;
            public byte SpriteEdgeCrnBtmOutLID = 255;
            public byte SpriteEdgeCrnBtmOutRID = 255;
            public byte SpriteEdgeCrnBtmInLID = 255;
            public byte SpriteEdgeCrnBtmInRID = 255;
            public byte SpriteEdgeCrnDiagLID = 255;
            public byte SpriteEdgeCrnDiagRID = 255;
            public byte SpriteCrackID = 255;
            public byte SpriteItemID = 255;
            public byte CrackStage = 255;
            public byte ItemType = 255;
            public byte ItemID = 255;
            public byte FixtureType = 255;
            public byte FixtureID = 255;
            public byte PhysBlockType = 255;
            public byte PhysBlockID = 255;
            public byte WebType = 255;
            public byte PhysBlockEmColorID = 255;
            public byte DoorPathDecalFaceID = 255;
            public byte DoorPathDecalRot = 255;
            public byte MagneticPath = 255;
            public byte EnemiesSpawnID1 = 255;
            public byte EnemiesSpawnID2 = 255;
            public byte EnemiesSpawnID3 = 255;
            public byte EnemiesSpawnID4 = 255;
            public byte EnemiesSpawnID5 = 255;
            public byte EnemiesSpawnMultiplier = 255;
            public byte EnemiesSpawnJail = 255;
            /// <summary>
            /// Column 39. True is stored as 1, and false is encoded like an unset 255, so false
            /// adds no byte at all.
            /// </summary>
            public bool Seen;
            /// <summary>
            /// Column 40, the last one. An unset value here adds no bytes, because the pending skip
            /// count is dropped when the record ends.
            /// </summary>
            public byte JaxerData = 255;
        }
        /// <summary>
        /// Binary record of 23 columns for puzzle-area reset templates. Unlike GameGridData,
        /// columns 20 to 22 hold PhysBlockType, PhysBlockID and PuzzleGroupID.
        /// </summary>
        public class GameGridPuzzleResetData {
            public byte BlockPosX = 255;
            public byte BlockPosY = 255;
            public byte BlockID = 255;
            public byte SpriteFaceID = 255;
            public byte SpriteEdgeTopID = 255;
            public byte SpriteEdgeBtmID = 255;
            public byte SpriteEdgeSideLID = 255;
            public byte SpriteEdgeSideRID = 255;
            public byte SpriteEdgeCrnTopOutLID = 255;
            public byte SpriteEdgeCrnTopOutRID = 255;
            public byte SpriteEdgeCrnTopInLID = 255;
            public byte SpriteEdgeCrnTopInRID = 255;
            public byte SpriteEdgeCrnBtmOutLID = 255;
            public byte SpriteEdgeCrnBtmOutRID = 255;
            public byte SpriteEdgeCrnBtmInLID = 255;
            public byte SpriteEdgeCrnBtmInRID = 255;
            public byte SpriteEdgeCrnDiagLID = 255;
            public byte SpriteEdgeCrnDiagRID = 255;
            public byte SpriteCrackID = 255;
            public byte SpriteItemID = 255;
            public byte PhysBlockType = 255;
            public byte PhysBlockID = 255;
            public byte PuzzleGroupID = 255;
        }
    }
    #endregion
    /// <summary>
    /// Colours and intensity parsed from one line of the FixtureData file by LoadData. ReadGridData
    /// selects an entry by the block's FixtureType, so a list index equals a line number of that
    /// file.
    /// </summary>
    public class FixtureData {
        public Color32 LightColor;
        public float LightColorIntensity;
        public Color32 ParticleStartColor;
        public Color32 ParticleEndColor;
    }
    /// <summary>
    /// Bytes fetched per Read from a binary grid file, 1,048,576 in all.
    /// </summary>
    private const int BUFFER_SIZE = 1048576;
    /// <summary>
    /// Shared by all four binary grid readers. ReadGridData is a coroutine that can pause part-way
    /// through this array, while ReadGridDataWorldMap, ReadGridPuzzleResetData and
    /// UpgradeFindSeenTeleporters refill the same array.
    /// </summary>
    private byte[] buffer = new byte[BUFFER_SIZE];
    /// <summary>
    /// Filled only by LoadData(FixtureData). GetField and ReadGridData index into it and throw if
    /// it was not loaded or the index is past its end.
    /// </summary>
    private List<FixtureData> fixtureData = new List<FixtureData>();

    /// <summary>
    /// One write stream per table, indexed by the table's enum value. InitFileStreams adds 31 null
    /// slots, so any table written must have an enum value below 31.
    /// </summary>
    private List<FileStream> fileStreams = new List<FileStream>(31);

    /// <summary>
    /// Set by SetPaths to the product folder with a trailing separator. Every path built in this
    /// class begins with it.
    /// </summary>
    public string GameFullPath;
    public string GameDataRelPath;
    public string GameSaveRelPath;

    //DEV 3
    public bool DEVCONSOLE_DEBUG_ENEMY_AREAS = false;
    //DEV 4
    public bool DEVCONSOLE_DEBUG_ENEMY_JAILS = false;
    /// <summary>
    /// CopySingleFile appends "&lt;table number&gt;:&lt;planet&gt;:" for each file it attempts to
    /// copy, for example ending in ":2:" for planet 2.
    /// </summary>
    public string FilesReset;

    /// <summary>
    /// Cleared in Awake. Nothing in this class sets it to true.
    /// </summary>
    public bool DataGameStarted;

    /// <summary>
    /// Scratch space for one encoded GameGridData record. Forty-one columns plus skip markers and
    /// the terminator need well under a hundred bytes.
    /// </summary>
    private byte[] theBytes = new byte[5000];
    /// <summary>
    /// Write position in theBytes, reset to 0 at the start of each grid record.
    /// </summary>
    private int byteIdx;
    /// <summary>
    /// Count of consecutive unset columns that will be written as a 255 marker followed by this
    /// count. TableWriteInit and the end of each grid record reset it to 0.
    /// </summary>
    private byte missing;
    #region Load
    /// <summary>
    /// Registers this instance in Globals and prepares the paths and the stream slots that every
    /// later call relies on.
    /// </summary>
    private void Awake() {
        DataGameStarted = false;
        Globals.DataStoreDB = this;
        SetPaths();
        InitFileStreams();
    }

    /// <summary>
    /// Adds 31 null slots so that fileStreams[(int)table] can be assigned by index. Calling it
    /// again appends 31 more slots instead of resetting the list.
    /// </summary>
    public void InitFileStreams() {
        for (int cnt = 0; cnt < 31; cnt++) {
            fileStreams.Add(null);
        }
    }

    /// <summary>
    /// Removes the whole save folder recursively. Directory.Delete throws if the folder does not
    /// exist.
    /// </summary>
    public void DeleteGame(int gameID) {
        Directory.Delete(GetGameFolder(gameID), true);
    }

    /// <summary>
    /// Refuses an empty path and the three root-like strings listed. A missing folder is skipped,
    /// so unlike DeleteGame this method does not throw in that case.
    /// </summary>
    public void DeleteFolder(string folder, bool recursive) {
        if (folder != "" && folder != "/" && folder != "\\" && folder != "C:\\"){
            if (Directory.Exists(folder)) {
                Directory.Delete(folder, recursive);
            }
        }
    }

    /// <summary>
    /// A save's world exists once CreateNewWorld has copied its grid file into the save. The file
    /// name includes the current TerratorLevelIdentifier, so the answer depends on that state.
    /// </summary>
    public bool GameGridDataExists(int gameID, int worldID) {
        return File.Exists(GetFilePath(Consts.DB_INFO.Tables.GameGridData, gameID, worldID));
    }

    /// <summary>
    /// Seeds a world inside a save. It copies the grid and physics-object templates from the
    /// GameData folder, then writes a fresh GameWorldData line whose spawn point comes from
    /// LevelData.
    /// </summary>
    public void CreateNewWorld(int gameID, int worldID) {
        if (!Directory.Exists(GetGameFolder(gameID))) {
            Directory.CreateDirectory(GetGameFolder(gameID));
        }
        // File.Copy without the overwrite flag throws if the save already holds this world's grid
        // file. GameGridDataExists checks for that same file.
        File.Copy(GetFilePath(Consts.DB_INFO.Tables.GameGridData, -1, worldID), GetFilePath(Consts.DB_INFO.Tables.GameGridData, gameID, worldID));
        File.Copy(GetFilePath(Consts.DB_INFO.Tables.GamePhysObjData, -1, worldID), GetFilePath(Consts.DB_INFO.Tables.GamePhysObjData, gameID, worldID));

        // If LevelData has no lines, the spawn point stays at 0,0. With several lines, the last
        // one wins.
        float SpawnPosX = 0f;
        float SpawnPosY = 0f;
        // LevelData's path ignores gameID, so this reads the template in the GameData folder
        // rather than anything in the save.
        foreach (DataFields.LevelData theData in ReadDataFile(Consts.DB_INFO.Tables.LevelData, null, gameID, worldID)){
            SpawnPosX = theData.StartPosX;
            SpawnPosY = theData.StartPosY;
        }
        // Every property is given a value, so TableUpdateData's merge keeps nothing from any
        // existing GameWorldData line.
        TableUpdateData(Consts.DB_INFO.Tables.GameWorldData, new DataFields.GameWorldData() { SpawnPosX = SpawnPosX, SpawnPosY = SpawnPosY, Visited = false, SeenTerrator = false, MsgFirstLiquid = false, TerratorsKilled = 0, TerratorSpawns = 0, KilledDuringBossFight = false, CurrentTeleport = -1 }, gameID, worldID);

    }

    /// <summary>
    /// Handles only FixtureData and ignores every other table. It must run for the current world
    /// before ReadGridData, which looks up fixture colours by type.
    /// </summary>
    public void LoadData(Consts.DB_INFO.Tables table) {
        if (table == Consts.DB_INFO.Tables.FixtureData) {
            // Cleared first, so a reload replaces the list instead of appending to it and list
            // indexes keep matching line numbers.
            fixtureData.Clear();
            string line;
            using (StreamReader file = new StreamReader(GetFilePath(table, Globals.DataStoreGeneral.CurrGameID, Globals.DataStoreGeneral.CurrWorldID))) {
                while ((line = file.ReadLine()) != null) {
                    // Each line reads as light colour, particle start colour, particle end colour,
                    // then intensity. No padding is added here, so a line with fewer than four
                    // columns throws.
                    string[] theVals = line.Split('|');
                    fixtureData.Add(new FixtureData() { LightColor = Utils.HexToColor(theVals[0]), ParticleStartColor = Utils.HexToColor(theVals[1]), ParticleEndColor = Utils.HexToColor(theVals[2]), LightColorIntensity = float.Parse(theVals[3], CultureInfo.InvariantCulture.NumberFormat) });
                }
            }
        }
    }

    /// <summary>
    ///  ReadDataFileRaw() - can be used to iterate through a full table of records
    /// </summary>
    public IEnumerable ReadDataFileRaw(Consts.DB_INFO.Tables table, object selectField = null, int gameID = -1, int worldID = -1) {

        // Lines are joined with no separator, so the yielded string has every line break removed.
        // selectField is not consulted.
        string line;
        string thestring = "";
        string filename = GetFilePath(table, gameID, worldID);

        // A missing file yields nothing at all, rather than one empty string.
        if (!File.Exists(filename)) {
            yield break;
        }

        using (var fileStream = new StreamReader(filename)) {
            while ((line = fileStream.ReadLine()) != null) {
                thestring = thestring + line;
            }

            // The single string is yielded inside the using block, so the reader stays open until
            // the caller moves past it or disposes the enumerator.
            yield return thestring;
        }
    }

    /// <summary>
    ///  ReadDataFile() - can be used to iterate through by set of recs by key, using selectField condition
    ///                   or, simply read sequentially thru the whole file, if selectfield is null
    /// </summary>
    public IEnumerable ReadDataFile(Consts.DB_INFO.Tables table, object selectField, int gameID = -1, int worldID = -1) {
        // Reused across lines. Tables with no case in the switch below never assign it, so they
        // yield one null per line.
        object returnData = null;
        // Becomes true on the first line read, so an existing but empty SettingsData file is
        // reported as corrupt at the end.
        bool readData = false;
        // Set when any settings line has a blank version column. The file is still yielded in full
        // before the report goes out.
        bool settingsBadFlag = false;

        // selectField is never used here, so every line of the file is yielded in order.
        string filename = GetFilePath(table, gameID, worldID);
        // A missing file ends enumeration at once and logs nothing, even for SettingsData.
        if (!File.Exists(filename)) {
            yield break;
        }
        // The iterator is lazy. The file opens on the first MoveNext and closes when the loop
        // finishes or the enumerator is disposed, and foreach disposes it even after a break.
        using (var fileStream = new StreamReader(filename)) {
            string line;
            while ((line = fileStream.ReadLine()) != null) {
                readData = true;
                // Appending 20 pipes lets a line from an older file be indexed past its last
                // column and get empty strings there. For example, "5|1" splits into 22 values,
                // with vals[2] to vals[21] all empty.
                line += new string('|', 20);
                string[] vals = line.Split('|');
                switch (table) {
                    case Consts.DB_INFO.Tables.SpriteData: {
                            returnData = new DataFields.SpriteData() {
                                SpriteType = int.Parse(vals[0]),
                                SpriteID = int.Parse(vals[1]),
                                SpriteSubType = int.Parse(vals[2]),
                                AtlasID = int.Parse(vals[3]),
                                AtlasIndexStart = int.Parse(vals[4]),
                                AtlasIndexNum = int.Parse(vals[5]),
                                AtlasIndexRandomNum = int.Parse(vals[6])
                            };
                        }
                        break;
                    case Consts.DB_INFO.Tables.GameDoorData: {
                            returnData = new DataFields.GameDoorData() {
                                DoorID = int.Parse(vals[0]),
                                DoorState = int.Parse(vals[1])
                            };
                        }
                        break;
                    // Columns 0 to 5 must be present and numeric. Columns 6 to 8 tolerate blanks
                    // from older lines: TerratorSpawns reads as 0, KilledDuringBossFight as false
                    // and CurrentTeleport as 0.
                    case Consts.DB_INFO.Tables.GameWorldData: {
                            returnData = new DataFields.GameWorldData() {
                                SpawnPosX = float.Parse(vals[0], CultureInfo.InvariantCulture.NumberFormat),
                                SpawnPosY = float.Parse(vals[1], CultureInfo.InvariantCulture.NumberFormat),
                                Visited = int.Parse(vals[2]) == 1,
                                SeenTerrator = int.Parse(vals[3]) == 1,
                                MsgFirstLiquid = int.Parse(vals[4]) == 1,
                                TerratorsKilled = int.Parse(vals[5]),
                                TerratorSpawns = int.Parse(vals[6] == "" ? "0" : vals[6]),
                                KilledDuringBossFight = ConvertInt(vals[7]) == 1,
                                CurrentTeleport = ConvertInt(vals[8])
                            };
                        }
                        break;
                    case Consts.DB_INFO.Tables.GameOxygenData: {
                            returnData = new DataFields.GameOxygenData() {
                                OxygenID = int.Parse(vals[0]),
                                OxygenLevel = float.Parse(vals[1], CultureInfo.InvariantCulture.NumberFormat)
                            };
                        }
                        break;
                    case Consts.DB_INFO.Tables.GameTeleporterData: {
                            returnData = new DataFields.GameTeleporterData() {
                                TeleporterID = int.Parse(vals[0]),
                                TeleporterStatus = int.Parse(vals[1]),
                                TeleporterPosX = int.Parse(vals[2]),
                                TeleporterPosY = int.Parse(vals[3])
                            };
                        }
                        break;
                    case Consts.DB_INFO.Tables.GamePuzzleChestData: {
                            returnData = new DataFields.GamePuzzleChestData() {
                                ChestID = int.Parse(vals[0]),
                                ChestState = int.Parse(vals[1])
                            };
                        }
                        break;
                    case Consts.DB_INFO.Tables.GamePacketItemData: {
                            returnData = new DataFields.GamePacketItemData() {
                                FixtureType = int.Parse(vals[0]),
                                FixtureID = int.Parse(vals[1]),
                                PacketItemType = int.Parse(vals[2]),
                                PacketItemID = int.Parse(vals[3]),
                                PacketItemQty = int.Parse(vals[4])
                            };
                        }
                        break;
                    case Consts.DB_INFO.Tables.GamePhysObjPackItemData: {
                            returnData = new DataFields.GamePhysObjPackItemData() {
                                ObjectType = int.Parse(vals[0]),
                                ObjectID = int.Parse(vals[1]),
                                PacketItemType = int.Parse(vals[2]),
                                PacketItemID = int.Parse(vals[3]),
                                PacketItemQty = int.Parse(vals[4])
                            };
                        }
                        break;
                    case Consts.DB_INFO.Tables.GamePhysObjData: {
                            returnData = new DataFields.GamePhysObjData() {
                                ObjectType = int.Parse(vals[0]),
                                ObjectID = int.Parse(vals[1]),
                                PosX = float.Parse(vals[2], CultureInfo.InvariantCulture.NumberFormat),
                                PosY = float.Parse(vals[3], CultureInfo.InvariantCulture.NumberFormat)
                            };
                        }
                        break;
                    case Consts.DB_INFO.Tables.GameItemStatsData: {
                            returnData = new DataFields.GameItemStatsData() {
                                ItemType = int.Parse(vals[0]),
                                ItemID = int.Parse(vals[1]),
                                Found = int.Parse(vals[2])
                            };
                        }
                        break;
                    // ConvertFloat turns a blank line into a counter of 0 instead of throwing.
                    case Consts.DB_INFO.Tables.GameMiscStatsData: {
                            returnData = new DataFields.GameMiscStatsData() {
                                Counter = ConvertFloat(vals[0])
                            };
                        }
                        break;
                    case Consts.DB_INFO.Tables.GamePirateMessageData: {
                            returnData = new DataFields.GamePirateMessageData() {
                                MsgID = int.Parse(vals[0]),
                                Issued = int.Parse(vals[1]),
                                Read = int.Parse(vals[2]),
                                Pirate = int.Parse(vals[3]) == 1,
                                Order = int.Parse(vals[4]),
                                Arg1 = vals[5],
                                Arg2 = vals[6],
                                Arg3 = vals[7]
                            };
                        }
                        break;
                    case Consts.DB_INFO.Tables.GamePirateListData: {
                            returnData = new DataFields.GamePirateListData() {
                                GroupID = int.Parse(vals[0]),
                                GroupType = int.Parse(vals[1]),
                                SubGroup = int.Parse(vals[2]),
                                ItemType = int.Parse(vals[3]),
                                ItemIDs = vals[4],
                                NeededQty = int.Parse(vals[5]),
                                GivenQty = int.Parse(vals[6])
                            };
                        }
                        break;
                    // Columns 0 to 9 use int.Parse and must hold numbers. Columns 10 to 12 use
                    // ConvertInt, so a ten-column line still loads.
                    case Consts.DB_INFO.Tables.GameInventoryData: {
                            returnData = new DataFields.GameInventoryData() {
                                ItemType = int.Parse(vals[0]),
                                ItemID = int.Parse(vals[1]),
                                ItemInvCount = int.Parse(vals[2]),
                                ItemBackPackCount = int.Parse(vals[3]),
                                ItemBackPackChildIdx = int.Parse(vals[4]),
                                ItemPirateListGroup = int.Parse(vals[5]),
                                UnitActualPrice = int.Parse(vals[6]),
                                NewItems = int.Parse(vals[7]),
                                ItemLocked = int.Parse(vals[8]) == 1,
                                PlayerSeen = int.Parse(vals[9]) == 1,
                                ItemSellCount = ConvertInt(vals[10]),
                                ItemRansomCount = ConvertInt(vals[11]),
                                ItemOrigPirateGroup = ConvertInt(vals[12])
                            };
                        }
                        break;
                    // Column 2 and columns 3 to 14 use plain parses and must hold values, column
                    // 15 is a raw string, and a blank column 21 becomes 0. From column 22 onward
                    // and in 16 to 20, blanks become 0. So a setting missing from an older file
                    // reads as 0, not as its initialiser: ShakeEffectMul loads as 0, not 1.
                    case Consts.DB_INFO.Tables.SettingsData: {
                            returnData = new DataFields.SettingsData() {
                                VersionNum = ConvertFloat(vals[0]),
                                unused = 0,
                                HUDAlpha = float.Parse(vals[2], CultureInfo.InvariantCulture.NumberFormat),
                                SoundMuteAll = int.Parse(vals[3]),
                                GraphicsResWidth = int.Parse(vals[4]),
                                GraphicsResHeight = int.Parse(vals[5]),
                                GraphicsWindowMode = int.Parse(vals[6]),
                                GraphicsVSync = int.Parse(vals[7]),
                                GraphicsFPS = int.Parse(vals[8]),
                                GraphicsBrightness = float.Parse(vals[9], CultureInfo.InvariantCulture.NumberFormat),
                                AudioVolMaster = float.Parse(vals[10], CultureInfo.InvariantCulture.NumberFormat),
                                AudioVolMusic = float.Parse(vals[11], CultureInfo.InvariantCulture.NumberFormat),
                                AudioVolEffects = float.Parse(vals[12], CultureInfo.InvariantCulture.NumberFormat),
                                AudioVolButtonClick = float.Parse(vals[13], CultureInfo.InvariantCulture.NumberFormat),
                                HUDscale = float.Parse(vals[14], CultureInfo.InvariantCulture.NumberFormat),
                                SerialKey = vals[15],
                                HUDScaleInfo = ConvertFloat(vals[16]),
                                HUDScaleMiniMap = ConvertFloat(vals[17]),
                                HUDScaleInventory = ConvertFloat(vals[18]),
                                HUDScaleScannerIcons = ConvertFloat(vals[19]),
                                HUDScalePopups = ConvertFloat(vals[20]),
                                ColorBlindFlag = int.Parse(vals[21] == "" ? "0" : vals[21]),
                                ZoomLevel = ConvertInt(vals[22]),
                                RunInBackground = ConvertInt(vals[23]),
                                SkipTutorial = ConvertInt(vals[24]),
                                HUDCursorSize = ConvertInt(vals[25]),
                                ShakeEffectMul = ConvertFloat(vals[26]),
                                FogFlag = ConvertInt(vals[27]),
                                TextureLevel = ConvertInt(vals[28]),
                                AudioVolMining = ConvertFloat(vals[29]),
                                LockMouse = ConvertInt(vals[30]),
                                ControllerEnabled = ConvertInt(vals[31]),
                                ControllerDeadZoneLSH = ConvertFloat(vals[32]),
                                ControllerDeadZoneLSV = ConvertFloat(vals[33]),
                                ControllerDeadZoneRSH = ConvertFloat(vals[34]),
                                ControllerDeadZoneRSV = ConvertFloat(vals[35]),
                                ControllerDeadZoneLT = ConvertFloat(vals[36]),
                                ControllerDeadZoneRT = ConvertFloat(vals[37]),
                                ControllerHideCursor = ConvertInt(vals[38]),
                                AudioVolVoices = ConvertFloat(vals[39]),
                                DontSendTestInfo = ConvertInt(vals[40]),
                                ControllerAutoAimEnemies = ConvertInt(vals[41]),
                                ControllerAutoAimSomethings = ConvertInt(vals[42])
                            };
                            // Flags the line when the version column is blank. The report itself
                            // waits until after the last line has been yielded.
                            if (vals[0] == "") {
                                settingsBadFlag = true;
                            }
                        }
                        break;
                    // Every column goes through ConvertInt, so a blank or truncated line produces
                    // zeros rather than an exception.
                    case Consts.DB_INFO.Tables.AchievementData: {
                            returnData = new DataFields.AchievementData() {
                                AchievementID = ConvertInt(vals[0]),
                                AchievementUnlocked = ConvertInt(vals[1]),
                                AchievementUnlockTime = ConvertInt(vals[2]),
                                AchievementSentToSteam = ConvertInt(vals[3])
                            };
                        }
                        break;
                    // KeyID, KeyCode and MouseButton use int.Parse and must be present. Only the
                    // two controller columns have blank fallbacks.
                    case Consts.DB_INFO.Tables.SettingsKeyBindData: {
                            returnData = new DataFields.SettingsKeyBindData() {
                                KeyID = int.Parse(vals[0]),
                                KeyCode = int.Parse(vals[1]),
                                MouseButton = int.Parse(vals[2]),
                                ControllerButton = int.Parse(vals[3] == "" ? "0" : vals[3]),
                                ControllerButtonMod = int.Parse(vals[4] == "" ? "-1" : vals[4])
                            };
                        }
                        break;
                    case Consts.DB_INFO.Tables.GameData: {
                            // During the game design, we were placing new values at the end (this idea improved towards the
                            //   end... no time to redo this one).  After we went live with this file, we also added two more
                            //   elements,  so... it's possible that the elemnt we want may be in a spot that a game out there
                            //   doesn't have, hence the default '1'.
                            if (vals[35] == "") {
                                vals[35] = 1.ToString();
                            }
                            // After the 20-pipe padding, a line splits into its column count plus
                            // 20 values, and anything under 182 is topped up so vals[181] exists.
                            // A 160-column line gives 180 values, two more pipes are added, and
                            // the re-split gives 182.
                            if (vals.Length < 182) {
                                line += new string('|', 182 - vals.Length);
                                vals = line.Split('|');
                            }

                            // Columns 0 to 31 use int.Parse or float.Parse and must be present and
                            // well formed. From column 32 onward, ConvertInt and ConvertFloat turn
                            // blanks into 0 or false, and GameName in column 38 is taken raw.
                            returnData = new DataFields.GameData() {
                                Created = int.Parse(vals[0]),
                                LastPlayed = int.Parse(vals[1]),
                                CurrBlockAccessLevel = int.Parse(vals[2]),
                                BackPackOpen = int.Parse(vals[3]),
                                MessagesOpen = int.Parse(vals[4]),
                                PlayTime = float.Parse(vals[5], CultureInfo.InvariantCulture.NumberFormat),
                                CurrEnergy = int.Parse(vals[6]),
                                CurrPrimaryGun = int.Parse(vals[7]),
                                CurrSecondaryGun = int.Parse(vals[8]),
                                NumRansomItemsToGet = int.Parse(vals[9]),
                                NumRansomItemsGot = int.Parse(vals[10]),
                                MiniMapScale = float.Parse(vals[11], CultureInfo.InvariantCulture.NumberFormat),
                                MiniMapX = float.Parse(vals[12], CultureInfo.InvariantCulture.NumberFormat),
                                MiniMapY = float.Parse(vals[13], CultureInfo.InvariantCulture.NumberFormat),
                                StatsShipTime = float.Parse(vals[14], CultureInfo.InvariantCulture.NumberFormat),
                                HUDTabGroup = int.Parse(vals[15]),
                                MsgFirstBackpackFull = int.Parse(vals[16]) == 1,
                                MsgFirstLowHealth = int.Parse(vals[17]) == 1,
                                MsgFirstLowOxygen = int.Parse(vals[18]) == 1,
                                MsgFirstMiningMadness = int.Parse(vals[19]) == 1,
                                MsgFirstOutOfFuel = int.Parse(vals[20]) == 1,
                                MsgFirstStuckInWeb = int.Parse(vals[21]) == 1,
                                MsgFirstHitTerrator = int.Parse(vals[22]) == 1,
                                MsgFirstSeenTerrator = int.Parse(vals[23]) == 1,
                                TotalValueItemFound = int.Parse(vals[24]),
                                MsgFirstInPuzzleRoom = int.Parse(vals[25]) == 1,
                                MsgFirstPuzzleComplete = int.Parse(vals[26]) == 1,
                                InfoBoxTeleporterIssued = int.Parse(vals[27]) == 1,
                                InfoBoxItemOxygenStationIssued = int.Parse(vals[28]) == 1,
                                InfoBoxPhysBlockIssued = int.Parse(vals[29]) == 1,
                                InfoBoxPuzzleResetIssued = int.Parse(vals[30]) == 1,
                                DifficultyLevel = int.Parse(vals[31]),
                                InfoBoxItemDoorButtonIssued = ConvertInt(vals[32]) == 1,
                                InfoBoxItemTeleporterIssued = ConvertInt(vals[33]) == 1,
                                InfoBoxItemPuzzleChestIssued = ConvertInt(vals[34]) == 1,
                                InfoBoxItemGraveIssued = ConvertInt(vals[35]) == 1,
                                InfoBoxDoorZapIssued = ConvertInt(vals[36]) == 1,
                                InfoBoxItemPortalIssued = ConvertInt(vals[37]) == 1,
                                GameName = vals[38],
                                MsgFirstPuzzleCompleteTerrator = ConvertInt(vals[39]) == 1,
                                MsgFirstGetWowium = ConvertInt(vals[40]) == 1,
                                MsgFirstTerratorWarningAura = ConvertInt(vals[41]) == 1,
                                MsgFirstTerratorWarningTartarus = ConvertInt(vals[42]) == 1,
                                MsgFirstTerratorWarningMetis = ConvertInt(vals[43]) == 1,
                                MsgFirstTerratorWarningLelantos = ConvertInt(vals[44]) == 1,
                                MsgFirstSale = ConvertInt(vals[45]) == 1,
                                Finished = ConvertInt(vals[46]),
                                AuraTeleportedFrom = ConvertInt(vals[47]),
                                DevInfoOpen = ConvertInt(vals[48]),
                                PanelInventoryLocked = ConvertInt(vals[49]) == 1,
                                PanelCustomizationLocked = ConvertInt(vals[50]) == 1,
                                TutorialStage = ConvertInt(vals[51]),
                                TutorialFirstStage00Message00 = ConvertInt(vals[52]) == 1,
                                TutorialFirstStage00Message01 = ConvertInt(vals[53]) == 1,
                                TutorialFirstStage00Message02 = ConvertInt(vals[54]) == 1,
                                TutorialFirstStage00Message03 = ConvertInt(vals[55]) == 1,
                                TutorialFirstStage00Message04 = ConvertInt(vals[56]) == 1,
                                TutorialFirstStage00Message05 = ConvertInt(vals[57]) == 1,
                                TutorialFirstStage00Message06 = ConvertInt(vals[58]) == 1,
                                TutorialFirstStage00Message07 = ConvertInt(vals[59]) == 1,
                                TutorialFirstStage00Message08 = ConvertInt(vals[60]) == 1,
                                TutorialFirstStage00Message09 = ConvertInt(vals[61]) == 1,
                                TutorialFirstStage01Message00 = ConvertInt(vals[62]) == 1,
                                TutorialFirstStage01Message01 = ConvertInt(vals[63]) == 1,
                                TutorialFirstStage01Message02 = ConvertInt(vals[64]) == 1,
                                TutorialFirstStage01Message03 = ConvertInt(vals[65]) == 1,
                                TutorialFirstStage01Message04 = ConvertInt(vals[66]) == 1,
                                TutorialFirstStage01Message05 = ConvertInt(vals[67]) == 1,
                                TutorialFirstStage01Message06 = ConvertInt(vals[68]) == 1,
                                TutorialFirstStage01Message07 = ConvertInt(vals[69]) == 1,
                                TutorialFirstStage01Message08 = ConvertInt(vals[70]) == 1,
                                TutorialFirstStage01Message09 = ConvertInt(vals[71]) == 1,
                                TutorialFirstStage01Message10 = ConvertInt(vals[72]) == 1,
                                TutorialFirstStage01Message11 = ConvertInt(vals[73]) == 1,
                                TutorialFirstStage01Message12 = ConvertInt(vals[74]) == 1,
                                TutorialFirstMessageScreen = ConvertInt(vals[75]) == 1,
                                TutorialWasShown = ConvertInt(vals[76]) == 1,
                                MsgFirstCantMine = ConvertInt(vals[77]) == 1,
                                MiniMapFollow = ConvertInt(vals[78]) == 1,
                                MiniMapStaticPosX = ConvertFloat(vals[79]),
                                MiniMapStaticPosY = ConvertFloat(vals[80]),
                                MiniMapIconsPuzzles = ConvertInt(vals[81]) == 1,
                                MiniMapIconsPortals = ConvertInt(vals[82]) == 1,
                                MiniMapIconsItems = ConvertInt(vals[83]) == 1,
                                MiniMapMetisIconsItems1Type = ConvertInt(vals[84]),
                                MiniMapMetisIconsItems1ID = ConvertInt(vals[85]),
                                MiniMapMetisIconsItems2Type = ConvertInt(vals[86]),
                                MiniMapMetisIconsItems2ID = ConvertInt(vals[87]),
                                MiniMapMetisIconsItems3Type = ConvertInt(vals[88]),
                                MiniMapMetisIconsItems3ID = ConvertInt(vals[89]),
                                MiniMapTartarusIconsItems1Type = ConvertInt(vals[90]),
                                MiniMapTartarusIconsItems1ID = ConvertInt(vals[91]),
                                MiniMapTartarusIconsItems2Type = ConvertInt(vals[92]),
                                MiniMapTartarusIconsItems2ID = ConvertInt(vals[93]),
                                MiniMapTartarusIconsItems3Type = ConvertInt(vals[94]),
                                MiniMapTartarusIconsItems3ID = ConvertInt(vals[95]),
                                MiniMapLelantosIconsItems1Type = ConvertInt(vals[96]),
                                MiniMapLelantosIconsItems1ID = ConvertInt(vals[97]),
                                MiniMapLelantosIconsItems2Type = ConvertInt(vals[98]),
                                MiniMapLelantosIconsItems2ID = ConvertInt(vals[99]),
                                MiniMapLelantosIconsItems3Type = ConvertInt(vals[100]),
                                MiniMapLelantosIconsItems3ID = ConvertInt(vals[101]),
                                MiniMapAuraIconsItems1Type = ConvertInt(vals[102]),
                                MiniMapAuraIconsItems1ID = ConvertInt(vals[103]),
                                MiniMapAuraIconsItems2Type = ConvertInt(vals[104]),
                                MiniMapAuraIconsItems2ID = ConvertInt(vals[105]),
                                MiniMapAuraIconsItems3Type = ConvertInt(vals[106]),
                                MiniMapAuraIconsItems3ID = ConvertInt(vals[107]),
                                MsgPirateNag00 = ConvertInt(vals[108]) == 1,
                                MsgPirateNag01 = ConvertInt(vals[109]) == 1,
                                MsgPirateNag02 = ConvertInt(vals[110]) == 1,
                                MsgPirateNag03 = ConvertInt(vals[111]) == 1,
                                MsgPirateNag04 = ConvertInt(vals[112]) == 1,
                                MsgPirateNag05 = ConvertInt(vals[113]) == 1,
                                MsgPirateNagMetis00 = ConvertInt(vals[114]) == 1,
                                MsgPirateNagMetis01 = ConvertInt(vals[115]) == 1,
                                MsgPirateNagMetis02 = ConvertInt(vals[116]) == 1,
                                MsgPirateNagMetis03 = ConvertInt(vals[117]) == 1,
                                MsgPirateNagMetis04 = ConvertInt(vals[118]) == 1,
                                MsgPirateNagTartarus00 = ConvertInt(vals[119]) == 1,
                                MsgPirateNagTartarus01 = ConvertInt(vals[120]) == 1,
                                MsgPirateNagTartarus02 = ConvertInt(vals[121]) == 1,
                                MsgPirateNagTartarus03 = ConvertInt(vals[122]) == 1,
                                MsgPirateNagTartarus04 = ConvertInt(vals[123]) == 1,
                                MsgPirateNagTartarus05 = ConvertInt(vals[124]) == 1,
                                MsgPirateNagTartarus06 = ConvertInt(vals[125]) == 1,
                                MsgPirateNagLelantos00 = ConvertInt(vals[126]) == 1,
                                MsgPirateNagLelantos01 = ConvertInt(vals[127]) == 1,
                                MsgPirateNagLelantos02 = ConvertInt(vals[128]) == 1,
                                MsgPirateNagLelantos03 = ConvertInt(vals[129]) == 1,
                                MsgPirateNagLelantos04 = ConvertInt(vals[130]) == 1,
                                MsgPirateNagLelantos05 = ConvertInt(vals[131]) == 1,
                                MsgPirateNagLelantos06 = ConvertInt(vals[132]) == 1,
                                MsgPirateNagAura00 = ConvertInt(vals[133]) == 1,
                                MsgPirateNagAura01 = ConvertInt(vals[134]) == 1,
                                MsgPirateNagAura02 = ConvertInt(vals[135]) == 1,
                                MsgPirateNagAura03 = ConvertInt(vals[136]) == 1,
                                MsgPirateNagAura04 = ConvertInt(vals[137]) == 1,
                                MsgPirateNagAura05 = ConvertInt(vals[138]) == 1,
                                MsgPirateNagPassedTutorialDoor = ConvertInt(vals[139]) == 1,
                                MsgPirateNagMistyLastTeleportNon = ConvertInt(vals[140]) == 1,
                                MsgAiNag00 = ConvertInt(vals[141]) == 1,
                                MsgAiNag01 = ConvertInt(vals[142]) == 1,
                                MsgAiNag02 = ConvertInt(vals[143]) == 1,
                                MsgAiNag03 = ConvertInt(vals[144]) == 1,
                                MsgAiNag04 = ConvertInt(vals[145]) == 1,
                                MsgAiNag05 = ConvertInt(vals[146]) == 1,
                                MsgAiNagMetis00 = ConvertInt(vals[147]) == 1,
                                MsgAiNagMetis01 = ConvertInt(vals[148]) == 1,
                                MsgAiNagTartarus00 = ConvertInt(vals[149]) == 1,
                                MsgAiNagLelantos00 = ConvertInt(vals[150]) == 1,
                                MsgAiNagLelantos01 = ConvertInt(vals[151]) == 1,
                                MsgAiNagAura00 = ConvertInt(vals[152]) == 1,
                                TutorialFirstStageExtraMessage00 = ConvertInt(vals[153]) == 1,
                                ShipSelectedPlanet = ConvertInt(vals[154]),
                                MsgStuckInCreebleWebTimes = ConvertInt(vals[155]),
                                MsgBeenInLavaTimes = ConvertInt(vals[156]),
                                MsgBeenInFrozenWaterTimes = ConvertInt(vals[157]),
                                MsgPoisenedByToxicWaterTimes = ConvertInt(vals[158]),
                                MsgLelantosPortalActivationTimes = ConvertInt(vals[159]),
                                BeenToAuraTerratorCave = ConvertInt(vals[160]) == 1,
                                FinalChestAvailable = ConvertInt(vals[161]) == 1,
                                PuzzlesSolvedInOrder = ConvertInt(vals[162]) == 1,
                                LastPuzzleSolved = ConvertInt(vals[163]),
                                MsgFirstPuzzleCrush = ConvertInt(vals[164]) == 1,
                                CreatedInVersion = ConvertFloat(vals[165]),
                                MsgPirateNagTartarus07 = ConvertInt(vals[166]) == 1,
                                MsgPirateNagTartarus08 = ConvertInt(vals[167]) == 1,
                                MsgPirateNagTartarus09 = ConvertInt(vals[168]) == 1,
                                MsgPirateNagLelantos07 = ConvertInt(vals[169]) == 1,
                                HelliumInBackpack = ConvertInt(vals[170]),
                                KatorRollAttacksHits = ConvertInt(vals[171]),
                                AuraSeenSecretTeleporter = ConvertInt(vals[172]) == 1,
                                WorldMapPuzzleIcons = ConvertInt(vals[173]) == 1,
                                WorldMapPortalIcons = ConvertInt(vals[174]) == 1,
                                WorldMapItemIcons = ConvertInt(vals[175]) == 1,
                                WorldMapMiscIcons = ConvertInt(vals[176]) == 1,
                                MiniMapIconsMisc = ConvertInt(vals[177]) == 1,
                                TutorialWorldMapMessage = ConvertInt(vals[178]) == 1,
                                GameCompleteTeleportMsg = ConvertInt(vals[179]) == 1,
                                DemoGotAllItems = ConvertInt(vals[180]),
                                TutorialControllerPressedLB = ConvertInt(vals[181]) == 1,
                                // see comment above *** ALWAYS ADD NEW DATA TO THE END, right before here
                            };
                        }
                        break;
                    case Consts.DB_INFO.Tables.LiquidData: {
                            returnData = new DataFields.LiquidData() {
                                LiquidType = int.Parse(vals[0]),
                                LiquidID = int.Parse(vals[1]),
                                LiquidPosX = float.Parse(vals[2], CultureInfo.InvariantCulture.NumberFormat),
                                LiquidPosY = float.Parse(vals[3], CultureInfo.InvariantCulture.NumberFormat),
                                LiquidWidth = float.Parse(vals[4], CultureInfo.InvariantCulture.NumberFormat),
                                LiquidHeight = float.Parse(vals[5], CultureInfo.InvariantCulture.NumberFormat)
                            };
                        }
                        break;
                    case Consts.DB_INFO.Tables.ItemData: {
                            returnData = new DataFields.ItemData() {
                                ItemType = int.Parse(vals[0]),
                                ItemID = int.Parse(vals[1]),
                                LightColor = vals[2],
                                LightColorIntensity = float.Parse(vals[3], CultureInfo.InvariantCulture.NumberFormat),
                                Particle1StartColor = vals[4],
                                Particle1EndColor = vals[5],
                                Particle2StartColor = vals[6],
                                Particle2EndColor = vals[7]
                            };
                        }
                        break;
                    case Consts.DB_INFO.Tables.ChestData: {
                            returnData = new DataFields.ChestData() {
                                ItemType = int.Parse(vals[0]),
                                ItemID = int.Parse(vals[1]),
                                Allocated = int.Parse(vals[2])
                            };
                        }
                        break;
                    // Only four columns are read, and the runtime counters of the record keep
                    // their defaults.
                    case Consts.DB_INFO.Tables.EnemySpawnTemplates: {
                            returnData = new DataFields.EnemySpawnTemplates() {
                                EnemySpawnTemplateID = byte.Parse(vals[0]),
                                EnemySpawnType = int.Parse(vals[1]),
                                EnemySpawnWeight = int.Parse(vals[2]),
                                EnemySpawnMultiplier = float.Parse(vals[3], CultureInfo.InvariantCulture.NumberFormat)
                            };
                        }
                        break;
                    // Five columns are kept as raw colour strings; the rest are parsed with the
                    // invariant culture.
                    case Consts.DB_INFO.Tables.LevelData: {
                            returnData = new DataFields.LevelData() {
                                LevelWidth = int.Parse(vals[0]),
                                LevelHeight = int.Parse(vals[1]),
                                StartPosX = float.Parse(vals[2], CultureInfo.InvariantCulture.NumberFormat),
                                StartPosY = float.Parse(vals[3], CultureInfo.InvariantCulture.NumberFormat),
                                ColorBackgroundSpot = vals[4],
                                ColorBackgroundSpotIntensity = float.Parse(vals[5], CultureInfo.InvariantCulture.NumberFormat),
                                ColorPlayerSpot = vals[6],
                                ColorPlayerSpotIntensity = float.Parse(vals[7], CultureInfo.InvariantCulture.NumberFormat),
                                ColorPlayerSpotEnh = vals[8],
                                ColorPlayerSpotEnhIntensity = float.Parse(vals[9], CultureInfo.InvariantCulture.NumberFormat),
                                ColorPlayerSpotClose = vals[10],
                                ColorPlayerSpotCloseIntensity = float.Parse(vals[11], CultureInfo.InvariantCulture.NumberFormat),
                                ColorAmbient = vals[12]
                            };
                        }
                        break;
                    case Consts.DB_INFO.Tables.ItemWorldCounts: {
                            returnData = new DataFields.ItemWorldCountsData() {
                                ItemType = int.Parse(vals[0]),
                                ItemID = int.Parse(vals[1]),
                                Total = int.Parse(vals[2])
                            };
                        }
                        break;
                }
                // Yields one record per line. Callers write the DataFields type in their foreach,
                // so a mismatched type throws InvalidCastException when that line is reached.
                yield return returnData;
            }
        }
        // Reached only after the caller has enumerated to the end. A caller that breaks out early
        // never gets this check.
        if (table == Consts.DB_INFO.Tables.SettingsData) {
            // Reports both an existing but empty settings file and a line whose version column was
            // blank. The free space of every drive is included in the report.
            if (!readData | settingsBadFlag) {
                // log corrupt file
                Globals.StatsServer.UploadStats("TYPE99|011|" + table + "|" + filename + "|CORRUPT FILE|" + readData + "|" + settingsBadFlag + "|" + GetDriveSpace());
                Utils.Log.Write("ReadDataFile: " + table + "|" + filename + "|CORRUPT FILE|" + readData + "|" + settingsBadFlag + "|" + GetDriveSpace());
            }
        }
    }

    /// <summary>
    /// Returns the FixtureData entry loaded from line recNum of the fixture file, and null for any
    /// other table.
    /// </summary>
    public object GetField(Consts.DB_INFO.Tables table, int recNum) {
        if (table == Consts.DB_INFO.Tables.FixtureData) {
            return fixtureData[recNum];
        } else {
            return null;
        }
    }

    /// <summary>
    /// Builds a game's save folder with the ID zero-padded to five digits. Game 42 gives
    /// GameFullPath + "GameSaves/GameSave_00042" where '/' is the separator. There is no trailing
    /// separator, so callers add one.
    /// </summary>
    private string GetGameFolder(int gameID) {
        return "" + GameFullPath + GameSaveRelPath + string.Format("GameSave_{0:D5}", gameID);
    }

    /// <summary>
    /// Maps a table to its file. Templates and settings sit under GameData, and per-save tables sit
    /// in the save folder. World-specific names carry the world number, and most also carry
    /// TerratorLevelIdentifier, though the two stats tables do not. A table not listed, such as
    /// NOTUSED1, gives an empty path.
    /// </summary>
    private string GetFilePath(Consts.DB_INFO.Tables table, int gameID, int worldID) {
        string filepath = "";
        switch (table) {
            case Consts.DB_INFO.Tables.GameGridData:
                // A gameID of -1 selects the template in GameData, which CreateNewWorld and
                // Copyfile use. Any other ID selects the save's own copy of the grid.
                if (gameID == -1) {
                    filepath = GameFullPath + GameDataRelPath + "GameGridData_" + worldID + Globals.DataStoreGeneral.TerratorLevelIdentifier() + ".dat";
                } else {
                    filepath = GetGameFolder(gameID) + Utils.GetPathSepOS() + "GameGridData_" + worldID + Globals.DataStoreGeneral.TerratorLevelIdentifier() + ".dat";
                }
                break;
            case Consts.DB_INFO.Tables.GameGridPuzzleResetData:
                // Always the GameData template, whatever gameID is passed. The save never gets its
                // own copy of this table.
                filepath = GameFullPath + GameDataRelPath + "GameGridPuzzleResetData_" + worldID + Globals.DataStoreGeneral.TerratorLevelIdentifier() + ".dat";
                break;
            case Consts.DB_INFO.Tables.GameDoorData:
                filepath = GetGameFolder(gameID) + Utils.GetPathSepOS() + "GameDoorData_" + worldID + Globals.DataStoreGeneral.TerratorLevelIdentifier() + ".dat";
                break;
            case Consts.DB_INFO.Tables.GameWorldData:
                filepath = GetGameFolder(gameID) + Utils.GetPathSepOS() + "GameWorldData_" + worldID + Globals.DataStoreGeneral.TerratorLevelIdentifier() + ".dat";
                break;
            case Consts.DB_INFO.Tables.GameOxygenData:
                filepath = GetGameFolder(gameID) + Utils.GetPathSepOS() + "GameOxygenData_" + worldID + Globals.DataStoreGeneral.TerratorLevelIdentifier() + ".dat";
                break;
            case Consts.DB_INFO.Tables.GameTeleporterData:
                filepath = GetGameFolder(gameID) + Utils.GetPathSepOS() + "GameTeleporterData_" + worldID + Globals.DataStoreGeneral.TerratorLevelIdentifier() + ".dat";
                break;
            case Consts.DB_INFO.Tables.GamePuzzleChestData:
                filepath = GetGameFolder(gameID) + Utils.GetPathSepOS() + "GamePuzzleChestData_" + worldID + Globals.DataStoreGeneral.TerratorLevelIdentifier() + ".dat";
                break;
            case Consts.DB_INFO.Tables.GamePacketItemData:
                filepath = GetGameFolder(gameID) + Utils.GetPathSepOS() + "GamePacketItemData_" + worldID + Globals.DataStoreGeneral.TerratorLevelIdentifier() + ".dat";
                break;
            case Consts.DB_INFO.Tables.GamePhysObjPackItemData:
                filepath = GetGameFolder(gameID) + Utils.GetPathSepOS() + "GamePhysObjPacketItemData_" + worldID + Globals.DataStoreGeneral.TerratorLevelIdentifier() + ".dat";
                break;
            case Consts.DB_INFO.Tables.GameItemStatsData:
                // No TerratorLevelIdentifier here, so both level variants of a world share one
                // item-stats file, and likewise the misc-stats file below.
                filepath = GetGameFolder(gameID) + Utils.GetPathSepOS() + "GameItemStatsData_" + worldID + ".dat";
                break;
            case Consts.DB_INFO.Tables.GameMiscStatsData:
                filepath = GetGameFolder(gameID) + Utils.GetPathSepOS() + "GameMiscStatsData_" + worldID + ".dat";
                break;
            case Consts.DB_INFO.Tables.GamePirateMessageData:
                // One file per save, and worldID is ignored, as for the inventory, pirate-list and
                // GameData tables that follow.
                filepath = GetGameFolder(gameID) + Utils.GetPathSepOS() + "GamePirateMessageData" + ".dat";
                break;
            case Consts.DB_INFO.Tables.GamePirateListData:
                filepath = GetGameFolder(gameID) + Utils.GetPathSepOS() + "GamePirateListData" + ".dat";
                break;
            case Consts.DB_INFO.Tables.GameInventoryData:
                filepath = GetGameFolder(gameID) + Utils.GetPathSepOS() + "GameInventoryData" + ".dat";
                break;
            case Consts.DB_INFO.Tables.GameData:
                filepath = GetGameFolder(gameID) + Utils.GetPathSepOS() + "GameData" + ".dat";
                break;
            case Consts.DB_INFO.Tables.SettingsData:
                // Shared by all saves. gameID and worldID are ignored, as for key bindings and
                // achievements.
                filepath = GameFullPath + GameDataRelPath + "SettingsData" + ".dat";
                break;
            case Consts.DB_INFO.Tables.SettingsKeyBindData:
                filepath = GameFullPath + GameDataRelPath + "SettingsKeyBindData" + ".dat";
                break;
            case Consts.DB_INFO.Tables.AchievementData:
                filepath = GameFullPath + GameDataRelPath + "AchievementData" + ".dat";
                break;
            case Consts.DB_INFO.Tables.GamePhysObjData:
                if (gameID == -1) {
                    filepath = GameFullPath + GameDataRelPath + "GamePhysObjData_" + worldID + Globals.DataStoreGeneral.TerratorLevelIdentifier() + ".dat";
                } else {
                    filepath = GetGameFolder(gameID) + Utils.GetPathSepOS() + "GamePhysObjData_" + worldID + Globals.DataStoreGeneral.TerratorLevelIdentifier() + ".dat";
                }
                break;
            case Consts.DB_INFO.Tables.FixtureData:
                filepath = GameFullPath + GameDataRelPath + "FixtureData_" + worldID + Globals.DataStoreGeneral.TerratorLevelIdentifier() + ".dat";
                break;
            case Consts.DB_INFO.Tables.SpriteData:
                filepath = GameFullPath + GameDataRelPath + "SpriteData_" + worldID + Globals.DataStoreGeneral.TerratorLevelIdentifier() + ".dat";
                break;
            case Consts.DB_INFO.Tables.LiquidData:
                filepath = GameFullPath + GameDataRelPath + "LiquidData_" + worldID + Globals.DataStoreGeneral.TerratorLevelIdentifier() + ".dat";
                break;
            case Consts.DB_INFO.Tables.ItemData:
                filepath = GameFullPath + GameDataRelPath + "ItemData_" + worldID + Globals.DataStoreGeneral.TerratorLevelIdentifier() + ".dat";
                break;
            case Consts.DB_INFO.Tables.ChestData:
                filepath = GameFullPath + GameDataRelPath + "ChestData_" + worldID + Globals.DataStoreGeneral.TerratorLevelIdentifier() + ".dat";
                break;
            case Consts.DB_INFO.Tables.LevelData:
                filepath = GameFullPath + GameDataRelPath + "LevelData_" + worldID + Globals.DataStoreGeneral.TerratorLevelIdentifier() + ".dat";
                break;
            case Consts.DB_INFO.Tables.ItemWorldCounts:
                filepath = GameFullPath + GameDataRelPath + "ItemWorldCountsData_" + worldID + Globals.DataStoreGeneral.TerratorLevelIdentifier() + ".dat";
                break;
            case Consts.DB_INFO.Tables.EnemySpawnTemplates:
                filepath = GameFullPath + GameDataRelPath + "EnemySpawnTemplates_" + worldID + Globals.DataStoreGeneral.TerratorLevelIdentifier() + ".dat";
                break;
        }
        return filepath;
    }

    /// <summary>
    /// Decodes the reset template of the current world and passes each block's original state to
    /// Globals.Blocks.SetOrig. It calls SetNewAreaGroup whenever PuzzleGroupID differs from the
    /// previous record's. A group's records must therefore be contiguous, since a group split in
    /// two would trigger SetNewAreaGroup again for its second run.
    /// </summary>
    public void ReadGridPuzzleResetData() {
        FileStream fsFile = new FileStream(GetFilePath(Consts.DB_INFO.Tables.GameGridPuzzleResetData, Globals.DataStoreGeneral.CurrGameID, Globals.DataStoreGeneral.CurrWorldID), FileMode.Open, FileAccess.Read);

        using (fsFile) {
            fsFile.Seek(0, SeekOrigin.Begin);

            // Reads up to one megabyte. The outer loop refills the shared buffer until Read
            // returns 0.
            int bytesRead = fsFile.Read(buffer, 0, BUFFER_SIZE);

            DataFields.GameGridPuzzleResetData rec = new DataFields.GameGridPuzzleResetData();
            int idx = 0;
            // Set by a 255 byte, which means the next byte is a count of columns to skip rather
            // than a value.
            bool missing = false;
            // -1 can never equal a byte value, so the first record always opens a new group.
            int lastGroupID = -1;
            while (bytesRead > 0) {
                for (int i = 0; i < bytesRead; i++) {
                    // A 254 byte ends a record. The final byte of each fill also ends one, so a
                    // file whose last record lacks a trailing 254 still flushes it, though that
                    // byte is not stored as a column.
                    if (buffer[i] == 254 || (i == bytesRead - 1)) {
                        if (lastGroupID != rec.PuzzleGroupID) {
                            Globals.Blocks.SetNewAreaGroup();
                            lastGroupID = rec.PuzzleGroupID;
                        }
                        Globals.Blocks.SetOrig(rec.BlockPosX, rec.BlockPosY, rec.BlockID, rec.PhysBlockType, rec.PhysBlockID, rec.PuzzleGroupID,
                            new int[] { rec.SpriteFaceID, rec.SpriteEdgeTopID, rec.SpriteEdgeBtmID,
                                    rec.SpriteEdgeSideLID, rec.SpriteEdgeSideRID, rec.SpriteEdgeCrnTopOutLID,
                                    rec.SpriteEdgeCrnTopOutRID, rec.SpriteEdgeCrnTopInLID, rec.SpriteEdgeCrnTopInRID,
                                    rec.SpriteEdgeCrnBtmOutLID, rec.SpriteEdgeCrnBtmOutRID, rec.SpriteEdgeCrnBtmInLID,
                                    rec.SpriteEdgeCrnBtmInRID, rec.SpriteEdgeCrnDiagLID, rec.SpriteEdgeCrnDiagRID,
                                    rec.SpriteCrackID, rec.SpriteItemID });

                        // A fresh record resets every column to 255, so columns skipped in the
                        // next record read as unset.
                        rec = new DataFields.GameGridPuzzleResetData();
                        idx = 0;
                    } else if (buffer[i] == 255) {
                        missing = true;
                    } else if (missing) {
                        // For example, bytes 4, 9, 255, 18, 3 give BlockPosX 4 and BlockPosY 9,
                        // skip columns 2 to 19, then store 3 as PhysBlockType in column 20.
                        idx += buffer[i];
                        missing = false;
                    } else {
                        switch (idx) {
                            case 0:
                                rec.BlockPosX = buffer[i];
                                break;
                            case 1:
                                rec.BlockPosY = buffer[i];
                                break;
                            case 2:
                                rec.BlockID = buffer[i];
                                break;
                            case 3:
                                rec.SpriteFaceID = buffer[i];
                                break;
                            case 4:
                                rec.SpriteEdgeTopID = buffer[i];
                                break;
                            case 5:
                                rec.SpriteEdgeBtmID = buffer[i];
                                break;
                            case 6:
                                rec.SpriteEdgeSideLID = buffer[i];
                                break;
                            case 7:
                                rec.SpriteEdgeSideRID = buffer[i];
                                break;
                            case 8:
                                rec.SpriteEdgeCrnTopOutLID = buffer[i];
                                break;
                            case 9:
                                rec.SpriteEdgeCrnTopOutRID = buffer[i];
                                break;
                            case 10:
                                rec.SpriteEdgeCrnTopInLID = buffer[i];
                                break;
                            case 11:
                                rec.SpriteEdgeCrnTopInRID = buffer[i];
                                break;
                            case 12:
                                rec.SpriteEdgeCrnBtmOutLID = buffer[i];
                                break;
                            case 13:
                                rec.SpriteEdgeCrnBtmOutRID = buffer[i];
                                break;
                            case 14:
                                rec.SpriteEdgeCrnBtmInLID = buffer[i];
                                break;
                            case 15:
                                rec.SpriteEdgeCrnBtmInRID = buffer[i];
                                break;
                            case 16:
                                rec.SpriteEdgeCrnDiagLID = buffer[i];
                                break;
                            case 17:
                                rec.SpriteEdgeCrnDiagRID = buffer[i];
                                break;
                            case 18:
                                rec.SpriteCrackID = buffer[i];
                                break;
                            case 19:
                                rec.SpriteItemID = buffer[i];
                                break;
                            case 20:
                                rec.PhysBlockType = buffer[i];
                                break;
                            case 21:
                                rec.PhysBlockID = buffer[i];
                                break;
                            case 22:
                                rec.PuzzleGroupID = buffer[i];
                                break;
                        }
                        idx++;
                    }
                }
                bytesRead = fsFile.Read(buffer, 0, BUFFER_SIZE);
            }
        }
    }

    /// <summary>
    /// Scans a save's grid for seen blocks whose fixture type is 1 and writes a GameTeleporterData
    /// line with status 2 and the block position for each one. It only calls TableWriteData, so the
    /// caller opens that table with TableWriteInit before and closes it after. If that slot holds
    /// no stream, each write is only logged.
    /// </summary>
    public void UpgradeFindSeenTeleporters(int gameID, int worldID) {
        FileStream fsFile = new FileStream(GetFilePath(Consts.DB_INFO.Tables.GameGridData, gameID, worldID), FileMode.Open, FileAccess.Read);
        using (fsFile) {
            fsFile.Seek(0, SeekOrigin.Begin);

            int bytesRead = fsFile.Read(buffer, 0, BUFFER_SIZE);

            int idx = 0;
            bool missing = false;
            // Each record starts with these at 255 or false, so a block that skips the fixture
            // columns can never match type 1.
            int blockX = 255;
            int blockY = 255;
            int FixtureType = 255;
            int FixtureID = 255;
            bool Seen = false;
            while (bytesRead > 0) {
                for (int i = 0; i < bytesRead; i++) {
                    if (buffer[i] == 254 || (i == bytesRead - 1)) {
                        // In a grid written by TableWriteData, fixture columns are kept only on
                        // the fixture's main block, so each fixture produces one line.
                        if (Seen && FixtureType == 1) {
                            TableWriteData(Consts.DB_INFO.Tables.GameTeleporterData, new DataFields.GameTeleporterData() { TeleporterID = FixtureID, TeleporterPosX = blockX, TeleporterPosY = blockY, TeleporterStatus = 2 });
                        }
                        blockX = 255;
                        blockY = 255;
                        FixtureType = 255;
                        FixtureID = 255;
                        Seen = false;

                        idx = 0;
                    } else if (buffer[i] == 255) {
                        missing = true;
                    } else if (missing) {
                        idx += buffer[i];
                        missing = false;
                    } else {
                        switch (idx) {
                            case 0:
                                blockX = buffer[i];
                                break;
                            case 1:
                                blockY = buffer[i];
                                break;
                            // Only columns 0, 1, 23, 24 and 39 are kept here. Every other value
                            // still advances idx, which keeps later columns aligned.
                            case 23:
                                FixtureType = buffer[i];
                                break;
                            case 24:
                                FixtureID = buffer[i];
                                break;
                            case 39:
                                Seen = buffer[i] == 1;
                                break;
                        }
                        idx++;
                    }
                }
                bytesRead = fsFile.Read(buffer, 0, BUFFER_SIZE);
            }
        }
        fsFile.Close();
    }

    /// <summary>
    /// Builds one world's map overlays for the current save in two passes and returns the seen
    /// positions of type-5 fixtures, indexed by subtype. The first pass reads the save's grid: it
    /// places portal number markers, sends item icons to the world map and collects seen puzzle
    /// fixture positions. The second pass reads the puzzle reset template and shows a number marker
    /// for each reset block at a collected position.
    /// </summary>
    public Vector2[] ReadGridDataWorldMap(int worldID) {

        // Indexed by fixture subtype, so type-5 subtypes must be 0 to 9. Slots with no seen
        // fixture stay at (0,0).
        Vector2[] portalLocs = new Vector2[10];
        // Add number to minimap for solved puzzle
        HashSet<Vector2> solvedPuzzles = new HashSet<Vector2>();

        // Every puzzle and portal number marker is hidden first, so only those found in this
        // world's data end up visible.
        for (int i = 0; i < Globals.GUI_Hud.MiniMap.PuzzleNumbersGroup.transform.childCount; i++) {
            Globals.GUI_Hud.MiniMap.PuzzleNumbersGroup.transform.GetChild(i).gameObject.SetActive(false);
        }

        Globals.GUI_Hud.MiniMap.SetPortalIcons(worldID, true);

        for (int i = 0; i < Globals.GUI_Hud.MiniMap.PortalNumbersGroup.transform.childCount; i++) {
            Globals.GUI_Hud.MiniMap.PortalNumbersGroup.transform.GetChild(i).gameObject.SetActive(false);
        }

        // Reads the save's own copy of the grid, so the Seen flags reflect the play stored so far.
        FileStream fsFile1 = new FileStream(GetFilePath(Consts.DB_INFO.Tables.GameGridData, Globals.DataStoreGeneral.CurrGameID, worldID), FileMode.Open, FileAccess.Read);
        using (fsFile1) {
            fsFile1.Seek(0, SeekOrigin.Begin);

            int bytesRead = fsFile1.Read(buffer, 0, BUFFER_SIZE);

            int idx = 0;
            bool missing = false;
            int blockX = 255;
            int blockY = 255;
            int itemType = 255;
            int itemID = 255;
            int sfactype = 255;
            int sfacsubtype = 255;
            bool Seen = false;

            while (bytesRead > 0) {
                for (int i = 0; i < bytesRead; i++) {
                    if (buffer[i] == 254 || (i == bytesRead - 1)) {
                        if (Seen) {
                            // A type-3 fixture with a subtype below NumPuzzlesInWorld records its
                            // position. The number it shows comes later from the reset data's
                            // group column.
                            if (sfactype == 3 && sfacsubtype < Globals.GUIController.NumPuzzlesInWorld()) {
                                solvedPuzzles.Add(new Vector2(blockX, blockY));
                            }
                            if (sfactype == 20) {
                                // A type-20 fixture uses its subtype as the child index in
                                // PortalNumbersGroup, placed at the block's map position.
                                Globals.GUI_Hud.MiniMap.PortalNumbersGroup.transform.GetChild(sfacsubtype).localScale = new Vector3(1f, 1f, 1f);
                                Globals.GUI_Hud.MiniMap.PortalNumbersGroup.transform.GetChild(sfacsubtype).GetComponent<RectTransform>().anchoredPosition = Globals.GUIController._WorldMap.CalcMapPos(blockX, blockY);
                                Globals.GUI_Hud.MiniMap.PortalNumbersGroup.transform.GetChild(sfacsubtype).gameObject.SetActive(true);
                            }
                            if (sfactype == 5) {
                                portalLocs[sfacsubtype] = new Vector2(blockX, blockY);
                            }
                            // Both item columns must be set. The block only has to be seen,
                            // whether or not it also carries a fixture.
                            if (itemType != 255 && itemID != 255) {
                                int whichIcon = itemType;
                                int whichIconSub = itemID;
                                // Item type 3 is drawn with icon 20, and its sub-icon is the
                                // inventory item's FossilAnimal value instead of the item ID.
                                if (itemType == 3) {
                                    whichIcon = 20;
                                    whichIconSub = Globals.DataStoreInventory.GetItem(3, itemID).FossilAnimal;
                                }
                                Globals.GUIController._WorldMap.AddPlanetItems(whichIcon, whichIconSub, blockX, blockY);
                            }
                        }
                        blockX = 255;
                        blockY = 255;
                        itemType = 255;
                        itemID = 255;
                        sfactype = 255;
                        sfacsubtype = 255;
                        Seen = false;

                        idx = 0;
                    } else if (buffer[i] == 255) {
                        missing = true;
                    } else if (missing) {
                        idx += buffer[i];
                        missing = false;
                    } else {
                        switch (idx) {
                            case 0:
                                blockX = buffer[i];
                                break;
                            case 1:
                                blockY = buffer[i];
                                break;
                            case 21:
                                itemType = buffer[i];
                                break;
                            case 22:
                                itemID = buffer[i];
                                break;
                            case 23:
                                sfactype = buffer[i];
                                break;
                            case 24:
                                sfacsubtype = buffer[i];
                                break;
                            case 39:
                                Seen = buffer[i] == 1;
                                break;
                        }
                        idx++;
                    }
                }
                bytesRead = fsFile1.Read(buffer, 0, BUFFER_SIZE);
            }
        }
        fsFile1.Close();
        // The second pass reads the GameData reset template, because GetFilePath ignores the game
        // ID for this table. Its column 22 is the group ID, used as the child index in
        // PuzzleNumbersGroup.
        FileStream fsFile2 = new FileStream(GetFilePath(Consts.DB_INFO.Tables.GameGridPuzzleResetData, Globals.DataStoreGeneral.CurrGameID, worldID), FileMode.Open, FileAccess.Read);
        using (fsFile2) {
            fsFile2.Seek(0, SeekOrigin.Begin);

            int bytesRead = fsFile2.Read(buffer, 0, BUFFER_SIZE);

            int idx = 0;
            bool missing = false;
            int blockX = 255;
            int blockY = 255;
            int groupID = 255;
            while (bytesRead > 0) {
                for (int i = 0; i < bytesRead; i++) {
                    if (buffer[i] == 254 || (i == bytesRead - 1)) {
                        // Vector2 values built from whole block coordinates compare exactly under
                        // HashSet equality, so positions from the first pass match here.
                        if (solvedPuzzles.Contains(new Vector2(blockX, blockY))) {
                            Globals.GUI_Hud.MiniMap.PuzzleNumbersGroup.transform.GetChild(groupID).localScale = new Vector3(1f, 1f, 1f);
                            // The marker is offset by (-6.25, -6.25) from the block's computed map
                            // position.
                            Globals.GUI_Hud.MiniMap.PuzzleNumbersGroup.transform.GetChild(groupID).GetComponent<RectTransform>().anchoredPosition = Globals.GUIController._WorldMap.CalcMapPos(blockX, blockY) - new Vector2(6.25f, 6.25f);
                            Globals.GUI_Hud.MiniMap.PuzzleNumbersGroup.transform.GetChild(groupID).gameObject.SetActive(true);
                        }
                        blockX = 255;
                        blockY = 255;
                        groupID = 255;

                        idx = 0;
                    } else if (buffer[i] == 255) {
                        missing = true;
                    } else if (missing) {
                        idx += buffer[i];
                        missing = false;
                    } else {
                        switch (idx) {
                            case 0:
                                blockX = buffer[i];
                                break;
                            case 1:
                                blockY = buffer[i];
                                break;
                            case 22:
                                groupID = buffer[i];
                                break;
                        }
                        idx++;
                    }
                }
                bytesRead = fsFile2.Read(buffer, 0, BUFFER_SIZE);
            }
        }
        return portalLocs;
    }

    /// <summary>
    /// Coroutine that decodes the current world's grid, pushes each block into Globals.Blocks and
    /// adds each fixture to LevelController.TheFixtures. LoadData(FixtureData) must run first,
    /// because fixture colours come from fixtureData by FixtureType. It keeps the shared buffer and
    /// the open file across its yields.
    /// </summary>
    public IEnumerator ReadGridData() {
        FileStream fsFile = new FileStream(GetFilePath(Consts.DB_INFO.Tables.GameGridData, Globals.DataStoreGeneral.CurrGameID, Globals.DataStoreGeneral.CurrWorldID), FileMode.Open, FileAccess.Read);
        // Counts records across all buffer fills. It drives the yield check only, not any column
        // index.
        int recNo = 0;
        using (fsFile) {
            fsFile.Seek(0, SeekOrigin.Begin);

            int bytesRead = fsFile.Read(buffer, 0, BUFFER_SIZE);

            DataFields.GameGridData rec = new DataFields.GameGridData();
            int idx = 0;
            bool missing = false;
            // Read once before the loop. When the game is complete, blocks that carry a physics
            // block type skip type, sprite, crack and item setup, and only their seen state,
            // decal, magnetic path and fixture are applied.
            bool gameIsComplete = Globals.DataStoreInventory.IsGameComplete();
            // One array reused for every block. It is filled in column order from SpriteFaceID in
            // column 3 to SpriteItemID in column 19.
            int[] myInts = new int[17];
            while (bytesRead > 0) {
                for (int i = 0; i < bytesRead; i++) {
                    if (buffer[i] == 254 || (i == bytesRead - 1)) {
                        // On every 1000th record, yields a frame if more than 1/60 s has passed
                        // since the last recorded load yield. At record 5000, 0.03 s after that
                        // yield, it pauses; at 0.01 s it carries on.
                        if (++recNo % 1000 == 0 && Time.realtimeSinceStartup - Globals.LevelController.lastLoadYieldTime > 1f / 60f) {
                            yield return null;
                            // Stored on LevelController rather than in a local, so the 1/60 s
                            // budget is measured from the latest yield recorded there.
                            Globals.LevelController.lastLoadYieldTime = Time.realtimeSinceStartup;
                        }
                        if (!gameIsComplete || (gameIsComplete && rec.PhysBlockType == 255)) {
                            Globals.Blocks.SetType(rec.BlockPosX, rec.BlockPosY, rec.BlockID, rec.PhysBlockType, rec.PhysBlockID, rec.PhysBlockEmColorID, rec.EnemiesSpawnID1, rec.EnemiesSpawnID2, rec.EnemiesSpawnID3, rec.EnemiesSpawnID4, rec.EnemiesSpawnID5, rec.EnemiesSpawnMultiplier, rec.EnemiesSpawnJail, rec.JaxerData);
                            myInts[0] = rec.SpriteFaceID;
                            myInts[1] = rec.SpriteEdgeTopID;
                            myInts[2] = rec.SpriteEdgeBtmID;
                            myInts[3] = rec.SpriteEdgeSideLID;
                            myInts[4] = rec.SpriteEdgeSideRID;
                            myInts[5] = rec.SpriteEdgeCrnTopOutLID;
                            myInts[6] = rec.SpriteEdgeCrnTopOutRID;
                            myInts[7] = rec.SpriteEdgeCrnTopInLID;
                            myInts[8] = rec.SpriteEdgeCrnTopInRID;
                            myInts[9] = rec.SpriteEdgeCrnBtmOutLID;
                            myInts[10] = rec.SpriteEdgeCrnBtmOutRID;
                            myInts[11] = rec.SpriteEdgeCrnBtmInLID;
                            myInts[12] = rec.SpriteEdgeCrnBtmInRID;
                            myInts[13] = rec.SpriteEdgeCrnDiagLID;
                            myInts[14] = rec.SpriteEdgeCrnDiagRID;
                            myInts[15] = rec.SpriteCrackID;
                            myInts[16] = rec.SpriteItemID;
                            Globals.Blocks.SetSprites(rec.BlockPosX, rec.BlockPosY, myInts);
                            Globals.Blocks.SetCrackStage(rec.BlockPosX, rec.BlockPosY, rec.CrackStage);
                            Globals.Blocks.SetItem(rec.BlockPosX, rec.BlockPosY, rec.ItemType, rec.ItemID);
                        }
                        // Seen state is applied even to blocks skipped by the complete-game test
                        // above.
                        Globals.Blocks.SetSeen(rec.BlockPosX, rec.BlockPosY, rec.Seen, false);
                        // 255 means no decal, so the rotation column is used only when a face ID
                        // is present.
                        if (rec.DoorPathDecalFaceID != 255) {
                            Globals.Blocks.SetDoorPathDecal(rec.BlockPosX, rec.BlockPosY, rec.DoorPathDecalFaceID, rec.DoorPathDecalRot);
                        }
                        if (rec.MagneticPath != 255) {
                            Globals.Blocks.SetMagPath(rec.BlockPosX, rec.BlockPosY, rec.MagneticPath);
                        }

                        // fixtureData[rec.FixtureType] throws if the type is beyond the lines
                        // loaded from the FixtureData file.
                        if (rec.FixtureType != 255) {
                            LevelController.FixtureData myFixtureData = new LevelController.FixtureData() {
                                Type = rec.FixtureType,
                                ID = rec.FixtureID,
                                blockX = rec.BlockPosX,
                                blockY = rec.BlockPosY,
                                lightColor = fixtureData[rec.FixtureType].LightColor,
                                particleStartColor = fixtureData[rec.FixtureType].ParticleStartColor,
                                particleEndColor = fixtureData[rec.FixtureType].ParticleEndColor,
                                lightColorIntensity = fixtureData[rec.FixtureType].LightColorIntensity,
                            };  
                            // Fixtures are gathered into the list rather than created here.
                            Globals.LevelController.TheFixtures.Add(myFixtureData);
                        }
                        // The record object is reused rather than reallocated, so all 41 columns
                        // are reset here. A column left out of this reset would carry its value
                        // into the next block whenever that block skips the column.
                        rec.BlockPosX = 255;
                        rec.BlockPosY = 255;
                        rec.BlockID = 255;
                        rec.SpriteFaceID = 255;
                        rec.SpriteEdgeTopID = 255;
                        rec.SpriteEdgeBtmID = 255;
                        rec.SpriteEdgeSideLID = 255;
                        rec.SpriteEdgeSideRID = 255;
                        rec.SpriteEdgeCrnTopOutLID = 255;
                        rec.SpriteEdgeCrnTopOutRID = 255;
                        rec.SpriteEdgeCrnTopInLID = 255;
                        rec.SpriteEdgeCrnTopInRID = 255;
                        rec.SpriteEdgeCrnBtmOutLID = 255;
                        rec.SpriteEdgeCrnBtmOutRID = 255;
                        rec.SpriteEdgeCrnBtmInLID = 255;
                        rec.SpriteEdgeCrnBtmInRID = 255;
                        rec.SpriteEdgeCrnDiagLID = 255;
                        rec.SpriteEdgeCrnDiagRID = 255;
                        rec.SpriteCrackID = 255;
                        rec.SpriteItemID = 255;
                        rec.CrackStage = 255;
                        rec.ItemType = 255;
                        rec.ItemID = 255;
                        rec.FixtureType = 255;
                        rec.FixtureID = 255;
                        rec.PhysBlockType = 255;
                        rec.PhysBlockID = 255;
                        rec.WebType = 255;
                        rec.PhysBlockEmColorID = 255;
                        rec.DoorPathDecalFaceID = 255;
                        rec.DoorPathDecalRot = 255;
                        rec.MagneticPath = 255;
                        rec.EnemiesSpawnID1 = 255;
                        rec.EnemiesSpawnID2 = 255;
                        rec.EnemiesSpawnID3 = 255;
                        rec.EnemiesSpawnID4 = 255;
                        rec.EnemiesSpawnID5 = 255;
                        rec.EnemiesSpawnMultiplier = 255;
                        rec.EnemiesSpawnJail = 255;
                        rec.Seen = false;
                        rec.JaxerData = 255;

                        idx = 0;
                    } else if (buffer[i] == 255) {
                        missing = true;
                    } else if (missing) {
                        idx += buffer[i];
                        missing = false;
                    } else {
                        // Column indexes follow the AddField order in TableWriteData. Changing a
                        // column means changing both, plus the readers that pick columns by
                        // number: 21 to 24 and 39 are also read in ReadGridDataWorldMap and
                        // UpgradeFindSeenTeleporters.
                        switch (idx) {
                            case 0:
                                rec.BlockPosX = buffer[i];
                                break;
                            case 1:
                                rec.BlockPosY = buffer[i];
                                break;
                            case 2:
                                rec.BlockID = buffer[i];
                                break;
                            case 3:
                                rec.SpriteFaceID = buffer[i];
                                break;
                            case 4:
                                rec.SpriteEdgeTopID = buffer[i];
                                break;
                            case 5:
                                rec.SpriteEdgeBtmID = buffer[i];
                                break;
                            case 6:
                                rec.SpriteEdgeSideLID = buffer[i];
                                break;
                            case 7:
                                rec.SpriteEdgeSideRID = buffer[i];
                                break;
                            case 8:
                                rec.SpriteEdgeCrnTopOutLID = buffer[i];
                                break;
                            case 9:
                                rec.SpriteEdgeCrnTopOutRID = buffer[i];
                                break;
                            case 10:
                                rec.SpriteEdgeCrnTopInLID = buffer[i];
                                break;
                            case 11:
                                rec.SpriteEdgeCrnTopInRID = buffer[i];
                                break;
                            case 12:
                                rec.SpriteEdgeCrnBtmOutLID = buffer[i];
                                break;
                            case 13:
                                rec.SpriteEdgeCrnBtmOutRID = buffer[i];
                                break;
                            case 14:
                                rec.SpriteEdgeCrnBtmInLID = buffer[i];
                                break;
                            case 15:
                                rec.SpriteEdgeCrnBtmInRID = buffer[i];
                                break;
                            case 16:
                                rec.SpriteEdgeCrnDiagLID = buffer[i];
                                break;
                            case 17:
                                rec.SpriteEdgeCrnDiagRID = buffer[i];
                                break;
                            case 18:
                                rec.SpriteCrackID = buffer[i];
                                break;
                            case 19:
                                rec.SpriteItemID = buffer[i];
                                break;
                            case 20:
                                rec.CrackStage = buffer[i];
                                break;
                            case 21:
                                rec.ItemType = buffer[i];
                                break;
                            case 22:
                                rec.ItemID = buffer[i];
                                break;
                            case 23:
                                rec.FixtureType = buffer[i];
                                break;
                            case 24:
                                rec.FixtureID = buffer[i];
                                break;
                            case 25:
                                rec.PhysBlockType = buffer[i];
                                break;
                            case 26:
                                rec.PhysBlockID = buffer[i];
                                break;
                            case 27:
                                rec.WebType = buffer[i];
                                break;
                            case 28:
                                rec.PhysBlockEmColorID = buffer[i];
                                break;
                            case 29:
                                rec.DoorPathDecalFaceID = buffer[i];
                                break;
                            case 30:
                                rec.DoorPathDecalRot = buffer[i];
                                break;
                            case 31:
                                rec.MagneticPath = buffer[i];
                                break;
                            case 32:
                                rec.EnemiesSpawnID1 = buffer[i];
                                break;
                            case 33:
                                rec.EnemiesSpawnID2 = buffer[i];
                                break;
                            case 34:
                                rec.EnemiesSpawnID3 = buffer[i];
                                break;
                            case 35:
                                rec.EnemiesSpawnID4 = buffer[i];
                                break;
                            case 36:
                                rec.EnemiesSpawnID5 = buffer[i];
                                break;
                            case 37:
                                rec.EnemiesSpawnMultiplier = buffer[i];
                                break;
                            case 38:
                                rec.EnemiesSpawnJail = buffer[i];
                                break;
                            case 39:
                                rec.Seen = buffer[i] == 1;
                                break;
                            case 40:
                                rec.JaxerData = buffer[i];
                                break;
                        }
                        idx++;
                    }
                }
                bytesRead = fsFile.Read(buffer, 0, BUFFER_SIZE);
            }
        }
    }

    /// <summary>
    /// Opens a table for writing by creating or truncating its file and storing the stream in the
    /// table's slot. For a save-scoped call, where gameID is not -1, it creates the save folder
    /// first. A failure there is logged and rethrown; a failure to create the file is only logged,
    /// leaving the slot as it was.
    /// </summary>
    public void TableWriteInit(Consts.DB_INFO.Tables table, int gameID = -1, int worldID = -1) {
        // Clears any leftover skip count so the first grid record starts clean.
        missing = 0;
        if (gameID != -1) {
            string folder = GetGameFolder(gameID);
            if (!Directory.Exists(folder)) {
                try {
                    Directory.CreateDirectory(folder);
                } catch (System.Exception e) {
                    Globals.StatsServer.UploadStats(("TYPE99|007|" + table + "|" + folder + "|" + GetDriveSpace() + "|" + e.Message));
                    Utils.Log.Write(("TableWriteInit1: " + table + "|" + folder + "|" + GetDriveSpace() + "|" + e.Message));
                    throw;
                }
            }
        }
        try {
            // File.Create truncates an existing file, so the old contents are gone from this point
            // and the whole table must be rewritten before TableWriteClose.
            fileStreams[(int)table] = File.Create(GetFilePath(table, gameID, worldID));
        } catch (System.Exception e) {
            Globals.StatsServer.UploadStats(("TYPE99|009|" + table + "|" + GetFilePath(table, gameID, worldID) + "|" + GetDriveSpace() + "|" + e.Message));
            Utils.Log.Write(("TableWriteInit2: " + GetFilePath(table, gameID, worldID) + "|" + GetDriveSpace() + "|" + e.Message));
        }
    }

    /// <summary>
    /// Flushes and releases the stream in the table's slot. Errors, including an empty slot, are
    /// logged and not rethrown, and the slot keeps the disposed stream afterwards.
    /// </summary>
    public void TableWriteClose(Consts.DB_INFO.Tables table) {
        try {
            fileStreams[(int)table].Flush();
            fileStreams[(int)table].Close();
            fileStreams[(int)table].Dispose();
        } catch (System.Exception e) {
            // The reported path uses the current game and world, which may differ from the IDs the
            // stream was opened with.
            Globals.StatsServer.UploadStats(("TYPE99|010|" + table + "|" + GetFilePath(table, Globals.DataStoreGeneral.CurrGameID, Globals.DataStoreGeneral.CurrWorldID) + "|" + GetDriveSpace() + "|" + e.Message));
            Utils.Log.Write(("TableWriteClose: " + GetFilePath(table, Globals.DataStoreGeneral.CurrGameID, Globals.DataStoreGeneral.CurrWorldID) + "|" + GetDriveSpace() + "|" + e.Message));
        }
    }

    /// <summary>
    /// Read-merge-write for the three single-line tables: it loads the current line, copies each
    /// non-null property of data onto it, and rewrites the file with that one line. With PlayTime
    /// 100 and DifficultyLevel 2 on file, data setting only PlayTime = 150 saves PlayTime 150 and
    /// DifficultyLevel 2. Other tables are ignored.
    /// </summary>
    public void TableUpdateData(Consts.DB_INFO.Tables table, object data, int gameID = -1, int worldID = -1) {
        switch (table) {
            case Consts.DB_INFO.Tables.GameData: {
                    // Stays a record of nulls if the file is missing or empty, so then every value
                    // TableWriteData reads with .Value must come from data.
                    DataFields.GameData rightData = new DataFields.GameData();
                    // The foreach runs to the end, which closes the reader before TableWriteInit
                    // recreates the same file. With several lines, the last one wins.
                    foreach (DataFields.GameData recData in ReadDataFile(table, null, gameID, worldID)) {
                        rightData = recData;
                    }
                    DataFields.GameData theData = data as DataFields.GameData;
                    foreach (PropertyInfo info in typeof(DataFields.GameData).GetProperties()) {
                        var value = typeof(DataFields.GameData).GetProperty(info.Name).GetValue(theData, null);
                        // A null property means leave the value as it is. A non-null false or 0
                        // still overwrites.
                        if (value != null) {
                            info.SetValue(rightData, value, null);
                        }
                    }
                    // worldID -1 is harmless here because the GameData path ignores it.
                    TableWriteInit(table, gameID, -1);
                    TableWriteData(table, rightData);
                    TableWriteClose(table);
                }
                break;
            case Consts.DB_INFO.Tables.SettingsData: {
                    DataFields.SettingsData rightData = new DataFields.SettingsData();
                    foreach (DataFields.SettingsData recData in ReadDataFile(table, null, gameID, worldID)) {
                        rightData = recData;
                    }
                    DataFields.SettingsData theData = data as DataFields.SettingsData;
                    // Only properties are visited. For SettingsData, plain fields such as HUDAlpha
                    // keep the values read from the file, so changes to them in data are not
                    // merged.
                    foreach (PropertyInfo info in typeof(DataFields.SettingsData).GetProperties()) {
                        var value = typeof(DataFields.SettingsData).GetProperty(info.Name).GetValue(theData, null);
                        if (value != null) {
                            info.SetValue(rightData, value, null);
                        }
                    }
                    // With gameID -1, TableWriteInit skips folder creation. The settings path
                    // ignores both IDs in any case.
                    TableWriteInit(table, gameID, -1);
                    TableWriteData(table, rightData);
                    TableWriteClose(table);
                }
                break;
            case Consts.DB_INFO.Tables.GameWorldData: {
                    DataFields.GameWorldData rightData = new DataFields.GameWorldData();
                    foreach (DataFields.GameWorldData recData in ReadDataFile(table, null, gameID, worldID)) {
                        rightData = recData;
                    }
                    DataFields.GameWorldData theData = data as DataFields.GameWorldData;
                    foreach (PropertyInfo info in typeof(DataFields.GameWorldData).GetProperties()) {
                        var value = typeof(DataFields.GameWorldData).GetProperty(info.Name).GetValue(theData, null);
                        if (value != null) {
                            info.SetValue(rightData, value, null);
                        }
                    }
                    // The world ID is passed through here, unlike the other two cases, because the
                    // GameWorldData file name contains it.
                    TableWriteInit(table, gameID, worldID);
                    TableWriteData(table, rightData);
                    TableWriteClose(table);
                }
                break;
        }
    }

    /// <summary>
    /// Builds the path used only in error reports. Unity's object truth test is false when
    /// DataStoreGeneral is unset or destroyed, and the IDs then fall back to -1.
    /// </summary>
    private string getErrorPath(Consts.DB_INFO.Tables table) {
        int gameID = -1;
        int worldID = -1;
        if (Globals.DataStoreGeneral) {
            gameID = Globals.DataStoreGeneral.CurrGameID;
            worldID = Globals.DataStoreGeneral.CurrWorldID;
        }
        return GetFilePath(table, gameID, worldID);
    }

    /// <summary>
    /// Appends one record to the stream that TableWriteInit opened for that table; the data reaches
    /// disk by TableWriteClose at the latest. Text tables get one pipe-separated ASCII line ending
    /// in Environment.NewLine, in the column order ReadDataFile expects. Write exceptions are
    /// reported to StatsServer and the log and not rethrown.
    /// </summary>
    public void TableWriteData(Consts.DB_INFO.Tables table, object data) {
        byte[] bytes;
        switch (table) {
            case Consts.DB_INFO.Tables.GameGridData: {
                    DataFields.GameGridData theData = data as DataFields.GameGridData;
                    // Each grid record is built from the start of theBytes.
                    byteIdx = 0;
                    AddField(theData.BlockPosX);
                    AddField(theData.BlockPosY);
                    AddField(theData.BlockID);
                    AddField(theData.SpriteFaceID);
                    AddField(theData.SpriteEdgeTopID);
                    AddField(theData.SpriteEdgeBtmID);
                    AddField(theData.SpriteEdgeSideLID);
                    AddField(theData.SpriteEdgeSideRID);
                    AddField(theData.SpriteEdgeCrnTopOutLID);
                    AddField(theData.SpriteEdgeCrnTopOutRID);
                    AddField(theData.SpriteEdgeCrnTopInLID);
                    AddField(theData.SpriteEdgeCrnTopInRID);
                    AddField(theData.SpriteEdgeCrnBtmOutLID);
                    AddField(theData.SpriteEdgeCrnBtmOutRID);
                    AddField(theData.SpriteEdgeCrnBtmInLID);
                    AddField(theData.SpriteEdgeCrnBtmInRID);
                    AddField(theData.SpriteEdgeCrnDiagLID);
                    AddField(theData.SpriteEdgeCrnDiagRID);
                    AddField(theData.SpriteCrackID);
                    AddField(theData.SpriteItemID);
                    AddField(theData.CrackStage);
                    AddField(theData.ItemType);
                    AddField(theData.ItemID);
                    // Fixture columns are kept only on the block that Globals.Blocks reports as
                    // the fixture's main block. On every other block they are written as 255, so
                    // loading recreates the fixture once.
                    if (theData.FixtureType != 255 && Globals.Blocks.IsFixtureMainBlock(theData.BlockPosX, theData.BlockPosY)) {
                        AddField(theData.FixtureType);
                        AddField(theData.FixtureID);
                    } else {
                        AddField((byte) 255);
                        AddField((byte)255);
                    }
                    AddField(theData.PhysBlockType);
                    AddField(theData.PhysBlockID);
                    AddField(theData.WebType);
                    AddField(theData.PhysBlockEmColorID);
                    AddField(theData.DoorPathDecalFaceID);
                    AddField(theData.DoorPathDecalRot);
                    AddField(theData.MagneticPath);
                    AddField(theData.EnemiesSpawnID1);
                    AddField(theData.EnemiesSpawnID2);
                    AddField(theData.EnemiesSpawnID3);
                    AddField(theData.EnemiesSpawnID4);
                    AddField(theData.EnemiesSpawnID5);
                    AddField(theData.EnemiesSpawnMultiplier);
                    AddField(theData.EnemiesSpawnJail);
                    // AddField(bool) stores true as 1. False joins the skip run like any unset
                    // column.
                    AddField(theData.Seen);
                    AddField(theData.JaxerData);

                    // Worked example: X 3, Y 7, BlockID 12, columns 3 to 38 unset, Seen true and
                    // JaxerData unset encode as 3, 7, 12, 255, 36, 1, 254. The trailing unset
                    // JaxerData adds nothing because its pending count is discarded below.
                    theBytes[byteIdx++] = 254;
                    try {
                        fileStreams[(int)table].Write(theBytes, 0, byteIdx);
                    } catch (System.Exception e) {
                        Globals.StatsServer.UploadStats(("TYPE99|008|" + table + "|" + getErrorPath(table) + "|" + GetDriveSpace() + "|" + e.Message));
                        Utils.Log.Write(("TableWriteData: " + getErrorPath(table) + "|" + GetDriveSpace() + "|" + e.Message));
                    }
                    // Drops any trailing skip count so it cannot be written in front of the next
                    // record.
                    missing = 0;
                }
                break;
            case Consts.DB_INFO.Tables.GameDoorData: {
                    DataFields.GameDoorData theData = data as DataFields.GameDoorData;

                    bytes = System.Text.Encoding.ASCII.GetBytes(theData.DoorID + "|" + theData.DoorState + System.Environment.NewLine);
                    try {
                        fileStreams[(int)table].Write(bytes, 0, bytes.Length);
                    } catch (System.Exception e) {
                        Globals.StatsServer.UploadStats(("TYPE99|008|" + table + "|" + getErrorPath(table) + "|" + GetDriveSpace() + "|" + e.Message));
                        Utils.Log.Write(("TableWriteData: " + table + "|" + getErrorPath(table) + "|" + GetDriveSpace() + "|" + e.Message));
                    }
                }
                break;
            case Consts.DB_INFO.Tables.GameWorldData: {
                    DataFields.GameWorldData theData = data as DataFields.GameWorldData;

                    // All nine members are read with .Value, so each must be non-null, and
                    // TableUpdateData supplies them from the existing line first. Bools are
                    // written as 0 or 1 and floats with the invariant culture.
                    bytes = System.Text.Encoding.ASCII.GetBytes((theData.SpawnPosX.Value).ToString(CultureInfo.InvariantCulture.NumberFormat) + "|" + (theData.SpawnPosY.Value).ToString(CultureInfo.InvariantCulture.NumberFormat) + "|"
                        + (theData.Visited.Value == false ? "0" : "1") + "|" + (theData.SeenTerrator.Value == false ? "0" : "1") + "|" + (theData.MsgFirstLiquid.Value == false ? "0" : "1") + "|" + theData.TerratorsKilled.Value + "|" + theData.TerratorSpawns.Value + "|" + (theData.KilledDuringBossFight.Value == false ? "0" : "1") + "|" + theData.CurrentTeleport.Value + System.Environment.NewLine);
                    try {
                        fileStreams[(int)table].Write(bytes, 0, bytes.Length);
                    } catch (System.Exception e) {
                        Globals.StatsServer.UploadStats(("TYPE99|008|" + table + "|" + getErrorPath(table) + "|" + GetDriveSpace() + "|" + e.Message));
                        Utils.Log.Write(("TableWriteData: " + table + "|" + getErrorPath(table) + "|" + GetDriveSpace() + "|" + e.Message));
                    }
                }
                break;
            case Consts.DB_INFO.Tables.GameOxygenData: {
                    DataFields.GameOxygenData theData = data as DataFields.GameOxygenData;

                    // The level is written with the invariant culture, so it reads back through
                    // float.Parse in ReadDataFile regardless of the system locale.
                    bytes = System.Text.Encoding.ASCII.GetBytes(theData.OxygenID + "|" + theData.OxygenLevel.ToString(CultureInfo.InvariantCulture.NumberFormat) + System.Environment.NewLine);
                    try {
                        fileStreams[(int)table].Write(bytes, 0, bytes.Length);
                    } catch (System.Exception e) {
                        Globals.StatsServer.UploadStats(("TYPE99|008|" + table + "|" + getErrorPath(table) + "|" + GetDriveSpace() + "|" + e.Message));
                        Utils.Log.Write(("TableWriteData: " + table + "|" + getErrorPath(table) + "|" + GetDriveSpace() + "|" + e.Message));
                    }
                }
                break;
            case Consts.DB_INFO.Tables.GameTeleporterData: {
                    DataFields.GameTeleporterData theData = data as DataFields.GameTeleporterData;

                    // Four integer columns in the same order ReadDataFile parses them.
                    bytes = System.Text.Encoding.ASCII.GetBytes(theData.TeleporterID + "|" + theData.TeleporterStatus + "|" + theData.TeleporterPosX + "|" + theData.TeleporterPosY + System.Environment.NewLine);
                    try {
                        fileStreams[(int)table].Write(bytes, 0, bytes.Length);
                    } catch (System.Exception e) {
                        Globals.StatsServer.UploadStats(("TYPE99|008|" + table + "|" + getErrorPath(table) + "|" + GetDriveSpace() + "|" + e.Message));
                        Utils.Log.Write(("TableWriteData: " + table + "|" + getErrorPath(table) + "|" + GetDriveSpace() + "|" + e.Message));
                    }
                }
                break;
            case Consts.DB_INFO.Tables.GamePuzzleChestData: {
                    DataFields.GamePuzzleChestData theData = data as DataFields.GamePuzzleChestData;

                    bytes = System.Text.Encoding.ASCII.GetBytes(theData.ChestID + "|" + theData.ChestState + System.Environment.NewLine);
                    try {
                        fileStreams[(int)table].Write(bytes, 0, bytes.Length);
                    } catch (System.Exception e) {
                        Globals.StatsServer.UploadStats(("TYPE99|008|" + table + "|" + getErrorPath(table) + "|" + GetDriveSpace() + "|" + e.Message));
                        Utils.Log.Write(("TableWriteData: " + table + "|" + getErrorPath(table) + "|" + GetDriveSpace() + "|" + e.Message));
                    }
                }
                break;
            case Consts.DB_INFO.Tables.GamePacketItemData: {
                    DataFields.GamePacketItemData theData = data as DataFields.GamePacketItemData;

                    // Five integer columns. No floats or text here, so the culture does not
                    // matter.
                    bytes = System.Text.Encoding.ASCII.GetBytes(theData.FixtureType + "|" + theData.FixtureID + "|" + theData.PacketItemType + "|" + theData.PacketItemID + "|" + theData.PacketItemQty + System.Environment.NewLine);
                    try {
                        fileStreams[(int)table].Write(bytes, 0, bytes.Length);
                    } catch (System.Exception e) {
                        Globals.StatsServer.UploadStats(("TYPE99|008|" + table + "|" + getErrorPath(table) + "|" + GetDriveSpace() + "|" + e.Message));
                        Utils.Log.Write(("TableWriteData: " + table + "|" + getErrorPath(table) + "|" + GetDriveSpace() + "|" + e.Message));
                    }
                }
                break;
            case Consts.DB_INFO.Tables.GamePhysObjPackItemData: {
                    DataFields.GamePhysObjPackItemData theData = data as DataFields.GamePhysObjPackItemData;

                    bytes = System.Text.Encoding.ASCII.GetBytes(theData.ObjectType + "|" + theData.ObjectID + "|" + theData.PacketItemType + "|" + theData.PacketItemID + "|" + theData.PacketItemQty + System.Environment.NewLine);
                    try {
                        fileStreams[(int)table].Write(bytes, 0, bytes.Length);
                    } catch (System.Exception e) {
                        Globals.StatsServer.UploadStats(("TYPE99|008|" + table + "|" + getErrorPath(table) + "|" + GetDriveSpace() + "|" + e.Message));
                        Utils.Log.Write(("TableWriteData: " + table + "|" + getErrorPath(table) + "|" + GetDriveSpace() + "|" + e.Message));
                    }
                }
                break;
            case Consts.DB_INFO.Tables.GamePhysObjData: {
                    DataFields.GamePhysObjData theData = data as DataFields.GamePhysObjData;

                    // Positions are written with the invariant culture, matching the float.Parse
                    // calls in ReadDataFile.
                    bytes = System.Text.Encoding.ASCII.GetBytes(theData.ObjectType + "|" + theData.ObjectID + "|" + theData.PosX.ToString(CultureInfo.InvariantCulture.NumberFormat) + "|" + theData.PosY.ToString(CultureInfo.InvariantCulture.NumberFormat) + System.Environment.NewLine);
                    try {
                        fileStreams[(int)table].Write(bytes, 0, bytes.Length);
                    } catch (System.Exception e) {
                        Globals.StatsServer.UploadStats(("TYPE99|008|" + table + "|" + getErrorPath(table) + "|" + GetDriveSpace() + "|" + e.Message));
                        Utils.Log.Write(("TableWriteData: " + table + "|" + getErrorPath(table) + "|" + GetDriveSpace() + "|" + e.Message));
                    }
                }
                break;
            case Consts.DB_INFO.Tables.GameItemStatsData: {
                    DataFields.GameItemStatsData theData = data as DataFields.GameItemStatsData;

                    bytes = System.Text.Encoding.ASCII.GetBytes(theData.ItemType + "|" + theData.ItemID + "|" + theData.Found + System.Environment.NewLine);
                    try {
                        fileStreams[(int)table].Write(bytes, 0, bytes.Length);
                    } catch (System.Exception e) {
                        Globals.StatsServer.UploadStats(("TYPE99|008|" + table + "|" + getErrorPath(table) + "|" + GetDriveSpace() + "|" + e.Message));
                        Utils.Log.Write(("TableWriteData: " + table + "|" + getErrorPath(table) + "|" + GetDriveSpace() + "|" + e.Message));
                    }
                }
                break;
            case Consts.DB_INFO.Tables.GameMiscStatsData: {
                    DataFields.GameMiscStatsData theData = data as DataFields.GameMiscStatsData;

                    // A single invariant-culture float per line, with no key column.
                    bytes = System.Text.Encoding.ASCII.GetBytes(theData.Counter.ToString(CultureInfo.InvariantCulture.NumberFormat) + System.Environment.NewLine);
                    try {
                        fileStreams[(int)table].Write(bytes, 0, bytes.Length);
                    } catch (System.Exception e) {
                        Globals.StatsServer.UploadStats(("TYPE99|008|" + table + "|" + getErrorPath(table) + "|" + GetDriveSpace() + "|" + e.Message));
                        Utils.Log.Write(("TableWriteData: " + table + "|" + getErrorPath(table) + "|" + GetDriveSpace() + "|" + e.Message));
                    }
                }
                break;
            case Consts.DB_INFO.Tables.GamePirateMessageData: {
                    DataFields.GamePirateMessageData theData = data as DataFields.GamePirateMessageData;

                    // Pirate is stored as 0 or 1. The three args are written raw, so a '|' inside
                    // one would split into extra columns on read.
                    bytes = System.Text.Encoding.ASCII.GetBytes(theData.MsgID + "|" + theData.Issued + "|" + theData.Read + "|" + (theData.Pirate == false ? "0" : "1") + "|" + theData.Order + "|" + theData.Arg1 + "|" + theData.Arg2 + "|" + theData.Arg3 + System.Environment.NewLine);
                    try {
                        fileStreams[(int)table].Write(bytes, 0, bytes.Length);
                    } catch (System.Exception e) {
                        Globals.StatsServer.UploadStats(("TYPE99|008|" + table + "|" + getErrorPath(table) + "|" + GetDriveSpace() + "|" + e.Message));
                        Utils.Log.Write(("TableWriteData: " + table + "|" + getErrorPath(table) + "|" + GetDriveSpace() + "|" + e.Message));
                    }
                }
                break;
            case Consts.DB_INFO.Tables.GamePirateListData: {
                    DataFields.GamePirateListData theData = data as DataFields.GamePirateListData;

                    // ItemIDs goes out as one raw column, so it must not contain '|' itself.
                    bytes = System.Text.Encoding.ASCII.GetBytes(theData.GroupID + "|" + theData.GroupType + "|" + theData.SubGroup + "|" + theData.ItemType + "|" + theData.ItemIDs + "|" + theData.NeededQty + "|" + theData.GivenQty + System.Environment.NewLine);
                    try {
                        fileStreams[(int)table].Write(bytes, 0, bytes.Length);
                    } catch (System.Exception e) {
                        Globals.StatsServer.UploadStats(("TYPE99|008|" + table + "|" + getErrorPath(table) + "|" + GetDriveSpace() + "|" + e.Message));
                        Utils.Log.Write(("TableWriteData: " + table + "|" + getErrorPath(table) + "|" + GetDriveSpace() + "|" + e.Message));
                    }
                }
                break;
            case Consts.DB_INFO.Tables.GameInventoryData: {
                    DataFields.GameInventoryData theData = data as DataFields.GameInventoryData;

                    // Thirteen columns matching indexes 0 to 12 in ReadDataFile, with the two
                    // bools written as 0 or 1.
                    bytes = System.Text.Encoding.ASCII.GetBytes(theData.ItemType + "|" + theData.ItemID + "|" + theData.ItemInvCount + "|" + theData.ItemBackPackCount + "|" + theData.ItemBackPackChildIdx + "|" + theData.ItemPirateListGroup + "|" + theData.UnitActualPrice + "|" + theData.NewItems + "|" + (theData.ItemLocked == false ? "0" : "1") + "|" + (theData.PlayerSeen == false ? "0" : "1") + "|" + theData.ItemSellCount + "|" + theData.ItemRansomCount + "|" + theData.ItemOrigPirateGroup + System.Environment.NewLine);
                    try {
                        fileStreams[(int)table].Write(bytes, 0, bytes.Length);
                    } catch (System.Exception e) {
                        Globals.StatsServer.UploadStats(("TYPE99|008|" + table + "|" + getErrorPath(table) + "|" + GetDriveSpace() + "|" + e.Message));
                        Utils.Log.Write(("TableWriteData: " + table + "|" + getErrorPath(table) + "|" + GetDriveSpace() + "|" + e.Message));
                    }
                }
                break;
            case Consts.DB_INFO.Tables.SettingsData: {
                    DataFields.SettingsData theData = data as DataFields.SettingsData;
                    // The double '|' after VersionNum leaves column 1 empty for the unused field.
                    // Nullable ints such as ZoomLevel and LockMouse are concatenated directly, so
                    // a null becomes an empty column that reads back as 0. VersionNum and the six
                    // dead zones use .Value and must be set.
                    bytes = System.Text.Encoding.ASCII.GetBytes(
                        (theData.VersionNum.Value).ToString(CultureInfo.InvariantCulture.NumberFormat) + "|"
                        + "|" + theData.HUDAlpha.ToString(CultureInfo.InvariantCulture.NumberFormat) + "|"
                        + theData.SoundMuteAll + "|" + theData.GraphicsResWidth + "|"
                        + theData.GraphicsResHeight + "|" + theData.GraphicsWindowMode + "|"
                        + theData.GraphicsVSync + "|" + theData.GraphicsFPS + "|"
                        + theData.GraphicsBrightness.ToString(CultureInfo.InvariantCulture.NumberFormat) + "|"
                        + theData.AudioVolMaster.ToString(CultureInfo.InvariantCulture.NumberFormat) + "|"
                        + theData.AudioVolMusic.ToString(CultureInfo.InvariantCulture.NumberFormat) + "|"
                        + theData.AudioVolEffects.ToString(CultureInfo.InvariantCulture.NumberFormat) + "|"
                        + theData.AudioVolButtonClick.ToString(CultureInfo.InvariantCulture.NumberFormat) + "|"
                        + theData.HUDscale.ToString(CultureInfo.InvariantCulture.NumberFormat) + "|" + theData.SerialKey + "|"
                        + theData.HUDScaleInfo.ToString(CultureInfo.InvariantCulture.NumberFormat) + "|"
                        + theData.HUDScaleMiniMap.ToString(CultureInfo.InvariantCulture.NumberFormat) + "|"
                        + theData.HUDScaleInventory.ToString(CultureInfo.InvariantCulture.NumberFormat) + "|"
                        + theData.HUDScaleScannerIcons.ToString(CultureInfo.InvariantCulture.NumberFormat) + "|"
                        + theData.HUDScalePopups.ToString(CultureInfo.InvariantCulture.NumberFormat) + "|"
                        + theData.ColorBlindFlag + "|" + theData.ZoomLevel + "|" + theData.RunInBackground + "|"
                        + theData.SkipTutorial + "|" + theData.HUDCursorSize + "|"
                        + theData.ShakeEffectMul.ToString(CultureInfo.InvariantCulture.NumberFormat) + "|"
                        + theData.FogFlag + "|" + theData.TextureLevel + "|"
                        + theData.AudioVolMining.ToString(CultureInfo.InvariantCulture.NumberFormat) + "|"
                        + theData.LockMouse + "|" + theData.ControllerEnabled + "|"
                        + (theData.ControllerDeadZoneLSH.Value).ToString(CultureInfo.InvariantCulture.NumberFormat) + "|" + (theData.ControllerDeadZoneLSV.Value).ToString(CultureInfo.InvariantCulture.NumberFormat) + "|"
                        + (theData.ControllerDeadZoneRSH.Value).ToString(CultureInfo.InvariantCulture.NumberFormat) + "|" + (theData.ControllerDeadZoneRSV.Value).ToString(CultureInfo.InvariantCulture.NumberFormat) + "|"
                        + (theData.ControllerDeadZoneLT.Value).ToString(CultureInfo.InvariantCulture.NumberFormat) + "|" + (theData.ControllerDeadZoneRT.Value).ToString(CultureInfo.InvariantCulture.NumberFormat) + "|"
                        + theData.ControllerHideCursor + "|"
                        + theData.AudioVolVoices.ToString(CultureInfo.InvariantCulture.NumberFormat) + "|"
                        + theData.DontSendTestInfo + "|"
                        + theData.ControllerAutoAimEnemies + "|"
                        + theData.ControllerAutoAimSomethings
                        + System.Environment.NewLine);
                    try {
                        fileStreams[(int)table].Write(bytes, 0, bytes.Length);
                    } catch (System.Exception e) {
                        Globals.StatsServer.UploadStats(("TYPE99|008|" + table + "|" + getErrorPath(table) + "|" + GetDriveSpace() + "|" + e.Message));
                        Utils.Log.Write(("TableWriteData: " + table + "|" + getErrorPath(table) + "|" + GetDriveSpace() + "|" + e.Message));
                    }
                }
                break;
            case Consts.DB_INFO.Tables.SettingsKeyBindData: {
                    DataFields.SettingsKeyBindData theData = data as DataFields.SettingsKeyBindData;

                    // Five integer columns. The controller columns are written even when -1, so
                    // they read back exactly.
                    bytes = System.Text.Encoding.ASCII.GetBytes(theData.KeyID + "|" + theData.KeyCode + "|" + theData.MouseButton + "|" + theData.ControllerButton + "|" + theData.ControllerButtonMod + System.Environment.NewLine);
                    try {
                        fileStreams[(int)table].Write(bytes, 0, bytes.Length);
                    } catch (System.Exception e) {
                        Globals.StatsServer.UploadStats(("TYPE99|008|" + table + "|" + getErrorPath(table) + "|" + GetDriveSpace() + "|" + e.Message));
                        Utils.Log.Write(("TableWriteData: " + table + "|" + getErrorPath(table) + "|" + GetDriveSpace() + "|" + e.Message));
                    }
                }
                break;
            case Consts.DB_INFO.Tables.AchievementData: {
                    DataFields.AchievementData theData = data as DataFields.AchievementData;

                    // Four integer columns, read back through ConvertInt.
                    bytes = System.Text.Encoding.ASCII.GetBytes(theData.AchievementID + "|" + theData.AchievementUnlocked + "|" + theData.AchievementUnlockTime + "|" + theData.AchievementSentToSteam + System.Environment.NewLine);
                    try {
                        fileStreams[(int)table].Write(bytes, 0, bytes.Length);
                    } catch (System.Exception e) {
                        Globals.StatsServer.UploadStats(("TYPE99|008|" + table + "|" + getErrorPath(table) + "|" + GetDriveSpace() + "|" + e.Message));
                        Utils.Log.Write(("TableWriteData: " + table + "|" + getErrorPath(table) + "|" + GetDriveSpace() + "|" + e.Message));
                    }
                }
                break;
            case Consts.DB_INFO.Tables.GameData: {
                    DataFields.GameData theData = data as DataFields.GameData;

                    // Builds all 182 columns in property order, with flags as 0 or 1. The int?
                    // members print empty when null and read back as 0, but the bool? and float?
                    // members use .Value, except MsgFirstPuzzleCompleteTerrator, and must be set.
                    // A column added here must be read at the same index in ReadDataFile's
                    // GameData case.
                    bytes = System.Text.Encoding.ASCII.GetBytes(theData.Created + "|" + theData.LastPlayed + "|" + theData.CurrBlockAccessLevel + "|" + theData.BackPackOpen +
                        "|" + theData.MessagesOpen + "|" + (theData.PlayTime.Value).ToString(CultureInfo.InvariantCulture.NumberFormat) + "|" + theData.CurrEnergy + "|" + theData.CurrPrimaryGun
                        + "|" + theData.CurrSecondaryGun + "|" + theData.NumRansomItemsToGet + "|" + theData.NumRansomItemsGot + "|" + (theData.MiniMapScale.Value).ToString(CultureInfo.InvariantCulture.NumberFormat)
                        + "|" + (theData.MiniMapX.Value).ToString(CultureInfo.InvariantCulture.NumberFormat) + "|" + (theData.MiniMapY.Value).ToString(CultureInfo.InvariantCulture.NumberFormat) + "|"
                        + (theData.StatsShipTime.Value).ToString(CultureInfo.InvariantCulture.NumberFormat) + "|" + theData.HUDTabGroup + "|" + (theData.MsgFirstBackpackFull.Value == false ? "0" : "1")
                        + "|" + (theData.MsgFirstLowHealth.Value == false ? "0" : "1") + "|" + (theData.MsgFirstLowOxygen.Value == false ? "0" : "1") + "|" + (theData.MsgFirstMiningMadness.Value == false ? "0" : "1")
                        + "|" + (theData.MsgFirstOutOfFuel.Value == false ? "0" : "1") + "|" + (theData.MsgFirstStuckInWeb.Value == false ? "0" : "1") + "|" + (theData.MsgFirstHitTerrator.Value == false ? "0" : "1")
                        + "|" + (theData.MsgFirstSeenTerrator.Value == false ? "0" : "1") + "|" + theData.TotalValueItemFound + "|" + (theData.MsgFirstInPuzzleRoom.Value == false ? "0" : "1") + "|" + (theData.MsgFirstPuzzleComplete.Value == false ? "0" : "1")
                        + "|" + (theData.InfoBoxTeleporterIssued.Value == false ? "0" : "1") + "|" + (theData.InfoBoxItemOxygenStationIssued.Value == false ? "0" : "1") + "|" + (theData.InfoBoxPhysBlockIssued.Value == false ? "0" : "1")
                        + "|" + (theData.InfoBoxPuzzleResetIssued.Value == false ? "0" : "1") + "|" + theData.DifficultyLevel + "|" + (theData.InfoBoxItemDoorButtonIssued.Value == false ? "0" : "1") + "|" + (theData.InfoBoxItemTeleporterIssued.Value == false ? "0" : "1")
                        + "|" + (theData.InfoBoxItemPuzzleChestIssued.Value == false ? "0" : "1") + "|" + (theData.InfoBoxItemGraveIssued.Value == false ? "0" : "1") + "|" + (theData.InfoBoxDoorZapIssued.Value == false ? "0" : "1")
                        + "|" + (theData.InfoBoxItemPortalIssued.Value == false ? "0" : "1") + "|" + theData.GameName + "|" + (theData.MsgFirstPuzzleCompleteTerrator.GetValueOrDefault() == false ? "0" : "1")
                        + "|" + (theData.MsgFirstGetWowium.Value == false ? "0" : "1") + "|" + (theData.MsgFirstTerratorWarningAura.Value == false ? "0" : "1")
                        + "|" + (theData.MsgFirstTerratorWarningTartarus.Value == false ? "0" : "1") + "|" + (theData.MsgFirstTerratorWarningMetis.Value == false ? "0" : "1")
                        + "|" + (theData.MsgFirstTerratorWarningLelantos.Value == false ? "0" : "1") + "|" + (theData.MsgFirstSale.Value == false ? "0" : "1") + "|" + theData.Finished + "|"
                        + theData.AuraTeleportedFrom + "|" + theData.DevInfoOpen + "|" + (theData.PanelInventoryLocked.Value == false ? "0" : "1") + "|" + (theData.PanelCustomizationLocked.Value == false ? "0" : "1")
                        + "|" + theData.TutorialStage + "|" + (theData.TutorialFirstStage00Message00.Value == false ? "0" : "1") + "|" + (theData.TutorialFirstStage00Message01.Value == false ? "0" : "1") + "|" + (theData.TutorialFirstStage00Message02.Value == false ? "0" : "1")
                        + "|" + (theData.TutorialFirstStage00Message03.Value == false ? "0" : "1") + "|" + (theData.TutorialFirstStage00Message04.Value == false ? "0" : "1") + "|" + (theData.TutorialFirstStage00Message05.Value == false ? "0" : "1")
                        + "|" + (theData.TutorialFirstStage00Message06.Value == false ? "0" : "1") + "|" + (theData.TutorialFirstStage00Message07.Value == false ? "0" : "1") + "|" + (theData.TutorialFirstStage00Message08.Value == false ? "0" : "1")
                        + "|" + (theData.TutorialFirstStage00Message09.Value == false ? "0" : "1") + "|" + (theData.TutorialFirstStage01Message00.Value == false ? "0" : "1") + "|" + (theData.TutorialFirstStage01Message01.Value == false ? "0" : "1")
                        + "|" + (theData.TutorialFirstStage01Message02.Value == false ? "0" : "1") + "|" + (theData.TutorialFirstStage01Message03.Value == false ? "0" : "1") + "|" + (theData.TutorialFirstStage01Message04.Value == false ? "0" : "1")
                        + "|" + (theData.TutorialFirstStage01Message05.Value == false ? "0" : "1") + "|" + (theData.TutorialFirstStage01Message06.Value == false ? "0" : "1") + "|" + (theData.TutorialFirstStage01Message07.Value == false ? "0" : "1")
                        + "|" + (theData.TutorialFirstStage01Message08.Value == false ? "0" : "1") + "|" + (theData.TutorialFirstStage01Message09.Value == false ? "0" : "1") + "|" + (theData.TutorialFirstStage01Message10.Value == false ? "0" : "1")
                        + "|" + (theData.TutorialFirstStage01Message11.Value == false ? "0" : "1") + "|" + (theData.TutorialFirstStage01Message12.Value == false ? "0" : "1") + "|" + (theData.TutorialFirstMessageScreen.Value == false ? "0" : "1")
                        + "|" + (theData.TutorialWasShown.Value == false ? "0" : "1") + "|" + (theData.MsgFirstCantMine.Value == false ? "0" : "1") + "|" + (theData.MiniMapFollow.Value == false ? "0" : "1")
                        + "|" + (theData.MiniMapStaticPosX.Value).ToString(CultureInfo.InvariantCulture.NumberFormat) + "|" + (theData.MiniMapStaticPosY.Value).ToString(CultureInfo.InvariantCulture.NumberFormat) + "|" + (theData.MiniMapIconsPuzzles.Value == false ? "0" : "1") + "|"
                        + (theData.MiniMapIconsPortals.Value == false ? "0" : "1") + "|" + (theData.MiniMapIconsItems.Value == false ? "0" : "1") + "|" + theData.MiniMapMetisIconsItems1Type + "|" + theData.MiniMapMetisIconsItems1ID + "|"
                        + theData.MiniMapMetisIconsItems2Type + "|" + theData.MiniMapMetisIconsItems2ID + "|" + theData.MiniMapMetisIconsItems3Type + "|" + theData.MiniMapMetisIconsItems3ID + "|"
                        + theData.MiniMapTartarusIconsItems1Type + "|" + theData.MiniMapTartarusIconsItems1ID + "|" + theData.MiniMapTartarusIconsItems2Type + "|" + theData.MiniMapTartarusIconsItems2ID
                        + "|" + theData.MiniMapTartarusIconsItems3Type + "|" + theData.MiniMapTartarusIconsItems3ID + "|" + theData.MiniMapLelantosIconsItems1Type + "|" + theData.MiniMapLelantosIconsItems1ID
                        + "|" + theData.MiniMapLelantosIconsItems2Type + "|" + theData.MiniMapLelantosIconsItems2ID + "|" + theData.MiniMapLelantosIconsItems3Type + "|" + theData.MiniMapLelantosIconsItems3ID
                        + "|" + theData.MiniMapAuraIconsItems1Type + "|" + theData.MiniMapAuraIconsItems1ID + "|" + theData.MiniMapAuraIconsItems2Type + "|" + theData.MiniMapAuraIconsItems2ID
                        + "|" + theData.MiniMapAuraIconsItems3Type + "|" + theData.MiniMapAuraIconsItems3ID + "|" + (theData.MsgPirateNag00.Value == false ? "0" : "1") + "|" + (theData.MsgPirateNag01.Value == false ? "0" : "1")
                        + "|" + (theData.MsgPirateNag02.Value == false ? "0" : "1") + "|" + (theData.MsgPirateNag03.Value == false ? "0" : "1") + "|" + (theData.MsgPirateNag04.Value == false ? "0" : "1") + "|" + (theData.MsgPirateNag05.Value == false ? "0" : "1")
                        + "|" + (theData.MsgPirateNagMetis00.Value == false ? "0" : "1") + "|" + (theData.MsgPirateNagMetis01.Value == false ? "0" : "1") + "|" + (theData.MsgPirateNagMetis02.Value == false ? "0" : "1")
                        + "|" + (theData.MsgPirateNagMetis03.Value == false ? "0" : "1") + "|" + (theData.MsgPirateNagMetis04.Value == false ? "0" : "1") + "|" + (theData.MsgPirateNagTartarus00.Value == false ? "0" : "1")
                        + "|" + (theData.MsgPirateNagTartarus01.Value == false ? "0" : "1") + "|" + (theData.MsgPirateNagTartarus02.Value == false ? "0" : "1") + "|" + (theData.MsgPirateNagTartarus03.Value == false ? "0" : "1")
                        + "|" + (theData.MsgPirateNagTartarus04.Value == false ? "0" : "1") + "|" + (theData.MsgPirateNagTartarus05.Value == false ? "0" : "1") + "|" + (theData.MsgPirateNagTartarus06.Value == false ? "0" : "1")
                        + "|" + (theData.MsgPirateNagLelantos00.Value == false ? "0" : "1") + "|" + (theData.MsgPirateNagLelantos01.Value == false ? "0" : "1") + "|" + (theData.MsgPirateNagLelantos02.Value == false ? "0" : "1")
                        + "|" + (theData.MsgPirateNagLelantos03.Value == false ? "0" : "1") + "|" + (theData.MsgPirateNagLelantos04.Value == false ? "0" : "1") + "|" + (theData.MsgPirateNagLelantos05.Value == false ? "0" : "1")
                        + "|" + (theData.MsgPirateNagLelantos06.Value == false ? "0" : "1") + "|" + (theData.MsgPirateNagAura00.Value == false ? "0" : "1") + "|" + (theData.MsgPirateNagAura01.Value == false ? "0" : "1")
                        + "|" + (theData.MsgPirateNagAura02.Value == false ? "0" : "1") + "|" + (theData.MsgPirateNagAura03.Value == false ? "0" : "1") + "|" + (theData.MsgPirateNagAura04.Value == false ? "0" : "1")
                        + "|" + (theData.MsgPirateNagAura05.Value == false ? "0" : "1") + "|" + (theData.MsgPirateNagPassedTutorialDoor.Value == false ? "0" : "1") + "|" + (theData.MsgPirateNagMistyLastTeleportNon.Value == false ? "0" : "1")
                        + "|" + (theData.MsgAiNag00.Value == false ? "0" : "1") + "|" + (theData.MsgAiNag01.Value == false ? "0" : "1") + "|" + (theData.MsgAiNag02.Value == false ? "0" : "1")
                        + "|" + (theData.MsgAiNag03.Value == false ? "0" : "1") + "|" + (theData.MsgAiNag04.Value == false ? "0" : "1") + "|" + (theData.MsgAiNag05.Value == false ? "0" : "1")
                        + "|" + (theData.MsgAiNagMetis00.Value == false ? "0" : "1") + "|" + (theData.MsgAiNagMetis01.Value == false ? "0" : "1") + "|" + (theData.MsgAiNagTartarus00.Value == false ? "0" : "1")
                        + "|" + (theData.MsgAiNagLelantos00.Value == false ? "0" : "1") + "|" + (theData.MsgAiNagLelantos01.Value == false ? "0" : "1") + "|" + (theData.MsgAiNagAura00.Value == false ? "0" : "1")
                        + "|" + (theData.TutorialFirstStageExtraMessage00.Value == false ? "0" : "1") + "|" + theData.ShipSelectedPlanet + "|" + theData.MsgStuckInCreebleWebTimes + "|" + theData.MsgBeenInLavaTimes
                        + "|" + theData.MsgBeenInFrozenWaterTimes + "|" + theData.MsgPoisenedByToxicWaterTimes + "|" + theData.MsgLelantosPortalActivationTimes + "|" + (theData.BeenToAuraTerratorCave.Value == false ? "0" : "1")
                        + "|" + (theData.FinalChestAvailable.Value == false ? "0" : "1") + "|" + (theData.PuzzlesSolvedInOrder.Value == false ? "0" : "1") + "|" + theData.LastPuzzleSolved + "|" + (theData.MsgFirstPuzzleCrush.Value == false ? "0" : "1")
                        + "|" + (theData.CreatedInVersion.Value).ToString(CultureInfo.InvariantCulture.NumberFormat) + "|" + (theData.MsgPirateNagTartarus07.Value == false ? "0" : "1") + "|" + (theData.MsgPirateNagTartarus08.Value == false ? "0" : "1") + "|" + (theData.MsgPirateNagTartarus09.Value == false ? "0" : "1") + "|" + (theData.MsgPirateNagLelantos07.Value == false ? "0" : "1") + "|" + theData.HelliumInBackpack + "|" + theData.KatorRollAttacksHits + "|" + (theData.AuraSeenSecretTeleporter.Value == false ? "0" : "1") + "|" + (theData.WorldMapPuzzleIcons.Value == false ? "0" : "1") + "|" + (theData.WorldMapPortalIcons.Value == false ? "0" : "1") + "|" + (theData.WorldMapItemIcons.Value == false ? "0" : "1") + "|" + (theData.WorldMapMiscIcons.Value == false ? "0" : "1") + "|" + (theData.MiniMapIconsMisc.Value == false ? "0" : "1") + "|" + (theData.TutorialWorldMapMessage.Value == false ? "0" : "1") + "|" + (theData.GameCompleteTeleportMsg.Value == false ? "0" : "1") + "|" + theData.DemoGotAllItems + "|" 
                        + (theData.TutorialControllerPressedLB.Value == false ? "0" : "1") + System.Environment.NewLine);
                    // *** ALWAYS ADD NEW DATA ON THE NEW LINE ***
                    try {
                        fileStreams[(int)table].Write(bytes, 0, bytes.Length);
                    } catch (System.Exception e) {
                        Globals.StatsServer.UploadStats(("TYPE99|008|" + table + "|" + getErrorPath(table) + "|" + GetDriveSpace() + "|" + e.Message));
                        Utils.Log.Write(("TableWriteData: " + table + "|" + getErrorPath(table) + "|" + GetDriveSpace() + "|" + e.Message));
                    }
                }
                break;
            // Template tables are only ever read. A call for any of them, or for any table not
            // listed, writes nothing.
            case Consts.DB_INFO.Tables.FixtureData:
            case Consts.DB_INFO.Tables.SpriteData:
            case Consts.DB_INFO.Tables.NOTUSED1:
            case Consts.DB_INFO.Tables.LiquidData:
            case Consts.DB_INFO.Tables.LevelData:
            case Consts.DB_INFO.Tables.ItemWorldCounts:
            case Consts.DB_INFO.Tables.GameGridPuzzleResetData:
            case Consts.DB_INFO.Tables.EnemySpawnTemplates:
            case Consts.DB_INFO.Tables.ItemData:
            case Consts.DB_INFO.Tables.ChestData:
            default: {
                    // DATA IS READONLY!!!  DO NOT OVERWRITE THESE FILES///
                }
                break;
        }
    }

    /// <summary>
    /// Grid columns go through AddField2, so a 255 becomes part of a skip run instead of a stored
    /// byte.
    /// </summary>
    private void AddField(byte v) {
        AddField2(v);
    }
    /// <summary>
    /// True is stored as 1 and false as the unset 255, so false costs no byte, and a fresh record
    /// on read already has Seen false.
    /// </summary>
    private void AddField(bool v) {
        AddField2((byte)(v ? 1 : 255));
    }
    /// <summary>
    /// Run-length encodes unset columns. A 255 only raises the pending count, and the next real
    /// value is preceded by a 255 marker and that count. For example, values 5, 255, 255, 255, 9
    /// become bytes 5, 255, 3, 9.
    /// </summary>
    private void AddField2(byte b) {
        if (b == 255) {
            missing++;
        } else {
            // Stored values must be 253 or less, because a 254 would be read back as the record
            // terminator.
            if (missing != 0) {
                theBytes[byteIdx++] = 255;
                theBytes[byteIdx++] = missing;
                missing = 0;
            }
            theBytes[byteIdx++] = (byte)b;
        }
    }

    /// <summary>
    /// Lenient parse for columns that older files may lack: an empty string gives 0. Any other text
    /// must parse with the invariant culture, or float.Parse throws.
    /// </summary>
    public float ConvertFloat(string theVal) {
        float retVal;
        if (theVal == "") {
            retVal = 0f;
        } else {
            retVal = float.Parse(theVal, CultureInfo.InvariantCulture.NumberFormat);
        }
        return retVal;
    }
    /// <summary>
    /// Same rule for integers: an empty string gives 0, and other text goes to int.Parse under the
    /// current culture, so bad text throws.
    /// </summary>
    public int ConvertInt(string theVal) {
        int retVal;
        if (theVal == "") {
            retVal = 0;
        } else {
            retVal = int.Parse(theVal);
        }
        return retVal;
    }

    /// <summary>
    /// Creates the product folder and its GameSaves and GameData subfolders if they are missing.
    /// Each failure is reported with the drives' free space and not rethrown. If GameData cannot be
    /// created, CopySingleFile's later writes there fail and return false.
    /// </summary>
    public void CreateOurFolders() {
        // Uses the same GetAbsolutePathOS base that SetPaths uses for GameFullPath.
        string theFullPath = Utils.GetAbsolutePathOS(Utils.GetProductName());
        if (!Directory.Exists(theFullPath)) {
            try {
                Directory.CreateDirectory(theFullPath);
            } catch (System.Exception e) {
                Globals.StatsServer.UploadStats(("TYPE99|002|" + theFullPath + "|" + GetDriveSpace() + "|" + e.Message));
                Utils.Log.Write(("CreateOurFolders1: " + theFullPath + "|" + GetDriveSpace() + "|" + e.Message));
            }
        }
        theFullPath = Utils.GetAbsolutePathOS(Utils.GetProductName() + Utils.GetPathSepOS() + "GameSaves");
        if (!Directory.Exists(theFullPath)) {
            try {
                Directory.CreateDirectory(theFullPath);
            } catch (System.Exception e) {
                Globals.StatsServer.UploadStats(("TYPE99|003|" + theFullPath + "|" + GetDriveSpace() + "|" + e.Message));
                Utils.Log.Write(("CreateOurFolders1: " + theFullPath + "|" + GetDriveSpace() + "|" + e.Message));
            }
        }
        theFullPath = Utils.GetAbsolutePathOS(Utils.GetProductName() + Utils.GetPathSepOS() + "GameData");
        if (!Directory.Exists(theFullPath)) {
            try {
                Directory.CreateDirectory(theFullPath);
            } catch (System.Exception e) {
                Globals.StatsServer.UploadStats(("TYPE99|004|" + theFullPath + "|" + GetDriveSpace() + "|" + e.Message));
                Utils.Log.Write(("CreateOurFolders1: " + theFullPath + "|" + GetDriveSpace() + "|" + e.Message));
            }
        }
    }

    /// <summary>
    /// Overwrites the settings file with the bundled default: forceReset true with onlyIfMissing
    /// false always copies.
    /// </summary>
    public void ResetSettings() {
        Copyfile(Consts.DB_INFO.Tables.SettingsData, -1, true, false);
    }

    /// <summary>
    /// Same overwrite for key bindings, independent of the settings file.
    /// </summary>
    public void ResetSettingsKeyBind() {
        Copyfile(Consts.DB_INFO.Tables.SettingsKeyBindData, -1, true, false);
    }

    /// <summary>
    /// Seeds the GameData folder from bundled resources. For each planet 0 to 3 (only planet 2 in a
    /// demo build) it copies the ten per-world template tables, then settings, key bindings and
    /// achievements. It returns false at the first failed copy.
    /// </summary>
    public bool CopyData(bool forceReset) {
        // Refreshes the paths first, so every copy below uses the current GameFullPath.
        SetPaths();
        bool ok = false;
        for (int p = 0; p < 4; p++) {
            // When ENV_DEMO is set, the test reduces to p == 2.
            if (!Consts.ENV_DEMO || (Consts.ENV_DEMO && p == 2)) {
                // note: the false means likely override, and the 'true' means only if missing
                ok = Copyfile(Consts.DB_INFO.Tables.EnemySpawnTemplates, p, forceReset, false);
                // break leaves the planet loop, so later planets and the three settings-type
                // copies are skipped and false is returned.
                if (!ok) break;
                ok = Copyfile(Consts.DB_INFO.Tables.FixtureData, p, forceReset, false);
                if (!ok) break;
                ok = Copyfile(Consts.DB_INFO.Tables.GameGridData, p, forceReset, false);
                if (!ok) break;
                ok = Copyfile(Consts.DB_INFO.Tables.GameGridPuzzleResetData, p, forceReset, false);
                if (!ok) break;
                ok = Copyfile(Consts.DB_INFO.Tables.GamePhysObjData, p, forceReset, false);
                if (!ok) break;
                ok = Copyfile(Consts.DB_INFO.Tables.ItemData, p, forceReset, false);
                if (!ok) break;
                ok = Copyfile(Consts.DB_INFO.Tables.ItemWorldCounts, p, forceReset, false);
                if (!ok) break;
                ok = Copyfile(Consts.DB_INFO.Tables.LevelData, p, forceReset, false);
                if (!ok) break;
                ok = Copyfile(Consts.DB_INFO.Tables.LiquidData, p, forceReset, false);
                if (!ok) break;
                ok = Copyfile(Consts.DB_INFO.Tables.SpriteData, p, forceReset, false);
                if (!ok) break;
            }
        }
        // With onlyIfMissing true, forceReset has no effect: settings, bindings and achievements
        // are copied only when their files are absent, so a forced reset keeps them.
        if (ok) ok = Copyfile(Consts.DB_INFO.Tables.SettingsData, -1, forceReset, true); // onlyfile if missing
        if (ok) ok = Copyfile(Consts.DB_INFO.Tables.SettingsKeyBindData, -1, forceReset, true); // onlyfile if missing
        if (ok) ok = Copyfile(Consts.DB_INFO.Tables.AchievementData, -1, false, true); // onlyfile if missing
        return ok;
    }

    /// <summary>
    /// Copies one table's bundled file, named as GetFilePath would name the template for that
    /// planet. For planet 0 it also copies a second file with 't' appended to the name, but only if
    /// the first copy succeeded.
    /// </summary>
    public bool Copyfile(Consts.DB_INFO.Tables table, int planet, bool forceReset, bool onlyIfMissing) {
        bool ok = false;
        // get original name
        string fn = System.IO.Path.GetFileNameWithoutExtension(GetFilePath(table, -1, planet));
        ok = CopySingleFile(fn, forceReset, onlyIfMissing, table, planet);
        if (ok && planet == 0) {
            ok = CopySingleFile(fn + "t", forceReset, onlyIfMissing, table, planet);
        }
        return ok;
    }

    /// <summary>
    /// Writes the resource "GameData/&lt;fn&gt;" to the GameData folder as fn + ".dat" when forced,
    /// meaning forceReset without onlyIfMissing, or when the target is absent. Otherwise it leaves
    /// the file alone and returns true.
    /// </summary>
    private bool CopySingleFile(string fn, bool forceReset, bool onlyIfMissing, Consts.DB_INFO.Tables table, int planet) {
        bool ok = true;
        string newFile = GameFullPath + GameDataRelPath + fn + ".dat";
        if ((forceReset && !onlyIfMissing) || !File.Exists(newFile)) {
            // A resource that cannot be loaded leaves textFile null. Reading .bytes then throws a
            // NullReferenceException, which the general handler below catches, returning false.
            var textFile = Resources.Load("GameData" + Utils.GetPathSepOS() + fn) as TextAsset;
            try {
                File.WriteAllBytes(newFile, textFile.bytes);
            } catch (System.UnauthorizedAccessException) {
                string otherDbg = "SAMA_CREATED1";
                try {
                    otherDbg = "SAMA_CREATED2";
                    FileAttributes attributes = File.GetAttributes(newFile);
                    otherDbg = "SAMA_CREATED3";
                    otherDbg = attributes.ToString();
                } catch (System.Exception ex) {
                    Globals.StatsServer.UploadStats(("TYPE99|013|" + newFile + "|" + GetDriveSpace() + "|" + ex.Message));
                    Utils.Log.Write(("CopySingleFile2: " + newFile + "|" + GetDriveSpace() + "|" + ex.Message));
                }
                Globals.StatsServer.UploadStats(("TYPE99|012|" + newFile + "|" + GetDriveSpace() + "|" + otherDbg));
                Utils.Log.Write(("CopySingleFile1: " + newFile + "|" + GetDriveSpace() + "|" + otherDbg));
                ok = false;
            } catch (System.Exception e) {
                Globals.StatsServer.UploadStats(("TYPE99|006|" + newFile + "|" + GetDriveSpace() + "|" + e.Message));
                Utils.Log.Write(("CopySingleFile: " + newFile + "|" + GetDriveSpace() + "|" + e.Message));
                ok = false;
            }
            // Appended on every copy attempt, including failed ones.
            FilesReset = FilesReset + (int)table + ":" + planet + ":";
        }
        return ok;
    }

    /// <summary>
    /// Builds a diagnostic string of "name;freeBytes;" for each drive, for example "C:\;52428800;".
    /// A drive that cannot report free space, such as an empty removable drive, gives its name
    /// followed by "ERR: &lt;message&gt;;".
    /// </summary>
    public string GetDriveSpace() {
        string dbg = "";
        foreach (var drive in DriveInfo.GetDrives()) {
            try {
                dbg += drive.Name + ";";
                dbg += drive.AvailableFreeSpace + ";";
            } catch (System.Exception e) {
                dbg += "ERR: " + e.Message + ";";
            }
        }
        return dbg;
    }

    /// <summary>
    /// Both relative parts end with the separator, so concatenations like GameFullPath +
    /// GameDataRelPath + name need no extra separator.
    /// </summary>
    private void SetPaths() {
        GameFullPath = Utils.GetAbsolutePathOS(Utils.GetProductName() + Utils.GetPathSepOS());
        GameDataRelPath = "GameData" + Utils.GetPathSepOS();
        GameSaveRelPath = "GameSaves" + Utils.GetPathSepOS();
    }

    /// <summary>
    /// Deletes a template or settings file from the GameData folder, naming world tables with
    /// worldID -1. File.Delete does not treat a missing file as an error, so only other IO or
    /// permission failures are reported.
    /// </summary>
    public void DeleteFile(Consts.DB_INFO.Tables table) {
        string fn = System.IO.Path.GetFileNameWithoutExtension(GetFilePath(table, -1, -1));
        string newFile = GameFullPath + GameDataRelPath + fn + ".dat";
        try {
            File.Delete(newFile);
        } catch (System.Exception e) {
            Globals.StatsServer.UploadStats(("TYPE99|005|" + newFile + "|" + GetDriveSpace() + "|" + e.Message));
            Utils.Log.Write(("DeleteFile: " + newFile + "|" + GetDriveSpace() + "|" + e.Message));
        }
    }

    /// <summary>
    /// Takes the level variant as a flag instead of calling TerratorLevelIdentifier, so either
    /// variant can be checked whatever the current state. Passing true adds 't' to the name.
    /// </summary>
    public bool ExistsMiniMapPNG(int gameID, int worldID, bool terratorLevel) {
        string extraLevel = "";
        if (terratorLevel) extraLevel = "t";
        return File.Exists(GetGameFolder(gameID) + Utils.GetPathSepOS() + "GameMM_" + worldID + extraLevel + ".png");
    }

    /// <summary>
    /// Encodes the texture as PNG into the save folder, named by world and the current
    /// TerratorLevelIdentifier. File.WriteAllBytes does not create the folder, so it must already
    /// exist.
    /// </summary>
    public void WriteMiniMapPNG(int gameID, int worldID, Texture2D pngData) {
        File.WriteAllBytes(GetGameFolder(gameID) + Utils.GetPathSepOS() + "GameMM_" + worldID + Globals.DataStoreGeneral.TerratorLevelIdentifier() + ".png", pngData.EncodeToPNG());
    }

    /// <summary>
    /// Loads a saved minimap PNG, or returns null if there is none. When ComeFromAuraTerratorLevel
    /// is true for the world, the smaller image is centred on a canvas the size of level 0, with
    /// the border filled with MINI_MAP_COLORS.UNSEEN.
    /// </summary>
    public Texture2D ReadMiniMapPNG(int gameID, int worldID) {
        Texture2D retVal = null;
        string fileName = GetGameFolder(gameID) + Utils.GetPathSepOS() + "GameMM_" + worldID + Globals.DataStoreGeneral.TerratorLevelIdentifier() + ".png";
        if (File.Exists(fileName)) {
            // Five pixels per block. LoadImage replaces this size with the PNG's own dimensions.
            var sizeX = (int)Consts.LEVELS.LEVEL_SIZE[worldID].x * 5;
            var sizeY = (int)Consts.LEVELS.LEVEL_SIZE[worldID].y * 5;

            byte[] fileData = File.ReadAllBytes(fileName);
            retVal = new Texture2D(sizeX, sizeY, TextureFormat.RGBA32, false);
            // Point filtering samples without blending, so each block's pixels stay sharp when the
            // map is scaled.
            retVal.filterMode = FilterMode.Point;
            retVal.LoadImage(fileData);
            if (Globals.GUIController.ComeFromAuraTerratorLevel(worldID)) {
                var sizeXBig = (int)(Consts.LEVELS.LEVEL_SIZE[0].x * 5f);
                var sizeYBig = (int)(Consts.LEVELS.LEVEL_SIZE[0].y * 5f);
                var sizeXSmall = (int)(Consts.LEVELS.TERRATOR_LEVEL_SIZE[0].x * 5f);
                var sizeYSmall = (int)(Consts.LEVELS.TERRATOR_LEVEL_SIZE[0].y * 5f);
                // For example, a 500-pixel-wide large canvas and a 300-pixel-wide small image give
                // adjustedX 100, so the image occupies columns 100 to 399.
                var adjustedX = (sizeXBig - sizeXSmall) / 2;
                var adjustedY = (sizeYBig - sizeYSmall) / 2;

                var retValPixelsOver = new Color32[sizeXBig * sizeYBig];
                // Pixels come from the texture as loaded, in row order starting at the bottom row.
                var retValPixels = retVal.GetPixels32();

                var counter = 0;
                for (int i = 0; i < retValPixelsOver.Length; i++) {
                    // i / sizeXBig gives the row of pixel i in the large canvas, and i % sizeXBig
                    // gives its column.
                    var xBig = i / sizeXBig;
                    var xSmall = i % sizeXBig;
                    // Pixels inside the centred window are taken from the loaded image in sequence
                    // via counter, so the PNG must be exactly the small size for rows to line up.
                    // With a 500 by 400 canvas, a 300 by 200 image and offsets of 100, pixel i =
                    // 50100 (row 100, column 100) takes counter 0.
                    if (xSmall < adjustedX || xSmall >= adjustedX + sizeXSmall || xBig < adjustedY || xBig >= adjustedY + sizeYSmall) {
                        retValPixelsOver[i] = Consts.MINI_MAP_COLORS.UNSEEN;
                    } else {
                        retValPixelsOver[i] = retValPixels[counter];
                        counter++;
                    }
                }
                // A new texture at the large size replaces the loaded one.
                retVal = new Texture2D(sizeXBig, sizeYBig, TextureFormat.RGBA32, false);
                retVal.filterMode = FilterMode.Point;
                retVal.SetPixels32(retValPixelsOver);
                // SetPixels32 only fills the CPU copy, and Apply uploads the pixels to the GPU.
                retVal.Apply();
            }
        }
        return retVal;
    }
    #endregion
}
