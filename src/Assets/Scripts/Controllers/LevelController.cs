/*
 * Builds a playable level from saved game data and streamed assets, then handles level start,
 * pausing, saving and camera zoom. LoadLevel is a long coroutine that reads database tables, loads
 * materials through Resources and textures through Addressables, and instantiates fixtures,
 * liquids and background tiles before starting StartLevel. Update runs alongside it and requests
 * background atlas images three per frame once LoadLevel sets resBGAtlasSeq to 0. Loading yields a
 * frame whenever more than LOAD_FRAME_TIME has passed since lastLoadYieldTime, so the teleport
 * effect keeps animating. PauseGame and UnPauseGame share a nesting counter, and SaveLevel writes
 * fixtures first, then blocks, inventory and world records.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.AddressableAssets;

/// <summary>
/// Controller to load in resources and setup the world/level
/// </summary>
public class LevelController : MonoBehaviour
{
    //Visible only variables
    public GameObject       _playerCamera;      //The game playerCamera

    public CameraFollow     _playerCameraFollow;    //The game playerCamera Follow affect
    public Camera           _playerCameraCamera;    //The camera itself
    public GameObject       _backgroundCamera;  //The background camera
    public GameObject       _playerCameraLights;    //The lights on the Player Camera
    public GameObject       theBackgroundFar;   //The transform for the background far parent
    public GameObject       theBackground;      //The transform for the background parent
    public GameObject       theForeground;      //The transform for the foreground parent
    public Light            LightsBackgroundSpot;   //The Background spot light from the player
    public Light            LightsPlayerSpot;   //The Player spot light from the player
    public Light            LightsPlayerSpotEnh;    //The Player enhanced spot light from the player
    public Light            LightsPlayerSpotEnhTerrators; //The Player enhanced spot light for the terrators from the player
    public Light            LightsPlayerSpotClose;  //The Player spot light close to the player
    public GameObject       fixturesGroup;      //The fixtures group
    public GameObject       physBlocksGroup;    //The phys blocks group
    public GameObject       liquidsGroup;       //The liquids group
    public GameObject       borderGroup;        //The border group
    public GameObject       itemParticleGroup;
    public GameObject       itemLightsGroup;
    public GUI_FloatingTextController ftGroup;
    public GameObject       physObjectsGroup;   //The physics object group
    public GameObject       theTilesFG;         //The foreground tiles group
    public GameObject       theTilesBG;         //The background tiles group
    public SpriteAnimatorSimpleSync MiningCursor;   //The mining cursor
    public ParticleSystem   MiningCursorParticles; //Mining cusor Particles
    public GameObject   MiningCursorExpGroup; //Mining cusor explosion group
    public GameObject[]   MiningCursorExp; //Mining cusor explosion list
    public GameObject       MiningLaserParticle;    //Mining laser
    public GameObject       TeleportParticleRenderTexture; //The Teleporter particle render texture
    public GameObject       TeleportParticleCamera; //Teleport particle camera
    
    /// <summary>
    /// Unscaled time at which the teleport began. LoadLevel compares Time.unscaledTime against it
    /// so loading never finishes less than 3 seconds after this moment: started at 10.0 and loaded
    /// by 11.2 means a further 1.8 second real-time wait.
    /// </summary>
    public float            TeleportStartTime;  //The teleport start time

    public ParticleSystem PuzzleResetParticle;
    public PickupTokenEffect PickupTokenEfffect;
    public TerratorSpawner TerratorSpawner;
    public LiquidDropController TheLiquidDropController;
    public GameObject TheScreenEffects;
    public GameObject[] TartarusEnvEffect;
    public Sprite[] FixturePortalNum_W000;
    public Sprite[] FixturePortalNum_W003;
    public GameObject DollyTracks;
    public GameObject JaxerSpikes;
    public GameObject JaxerSpawners;
    public FixtureFreezerMain FixtureFreezerMain;

    /// <summary>
    /// Freezer fixtures indexed by fixture ID. On the world 0 terrator level LoadLevel first adds
    /// three null slots so the freezer case can assign by index; elsewhere the list stays empty.
    /// </summary>
    public List<FixtureFreezer> TheFreezers = new List<FixtureFreezer>();
    /// <summary>
    /// Grave fixtures in the order they are instantiated; AllocateUnknownGraveItems pairs the nth
    /// grave with the nth contents group of the current world.
    /// </summary>
    public List<FixtureUnknownGrave> TheUnknownGraves = new List<FixtureUnknownGrave>();
    /// <summary>
    /// Block origin of each portal fixture, indexed by portal ID, so portal IDs must stay below 22.
    /// </summary>
    public Vector2[] PortalPositions = new Vector2[22];


    public Sprite[]         MiningCursorHighlight; //Mining cursor highlight
    public Sprite[]         MiningCursorHighlightCB; //Mining cursor highlight CB

    public Camera           Camera3D; //3D camera

    /// <summary>
    /// Door objects indexed by door ID, 25 slots allocated in Awake. Read when pairing buttons,
    /// when applying saved door states and, on terrator levels, when treating door x as a puzzle's
    /// entry and door x + numPuzzles as its exit.
    /// </summary>
    public GameObject[]     TheDoors; //The doors
    /// <summary>
    /// Minimap colour block indices returned by AddColorBlock during LoadLevel; they hold 0 until
    /// then.
    /// </summary>
    public int               FixtureDoorOpenColorIdx;
    public int               FixtureTeleporterUsedColorIdx;
    public int               FixtureOxygenEmptyIdx;

    /// <summary>
    /// Materials indexed by sprite atlas number. Only some slots are filled: the plain array skips
    /// atlases 3 and 8, and the variant arrays hold only the atlases LoadLevel names one by one, so
    /// every other slot stays null.
    /// </summary>
    public Material[] SpriteAtlas;
    public Material[] SpriteAtlasUnlit;
    public Material[] SpriteAtlasEmis;
    public Material[] SpriteAtlasColor;
    public Material[] SpriteAtlasFlash;

    /// <summary>
    /// Countdown of outstanding main sprite atlas loads; LoadLevel sets it to the handle count and
    /// waits until LoadSpriteCallback has brought it down to zero.
    /// </summary>
    int              spritesLoading = 0;        //The number of sprites being loaded by Addressables

    //Not so visible variables
    public float SpotLightPlayerStartingIntensity;
    /// <summary>
    /// Light intensities captured right after the level's light data is applied, so
    /// AdjustSpotIntensity always scales from the database value rather than from an already scaled
    /// one.
    /// </summary>
    public float SpotLightBackgroundStartingIntensity;
    /// <summary>
    /// Real time of the last frame yield during loading; every throttle check compares against it
    /// and resets it after yielding. firstLoadYieldTime keeps the load's start time.
    /// </summary>
    public float            lastLoadYieldTime;
    public float firstLoadYieldTime;
    Utils.IntVector2 TelerporterPosAuraT; //X/Y coords of the first auraterrator teleporter

    /// <summary>
    /// One frame at 60 fps (1/60 s). A throttle check yields only after this much real time has
    /// passed since lastLoadYieldTime, so cheap steps run back to back and heavy ones hand control
    /// back to the engine.
    /// </summary>
    const float LOAD_FRAME_TIME = 0.016666668f; //Max time spent loading before giving up a frame

    /// <summary>
    /// Awake function for LevelController.
    /// Good first place to populate later used variables, especially if other objects need them early on
    /// </summary>
    public void Awake()
    {
        //Init variables
        Globals.LevelController = this;
        // Created in Awake so CurrInfo exists before LoadLevel, ZoomLevelChange or UpdatePlayerPos
        // write level size, zoom or last position into it.
        CurrInfo = new currInfo();
        // Replaces any inspector-assigned array with 25 empty slots, matching the 25 door/button
        // IDs paired in LoadLevel.
        TheDoors = new GameObject[25];
    }

    /// <summary>
    /// Update the player position pointer on the minimap as well as set the players
    /// current position as being visited
    /// </summary>
    public void UpdatePlayerPos()
    { 
        //Update the minimap position visual
        Globals.GUI_Hud.MiniMap.UpdatePos();

        //Check to see if the players current location has changed
        if ((Globals.PlayerController.PlayerInfo.CurrBlockX != CurrInfo.lastPosX) ||
            (Globals.PlayerController.PlayerInfo.CurrBlockY != CurrInfo.lastPosY))
        {
            //Update the seen blocks at the players current location
            Globals.Blocks.UpdateSeenBlocks(Globals.PlayerController.PlayerInfo.CurrBlockX, Globals.PlayerController.PlayerInfo.CurrBlockY);

            //Save the last known location
            CurrInfo.lastPosX = Globals.PlayerController.PlayerInfo.CurrBlockX;
            // Both coordinates are stored after the update, so UpdateSeenBlocks runs once per
            // block entered rather than on every call.
            CurrInfo.lastPosY = Globals.PlayerController.PlayerInfo.CurrBlockY;
        }
    }

    /// <summary>
    /// Reports an asset load failure once per LevelController: the assetLoadErrors flag makes every
    /// later failure, such as further atlas callbacks, return without effect. It hides the teleport
    /// effect, sets CurrWorldID to -1, shows a modal whose OK button records quit status 2 and
    /// quits, and uploads a listing of the streaming assets folder.
    /// </summary>
    private void LoadSpritesError(string type)
    {
        if (assetLoadErrors == false)
        {
            //Deactivate the teleport particle - fade out
            TeleportParticleCamera.SetActive(false);

            //Set to hub alert
            Globals.DataStoreGeneral.CurrWorldID = -1;

            // The modal text embeds the streaming assets path and the failure description passed
            // in type; the single OK action sets the quit status before calling Application.Quit.
            Globals.GUIController.DisplayModalInfo(string.Format("Problems loading assets.<br><br>This indicates that there are missing or damaged files. Please check disk space and reinstall/re-extract.<br><br>If the problem persists, please contact us at <link=\"mailto:info@draretecgames.example\">info@draretecgames.example</link><br><br>Asset Path: {0}<br>Type: {1}", UnityEngine.Application.streamingAssetsPath, type), new string[] { "OK" }, new System.Action[] { () =>
            {
                Globals.Startup.ApplicationQuitStatus = 2; //Level load asset exception
                Application.Quit();
            } }, 0, 0, 0);

            // info starts empty so the exception record below still has a value if listing the
            // folder fails before any file is added.
            string info = "";
            try
            {
                var d = new System.IO.DirectoryInfo(UnityEngine.Application.streamingAssetsPath);
                // Searches every subfolder. The listing is the file count followed by name|size
                // pairs, so two files give "2|a.png|100|b.png|200|".
                System.IO.FileInfo[] files = d.GetFiles("*.*", System.IO.SearchOption.AllDirectories);
                info = string.Format("{0}|", files.Length);
                foreach (var f in files)
                {
                    info += string.Format("{0}|{1}|", f.Name, f.Length);
                }

                // Fields are joined with '|' in a fixed order: record tag, serial key, a constant
                // 1, asset path, failure description, drive space and the file listing.
                string sendStr = "TYPE14|" + Globals.DataStoreGeneral.Settings.SerialKey + "|1|" + UnityEngine.Application.streamingAssetsPath + "|" + type + "|" + Globals.DataStoreDB.GetDriveSpace() + "|" + info;
                Globals.StatsServer.UploadStats(sendStr);
            }
            catch (System.Exception ex)
            {
                // Any exception in listing or uploading is reported as a separate record carrying
                // the exception message and whatever listing had been built so far.
                Globals.StatsServer.UploadStats("TYPE15|" + Globals.DataStoreGeneral.Settings.SerialKey + "|1|EXCEPTION|" + ex.Message + "|" + Globals.DataStoreDB.GetDriveSpace() + "|" + info);
            }
            // Set only after the report has been attempted, so a second failure in the same load
            // is ignored.
            assetLoadErrors = true;
        }
    }

    /// <summary>
    /// Callback whenever an AddressableAsset image sprite load operation has completed
    /// </summary>
    /// <param name="spriteNum">The image/sprite atlas sequence number, ie, 000 through ???</param>
    /// <param name="op">The Addressable operation object which should now hold the Texture2D asset</param>
    void LoadSpriteCallback(int spriteNum, Texture2D op)
    {
        // A null texture means the Addressables key gave nothing back; the error report is raised
        // and the material keeps whatever texture it had.
        if (op == null)
        {
            LoadSpritesError(string.Format("MainWorldAtlas: {0}:{1}:{2}", spriteNum,  Globals.DataStoreGeneral.CurrWorldID, textureLevelFolder));
            return;
        }

        // Each successful callback counts one atlas off; LoadLevel waits for this to reach zero
        // before building the unlit, emissive, colour and flash materials from these textures.
        spritesLoading--;
        SpriteAtlas[spriteNum].mainTexture = op;
        // The filter mode is set on the texture itself, so every other material later given this
        // texture (unlit, emissive, colour, flash) samples it bilinearly too.
        SpriteAtlas[spriteNum].mainTexture.filterMode = FilterMode.Bilinear;
    }

    /// <summary>
    /// Load the part of the level that is in view
    /// </summary>
    public IEnumerator LoadLevel()
    {
        // Debug counters 3 to 72 mark each loading stage in order across LoadLevel and StartLevel,
        // so the last value shown tells how far the load got.
        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(3);

        // Any non-zero texture level selects the SD subfolder; textureLevelFolder prefixes the
        // main sprite atlas paths here and in SetColorBlindAtlas, and appears in error reports.
        if (Globals.DataStoreGeneral.Settings.TextureLevel != 0)
        {
            textureLevelFolder = @"SD/";
        }

        yield return null;

        //Init script variables
        lastLoadYieldTime = Time.realtimeSinceStartup; //Used to limit frame rate during loading
        firstLoadYieldTime = Time.realtimeSinceStartup; //Used to determine how long it's taking to load
        // Game time is stopped for the whole load; EnablePlayerStart sets it back to 1 when the
        // player is released.
        Time.timeScale = 0f;

        //Disable any tutorial hints in case they are showing
        Globals.DataStoreGeneral.TutorialCompletedStage = false;

        //Reset Kator roll total to help determine if the player hits Kator
        Globals.DataStoreGeneral.KatorRollAttacksHits = 0;


        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(4);

        //Get level data
        foreach (DataStoreDB.DataFields.LevelData record in Globals.DataStoreDB.ReadDataFile(Consts.DB_INFO.Tables.LevelData, null, Globals.DataStoreGeneral.CurrGameID, Globals.DataStoreGeneral.CurrWorldID))
        {
            // If several LevelData records are returned the last one wins; with none, the sizes
            // keep their previous values (0 for a fresh currInfo), which leaves the background
            // tile grids below empty.
            CurrInfo.levelSizeWidth                                 = record.LevelWidth;
            CurrInfo.levelSizeHeight                                 = record.LevelHeight;
            LightsBackgroundSpot.color              = Utils.HexToColor(record.ColorBackgroundSpot);
            LightsBackgroundSpot.intensity             = record.ColorBackgroundSpotIntensity;
            LightsPlayerSpot.color                  = Utils.HexToColor(record.ColorPlayerSpot);
            LightsPlayerSpot.intensity                 = record.ColorPlayerSpotIntensity;
            LightsPlayerSpotEnh.color               = Utils.HexToColor(record.ColorPlayerSpotEnh);
            LightsPlayerSpotEnh.intensity              = record.ColorPlayerSpotEnhIntensity;
            // The terrator enhanced light shares the enhanced light's colour but takes its
            // intensity from a per-world constant table indexed by CurrWorldID.
            LightsPlayerSpotEnhTerrators.color = Utils.HexToColor(record.ColorPlayerSpotEnh);
            LightsPlayerSpotEnhTerrators.intensity = Consts.TERRATOR.ENH_LIGHT_INTENSITY[Globals.DataStoreGeneral.CurrWorldID];
            LightsPlayerSpotClose.color             = Utils.HexToColor(record.ColorPlayerSpotClose);
            LightsPlayerSpotClose.intensity            = record.ColorPlayerSpotCloseIntensity;
            RenderSettings.ambientLight             = Utils.HexToColor(record.ColorAmbient);
        }

        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(5);

        //Buffer to limit frame rate during loading
        if (Time.realtimeSinceStartup - lastLoadYieldTime > LOAD_FRAME_TIME)
        {
            // Same throttle pattern as every other buffer in loading: yield only when over budget,
            // then restart the budget from now.
            yield return null;
            lastLoadYieldTime = Time.realtimeSinceStartup;
        }

        /*
         * Load Terrain Background Map
         */

        ///////////////////////////////////////////////////////////////////////////////////////////
        // Load Main Terrain Background Map
        ///////////////////////////////////////////////////////////////////////////////////////////

        resBGAtlasSeq = 0;

        // Near background atlas tiles cover 8x8 blocks and the grid is rounded up: a 100x60 level
        // gives ceil(12.5) = 13 by ceil(7.5) = 8, so 104 atlas images.
        int atlasBGSize = 8;
        int atlasBGX = (int)Mathf.Ceil((float)CurrInfo.levelSizeWidth / (float)atlasBGSize);
        int atlasBGY = (int)Mathf.Ceil((float)CurrInfo.levelSizeHeight / (float)atlasBGSize);

        // resBGAtlasSeq has just been set to 0, which lets Update start requesting atlas images on
        // the next frame; resBGAtlas and addHandle2 must exist before then, and no yield lies
        // between these lines.
        resBGAtlas = new Texture2D[atlasBGX * atlasBGY];

        // Eight handles for the main sprite atlases 0, 1, 2, 4, 5, 6, 7 and 9; atlases 3 and 8 are
        // never loaded.
        addHandle = new AsyncOperationHandle<IList<Texture2D>>[8];
        addHandle2 = new AsyncOperationHandle<IList<Texture2D>>[resBGAtlas.Length];

        //Create Minimap Sprite
        Globals.GUIController.CreateMiniMapSprite();


        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(6);


        //Init controllers
        yield return StartCoroutine(Globals.GUIController._TheHud.GetComponent<GUI_Hud>().MyOnEnable());

        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(7);
        yield return StartCoroutine(Globals.ProjectileController.PlayerProjInit());

        //Set HUD zoom level
        int hudZoomLev = 0;
        // Settings are global, read with game and world -1; if several records come back, the last
        // one's ZoomLevel wins.
        foreach (DataStoreDB.DataFields.SettingsData record in Globals.DataStoreDB.ReadDataFile(Consts.DB_INFO.Tables.SettingsData, null, -1, -1))
        {
            hudZoomLev = record.ZoomLevel.Value;
        }
        // When the control already holds the saved level, ZoomChange is called directly; otherwise
        // the value is assigned to the control and the change is left to it, so in either case the
        // zoom is applied once.
        if (Globals.GUI_Hud.TheZoomLevel.value == hudZoomLev)
        {
            Globals.GUI_Hud.ZoomChange(hudZoomLev);
        }
        else
        {
            Globals.GUI_Hud.TheZoomLevel.value = hudZoomLev;
        }

        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(8);

        //Buffer to limit frame rate during loading
        if (Time.realtimeSinceStartup - lastLoadYieldTime > LOAD_FRAME_TIME)
        {
            yield return null;
            lastLoadYieldTime = Time.realtimeSinceStartup;
        }

        //Setup pickup names
        Globals.DataStoreInventory.SetPickupNames();

        // Panel open states are captured here but applied near the end of loading, after the
        // backpack and messages panels are initialised.
        bool openBackPack = false;
        bool openMessages = false;
        bool openDevInfo = false;

        //Get game general data
        foreach (DataStoreDB.DataFields.GameData record in Globals.DataStoreDB.ReadDataFile(Consts.DB_INFO.Tables.GameData, null, Globals.DataStoreGeneral.CurrGameID, -1))
        {
            Globals.PlayerController.PlayerInfo.CurrBlockAccessLevel    = record.CurrBlockAccessLevel.Value;
            Globals.PlayerController.PlayerInfo.FacingLeft              = false;
            Globals.PlayerController.PlayerInfo.PlayTime                = (float)record.PlayTime.Value;
            Globals.PlayerController.PlayerInfo.SetCustomzieParams();
            openBackPack                                                = record.BackPackOpen == 1;
            openMessages                                                = record.MessagesOpen == 1;
            openDevInfo                                                 = record.DevInfoOpen == 1;
            Globals.GUI_Hud.TabOrderIdx                                 = record.HUDTabGroup.Value;

            Globals.GUI_Hud.SetHUDFocus(false);
        }

        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(9);

        //Buffer to limit frame rate during loading
        if (Time.realtimeSinceStartup - lastLoadYieldTime > LOAD_FRAME_TIME)
        {
            yield return null;
            lastLoadYieldTime = Time.realtimeSinceStartup;
        }

        // All five material arrays are sized by the atlas count; which slots get filled differs
        // per array.
        SpriteAtlas = new Material[Consts.SPRITES.ATLAS_SIZE.Length];
        SpriteAtlasUnlit = new Material[Consts.SPRITES.ATLAS_SIZE.Length];
        SpriteAtlasEmis = new Material[Consts.SPRITES.ATLAS_SIZE.Length];
        SpriteAtlasColor = new Material[Consts.SPRITES.ATLAS_SIZE.Length];
        SpriteAtlasFlash = new Material[Consts.SPRITES.ATLAS_SIZE.Length];
        ResourceRequest req;
        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(10);
        // Plain lit materials are loaded one at a time, each awaited; their textures come from the
        // Addressables loads below.
        for (int atlas = 0; atlas < SpriteAtlas.Length; atlas++)
        {
            // Not used
            if (atlas == 8 ||
                atlas == 3)
            {
                continue;
            }

            //Load all non-terrain atlas materials
            req = Resources.LoadAsync(string.Format("Materials/AtlasMatFG_{0:D3}", atlas));
            yield return req;
            // The as cast leaves the slot null if the asset is missing or is not a Material.
            SpriteAtlas[atlas] = req.asset as Material;

        }

        // Only atlas 0 has a colour-blind variant; the suffix is applied to its path alone,
        // matching SetColorBlindAtlas.
        string uNames = "";
        if (Globals.DataStoreGeneral.Settings.ColorBlindFlag)
        {
            uNames = "cb";
        }

        //Load Main Sprites. Calls LoadSpriteCallback on completion.
        spritesLoading = addHandle.Length;
        // The countdown is set before any request is issued, so a callback that completes early
        // cannot take it below zero. Paths combine the SD folder, world ID and atlas number: world
        // 2 at full texture level and atlas 4 gives Assets/Atlas/W_002_FG_Sprites_004.png.
        addHandle[0] = Addressables.LoadAssetsAsync<Texture2D>(string.Format("Assets/Atlas/{0}W_{1:D3}_FG_Sprites_{2:D3}{3}.png", textureLevelFolder, Globals.DataStoreGeneral.CurrWorldID, 0, uNames),
            op => { LoadSpriteCallback(0, op); });

        addHandle[1] = Addressables.LoadAssetsAsync<Texture2D>(string.Format("Assets/Atlas/{0}W_{1:D3}_FG_Sprites_{2:D3}{3}.png", textureLevelFolder, Globals.DataStoreGeneral.CurrWorldID, 1, ""),
            op => { LoadSpriteCallback(1, op); });

        addHandle[2] = Addressables.LoadAssetsAsync<Texture2D>(string.Format("Assets/Atlas/{0}W_{1:D3}_FG_Sprites_{2:D3}{3}.png", textureLevelFolder, Globals.DataStoreGeneral.CurrWorldID, 2, ""),
            op => { LoadSpriteCallback(2, op); });

        // Handle slot and atlas number differ from here on because atlases 3 and 8 are skipped:
        // slot 3 loads atlas 4, and slot 7 loads atlas 9.
        addHandle[3] = Addressables.LoadAssetsAsync<Texture2D>(string.Format("Assets/Atlas/{0}W_{1:D3}_FG_Sprites_{2:D3}{3}.png", textureLevelFolder, Globals.DataStoreGeneral.CurrWorldID, 4, ""),
            op => { LoadSpriteCallback(4, op); });

        addHandle[4] = Addressables.LoadAssetsAsync<Texture2D>(string.Format("Assets/Atlas/{0}W_{1:D3}_FG_Sprites_{2:D3}{3}.png", textureLevelFolder, Globals.DataStoreGeneral.CurrWorldID, 5, ""),
            op => { LoadSpriteCallback(5, op); });

        addHandle[5] = Addressables.LoadAssetsAsync<Texture2D>(string.Format("Assets/Atlas/{0}W_{1:D3}_FG_Sprites_{2:D3}{3}.png", textureLevelFolder, Globals.DataStoreGeneral.CurrWorldID, 6, ""),
            op => { LoadSpriteCallback(6, op); });

        addHandle[6] = Addressables.LoadAssetsAsync<Texture2D>(string.Format("Assets/Atlas/{0}W_{1:D3}_FG_Sprites_{2:D3}{3}.png", textureLevelFolder, Globals.DataStoreGeneral.CurrWorldID, 7, ""),
            op => { LoadSpriteCallback(7, op); });

        addHandle[7] = Addressables.LoadAssetsAsync<Texture2D>(string.Format("Assets/Atlas/{0}W_{1:D3}_FG_Sprites_{2:D3}{3}.png", textureLevelFolder, Globals.DataStoreGeneral.CurrWorldID, 9, ""),
            op => { LoadSpriteCallback(9, op); });

        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(11);
        //Wait till Addressable operations complete
        while (spritesLoading != 0)
        {
            // Waits for all eight callbacks; lastLoadYieldTime is refreshed each frame so the next
            // throttle check starts with a full budget.
            yield return null;
            lastLoadYieldTime = Time.realtimeSinceStartup;
        }

        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(12);
        // Variant materials reuse the textures loaded above rather than loading their own, which
        // is why they are built only after the countdown reaches zero.
        req = Resources.LoadAsync(string.Format("Materials/AtlasMatFG_{0:D3}_Unlit", 0));
        yield return req;
        SpriteAtlasUnlit[0] = req.asset as Material;
        SpriteAtlasUnlit[0].mainTexture = SpriteAtlas[0].mainTexture;

        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(13);
        req = Resources.LoadAsync(string.Format("Materials/AtlasMatFG_{0:D3}_Unlit", 1));
        yield return req;
        SpriteAtlasUnlit[1] = req.asset as Material;
        SpriteAtlasUnlit[1].mainTexture = SpriteAtlas[1].mainTexture;

        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(14);
        req = Resources.LoadAsync(string.Format("Materials/AtlasMatFG_{0:D3}_Unlit", 2));
        yield return req;
        SpriteAtlasUnlit[2] = req.asset as Material;
        SpriteAtlasUnlit[2].mainTexture = SpriteAtlas[2].mainTexture;

        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(15);
        req = Resources.LoadAsync(string.Format("Materials/AtlasMatFG_{0:D3}_Unlit", 5));
        yield return req;
        SpriteAtlasUnlit[5] = req.asset as Material;
        SpriteAtlasUnlit[5].mainTexture = SpriteAtlas[5].mainTexture;

        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(16);
        req = Resources.LoadAsync(string.Format("Materials/AtlasMatFG_{0:D3}_Emis", 0));
        yield return req;
        SpriteAtlasEmis[0] = req.asset as Material;
        SpriteAtlasEmis[0].mainTexture = SpriteAtlas[0].mainTexture;
        // The emissive material combines atlas 0 as its main texture with atlas 9 as the emission
        // map and a per-world emission colour.
        SpriteAtlasEmis[0].SetTexture("_EmisTex", SpriteAtlas[9].mainTexture);
        SpriteAtlasEmis[0].SetColor("_EmisColor", Consts.RESOURCES.MATS.ATLAS_FG_EMIS_COLOR[Globals.DataStoreGeneral.CurrWorldID]);

        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(17);
        req = Resources.LoadAsync(string.Format("Materials/AtlasMatFG_{0:D3}_Color", 1));
        yield return req;
        SpriteAtlasColor[1] = req.asset as Material;
        SpriteAtlasColor[1].mainTexture = SpriteAtlas[1].mainTexture;

        req = Resources.LoadAsync(string.Format("Materials/AtlasMatFG_{0:D3}_Color", 2));
        yield return req;
        SpriteAtlasColor[2] = req.asset as Material;
        SpriteAtlasColor[2].mainTexture = SpriteAtlas[2].mainTexture;

        req = Resources.LoadAsync(string.Format("Materials/AtlasMatFG_{0:D3}_Color", 5));
        yield return req;
        SpriteAtlasColor[5] = req.asset as Material;
        SpriteAtlasColor[5].mainTexture = SpriteAtlas[5].mainTexture;

        req = Resources.LoadAsync(string.Format("Materials/AtlasMatFG_{0:D3}_Flash", 1));
        yield return req;
        SpriteAtlasFlash[1] = req.asset as Material;
        SpriteAtlasFlash[1].mainTexture = SpriteAtlas[1].mainTexture;

        req = Resources.LoadAsync(string.Format("Materials/AtlasMatFG_{0:D3}_Flash", 2));
        yield return req;
        SpriteAtlasFlash[2] = req.asset as Material;
        SpriteAtlasFlash[2].mainTexture = SpriteAtlas[2].mainTexture;

        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(18);
        yield return StartCoroutine(SpriteInfo.Init());

        Globals.PlayerController.PlayerInfo.CurrDevice = 0; //By default, guess keyboard is used, can be updated later

        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(19);
        //Buffer to limit frame rate during loading
        if (Time.realtimeSinceStartup - lastLoadYieldTime > LOAD_FRAME_TIME)
        {
            yield return null;
            lastLoadYieldTime = Time.realtimeSinceStartup;
        }

        //Get game world data
        foreach (DataStoreDB.DataFields.GameWorldData record in Globals.DataStoreDB.ReadDataFile(Consts.DB_INFO.Tables.GameWorldData, null, Globals.DataStoreGeneral.CurrGameID, Globals.DataStoreGeneral.CurrWorldID))
        {
            // The spawn point is the stored block moved one to the right and raised by half the
            // body collider height plus its offset: stored (10, 20) with height 1.6 and offset
            // -0.1 gives (11, 20.7).
            Globals.DataStoreGeneral.SpawnInPos       = new Vector2(record.SpawnPosX.Value + 1, record.SpawnPosY.Value + Globals.PlayerController.TheBodyCollider.bounds.size.y / 2f + Globals.PlayerController.TheBodyCollider.offset.y);  //+1 move the player from a teleporter to the right side of the teleporter
            Globals.DataStoreGeneral.VisitedBefore      = record.Visited.Value;
            Globals.DataStoreGeneral.MsgFirstLiquid     = record.MsgFirstLiquid.Value;
            Globals.DataStoreGeneral.TerratorsKilled    = record.TerratorsKilled.Value;
            Globals.DataStoreGeneral.TerratorSpawns     = record.TerratorSpawns.Value;
            Globals.DataStoreGeneral.CurrentTeleporter  = record.CurrentTeleport.Value;
            Globals.DataStoreGeneral.KilledDuringBossFight = record.KilledDuringBossFight.Value;
        }

        if (Globals.DataStoreGeneral.IsTerratorLevel)
        {
            // On a terrator level the saved teleporter is discarded here; the teleporter fixtures
            // below pick the spawn point instead.
            Globals.DataStoreGeneral.CurrentTeleporter = 0;

            //If terrain is terrator lab and player doesn't have door open item then start glitch effect
            if (Globals.DataStoreInventory.IsGameComplete() == false && Globals.DataStoreInventory.GetItem(17, 4).ItemInvCount == 0)
            {
                _playerCameraFollow.AnalogGlitchStart();
            }
        }

        /*
         * Load world blocks
         */

        Blocks TheBlocks = GetComponent<Blocks>();

        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(20);
        // Blocks is initialised with the level size before the physics blocks, grid data and the
        // SetFixture and SetLiquid calls below write into it.
        yield return StartCoroutine(TheBlocks.Init(Globals.DataStoreGeneral.CurrWorldID, CurrInfo.levelSizeWidth, CurrInfo.levelSizeHeight));

        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(21);
        yield return StartCoroutine(Globals.PhysBlockController.Init());

        //Stores door and buttons so they can be paired
        GameObject[] TheDoorsButtons = new GameObject[25];
        // Chests are indexed by fixture ID, so chest IDs must stay below 10; buttons use the same
        // 25-slot ID scheme as TheDoors.
        GameObject[] ThePuzzleChests = new GameObject[10];

        //Load all fixture data.
        Globals.DataStoreDB.LoadData(Consts.DB_INFO.Tables.FixtureData);

        //Buffer to limit frame rate during loading
        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(22);
        if (Time.realtimeSinceStartup - lastLoadYieldTime > LOAD_FRAME_TIME)
        {
            yield return null;
            lastLoadYieldTime = Time.realtimeSinceStartup;
        }

        //Load all tiles
        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(23);
        yield return StartCoroutine(Globals.DataStoreDB.ReadGridData());

        //Buffer to limit frame rate during loading
        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(24);
        if (Time.realtimeSinceStartup - lastLoadYieldTime > LOAD_FRAME_TIME)
        {
            yield return null;
            lastLoadYieldTime = Time.realtimeSinceStartup;
        }

        Globals.DataStoreDB.ReadGridPuzzleResetData();

        //Buffer to limit frame rate during loading
        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(25);
        if (Time.realtimeSinceStartup - lastLoadYieldTime > LOAD_FRAME_TIME)
        {
            yield return null;
            lastLoadYieldTime = Time.realtimeSinceStartup;
        }

        //Get Oxygen Info
        System.Collections.Generic.Dictionary<int, float> OxygenInfo = new System.Collections.Generic.Dictionary<int, float>();
        // Oxygen levels and teleporter statuses are keyed by fixture ID; Dictionary.Add throws if
        // a table repeats an ID.
        foreach (DataStoreDB.DataFields.GameOxygenData record in Globals.DataStoreDB.ReadDataFile(Consts.DB_INFO.Tables.GameOxygenData, null, Globals.DataStoreGeneral.CurrGameID, Globals.DataStoreGeneral.CurrWorldID))
        {
            OxygenInfo.Add(record.OxygenID, record.OxygenLevel);
        }

        //Buffer to limit frame rate during loading
        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(26);
        if (Time.realtimeSinceStartup - lastLoadYieldTime > LOAD_FRAME_TIME)
        {
            yield return null;
            lastLoadYieldTime = Time.realtimeSinceStartup;
        }

        //Get Teleporter Info
        System.Collections.Generic.Dictionary<int, int> TeleporterInfo = new System.Collections.Generic.Dictionary<int, int>();
        foreach (DataStoreDB.DataFields.GameTeleporterData record in Globals.DataStoreDB.ReadDataFile(Consts.DB_INFO.Tables.GameTeleporterData, null, Globals.DataStoreGeneral.CurrGameID, Globals.DataStoreGeneral.CurrWorldID))
        {
            TeleporterInfo.Add(record.TeleporterID, record.TeleporterStatus);
        }


        //Buffer to limit frame rate during loading
        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(27);
        if (Time.realtimeSinceStartup - lastLoadYieldTime > LOAD_FRAME_TIME)
        {
            yield return null;
            lastLoadYieldTime = Time.realtimeSinceStartup;
        }

        /*
         * Load visible prefabs
         */

        //Load Screen Effect
        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(28);
        // The per-world screen effect is parented to the player camera; SetScreenEffects then
        // shows or hides its second child from the fog setting.
        req = Resources.LoadAsync(string.Format("Prefabs/Particles/Particles_Screen_Effect_{0:D3}", Globals.DataStoreGeneral.CurrWorldID));
        yield return req;
        TheScreenEffects = Instantiate(req.asset as GameObject, _playerCamera.transform);
        SetScreenEffects();
        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(29);

        //Aura Swirly things
        if (Globals.DataStoreGeneral.CurrWorldID == 0)
        {
            // Only world 0 gets these planet particles, placed 8 up and 15 forward of the camera;
            // each child's ParticleSystem is kept in ThePlanetEffectsParticles.
            req = Resources.LoadAsync("Prefabs/PlanetEffectsAura");
            yield return req;
            GameObject AuraSwirly = Instantiate(req.asset as GameObject, _playerCamera.transform);
            AuraSwirly.transform.localPosition = new Vector3(0f, 8f, 15f);
            ThePlanetEffectsParticles = new ParticleSystem[AuraSwirly.transform.childCount];
            for (int i = 0; i < AuraSwirly.transform.childCount; i++)
            {
                ThePlanetEffectsParticles[i] = AuraSwirly.transform.GetChild(i).GetComponent<ParticleSystem>();
            }
        }


        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(30);
        //Load blocks, objects, terain fixtures
        GameObject[] myGameObjects = new GameObject[23];
        req = Resources.LoadAsync("Prefabs/Fixtures/FixtureOxygenStation");
        yield return req;
        myGameObjects[0] = req.asset as GameObject;

        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(31);
        req = Resources.LoadAsync("Prefabs/Fixtures/FixtureTeleporter");
        yield return req;
        myGameObjects[1] = req.asset as GameObject;

        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(32);
        req = Resources.LoadAsync("Prefabs/Fixtures/FixtureLight");
        yield return req;
        myGameObjects[2] = req.asset as GameObject;

        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(33);
        req = Resources.LoadAsync("Prefabs/Fixtures/FixtureDoor");
        yield return req;
        myGameObjects[3] = req.asset as GameObject;

        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(34);
        req = Resources.LoadAsync("Prefabs/Fixtures/FixtureDoorButton");
        yield return req;
        myGameObjects[4] = req.asset as GameObject;

        req = Resources.LoadAsync("Prefabs/Fixtures/FixturePuzzleChest");
        yield return req;
        myGameObjects[5] = req.asset as GameObject;

        req = Resources.LoadAsync("Prefabs/Fixtures/FixtureMagBlockAttract");
        yield return req;
        myGameObjects[6] = req.asset as GameObject;

        req = Resources.LoadAsync("Prefabs/Fixtures/FixtureMagBlockRepel");
        yield return req;
        myGameObjects[7] = req.asset as GameObject;

        req = Resources.LoadAsync("Prefabs/Fixtures/FixtureTeleporterSecret");
        yield return req;
        myGameObjects[8] = req.asset as GameObject;

        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(35);
        req = Resources.LoadAsync("Prefabs/Fixtures/FixturePuzzleChestBoss");
        yield return req;
        myGameObjects[9] = req.asset as GameObject;

        req = Resources.LoadAsync("Prefabs/Fixtures/FixturePuzzleID1");
        yield return req;
        myGameObjects[10] = req.asset as GameObject;

        req = Resources.LoadAsync("Prefabs/Fixtures/FixturePuzzleID2");
        yield return req;
        myGameObjects[11] = req.asset as GameObject;

        req = Resources.LoadAsync("Prefabs/Fixtures/FixturePuzzleID3");
        yield return req;
        myGameObjects[12] = req.asset as GameObject;

        req = Resources.LoadAsync("Prefabs/Fixtures/FixturePuzzleID4");
        yield return req;
        myGameObjects[13] = req.asset as GameObject;

        req = Resources.LoadAsync("Prefabs/Fixtures/FixturePuzzleID5");
        yield return req;
        myGameObjects[14] = req.asset as GameObject;

        req = Resources.LoadAsync("Prefabs/Fixtures/FixturePuzzleID6");
        yield return req;
        myGameObjects[15] = req.asset as GameObject;

        req = Resources.LoadAsync("Prefabs/Fixtures/FixturePuzzleID7");
        yield return req;
        myGameObjects[16] = req.asset as GameObject;

        req = Resources.LoadAsync("Prefabs/Fixtures/FixturePuzzleID8");
        yield return req;
        myGameObjects[17] = req.asset as GameObject;

        req = Resources.LoadAsync("Prefabs/Fixtures/FixturePuzzleID9");
        yield return req;
        myGameObjects[18] = req.asset as GameObject;

        req = Resources.LoadAsync("Prefabs/Fixtures/FixturePuzzleID10");
        yield return req;
        myGameObjects[19] = req.asset as GameObject;

        req = Resources.LoadAsync("Prefabs/Fixtures/FixturePortal");
        yield return req;
        myGameObjects[20] = req.asset as GameObject;

        req = Resources.LoadAsync("Prefabs/Fixtures/FixtureFreezer");
        yield return req;
        myGameObjects[21] = req.asset as GameObject;

        req = Resources.LoadAsync("Prefabs/Fixtures/FixtureUnknownGrave");
        yield return req;
        myGameObjects[22] = req.asset as GameObject;

        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(36);
        // The freezer main and its three beams exist only on the world 0 terrator level, all
        // parented to the foreground; on any other level the dolly tracks object is switched off.
        if (Globals.DataStoreGeneral.CurrWorldID == 0 && Globals.DataStoreGeneral.IsTerratorLevel)
        {
            req = Resources.LoadAsync("Prefabs/Fixtures/FixtureFreezerMain");
            yield return req;
            FixtureFreezerMain = (Instantiate(req.asset as GameObject)).GetComponent<FixtureFreezerMain>();
            FixtureFreezerMain.transform.SetParent(theForeground.transform);

            FixtureFreezerMain.TheFreezerBeams = new FixtureFreezerBeam[3];
            FixtureFreezerMain.TheFreezerActivators = new FixtureFreezer[3];

            for (int fc = 0; fc < 3; fc++)
            {
                req = Resources.LoadAsync("Prefabs/Fixtures/FixtureFreezerBeam" + fc);
                yield return req;
                FixtureFreezerMain.TheFreezerBeams[fc] = (Instantiate(req.asset as GameObject)).GetComponent<FixtureFreezerBeam>();
                FixtureFreezerMain.TheFreezerBeams[fc].transform.SetParent(theForeground.transform);
            }
            // Three null placeholders let freezer fixtures assign TheFreezers[ID] for IDs 0 to 2
            // in whatever order they appear.
            TheFreezers.Add(null);
            TheFreezers.Add(null);
            TheFreezers.Add(null);
        }
        else
        {
            DollyTracks.SetActive(false);
        }

        //MiniMap icon colors (greens)
        FixtureDoorOpenColorIdx = Globals.GUI_Hud.MiniMap.AddColorBlock(Consts.MINI_MAP_COLORS.FIXTURE_OPENDOORS);
        FixtureTeleporterUsedColorIdx = Globals.GUI_Hud.MiniMap.AddColorBlock(Consts.MINI_MAP_COLORS.TELEPORTER_USED);
        FixtureOxygenEmptyIdx = Globals.GUI_Hud.MiniMap.AddColorBlock(Consts.MINI_MAP_COLORS.OXYGEN_EMPTY);

        // numPuzzles grows to the highest puzzle area ID seen on a door plus one; yieldRec counts
        // fixtures so the frame budget is checked only on every second one.
        int numPuzzles = 0;
        int yieldRec = 0;


        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(37);
        foreach (FixtureData fixture in TheFixtures)
        {
            //Buffer to limit frame rate during loading
            if (++yieldRec % 2 == 0 && Time.realtimeSinceStartup - lastLoadYieldTime > LOAD_FRAME_TIME)
            {
                yield return null;
                lastLoadYieldTime = Time.realtimeSinceStartup;
            }

            //Apply fixture size and offset
            Vector2 fixtureSize = Vector2.zero;

            //Init PhysObject
            GameObject physObject = Instantiate(myGameObjects[fixture.Type]);

            //Maybe turn off object fixture light
            if (fixture.lightColorIntensity == 0f)
            {
                // A zero intensity switches the fixture light object off; any other value is
                // applied here, while the light colour is set later for every fixture.
                physObject.GetComponent<FixtureController>().FixtureLight.gameObject.SetActive(false);
            }
            else
            {
                physObject.GetComponent<FixtureController>().FixtureLight.intensity = fixture.lightColorIntensity;
            }

            // Each case sets fixtureSize, which decides the centred position below, plus any
            // type-specific links into Blocks, PhysBlockController or the lists on this
            // controller; unknown types keep a zero size.
            switch (fixture.Type)
            {
                case 0: //Oxygen
                    fixtureSize = new Vector2(2, 2);
                    if (OxygenInfo.ContainsKey(fixture.ID))
                    {
                        // Oxygen stations with no saved level keep their prefab default; the
                        // position passed is the block origin plus half of 2x2, so (10, 20) gives
                        // (11, 21).
                        physObject.GetComponent<FixtureOxygenStation>().SetOxygen(OxygenInfo[fixture.ID], new Vector2(fixture.blockX, fixture.blockY) + fixtureSize / 2);
                    }
                    TheBlocks.SetFixtureOxygen(physObject, new Vector2(fixture.blockX, fixture.blockY) + fixtureSize / 2);
                    break;

                case 1: //Teleporter
                    fixtureSize = new Vector2(2, 2);
                    TheBlocks.SetFixtureTeleporter(new Vector2(fixture.blockX, fixture.blockY) + fixtureSize / 2);
                    if (TeleporterInfo.ContainsKey(fixture.ID))//If we have teleporter info for this ID, then we have visitied it before
                    {
                        physObject.GetComponent<FixtureTeleporter>().TeleporterStatus = TeleporterInfo[fixture.ID];
                    }

                    // The spawn point sits one block right of a teleporter's origin, so a
                    // truncated spawn equal to (blockX + 1, blockY) marks the arrival teleporter:
                    // a teleporter at (10, 20) and spawn (11, 20.7) gets status 2 and becomes
                    // CurrentTeleporter.
                    if ((int)Globals.DataStoreGeneral.SpawnInPos.x == fixture.blockX + 1 && 
                        (int)Globals.DataStoreGeneral.SpawnInPos.y == fixture.blockY)
                    {
                        physObject.GetComponent<FixtureTeleporter>().TeleporterStatus = 2;
                        Globals.DataStoreGeneral.CurrentTeleporter = fixture.ID;
                    }

                    //If we have terror teleported, always use first aura level terror teleporter as spawn in if not a teleport from
                    //an aura level back to aura level
                    if (Globals.DataStoreGeneral.IsTerratorLevel &&
                        Globals.DataStoreGeneral.AuraTeleportedFrom == 0)
                    {
                        // The spawn is overwritten for every teleporter met while this holds, so
                        // with several teleporters the one latest in TheFixtures sets it.
                        Globals.DataStoreGeneral.SpawnInPos = new Vector2(fixture.blockX + 1, fixture.blockY + Globals.PlayerController.TheBodyCollider.size.y / 2f + 0.005f);
                    }

                    if(Globals.DataStoreGeneral.IsTerratorLevel)
                    {
                        // Every teleporter on a terrator level gets status 2, replacing any saved
                        // status.
                        physObject.GetComponent<FixtureTeleporter>().TeleporterStatus = 2;
                    }

                    break;

                case 8: //Aura Current Teleporter/Secret Room Teleporter
                    fixtureSize = new Vector2(2, 2);
                    // The teleporter is hidden only when both checks are false; it is recorded in
                    // AuraTeleporterTerrator even while inactive.
                    if (!(Globals.DataStoreGeneral.IsAuraTerratorTeleporterActive())
                        && !(Globals.DataStoreGeneral.IsTerratorLevel))//If the AuraBossCave is Completed (not Globals.DataStoreGeneral.IsAuraTerratorTeleporterActive())
                                                                       // AND you are not on an Aura Level (!Globals.DataStoreGeneral.IsTerratorLevel)
                    {
                        physObject.SetActive(false);                   //Then the Current Teleporter is De-Activated (physObject.SetActive(false);)
                    }

                    AuraTeleporterTerrator = physObject;

                    if (Globals.DataStoreGeneral.IsTerratorLevel)//If at an Aura Level display
                    {
                        if (Globals.DataStoreGeneral.AuraTeleportedFrom == 1)
                        {    //If I got there from the teleporter room (AuraTeleportFrom = 1), open the teleporter at the spawn position
                            Globals.DataStoreGeneral.SpawnInPos = new Vector2(fixture.blockX + 1, fixture.blockY + Globals.PlayerController.TheBodyCollider.size.y / 2f + 0.005f);
                        }
                    }
                    else if (Globals.GUIController.ComeFromAuraTerratorLevel(Globals.DataStoreGeneral.CurrWorldID))
                            //If came from an Aura Level back to the Aura Cave
                            //then open that teleporter
                    {
                        Globals.DataStoreGeneral.SpawnInPos = new Vector2(fixture.blockX + 1, fixture.blockY + Globals.PlayerController.TheBodyCollider.size.y / 2f + 0.005f);
                    }

                    break;

                case 2: //Light
                    // Dust particles take a random colour between the fixture's start and end
                    // colours.
                    ParticleSystem.MainModule myDustParticles = physObject.GetComponent<FixtureLights>().lightParticleDust.main;
                    myDustParticles.startColor = new ParticleSystem.MinMaxGradient(fixture.particleStartColor, fixture.particleEndColor);
                    physObject.GetComponent<FixtureLights>().Init(fixture.lightColorIntensity);
                    TheBlocks.SetFixtureLight(fixture.blockX, fixture.blockY, physObject.GetComponent<FixtureLights>());
                    fixtureSize = new Vector2(1, 1);
                    break;

                case 3: //Door
                    fixtureSize = new Vector2(1, 1);
                    TheDoors[fixture.ID]  = physObject;
                    int puzzleID = Globals.Blocks.GetPuzzleAreaGroupID(fixture.blockX, fixture.blockY); //Get puzzle area
                    // Counts puzzle areas as the highest ID plus one: doors in areas 0, 2 and 1
                    // leave numPuzzles at 3.
                    if (puzzleID > numPuzzles - 1) //-1
                    {
                        numPuzzles = puzzleID + 1;
                    }
                    // Doors in area 255, or with an ID at or above the world's puzzle count, are
                    // still placed and stored in TheDoors but are not registered with Blocks as
                    // doors.
                    if (puzzleID != 255 && fixture.ID < Globals.GUIController.NumPuzzlesInWorld()) //Not a door that lives in no puzzles area.
                    {
                        TheBlocks.SetFixtureDoor(fixture.blockX, fixture.blockY);
                    }
                    break;

                case 4: //Door Button
                    fixtureSize = new Vector2(1, 1);
                    TheDoorsButtons[fixture.ID] = physObject;
                    break;

                case 5: //Puzzle Chest
                    fixtureSize = new Vector2(2, 2);
                    // Chests start inactive; the chest data read later decides what they hold and
                    // whether they show.
                    physObject.SetActive(false);
                    ThePuzzleChests[fixture.ID] = physObject;
                    // Normal chests are filed under the puzzle area they sit in, boss chests under
                    // their own fixture ID.
                    Globals.PhysBlockController.AddChest(Globals.Blocks.GetPuzzleAreaGroupID(fixture.blockX, fixture.blockY), physObject.GetComponent<FixturePuzzleChest>());
                    break;

                case 9: //Puzzle Chest Terrator
                    fixtureSize = new Vector2(2, 2);
                    physObject.SetActive(false);
                    ThePuzzleChests[fixture.ID] = physObject;
                    Globals.PhysBlockController.AddChest(fixture.ID, physObject.GetComponent<FixturePuzzleChest>());
                    break;

                case 6: //Attract Fixture
                    fixtureSize = new Vector2(1, 1);

                    // An attract fixture shows one particle per neighbouring direction whose
                    // magnet path bit points back toward it, up to four; the bounds checks keep
                    // neighbour reads inside the level.
                    int magParticlesIdx = 0;
                    //Right
                    if (fixture.blockX + 1 < Globals.LevelController.CurrInfo.levelSizeWidth && Utils.IsBitSetNotNull(Globals.Blocks.GetMagnetizedPath(fixture.blockX + 1, fixture.blockY, -1), Consts.PHYS_BLOCKS.MAG_PATH.ATTRACT.LEFT))
                    {
                        SetupMagParticle(fixture.blockX, fixture.blockY, physObject.GetComponent<FixtureMagBlock>().Particles[magParticlesIdx++], new Utils.IntVector2(1, 0), Consts.PHYS_BLOCKS.MAG_PATH.ATTRACT.LEFT);
                    }

                    //Left
                    if (fixture.blockX > 0 && Utils.IsBitSetNotNull(Globals.Blocks.GetMagnetizedPath(fixture.blockX - 1, fixture.blockY, -1), Consts.PHYS_BLOCKS.MAG_PATH.ATTRACT.RIGHT))
                    {
                        SetupMagParticle(fixture.blockX, fixture.blockY, physObject.GetComponent<FixtureMagBlock>().Particles[magParticlesIdx++], new Utils.IntVector2(-1, 0), Consts.PHYS_BLOCKS.MAG_PATH.ATTRACT.RIGHT);
                    }

                    //Down
                    if (fixture.blockY + 1 < Globals.LevelController.CurrInfo.levelSizeHeight && Utils.IsBitSetNotNull(Globals.Blocks.GetMagnetizedPath(fixture.blockX, fixture.blockY + 1, -1), Consts.PHYS_BLOCKS.MAG_PATH.ATTRACT.DOWN))
                    {
                        SetupMagParticle(fixture.blockX, fixture.blockY, physObject.GetComponent<FixtureMagBlock>().Particles[magParticlesIdx++], new Utils.IntVector2(0, 1), Consts.PHYS_BLOCKS.MAG_PATH.ATTRACT.DOWN);
                    }

                    //Up
                    if (fixture.blockY > 0 && Utils.IsBitSetNotNull(Globals.Blocks.GetMagnetizedPath(fixture.blockX, fixture.blockY - 1, -1), Consts.PHYS_BLOCKS.MAG_PATH.ATTRACT.UP))
                    {
                        SetupMagParticle(fixture.blockX, fixture.blockY, physObject.GetComponent<FixtureMagBlock>().Particles[magParticlesIdx++], new Utils.IntVector2(0, -1), Consts.PHYS_BLOCKS.MAG_PATH.ATTRACT.UP);
                    }
                    break;

                case 7: //Replel Fixture
                    fixtureSize = new Vector2(1, 1);

                    // Repel reuses the index variable declared in the attract case; the bits
                    // tested here point away from the fixture, so the right neighbour must carry
                    // REPEL.RIGHT.
                    magParticlesIdx = 0;
                    //Right
                    if (fixture.blockX + 1 < Globals.LevelController.CurrInfo.levelSizeWidth && Utils.IsBitSetNotNull(Globals.Blocks.GetMagnetizedPath(fixture.blockX + 1, fixture.blockY, -1), Consts.PHYS_BLOCKS.MAG_PATH.REPEL.RIGHT))
                    {
                        SetupMagParticle(fixture.blockX, fixture.blockY, physObject.GetComponent<FixtureMagBlock>().Particles[magParticlesIdx++], new Utils.IntVector2(1, 0), Consts.PHYS_BLOCKS.MAG_PATH.REPEL.RIGHT);
                    }

                    //Left
                    if (fixture.blockX > 0 && Utils.IsBitSetNotNull(Globals.Blocks.GetMagnetizedPath(fixture.blockX - 1, fixture.blockY, -1), Consts.PHYS_BLOCKS.MAG_PATH.REPEL.LEFT))
                    {
                        SetupMagParticle(fixture.blockX, fixture.blockY, physObject.GetComponent<FixtureMagBlock>().Particles[magParticlesIdx++], new Utils.IntVector2(-1, 0), Consts.PHYS_BLOCKS.MAG_PATH.REPEL.LEFT);
                    }

                    //Down
                    if (fixture.blockY + 1 < Globals.LevelController.CurrInfo.levelSizeHeight && Utils.IsBitSetNotNull(Globals.Blocks.GetMagnetizedPath(fixture.blockX, fixture.blockY + 1, -1), Consts.PHYS_BLOCKS.MAG_PATH.REPEL.UP))
                    {
                        SetupMagParticle(fixture.blockX, fixture.blockY, physObject.GetComponent<FixtureMagBlock>().Particles[magParticlesIdx++], new Utils.IntVector2(0, 1), Consts.PHYS_BLOCKS.MAG_PATH.REPEL.UP);
                    }

                    //Up
                    if (fixture.blockY > 0 && Utils.IsBitSetNotNull(Globals.Blocks.GetMagnetizedPath(fixture.blockX, fixture.blockY - 1, -1), Consts.PHYS_BLOCKS.MAG_PATH.REPEL.DOWN))
                    {
                        SetupMagParticle(fixture.blockX, fixture.blockY, physObject.GetComponent<FixtureMagBlock>().Particles[magParticlesIdx++], new Utils.IntVector2(0, -1), Consts.PHYS_BLOCKS.MAG_PATH.REPEL.DOWN);
                    }
                    break;

                case 10: //Puzzle ID markers 1-10
                case 11:
                case 12:
                case 13:
                case 14:
                case 15:
                case 16:
                case 17:
                case 18:
                case 19:
                    fixtureSize = new Vector2(1, 1);
                    break;

                case 20: //Portal
                    fixtureSize = new Vector2(2, 2);
                    // Portal number sprites are set only in worlds 0 and 3; other worlds keep the
                    // prefab sprite. World 3 restarts its sprite list at ID 11, so ID 14 shows
                    // sprite 3.
                    if (Globals.DataStoreGeneral.CurrWorldID == 0)
                    {
                        physObject.GetComponent<FixturePortal>().ThePortalNum.sprite = FixturePortalNum_W000[fixture.ID];
                    }
                    else if (Globals.DataStoreGeneral.CurrWorldID == 3)
                    {
                        int idx;
                        if (fixture.ID < 11)
                        {
                            idx = fixture.ID;
                        }
                        else
                        {
                            idx = fixture.ID - 11;
                        }
                        physObject.GetComponent<FixturePortal>().ThePortalNum.sprite = FixturePortalNum_W003[idx];
                    }
                    PortalPositions[fixture.ID] = new Vector2(fixture.blockX, fixture.blockY);
                    break;

                case 21: //Freezer
                    fixtureSize = new Vector2(1, 1);
                    // Freezers link both ways with FixtureFreezerMain, so this case relies on the
                    // world 0 terrator setup above having created it and its three activator
                    // slots.
                    physObject.GetComponent<FixtureFreezer>().theFixtureFreezeMain = FixtureFreezerMain;
                    physObject.GetComponent<FixtureFreezer>().theFixtureFreezeMain.TheFreezerActivators[fixture.ID] = physObject.GetComponent<FixtureFreezer>();
                    TheFreezers[fixture.ID] = physObject.GetComponent<FixtureFreezer>();
                    // When every terrator for this world has already been killed, the freezer is
                    // disabled straight away.
                    if (Globals.DataStoreGeneral.TerratorsKilled == Consts.TERRATOR.NUMBER_TO_SPAWN[Globals.DataStoreGeneral.CurrWorldID])
                    {
                        TheFreezers[fixture.ID].DisableFreezer();
                    }
                    break;

                case 22: //Unknown Grave Fixture
                    fixtureSize = new Vector2(1, 1);
                    TheUnknownGraves.Add(physObject.GetComponent<FixtureUnknownGrave>());
                    break;

                default:
                    break;
            }

            //Entry Point
            physObject.GetComponent<FixtureController>().FixtureID          = fixture.ID;
            physObject.GetComponent<FixtureController>().FixtureSize        = fixtureSize;
            physObject.GetComponent<FixtureController>().FixtureLight.color = fixture.lightColor;
            physObject.name                                                 = "Fixture_" + fixture.Type + "_" + fixture.ID;
            physObject.transform.parent                                     = fixturesGroup.transform;
            // Fixtures are placed at their block origin plus half their size: a 2x2 at (10, 20)
            // sits at (11, 21), a 1x1 at (10, 20) at (10.5, 20.5).
            physObject.transform.position                                   = new Vector2(fixture.blockX, fixture.blockY) + fixtureSize / 2; //The fixtures are always base centered

            //Setup logic blocks
            float sizeX = physObject.GetComponent<MeshFilter>().sharedMesh.bounds.size.x;
            // Block registration uses the prefab mesh bounds, not fixtureSize; the loops run while
            // the index is below the float size, so a bound of 1.5 also covers two blocks.
            float sizeY = physObject.GetComponent<MeshFilter>().sharedMesh.bounds.size.y;
            for (int xb = 0; xb < sizeX; xb++)
            {
                for (int yb = 0; yb < sizeY; yb++)
                {
                    TheBlocks.SetFixture(fixture.blockX + xb, fixture.blockY + yb, fixture.Type, fixture.ID, physObject);
                }
            }

            //Enable the teleporter the player is standing at
            if (fixture.Type == 1 && 
                Globals.PlayerController.PlayerInfo.CurrBlockX == fixture.blockX + 1 &&
                Globals.PlayerController.PlayerInfo.CurrBlockY == fixture.blockY)
            {
                // Only the teleporter directly left of the player's current block is made the
                // active interactable.
                physObject.GetComponent<FixtureTeleporter>().Trigger.GetComponent<InteractableObject>().EnableThisOne();
            }

        }

        //Buffer to limit frame rate during loading
        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(38);
        // An unconditional yield, unlike the budgeted checks, before the player is placed.
        yield return null;
        lastLoadYieldTime = Time.realtimeSinceStartup;

        // The player is moved only after every teleporter fixture has had its chance to change
        // SpawnInPos.
        Globals.PlayerController.SetPlayerPosition(Globals.DataStoreGeneral.SpawnInPos);
        if (Globals.DataStoreGeneral.CurrWorldID == 0)
        { //To be executed for only Aura Teleports
            if (Globals.DataStoreGeneral.IsTerratorLevel )
            {
                FixtureFreezerMain.FreezerMainInit();
                Globals.DataStoreGeneral.BeenToAuraTerratorCave = true; //UseTerratorFreezeGroundEffect
            }
        }

        //Set the background camera x/y pos in relation to the playerCamera
        Vector3 myPos = Globals.PlayerController.transform.position;
        // The camera keeps its own depth and takes the player's x and y.
        myPos.z = _playerCamera.transform.position.z;
        _playerCamera.transform.position = myPos;

        //Buffer to limit frame rate during loading
        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(39);
        if (Time.realtimeSinceStartup - lastLoadYieldTime > LOAD_FRAME_TIME)
        {
            yield return null;
            lastLoadYieldTime = Time.realtimeSinceStartup;
        }

        //Set item light/particle colours
        foreach (DataStoreDB.DataFields.ItemData record in Globals.DataStoreDB.ReadDataFile(Consts.DB_INFO.Tables.ItemData, null, Globals.DataStoreGeneral.CurrGameID, Globals.DataStoreGeneral.CurrWorldID))
        {
            Globals.DataStoreInventory.GetItem(record.ItemType, record.ItemID).LightColor = Utils.HexToColor(record.LightColor);
            Globals.DataStoreInventory.GetItem(record.ItemType, record.ItemID).LightIntensity = record.LightColorIntensity;
            // An empty end colour gives a single-colour gradient; otherwise particle colours are
            // picked between start and end.
            if (record.Particle1EndColor == "")
            { 
                Globals.DataStoreInventory.GetItem(record.ItemType, record.ItemID).Particle1StartColor = new ParticleSystem.MinMaxGradient(Utils.HexToColor(record.Particle1StartColor));
            }
            else
            {
                Globals.DataStoreInventory.GetItem(record.ItemType, record.ItemID).Particle1StartColor = new ParticleSystem.MinMaxGradient(Utils.HexToColor(record.Particle1StartColor), Utils.HexToColor(record.Particle1EndColor));
            }
            if (record.Particle2EndColor == "")
            {
                Globals.DataStoreInventory.GetItem(record.ItemType, record.ItemID).Particle2StartColor = new ParticleSystem.MinMaxGradient(Utils.HexToColor(record.Particle2StartColor));
            }
            else
            {
                Globals.DataStoreInventory.GetItem(record.ItemType, record.ItemID).Particle2StartColor = new ParticleSystem.MinMaxGradient(Utils.HexToColor(record.Particle2StartColor), Utils.HexToColor(record.Particle2EndColor));
            }
        }

        //Buffer to limit frame rate during loading
        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(40);
        if (Time.realtimeSinceStartup - lastLoadYieldTime > LOAD_FRAME_TIME)
        {
            yield return null;
            lastLoadYieldTime = Time.realtimeSinceStartup;
        }

        //Get fixture pack info
        Dictionary<KeyValuePair<int, int>, List<DataStoreDB.DataFields.GamePacketItemData>> packItems = new Dictionary<KeyValuePair<int, int>, List<DataStoreDB.DataFields.GamePacketItemData>>();
        // Pack items are grouped by (fixture type, fixture ID) so chests and graves look up their
        // contents with the same key.
        foreach (DataStoreDB.DataFields.GamePacketItemData record in Globals.DataStoreDB.ReadDataFile(Consts.DB_INFO.Tables.GamePacketItemData, null, Globals.DataStoreGeneral.CurrGameID, Globals.DataStoreGeneral.CurrWorldID))
        {
            KeyValuePair<int, int> index = new KeyValuePair<int, int>(record.FixtureType, record.FixtureID);
            if (packItems.ContainsKey(index) == false)
            {
                packItems.Add(index, new List<DataStoreDB.DataFields.GamePacketItemData>());
            }
            packItems[index].Add(record);
        }

        //Buffer to limit frame rate during loading
        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(41);
        if (Time.realtimeSinceStartup - lastLoadYieldTime > LOAD_FRAME_TIME)
        {
            yield return null;
            lastLoadYieldTime = Time.realtimeSinceStartup;
        }

        // Stays true only when the chest table has no rows for this game and world; fresh contents
        // are then generated for both chests and graves.
        bool generateChestItems = true;
        Globals.DataStoreGeneral.TerratorFinalChestFrozen = false;
        foreach (DataStoreDB.DataFields.GamePuzzleChestData record in Globals.DataStoreDB.ReadDataFile(Consts.DB_INFO.Tables.GamePuzzleChestData, null, Globals.DataStoreGeneral.CurrGameID, Globals.DataStoreGeneral.CurrWorldID))
        {
            // The key is rebuilt from the chest's FixtureController, so record.ChestID must name a
            // chest instantiated above.
            KeyValuePair<int, int> index = new KeyValuePair<int, int>(ThePuzzleChests[record.ChestID].GetComponent<FixtureController>().FixtureType, ThePuzzleChests[record.ChestID].GetComponent<FixtureController>().FixtureID);

            generateChestItems = false;
            // A state 0 chest receives its stored items; any other state receives its stored list,
            // or an empty one if none was stored, together with the state passed to SetVisible.
            if (record.ChestState == 0)
            {
                ThePuzzleChests[record.ChestID].GetComponent<FixturePuzzleChest>().AddItems(packItems[index]);
            }
            else
            {
                //If the pickup has been purchased already, don't add thse items
                if (packItems.ContainsKey(index) == false)
                {
                    packItems.Add(index, new List<DataStoreDB.DataFields.GamePacketItemData>()); //Make it empty
                }
                ThePuzzleChests[record.ChestID].GetComponent<FixturePuzzleChest>().SetVisible(packItems[index], record.ChestState);
            }

            if (record.ChestState == 3) //Frozen
            {
                Globals.DataStoreGeneral.TerratorFinalChestFrozen = true;
            }
        }

        if (generateChestItems)
        {
            Globals.PhysBlockController.AllocatePuzzleChestItems();
        }

        //Buffer to limit frame rate during loading
        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(42);
        if (Time.realtimeSinceStartup - lastLoadYieldTime > LOAD_FRAME_TIME)
        {
            yield return null;
            lastLoadYieldTime = Time.realtimeSinceStartup;
        }

        if (generateChestItems)
        {
            AllocateUnknownGraveItems();
        }
        else
        {
            // With stored data, each grave gets its stored items; a grave with no entry gets an
            // empty list and is deactivated.
            for (int index = 0; index < TheUnknownGraves.Count; index++)
            {
                KeyValuePair<int, int> fixtureID = new KeyValuePair<int, int>(TheUnknownGraves[index].GetComponent<FixtureController>().FixtureType, TheUnknownGraves[index].GetComponent<FixtureController>().FixtureID);
                if (packItems.ContainsKey(fixtureID) == false)
                {
                    packItems.Add(fixtureID, new List<DataStoreDB.DataFields.GamePacketItemData>());
                    TheUnknownGraves[index].DeActivateObject();
                }

                TheUnknownGraves[index].AddItems(packItems[fixtureID]);
            }
        }

        //Buffer to limit frame rate during loading
        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(43);
        if (Time.realtimeSinceStartup - lastLoadYieldTime > LOAD_FRAME_TIME)
        {
            yield return null;
            lastLoadYieldTime = Time.realtimeSinceStartup;
        }

        //Setup freezers
        if (Globals.DataStoreGeneral.CurrWorldID == 0 && Globals.DataStoreGeneral.IsTerratorLevel && Globals.DataStoreGeneral.TerratorsKilled != Consts.TERRATOR.NUMBER_TO_SPAWN[Globals.DataStoreGeneral.CurrWorldID])
        {
            // Freezers are set frozen only when terrators remain and no boss fight is active; the
            // boss check is made once before the loop.
            bool bossFight = Globals.LevelController.TerratorSpawner.TerratorBoss();
            for (int index = 0; index < TheFreezers.Count; index++)
            {
                if (!bossFight)
                {
                    TheFreezers[index].SetFrozen();
                }
            }
        }

        //Pair doors and buttons together
        for (int doorBtnID = 0; doorBtnID < 25; doorBtnID++)
        {
            // A door and a button are linked only when both exist with the same ID; the button
            // also learns its ID from the slot.
            if (TheDoors[doorBtnID] != null && TheDoorsButtons[doorBtnID] != null)
            {
                TheDoorsButtons[doorBtnID].GetComponent<FixtureDoorButton>().buttonID = doorBtnID;
                TheDoorsButtons[doorBtnID].GetComponent<FixtureDoorButton>().TheDoor = TheDoors[doorBtnID];
                TheDoors[doorBtnID].GetComponent<FixtureDoor>().TheButton = TheDoorsButtons[doorBtnID];
            }
        }

        //Setup doors
        foreach (DataStoreDB.DataFields.GameDoorData record in Globals.DataStoreDB.ReadDataFile(Consts.DB_INFO.Tables.GameDoorData, null, Globals.DataStoreGeneral.CurrGameID, Globals.DataStoreGeneral.CurrWorldID))
        {
            // Replaces prefab door states with the saved ones, indexed by door ID, after doors and
            // buttons are paired.
            TheDoors[record.DoorID].GetComponent<FixtureDoor>().SetState(record.DoorState);
        }

        //Set all doors to a constant state for terrain terrain lab
        if (Globals.DataStoreGeneral.IsTerratorLevel)
        {
            // The code treats doors 0 to numPuzzles - 1 as entry doors, always opened, and door x
            // + numPuzzles as the exit of puzzle x; an open exit marks the puzzle complete. With 3
            // puzzles, door 4 is the exit of puzzle 1.
            for (int x = 0; x < numPuzzles; x++)
            {
                TheDoors[x].GetComponent<FixtureDoor>().SetState(0); //Open
                Globals.PhysBlockController.SetPuzzleExitDoor(x, TheDoors[x + numPuzzles].GetComponent<FixtureDoor>());
                if (TheDoors[x + numPuzzles].GetComponent<FixtureDoor>().doorState == 0)
                {
                    Globals.PhysBlockController.SetPuzzleComplete(x);
                }
            }
        }

        //Buffer to limit frame rate during loading
        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(44);
        if (Time.realtimeSinceStartup - lastLoadYieldTime > LOAD_FRAME_TIME)
        {
            yield return null;
            lastLoadYieldTime = Time.realtimeSinceStartup;
        }

        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(45);
        /*
         * Load liquids
         */
        req = Resources.LoadAsync("Prefabs/Liquid");
        yield return req;
        GameObject myLiquid = req.asset as GameObject;

        // Four liquid types, each with a line material and a colour material, indexed by
        // LiquidType.
        Material[] myLiquidMat = new Material[4];
        GameObject myLiquidParticles = null;
        // Above-surface particles are per world; when the asset is absent req.asset is null and no
        // particles are added to liquids.
        req = Resources.LoadAsync(string.Format("Prefabs/LiquidAbove_{0:D1}", Globals.DataStoreGeneral.CurrWorldID));
        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(46);
        if (req != null)
        {
            yield return req;
            myLiquidParticles = req.asset as GameObject;
        }

        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(47);
        req = Resources.LoadAsync(string.Format("Materials/VerticalWater_2D_{0:D3}", 0));
        yield return req;
        myLiquidMat[0] = req.asset as Material;

        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(48);
        req = Resources.LoadAsync(string.Format("Materials/VerticalWater_2D_{0:D3}", 1));
        yield return req;
        myLiquidMat[1] = req.asset as Material;

        req = Resources.LoadAsync(string.Format("Materials/VerticalWater_2D_{0:D3}", 2));
        yield return req;
        myLiquidMat[2] = req.asset as Material;

        req = Resources.LoadAsync(string.Format("Materials/VerticalWater_2D_{0:D3}", 3));
        yield return req;
        myLiquidMat[3] = req.asset as Material;

        Material[] myLiquidMat2 = new Material[4];
        req = Resources.LoadAsync(string.Format("Materials/VerticalWater_2D_2_{0:D3}", 0));
        yield return req;
        myLiquidMat2[0] = req.asset as Material;

        req = Resources.LoadAsync(string.Format("Materials/VerticalWater_2D_2_{0:D3}", 1));
        yield return req;
        myLiquidMat2[1] = req.asset as Material;

        req = Resources.LoadAsync(string.Format("Materials/VerticalWater_2D_2_{0:D3}", 2));
        yield return req;
        myLiquidMat2[2] = req.asset as Material;

        req = Resources.LoadAsync(string.Format("Materials/VerticalWater_2D_2_{0:D3}", 3));
        yield return req;
        myLiquidMat2[3] = req.asset as Material;

        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(49);
        yieldRec = 0;
        // waterType ends as the last liquid's type and decides the splash colour below; with no
        // liquids it stays 0.
        Color waterColor = Color.white;
        int waterType = 0;
        foreach (DataStoreDB.DataFields.LiquidData record in Globals.DataStoreDB.ReadDataFile(Consts.DB_INFO.Tables.LiquidData, null, Globals.DataStoreGeneral.CurrGameID, Globals.DataStoreGeneral.CurrWorldID))
        {
            //Buffer to limit frame rate during loading
            if (++yieldRec % 2 == 0 && Time.realtimeSinceStartup - lastLoadYieldTime > LOAD_FRAME_TIME)
            {
                yield return null;
                lastLoadYieldTime = Time.realtimeSinceStartup;
            }

            GameObject enemy        = Instantiate(myLiquid);
            enemy.name              = "Liquid_" + record.LiquidType + "_" + record.LiquidID;

            //Set the Width/Height of the liquid
            enemy.GetComponent<Liquid>().LiquidLine.GetComponent<Water2DTool.Water2D_Tool>().handlesPosition[0] = new Vector2(0, record.LiquidHeight / 2f);
            enemy.GetComponent<Liquid>().LiquidLine.GetComponent<Water2DTool.Water2D_Tool>().handlesPosition[1] = new Vector2(0, -record.LiquidHeight / 2f);
            enemy.GetComponent<Liquid>().LiquidLine.GetComponent<Water2DTool.Water2D_Tool>().handlesPosition[2] = new Vector2(-record.LiquidWidth / 2f, 0);
            enemy.GetComponent<Liquid>().LiquidLine.GetComponent<Water2DTool.Water2D_Tool>().handlesPosition[3] = new Vector2(record.LiquidWidth / 2f, 0);
            enemy.GetComponent<Liquid>().LiquidLine.GetComponent<Water2DTool.Water2D_Tool>().RecreateWaterMesh();

            enemy.transform.parent                  = liquidsGroup.transform;
            enemy.transform.position                = new Vector2(record.LiquidPosX, record.LiquidPosY);
            enemy.GetComponent<Liquid>().LiquidLine.GetComponent<MeshRenderer>().material = myLiquidMat[record.LiquidType];
            enemy.GetComponent<Liquid>().LiquidColour.GetComponent<MeshRenderer>().material = myLiquidMat2[record.LiquidType];
            waterType = record.LiquidType;

            // Liquid positions are centres; the block fill starts at centre minus half size,
            // truncated. Centre (12.5, 7), width 3, height 2 gives blocks x 11 to 13 and y 6 to 7.
            int startX = (int)(record.LiquidPosX - (record.LiquidWidth / 2f));
            int startY = (int)(record.LiquidPosY - (record.LiquidHeight / 2f));
            for (int xb = 0; xb < record.LiquidWidth; xb++)
            {
                for (int yb = 0; yb < record.LiquidHeight; yb++)
                {
                    TheBlocks.SetLiquid(startX + xb, startY + yb, record.LiquidType, enemy);
                }
            }

            //Add liquid particles
            if (myLiquidParticles)
            {
                GameObject particle = Instantiate(myLiquidParticles, enemy.transform);
                // Particles sit a quarter block below the top surface: height 3 gives local y
                // 1.25.
                particle.transform.localPosition = new Vector3(0f, Mathf.Ceil(record.LiquidHeight) / 2f - 0.25f, 0f);
                particle.GetComponent<LiquidSmoke>().SetLavaSmokeSize(record.LiquidWidth);
            }
        }

        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(50);
        req = Resources.LoadAsync("Prefabs/LiquidSplash");
        yield return req;
        GameObject myLiquidSplash = req.asset as GameObject;
        waterColor = myLiquidMat2[waterType].GetColor("_BaseColor");
        // Five splash objects are made up front, tinted with the water colour and deactivated;
        // PlayLiquidSplash cycles through them.
        for (int index = 0; index < 5; index++)
        {
            //Buffer to limit frame rate during loading
            if (index % 2 == 0 && Time.realtimeSinceStartup - lastLoadYieldTime > LOAD_FRAME_TIME)
            {
                yield return null;
                lastLoadYieldTime = Time.realtimeSinceStartup;
            }

            LiquidSplashPool[index] = Instantiate(myLiquidSplash, liquidsGroup.transform);
            ParticleSystem.MainModule myMod = LiquidSplashPool[index].GetComponent<ParticleSystem>().main;
            myMod.startColor = waterColor;
            LiquidSplashPool[index].SetActive(false);
        }


        //Buffer to limit frame rate during loading
        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(51);
        yield return StartCoroutine(physObjectsGroup.GetComponent<PhysObjectController>().LoadData());

        // Seen blocks are applied after physics objects load and before the minimap is built from
        // them.
        TheBlocks.UpdateSeenApply();

        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(52);
        yield return StartCoroutine(Globals.GUI_Hud.MiniMap.InitMiniMap());

        /*
         * Load terrain background map
         */

        //Check if player has already visited this location
        UpdatePlayerPos();

        // Pirate Messages - Hide Message Window HUD, if not terrain and not terrator (only message are tutorial ones)
        // or terrain and firsttime terrain - check for pirate of the day etc
        if ((Globals.DataStoreGeneral.CurrWorldID != 0) || 
            (Globals.DataStoreGeneral.CurrWorldID == 0 &&
            Globals.DataStoreGeneral.AuraTeleportedFrom == 0) )
        {
            Globals.DataStorePirateMessages.HideAllMessagesHUD();
        }

        //Move the scroll window to the latest message
        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(53);
        if (Time.realtimeSinceStartup - lastLoadYieldTime > LOAD_FRAME_TIME)
        {
            yield return null;
            lastLoadYieldTime = Time.realtimeSinceStartup;
        }
        Globals.GUI_Messages.GetComponent<ScrollRect>().verticalScrollbar.size = 1f; //this should be about right when it's not quite perfect

        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(54);
        // Foreground tile meshes are built here, while Update is still issuing background atlas
        // requests.
        yield return StartCoroutine(TheBlocks.CreateMeshes(theTilesFG));

        // The quad is 1x1 and each tile is scaled to 8x8, so offset 4 centres it on its cell: tile
        // (2, 1) sits at (20, 12).
        int atlasOffset = atlasBGSize / 2;
        int atlasSeq = 0;

        Mesh atlasQuad = Utils.CreateQuadMesh(1, 1, false);
        atlasQuad.name = "Atlas_BG_Quad";

        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(55);
        req = Resources.LoadAsync("Materials/AtlasMatBG");
        yield return req;
        Material atlasMat = req.asset as Material;

        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(56);
        // Check all the resBGAtlas images have been loaded
        while (resBGAtlasSeq != resBGAtlas.Length)
        {
            // First waits until Update has issued a request for every atlas image, then until
            // every callback has stored its texture.
            yield return null;
            lastLoadYieldTime = Time.realtimeSinceStartup;
        }

        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(57);
        // Wait till they have been assigned to objects
        while (resBGAtlasLoaded < resBGAtlas.Length)
        {
            yield return null;
            lastLoadYieldTime = Time.realtimeSinceStartup;
        }

        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(58);
        for (int x = 0; x < atlasBGX; x++)
        {
            for (int y = 0; y < atlasBGY; y++)
            {
                // Tiles are numbered column by column with y changing fastest, and atlasSeq picks
                // the image with that number: with 8 rows, tile (1, 0) uses atlas 8.
                GameObject atlasObj = new GameObject("Atlas_" + atlasSeq.ToString("D3"));
                atlasObj.transform.parent = theTilesBG.transform;
                atlasObj.transform.localPosition = new Vector3(x * atlasBGSize + atlasOffset, y * atlasBGSize + atlasOffset, 0);
                atlasObj.layer = Consts.LAYERS.INDEX.BACKGROUND_CAMERA;
                atlasObj.transform.localScale = new Vector3(atlasBGSize, atlasBGSize, 1f);

                atlasObj.AddComponent<MeshFilter>().sharedMesh = atlasQuad;
                MeshRenderer atlasMeshRenderer = atlasObj.AddComponent<MeshRenderer>();
                atlasMeshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                atlasMeshRenderer.receiveShadows = false;
                atlasMeshRenderer.material = atlasMat;
                // Reading material back gives each tile its own material instance, so each can
                // hold a different texture; the array slot is then cleared.
                atlasMeshRenderer.material.mainTexture = resBGAtlas[atlasSeq];
                resBGAtlas[atlasSeq] = null; //Don't need this any longer
                atlasMeshRenderer.sortingLayerName = "Background";

                atlasSeq++;

                //Buffer to limit frame rate during loading
                if (atlasSeq % 20 == 0 && Time.realtimeSinceStartup - lastLoadYieldTime > LOAD_FRAME_TIME)
                {
                    yield return null;
                    lastLoadYieldTime = Time.realtimeSinceStartup;
                }
            }
        }

        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(59);
        //Release BG Atlas memory
        resBGAtlas = null;

        //Buffer to limit frame rate during loading
        if (Time.realtimeSinceStartup - lastLoadYieldTime > LOAD_FRAME_TIME)
        {
            yield return null;
            lastLoadYieldTime = Time.realtimeSinceStartup;
        }

        ///////////////////////////////////////////////////////////////////////////////////////////
        // Load Far Terrain Background Map
        ///////////////////////////////////////////////////////////////////////////////////////////
        int bgfSize     = 16;
        // Far background tiles are 16 blocks wide and the loops start at -1, adding a ring on the
        // left and bottom: a 100x60 level gives 7 by 5 cells, looped as 8 by 6, 48 tiles, the
        // first at (-8, -8).
        int bgfX        = (int)Mathf.Ceil((float)CurrInfo.levelSizeWidth / (float)bgfSize);
        int bgfY        = (int)Mathf.Ceil((float)CurrInfo.levelSizeHeight / (float)bgfSize) + 1; //+1 to help cover bottom of scree
        int bgfOffset   = bgfSize / 2;
        int bgfSeq      = 0;

        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(60);
        req = Resources.LoadAsync("Materials/AtlasMatBGF");
        yield return req;
        Material bgfMat = req.asset as Material;


        // One far background texture per world, with no SD folder in its path; it is put straight
        // onto the shared bgfMat.
        addHandle3 = Addressables.LoadAssetsAsync<Texture2D>(string.Format("Assets/Atlas/W_{0:D3}_BGF_000.png", Globals.DataStoreGeneral.CurrWorldID),
            op => {
                if (op == null)
                {
                    LoadSpritesError(string.Format("BackgroundFarAtlas: {0}:{1}", Globals.DataStoreGeneral.CurrWorldID, textureLevelFolder));
                    return;
                }
                bgfMat.mainTexture = op;
            }
        );
        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(61);
        // Tiles are created only after this load has completed.
        yield return addHandle3;

        yieldRec = 0;
        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(62);
        for (int x = -1; x < bgfX; x++)
        {
            for (int y = -1; y < bgfY; y++)
            {
                // Here the frame budget is checked on every fifth tile.
                if (++yieldRec == 5)
                {
                    yieldRec = 0;
                    if (Time.realtimeSinceStartup - lastLoadYieldTime > LOAD_FRAME_TIME)
                    {
                        yield return null;
                        lastLoadYieldTime = Time.realtimeSinceStartup;
                    }
                }

                GameObject atlasObj = new GameObject("BGF_" + bgfSeq.ToString("D3"));
                atlasObj.transform.parent = theBackgroundFar.transform;
                atlasObj.transform.localPosition = new Vector3(x * bgfSize + bgfOffset, y * bgfSize + bgfOffset, 0);
                atlasObj.layer = Consts.LAYERS.INDEX.BACKGROUND_CAMERA_NO_LIGHT;
                atlasObj.transform.localScale = new Vector3(bgfSize, bgfSize, 1f);

                atlasObj.AddComponent<MeshFilter>().sharedMesh = atlasQuad;
                MeshRenderer atlasMeshRenderer = atlasObj.AddComponent<MeshRenderer>();
                atlasMeshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                atlasMeshRenderer.receiveShadows = false;
                // All far tiles share bgfMat and its one texture, unlike the near tiles.
                atlasMeshRenderer.material = bgfMat;
                atlasMeshRenderer.sortingLayerName = "BackgroundFar";
                bgfSeq++;
            }
        }

        //Buffer 
        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(63);
        yield return null;

        //Init and Backpack messages
        Globals.GUI_Backpack.Init();

        if (openBackPack)
        {
            Globals.GUI_Backpack.OpenPanel();
        }
        else
        {
            Globals.GUI_Backpack.ClosePanel();
        }

        if (openDevInfo)
        {
            Globals.GUI_Hud.OpenDevInfo();
        }
        else
        {
            Globals.GUI_Hud.CloseDevInfo();
        }

        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(64);
        // The messages panel is initialised and restored only off terrator levels.
        if (Globals.DataStoreGeneral.IsTerratorLevel == false)
        {
            Globals.GUI_Messages.Init();
            if (openMessages)
            {
                Globals.GUI_Messages.OpenPanel();
            }
            else
            {
                Globals.GUI_Messages.ClosePanel();
            }

            //Buffer to limit frame rate during loading
            if (Time.realtimeSinceStartup - lastLoadYieldTime > LOAD_FRAME_TIME)
            {
                yield return null;
                lastLoadYieldTime = Time.realtimeSinceStartup;
            }
        }


        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(65);
        //Setup the enemies
        yield return StartCoroutine(Globals.EnemyController.LoadData());

        // Captured after the level data set the lights and before the brightness setting scales
        // them.
        SpotLightPlayerStartingIntensity = LightsPlayerSpot.intensity;
        SpotLightBackgroundStartingIntensity = LightsBackgroundSpot.intensity;

        AdjustSpotIntensity(Globals.DataStoreGeneral.Settings.GraphicsBrightness);

        //Finalize the player
        Globals.PlayerController.Init();

        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(66);
        //Finalize the player state
        Globals.PlayerController.PlayerInfo.FreezePlayer();

        //Buffer to limit frame rate during loading
        if (Time.realtimeSinceStartup - lastLoadYieldTime > LOAD_FRAME_TIME)
        {
            yield return null;
            lastLoadYieldTime = Time.realtimeSinceStartup;
        }

        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(67);
        //Wait for terrator spawning to init
        yield return TerratorSpawner.InitTerrators();

        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(68);
        if (Time.unscaledTime - TeleportStartTime < 3f)
        {
            yield return new WaitForSecondsRealtime(3f - (Time.unscaledTime - TeleportStartTime));
        }

        //Reset frames
        Globals.DataStoreStats.fpsTotal = 0;
        Globals.DataStoreStats.fpsMax = 0;
        // Min starts high so the first measured fps replaces it.
        Globals.DataStoreStats.fpsMin = 9999;
        Globals.DataStoreStats.fpsSeconds = 0;


        // StartLevel runs as its own coroutine, so a caller waiting on LoadLevel resumes before
        // the fade-out and hints finish.
        StartCoroutine(StartLevel());
        Globals.GUIController.teleportDebugFinishedLoadLevelTime = Time.unscaledTime;
    }

    /// <summary>
    /// Adjust the player/background light brightness spot to a factor of its original intensity.
    /// </summary>
    /// <param name="brightnessMod">Factor from 0.3 - 1.5</param>
    public void AdjustSpotIntensity(float brightnessMod)
    {
        // Scales from the captured starting values, so repeated calls don't compound: a start of
        // 2.0 with a factor of 0.5 gives 1.0 every time.
        LightsPlayerSpot.intensity             = SpotLightPlayerStartingIntensity * brightnessMod;
        LightsBackgroundSpot.intensity         = SpotLightBackgroundStartingIntensity * brightnessMod;
    }

    /// <summary>
    /// Plays the liquid splash particle at the location it hit the liquid (used for ladder or water hole)
    /// </summary>
    /// <param name="thePos"></param>
    public void PlayLiquidSplash(Vector3 thePos)
    {
        // Round-robin over the five pooled splashes; the index starts at -1 so the first call uses
        // slot 0.
        LiquidSplashIdx++;
        // On wrap-around, if slot 0 is still active the splash is skipped and the index parked at
        // -1, so the next call tries slot 0 again. Slots 1 to 4 are reused without that check.
        if (LiquidSplashIdx == 5)
        {
            LiquidSplashIdx = 0;
            if (LiquidSplashPool[LiquidSplashIdx].activeInHierarchy)
            {
                LiquidSplashIdx = -1; //Let the particle play that was the originally queued one
                return;
            }
        }
        LiquidSplashPool[LiquidSplashIdx].transform.position = thePos;
        LiquidSplashPool[LiquidSplashIdx].SetActive(true);
    }


    /// <summary>
    /// Sets up the position and rotation of the magnetic particle to give visual aide
    /// </summary>
    /// <param name="x">The X position of the block</param>
    /// <param name="y">The Y position of the block</param>
    /// <param name="theParticle">The particle GameObject</param>
    /// <param name="dir">The Direction in relation to the block position</param>
    /// <param name="type">Either attractive or replel. This value should be used against flags to determin if the particle should be seen or not</param>
    void SetupMagParticle(int x, int y, GameObject theParticle, Utils.IntVector2 dir, int type)
    {
        // Measures how far the magnet path runs: starting with the cell two away from the fixture,
        // endPos grows while the path bit stays set. Bits set two and three cells to the right but
        // not four give endPos 3.
        int endPos = 1;
        while (Utils.IsBitSetNotNull(Globals.Blocks.GetMagnetizedPath(x + dir.X + (endPos * dir.X), y + dir.Y + (endPos * dir.Y), -1), type) == true)
        {
            endPos++;
        }
        // Horizontal directions rotate by 90 times dir.X (90 right, -90 left), a positive Y
        // direction by 180, and a negative Y direction stays at 0.
        int rotTheta = 0;
        if (dir.Y == 0)
        {
            rotTheta = 90 * dir.X;
        }
        else if (dir.Y > 0)
        {
            rotTheta = 180;
        }

        // Only attract particles are moved, to (endPos + 0.5) times the direction; repel particles
        // keep their prefab position.
        if (type == Consts.PHYS_BLOCKS.MAG_PATH.ATTRACT.DOWN || 
            type == Consts.PHYS_BLOCKS.MAG_PATH.ATTRACT.UP   || 
            type == Consts.PHYS_BLOCKS.MAG_PATH.ATTRACT.LEFT || 
            type == Consts.PHYS_BLOCKS.MAG_PATH.ATTRACT.RIGHT)
        {
            theParticle.transform.position = new Vector3((endPos + .5f) * dir.X, (endPos + .5f) * dir.Y, 0f);
        }

        theParticle.transform.rotation = Quaternion.Euler(0, 0, rotTheta);
        ParticleSystem.MainModule psParts = theParticle.GetComponent<ParticleSystem>().main;
        // Lifetime grows with path length: endPos 1 gives 0.2 s, endPos 3 gives 1.2 s.
        psParts.startLifetime = 0.5f * endPos - 0.3f;
        theParticle.SetActive(true);
    }

    /// <summary>
    /// Update for LevelController.
    /// Handles inital and delayed loading of the background atlas terrain files
    /// </summary>
    void Update()
    {
        // resBGAtlasSeq stays -1 until LoadLevel sets it to 0, so nothing is requested before the
        // arrays exist.
        if (resBGAtlasSeq == -1)
        {
            return;
        }

        // Issues at most three atlas requests per frame; completion order is not tied to request
        // order.
        for (int i = 0; i < 3; i++)
        {
            if (resBGAtlasSeq < addHandle2.Length)
            {
                // File names carry the world ID, the terrator identifier and the sequence number,
                // e.g. W_002_BG_Atlas_017.png when the identifier is empty.
                string fName = string.Format("Assets/Atlas/W_{0:D3}{1}_BG_Atlas_{2:D3}.png", Globals.DataStoreGeneral.CurrWorldID, Globals.DataStoreGeneral.TerratorLevelIdentifier(), resBGAtlasSeq);
                addHandle2[resBGAtlasSeq] = Addressables.LoadAssetsAsync<Texture2D>(fName,
                    op => {
                        if (op == null)
                        {
                            LoadSpritesError(string.Format("BackgroundAtlas: {0}:{1}:{2}", resBGAtlasSeq, Globals.DataStoreGeneral.CurrWorldID, textureLevelFolder));
                            return;
                        }
                        //The atlas index is taken from the file name
                        string[] splFile = op.name.Split(new char[] { '_' });
                        int opIdx = int.Parse(splFile[4]);
                        resBGAtlas[opIdx] = op;
                        resBGAtlasLoaded++;
                    }
                );
                resBGAtlasSeq++;
            }
        }

        // Once every request is issued Update disables itself; LoadLevel's wait on
        // resBGAtlasLoaded covers the arrivals.
        if (resBGAtlasSeq == resBGAtlas.Length)
        {
            enabled = false;
        }
    }

#region Level Pause/Unpause Control

    /// <summary>
    /// Pauses are counted so nested callers can each pause and unpause; only the first call
    /// quietens sound, stops time and freezes teleporters, and only the UnPauseGame call that
    /// brings the count back to 0 undoes it.
    /// </summary>
    public void PauseGame(bool quietenSound, bool keepTimeScale)
    {
        pauseLevel++;

        if (pauseLevel > 1)
        {
            return;
        }

        //Makes all the music and sound effects quiet to give
        //the overall game a quieter feel when in use
        if (quietenSound)
        {
            Globals.SoundController.GamePause();
        }

        // Remembered so the matching UnPauseGame restores sound only if this pause quietened it.
        gamePauseQuieten = quietenSound;

        // keepTimeScale lets a caller pause without stopping game time.
        if (!keepTimeScale)
        {
            Time.timeScale = 0f;
        }

        //Freeze the teleporter particle effect
        int minX = Mathf.Clamp(Globals.PlayerController.PlayerInfo.CurrBlockX - CurrInfo.screenVisX - 4, 0, Globals.LevelController.CurrInfo.levelSizeWidth);
        // Scans the visible half-extents plus 4 blocks on each side, clamped to the level: player
        // x 50 with screenVisX 11 gives x from 35 while below 65.
        int maxX = Mathf.Clamp(Globals.PlayerController.PlayerInfo.CurrBlockX + CurrInfo.screenVisX + 4, 0, Globals.LevelController.CurrInfo.levelSizeWidth);
        int maxY = Mathf.Clamp(Globals.PlayerController.PlayerInfo.CurrBlockY + CurrInfo.screenVisY + 4, 0, Globals.LevelController.CurrInfo.levelSizeHeight);
        int minY = Mathf.Clamp(Globals.PlayerController.PlayerInfo.CurrBlockY - CurrInfo.screenVisY - 4, 0, Globals.LevelController.CurrInfo.levelSizeHeight);
        // Stepping by 2 visits every second block on each axis.
        for (int i = minX; i < maxX; i += 2)
        {
            for (int j = minY; j < maxY; j += 2)
            {
                //Only if a teleporter within this block range
                Globals.Blocks.FreezeTeleporter(i, j, true);
            }
        }
    }

    public void UnPauseGame()
    {
        // Returns early while outer pauses remain.
        pauseLevel--;

        if (pauseLevel != 0)
        {
            return;
        }

        //Restore the players ability to see the game full scale
        Globals.PlayerController.pausedPreviousFrame = true; //To disable the playerController update on the next frame
        // Time is set to 1 here even if the pause had kept the time scale.
        Time.timeScale = 1f;

        //Makes all the music and sound effects quiet to give
        //the overall game a quieter feel when in use
        if (gamePauseQuieten)
        {
            Globals.SoundController.GameUnPause();
        }

        Globals.GUIController.guiCamera.enabled = false;

        //UnFreeze the teleporter particle effect
        int minX = Mathf.Clamp(Globals.PlayerController.PlayerInfo.CurrBlockX - CurrInfo.screenVisX - 4, 0, Globals.LevelController.CurrInfo.levelSizeWidth);
        int maxX = Mathf.Clamp(Globals.PlayerController.PlayerInfo.CurrBlockX + CurrInfo.screenVisX + 4, 0, Globals.LevelController.CurrInfo.levelSizeWidth);
        int maxY = Mathf.Clamp(Globals.PlayerController.PlayerInfo.CurrBlockY + CurrInfo.screenVisY + 4, 0, Globals.LevelController.CurrInfo.levelSizeHeight);
        int minY = Mathf.Clamp(Globals.PlayerController.PlayerInfo.CurrBlockY - CurrInfo.screenVisY - 4, 0, Globals.LevelController.CurrInfo.levelSizeHeight);
        for (int i = minX; i < maxX; i += 2)
        {
            for (int j = minY; j < maxY; j += 2)
            {
                //Only if a teleporter within this block range
                Globals.Blocks.FreezeTeleporter(i, j, false);
            }
        }
    }    

    /// <summary>
    /// Nesting depth of PauseGame calls not yet matched by UnPauseGame.
    /// </summary>
    int pauseLevel = 0;
    bool gamePauseQuieten = false;

    #endregion

#region Level Start Call Controls

    /// <summary>
    /// Finishes the level start after LoadLevel: switches music, fades out the teleport overlay
    /// over about one second of real time, shows first-visit hints, releases the player and clears
    /// LoadingWorld.
    /// </summary>
    IEnumerator StartLevel()
    {
        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(69);
        //Buffer to limit frame rate during loading
        if (Time.realtimeSinceStartup - lastLoadYieldTime > LOAD_FRAME_TIME)
        {
            yield return null;
            lastLoadYieldTime = Time.realtimeSinceStartup;
        }

        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(70);
        Utils.Trace.InWorld = true;
        Color fadeCol = new Color(1f, 1f, 1f, 1f);

        //Set desired level music
        Globals.SoundController.StopSound(27);
        Globals.SoundController.PlaySound(28);
        // Pitch is reset on two per-world sound slots, each a base number plus the world ID; the
        // second is then played only when no terrator boss is active.
        Globals.SoundController.ResetPitch(92 + Globals.DataStoreGeneral.CurrWorldID);
        Globals.SoundController.ResetPitch(88 + Globals.DataStoreGeneral.CurrWorldID);
        if (Globals.LevelController.TerratorSpawner.TerratorBoss()== false)
        {
            Globals.SoundController.PlaySound(88 + Globals.DataStoreGeneral.CurrWorldID, 0.25f, null); // No callback
        }

        //Fade out the teleporter renderer
        RawImage theEffect = TeleportParticleRenderTexture.GetComponent<RawImage>();
        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(71);
        while (fadeCol.a > 0)
        {
            // Alpha drops by real frame time, so the fade takes about one second even with the
            // time scale at 0.
            fadeCol.a -= Time.unscaledDeltaTime;
            fadeCol.a = Mathf.Clamp01(fadeCol.a);
            theEffect.color = fadeCol;
            Globals.GUIController.TeleportTextContainer.alpha = fadeCol.a; //Nothing to do with the guis, just easiest place to call from
            //Update GUI teleport text
            yield return null;
        }

        lastLoadYieldTime = Time.realtimeSinceStartup;
        Globals.GUIController.TeleportTextAnimate.SetDebugCounter(72);
        //Restore
        TeleportParticleCamera.SetActive(false);
        Globals.GUIController.TeleportParticleRenderCamera.targetTexture.Release();

        // When a hint modal is shown, EnablePlayerStart is called inside that branch, and this
        // flag stops it being called again afterwards.
        bool waitForHintMessageClick = false;
        if (Globals.DataStoreGeneral.VisitedBefore == false)
        {
            //Hints
            if (Globals.DataStoreGeneral.TutorialStage == 0 && Globals.DataStoreGeneral.TutorialFirstStage00Message00 == false)
            {
                yield return new WaitForSecondsRealtime(1f);

                EnablePlayerStart();

                waitForHintMessageClick = true;

                Globals.DataStoreGeneral.TutorialFirstStage00Message00 = true;
                // The first modal's OK issues the message, shows a second modal and moves the
                // highlight to the minimap; the second modal's OK clears the highlight.
                Globals.GUIController.DisplayModalInfo(Globals.DataStorePirateMessages.AddStaticParams(69), new string[] { "OK" }, new System.Action[] { () =>
                {
                    Globals.DataStorePirateMessages.IssueMsg(69, false, true); //Trigger message hint second message
                    Globals.DataStoreGeneral.TutorialFirstStage00Message02 = true;
                    Globals.GUIController.DisplayModalInfo(Globals.DataStorePirateMessages.AddStaticParams(71), new string[] { "OK" }, new System.Action[] { () =>
                    {
                        Globals.GUIController.ModalFadeChange(100);
                        Globals.GUIController.UIHighlighters[0].StopHighlight();
                        Globals.DataStorePirateMessages.IssueMsg(71, false, true);
                    } }, 0, 0, 1);
                    Globals.GUIController.ModalFadeChange(50);
                    Globals.GUIController.UIHighlighters[0].StopHighlight();

                    //Start highlighting UI
                    Globals.GUIController.UIHighlighters[0].StartHighlight(UIHighlighter.HighlightType.STRETCH, UIHighlighter.ArrowsType.ALL_HORIZONTAL, Globals.GUI_Hud.MiniMap.transform, Vector2.zero);
                }}, 0, 0, 1, false, true); //false as the ship doesn't exist so fast enough, and preserve object as it needs to be viewable later on too

                //Open the hud status
                if (Globals.GUI_Hud.MainPanel.activeInHierarchy == false)
                {
                    Globals.GUI_Hud.HUDStatusToggle();
                }

                //Open the hud messages tab
                if (Globals.GUI_Messages.IsOpen() == false)
                {
                    Globals.GUI_Messages.TogglePanel();
                }

                //Switch to the Tabs from the minimap
                Globals.GUI_Hud.ChangeTabGroupHUD(2);

                Globals.GUIController.ModalFadeChange(50);
                Globals.GUIController.UIHighlighters[0].StartHighlight(UIHighlighter.HighlightType.STRETCH, UIHighlighter.ArrowsType.ALL, Globals.GUI_Hud.TheMessagesRef.transform, Vector2.zero);
            }

            //Issure always the start game help hint
            if (Globals.DataStoreGeneral.CurrWorldID == 0 && Globals.DataStoreGeneral.IsTerratorLevel)
            {
                //Add a hint message to the messages window
                //This is a very short message so only issue one.
                Globals.DataStorePirateMessages.IssueMsg(62, false, false);
            }
            else
            {
                //Add a hint message to the messages window
                //This is a very short message so only issue one.
                Globals.DataStorePirateMessages.IssueMsg(6 + Globals.DataStoreGeneral.CurrWorldID, false, false);
            }
            // Set so the hints above run once; SaveLevel writes it back to the world record.
            Globals.DataStoreGeneral.VisitedBefore = true;
        }
        else if (Globals.DataStoreGeneral.TutorialFirstStageExtraMessage00 == false && 
                 Globals.DataStoreInventory.GetItem(26, 9).ItemInvCount > 0)
        {
            //Give a few seconds to venture around and then issue a hint

            yield return new WaitForSecondsRealtime(1f);

            //Enabled when you open a particular door, then come back to the ship. 
            //Musings on the mining essense.
            EnablePlayerStart();
            waitForHintMessageClick = true;
            if (Globals.GUI_Hud.MainPanel.activeInHierarchy == false)
            {
                Globals.GUI_Hud.HUDStatusToggle();
            }

            Globals.DataStoreGeneral.TutorialFirstStageExtraMessage00    = true;
            Globals.GUIController.DisplayModalInfo(Globals.DataStorePirateMessages.AddStaticParams(92), new string[] { "OK" }, new System.Action[] { () =>
            {
                Globals.GUIController.ModalFadeChange(100);
                Globals.GUIController.UIHighlighters[0].StopHighlight();
                Globals.DataStorePirateMessages.IssueMsg(92, false, true);              
            }}, 0, 0, 1, 92);

            Globals.GUIController.ModalFadeChange(50);
            Globals.GUIController.UIHighlighters[0].StartHighlight(UIHighlighter.HighlightType.STRETCH, UIHighlighter.ArrowsType.ALL, Globals.GUI_Hud.MiniMap.IconsButton.transform, Vector2.zero);
        }

        //Go into the mode that suits the device being used at present
        if(waitForHintMessageClick == false)
        {
            EnablePlayerStart();
        }

        // Start time on the scaled clock, taken after the player is released.
        CurrInfo.StartTime = Time.time;

        //After viewing the start message, if the terrator is available that kills the
        //initial terrator, the summon him if not done so already
        if (Globals.LevelController.TerratorSpawner.TerratorBoss())
        {
            Globals.LevelController.TerratorSpawner.Summon(2, -1);
        }

        //Pause the level in case a Escape key pause is required
        if(Globals.Achievements.IsSteamOverLayOpen())
        {
            Globals.GUIController.DisplayIngameGUI("ESC_MENU");
        }

        // Cleared last, once hints and player release are in place.
        Globals.DataStoreGeneral.LoadingWorld = false;
        if (Consts.ENV_ALPHA == true)
        { 
            Globals.StatsServer.UploadStats("TYPE13|0|" + Globals.DataStoreGeneral.Settings.SerialKey); 
        }
    }


    /// <summary>
    /// Releases the player after loading: restores game time, unfreezes the player and sets up the
    /// cursor. Used by both hint branches and the default path.
    /// </summary>
    void EnablePlayerStart()
    {
        Time.timeScale = 1f;
        Globals.PlayerController.PlayerInfo.UnFreezePlayer();  //Need to call frozen player since keys are disabled
        Globals.PlayerController.SetCursorTargetType();
        Globals.GUIController.SetCursorVisible(true);
    }

#endregion

#region Level Saving

    /// <summary>
    /// Saves everything for the current world in a fixed order over several frames: fixtures (with
    /// their own inner frame), blocks, inventory, HUD, messages and minimap, then stats, physics
    /// objects, settings, player and the world record.
    /// </summary>
    public IEnumerator SaveLevel()
    {
        // In world 0, records whether the player is leaving the terrator level (2) or the normal
        // level (1); LoadLevel checks this value against 0 and 1 when choosing the spawn.
        if (Globals.DataStoreGeneral.CurrWorldID == 0)
        {
            if (Globals.DataStoreGeneral.IsTerratorLevel)
            {
                Globals.DataStoreGeneral.AuraTeleportedFrom = 2;
            }
            else
            {
                Globals.DataStoreGeneral.AuraTeleportedFrom = 1;
            }
            Globals.DataStoreDB.TableUpdateData(Consts.DB_INFO.Tables.GameData, new DataStoreDB.DataFields.GameData() { AuraTeleportedFrom = Globals.DataStoreGeneral.AuraTeleportedFrom }, Globals.DataStoreGeneral.CurrGameID, -1);
        }

        yield return StartCoroutine(SaveFixturesData()); //Have to run these sequentually (only in time or in reference)
        Globals.Blocks.SaveData();

        yield return null; //Some inventory items write additional new items (specficially enemy 000 item)
        Globals.GUI_Backpack.RefreshComputerAIUnknowns();
        Globals.DataStoreInventory.SaveData();
        Globals.GUI_Hud.SaveData();
        Globals.DataStorePirateList.SaveData();
        Globals.DataStorePirateMessages.SaveData();
        Globals.GUI_Hud.MiniMap.SaveMiniMap();

        yield return null;
        Globals.DataStoreStats.SaveData();
        Globals.PhysObjectController.SaveData();
        Globals.DataStoreGeneral.SaveSettings();
        Globals.PlayerController.SaveData();
        // The world record stores the values LoadLevel reads back at its next load, plus the
        // terrator seen flag of enemy 39 + world ID.
        Globals.DataStoreDB.TableUpdateData(Consts.DB_INFO.Tables.GameWorldData, new DataStoreDB.DataFields.GameWorldData()
        {
            Visited = Globals.DataStoreGeneral.VisitedBefore,
            SeenTerrator = Globals.DataStoreEnemy.GetEnemyData(39 + Globals.DataStoreGeneral.CurrWorldID).TerratorSeenFlag,
            MsgFirstLiquid = Globals.DataStoreGeneral.MsgFirstLiquid,
            TerratorsKilled = Globals.DataStoreGeneral.TerratorsKilled,
            TerratorSpawns = Globals.DataStoreGeneral.TerratorSpawns,
            KilledDuringBossFight = Globals.DataStoreGeneral.KilledDuringBossFight,
            CurrentTeleport = Globals.DataStoreGeneral.CurrentTeleporter
        }, Globals.DataStoreGeneral.CurrGameID, Globals.DataStoreGeneral.CurrWorldID);

        if (Globals.DataStoreGeneral.IsTerratorLevel) //Save terrator - as if not, it would be reset in the above section.
        {
            // IsTerratorLevel is cleared only around this second write and restored straight after
            // it.
            Globals.DataStoreGeneral.IsTerratorLevel = false;
            Globals.DataStoreDB.TableUpdateData(Consts.DB_INFO.Tables.GameWorldData, new DataStoreDB.DataFields.GameWorldData() { TerratorsKilled = Globals.DataStoreGeneral.TerratorsKilled }, Globals.DataStoreGeneral.CurrGameID, Globals.DataStoreGeneral.CurrWorldID);
            Globals.DataStoreGeneral.IsTerratorLevel = true;
        }
    }

    /// <summary>
    /// Opens the five fixture tables, lets each fixture in fixturesGroup write its own rows, then
    /// closes them. A door whose SaveData returns true is saved again one frame later; if several
    /// do, only the last one found is saved again.
    /// </summary>
    IEnumerator SaveFixturesData()
    {
        Transform waitForDoorGenGO = null;

        Globals.DataStoreDB.TableWriteInit(Consts.DB_INFO.Tables.GameDoorData, Globals.DataStoreGeneral.CurrGameID, Globals.DataStoreGeneral.CurrWorldID);
        Globals.DataStoreDB.TableWriteInit(Consts.DB_INFO.Tables.GameOxygenData, Globals.DataStoreGeneral.CurrGameID, Globals.DataStoreGeneral.CurrWorldID);
        Globals.DataStoreDB.TableWriteInit(Consts.DB_INFO.Tables.GameTeleporterData, Globals.DataStoreGeneral.CurrGameID, Globals.DataStoreGeneral.CurrWorldID);
        Globals.DataStoreDB.TableWriteInit(Consts.DB_INFO.Tables.GamePuzzleChestData, Globals.DataStoreGeneral.CurrGameID, Globals.DataStoreGeneral.CurrWorldID);
        Globals.DataStoreDB.TableWriteInit(Consts.DB_INFO.Tables.GamePacketItemData, Globals.DataStoreGeneral.CurrGameID, Globals.DataStoreGeneral.CurrWorldID);
        foreach (Transform child in fixturesGroup.transform) //Foreach fixture
        {
            int fType = child.GetComponent<FixtureController>().FixtureType;
            switch (fType)
            {
                case 0: //Oxygen
                    child.GetComponent<FixtureOxygenStation>().SaveData();
                    break;

                case 3: //Door
                    if (child.GetComponent<FixtureDoor>().SaveData())
                    {
                        waitForDoorGenGO = child;
                    }
                    break;

                case 1: //Teleporter
                    child.GetComponent<FixtureTeleporter>().TeleporterSaveData();
                    break;

                case 2: //Light
                    break;

                case 5: //Puzzle Chest
                case 9: //Top Puzzle Chest
                    child.GetComponent<FixturePuzzleChest>().SaveData();
                    break;

                case 4: //Door Button
                    break;
                case 22: //Unknown Grave Fixture
                    child.GetComponent<FixtureUnknownGrave>().SaveData();
                    break;
                default:
                    break;
            }
        }

        if(waitForDoorGenGO != null)
        {
            yield return null;
            waitForDoorGenGO.GetComponent<FixtureDoor>().SaveData(); //This is here as doors need to be properly linked in the system, and the only way is to have passed the first door save method
        }

        // Tables are closed only after the delayed door save, so its rows go into the still-open
        // door table.
        Globals.DataStoreDB.TableWriteClose(Consts.DB_INFO.Tables.GameDoorData);
        Globals.DataStoreDB.TableWriteClose(Consts.DB_INFO.Tables.GameOxygenData);
        Globals.DataStoreDB.TableWriteClose(Consts.DB_INFO.Tables.GameTeleporterData);
        Globals.DataStoreDB.TableWriteClose(Consts.DB_INFO.Tables.GamePuzzleChestData);
        Globals.DataStoreDB.TableWriteClose(Consts.DB_INFO.Tables.GamePacketItemData);
    }
#endregion
#region Level Misc

    /// <summary>
    /// Calculate Player screen coverage based on screen resolution
    /// In both the X and Y axis
    /// </summary>
    /// <returns></returns>
    public float ZoomLevelChange()
    {
        float tilesDisplayVert = 6.428571f; //MAGIC NUMBER - this value is the number of vertical number of tiles to fill the screen.

        CurrInfo.zoomLevel = 0;
        // Finds the smallest step i, from -63, whose pixels per unit z = 128 + 2i shows no more
        // than 6.428571 tiles of half height. At 1200 pixels high, i = -18 gives z 92 and 6.52
        // tiles, too many; i = -17 gives z 94 and 6.38, so zoomLevel is -17. If no step qualifies
        // it stays 0.
        for (int i = -63; i < 110; i++)
        {
            float z = 128 + (i * 2);

            //To know if we can zoom in, we need to calc the actual pixel size of the unity unit and compare the
            //true differences. This doesn't work as a formula as some adjust needs to happen. This is probably
            //due to something to do with rendering
            if (Globals.DataStoreGeneral.Settings.Resolution.y / (z) * 0.5f <= tilesDisplayVert)
            {
                CurrInfo.zoomLevel = i;
                break;
            }
        }
        // The user modifier is added in the same steps: with zoomModifty 0 and zoomSteps 2 the
        // example gives 128 - 34 = 94 pixels per unit and orthographic size 1200 / 94 * 0.5 ≈
        // 6.38. Only the modifier is saved below; the level is recomputed from the resolution each
        // time.
        CurrInfo.zoomPixelsPerUnityUnit = 128f + ((CurrInfo.zoomLevel + CurrInfo.zoomModifty) * CurrInfo.zoomSteps);
        Globals.LevelController._playerCameraCamera.orthographicSize = Globals.DataStoreGeneral.Settings.Resolution.y / CurrInfo.zoomPixelsPerUnityUnit * 0.5f;

        //Do same for background, which has to be adjusted manually
        Vector3 myPos                               = Globals.LevelController._backgroundCamera.transform.position;
        // The background camera is pulled back in proportion to the orthographic size: 6.38 puts
        // it at about z -11.06.
        myPos.z                                     = (Globals.LevelController._playerCameraCamera.orthographicSize * 1.7328f) * -1f; //Lovely MAGIC NUMBER - this is the background adjust factor for the playerCamera zooming in, that allows the background image to continue to fill the screen
        Globals.LevelController._backgroundCamera.transform.position = myPos;

        // Half the visible height and width in blocks, rounded up: 6.38 gives 7; on a 1920x1200
        // screen 1920 / (1200 / 6.38) ≈ 10.2 gives 11. PauseGame uses these as its scan range.
        CurrInfo.screenVisY                         = (int)Mathf.Ceil(_playerCameraCamera.orthographicSize);
        CurrInfo.screenVisX                         = (int)Mathf.Ceil(Globals.LevelController._playerCameraCamera.pixelWidth / (Globals.LevelController._playerCameraCamera.pixelHeight / Globals.LevelController._playerCameraCamera.orthographicSize));

        //Save HUD zoom level
        Globals.DataStoreDB.TableUpdateData(Consts.DB_INFO.Tables.SettingsData, new DataStoreDB.DataFields.SettingsData() { ZoomLevel = CurrInfo.zoomModifty }, -1, -1);
        // Returns the orthographic size just applied to the player camera.
        return Globals.LevelController._playerCameraCamera.orthographicSize;
    }

    /// <summary>
    /// Swaps atlas 0 between its normal and colour-blind textures at run time. Only the lit,
    /// emissive and unlit materials for atlas 0 are updated, so they must already exist from
    /// LoadLevel.
    /// </summary>
    public IEnumerator SetColorBlindAtlas(bool set)
    {
        string uNames = "";
        if (set)
        {
            uNames = "cb";
        }

        //Load the main sprite atlas in the requested colour mode
        string path = string.Format("Assets/Atlas/{0}W_{1:D3}_FG_Sprites_{2:D3}{3}.png", textureLevelFolder, Globals.DataStoreGeneral.CurrWorldID, 0, uNames);
        // A single-asset load with its own local handle, which shadows the addHandle array field.
        AsyncOperationHandle<Texture2D> addHandle = Addressables.LoadAssetAsync<Texture2D>(path);
        yield return addHandle;
        Texture2D txt = addHandle.Result;

        SpriteAtlas[0].mainTexture = txt;
        SpriteAtlasEmis[0].mainTexture = txt;
        SpriteAtlasUnlit[0].mainTexture = txt;
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Sets the effects that appear the in players HUD.
    /// </summary>
    public void SetScreenEffects()
    {
        // Child 1 of the screen effect prefab follows the fog setting; TheScreenEffects exists
        // only after LoadLevel instantiates it.
        Globals.LevelController.TheScreenEffects.transform.GetChild(1).gameObject.SetActive(Globals.DataStoreGeneral.Settings.FogFlag);
    }

    /// <summary>
    /// Releases the Addressables handles LoadLevel and Update created: eight sprite handles, one
    /// per background atlas image and the far background handle.
    /// </summary>
    public void ReleaseAllSpriteHandles()
    {
        for (int idx = 0; idx < addHandle.Length; idx++)
        {
            Addressables.Release(addHandle[idx]);
        }

        for (int idx = 0; idx < addHandle2.Length; idx++)
        {
            Addressables.Release(addHandle2[idx]);
        }

        Addressables.Release(addHandle3);
    }


    /// <summary>
    /// Fills graves from the per-world contents table when no saved chest data exists: group n
    /// becomes grave n's items. One list is cleared and refilled for each grave and passed to
    /// AddItems each time.
    /// </summary>
    private void AllocateUnknownGraveItems()
    {
        List<DataStoreDB.DataFields.GamePacketItemData> contents = new List<DataStoreDB.DataFields.GamePacketItemData>();

        if(TheUnknownGraves.Count == 0)
        { return; } //No graves this level

        if( Globals.DataStoreGeneral.CurrWorldID == 0 & Globals.DataStoreGeneral.IsTerratorLevel) //Do nothing if on the final terrator level
        { }
        else
        {
            for(int k03 = 0; k03 < Consts.UNKNOWN_GRAVE_CONTENTS[Globals.DataStoreGeneral.CurrWorldID].Count; k03++)
            {
                contents.Clear();
                for (int k04 = 0; k04 < Consts.UNKNOWN_GRAVE_CONTENTS[Globals.DataStoreGeneral.CurrWorldID][k03].Count; k04++)
                {
                    contents.Add(new DataStoreDB.DataFields.GamePacketItemData() { PacketItemType = Consts.UNKNOWN_GRAVE_CONTENTS[Globals.DataStoreGeneral.CurrWorldID][k03][k04].Type, PacketItemID = Consts.UNKNOWN_GRAVE_CONTENTS[Globals.DataStoreGeneral.CurrWorldID][k03][k04].ID, PacketItemQty = Consts.UNKNOWN_GRAVE_CONTENTS[Globals.DataStoreGeneral.CurrWorldID][k03][k04].Qty });
                }
                TheUnknownGraves[k03].AddItems(contents);
            }
        }
    }
#endregion

#region Level Messy Variables
    /// <summary>
    /// -1 means background atlas loading has not started; LoadLevel sets it to 0 and Update
    /// advances it to the atlas count.
    /// </summary>
    int resBGAtlasSeq = -1;
    private GameObject[] LiquidSplashPool = new GameObject[5];
    private int LiquidSplashIdx = -1;

    //This is the data that is required to load all the fixtures from the FixtureData table
    public List<FixtureData> TheFixtures = new List<FixtureData>();
    /// <summary>
    /// One row of fixture data: Type indexes the prefab table in LoadLevel, ID is the per-type
    /// index used for doors, buttons, chests, portals and freezers, and blockX and blockY are the
    /// fixture's lower-left block.
    /// </summary>
    public class FixtureData
    {
        public int Type;
        public int ID;
        public int blockX;
        public int blockY;
        public Color32 lightColor;
        public Color32 particleStartColor;
        public Color32 particleEndColor;
        /// <summary>
        /// Zero switches the fixture light off; any other value becomes its intensity.
        /// </summary>
        public float lightColorIntensity;
    }
#endregion
#region Level Vars
    //Global information about the world
    public currInfo CurrInfo;
    /// <summary>
    /// All the level info that isn't a primitive-ish array or list
    /// </summary>
    public class currInfo
    {
        /// <summary>
        /// Last block position processed by UpdatePlayerPos.
        /// </summary>
        public int lastPosX;
        public int lastPosY;
        public int levelSizeWidth;
        public int levelSizeHeight;

        /// <summary>
        /// Half the visible width and height in blocks, rounded up, set by ZoomLevelChange.
        /// </summary>
        public int screenVisX;
        public int screenVisY;

        /// <summary>
        /// zoomLevel is the step derived from the resolution, zoomModifty the user's offset, and
        /// zoomSteps the pixels per unit each step adds.
        /// </summary>
        public float zoomLevel;
        public float zoomPixelsPerUnityUnit;
        public int zoomModifty = 0;
        public int zoomSteps = 2;

        public float StartTime;
    }
    #endregion

    public GameObject AuraTeleporterTerrator;
    public ParticleSystem[] ThePlanetEffectsParticles;
    /// <summary>
    /// Empty for full textures or "SD/" for the reduced set.
    /// </summary>
    string textureLevelFolder = "";

    /// <summary>
    /// Addressable asset load handles
    /// </summary>
    AsyncOperationHandle<IList<Texture2D>>[] addHandle;
    /// <summary>
    /// One handle per background atlas image, filled by Update; addHandle3 holds the far background
    /// texture.
    /// </summary>
    AsyncOperationHandle<IList<Texture2D>>[] addHandle2;
    AsyncOperationHandle<IList<Texture2D>> addHandle3;
    Texture2D[] resBGAtlas;
    /// <summary>
    /// Counts background atlas callbacks that stored a texture.
    /// </summary>
    int resBGAtlasLoaded = 0;
    bool assetLoadErrors = false;
}
