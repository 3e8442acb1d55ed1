/*
 * Drives the player avatar. Awake registers this controller in Globals and builds the nested
 * playerInfo; Init must run afterwards to set up dust colours, the helper sprite animators, the
 * body and weapon sprites and the scanner-icon state. Each Update stops while paused, runs
 * one-shot tutorial triggers, scans for helper-icon targets and ticks playerInfo timers. It then
 * turns input into jetpack thrust, oxygen and liquid drain, menus, interaction, device switching,
 * mining or firing and weapon aim, returning early whenever a modal or menu opens. FixedUpdate
 * reads the jumpKey and sliding state left by Update to push blocks, apply fall damage and drag,
 * set velocity and choose animations. playerInfo owns health, oxygen, fuel, boosts, damage over
 * time and liquid, web and ice state; its setters raise sounds, messages and, when health reaches
 * zero, InstaKill, whose DeathProcess coroutine ends in a modal that calls DeathFinish.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.AddressableAssets;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine.Rendering;
using System.Threading;
using TMPro;

/// <summary>
/// One instance per scene, published as Globals.PlayerController in Awake; other systems reach the
/// player through that static reference and its PlayerInfo field.
/// </summary>
public class PlayerController : MonoBehaviour {
    //timestamps
    private const float JET_SMOKE_ANIM_OFFSET = 0.25f;

    public const int LiquidDamagePerSec = 3;
    public const int OxygenDamagePreSec = 5;

    /// <summary>
    /// Fuel drained per second of thrust, scaled by Time.deltaTime in Update. With a 100-unit tank,
    /// a full tank gives two seconds of thrust. FixedUpdate also reuses this value as the
    /// walking-dust emission rate while sliding.
    /// </summary>
    public const float JetpakFuelUse = 50.0f;
    /// <summary>
    /// Fuel regained per second when regeneration is allowed, so an empty 100-unit tank refills in
    /// about a third of a second; the JetPakFuel setter caps the result at MaxJetpakFuel.
    /// </summary>
    public const float JetpakFuelRegen = 300.0f;

    /// <summary>
    /// Ceiling for the Rigidbody drag ramp that FixedUpdate applies while the player is in liquid.
    /// </summary>
    public const float liquidDragMax = 70f;
    /// <summary>
    /// Drag applied by SetInWeb. The same value, 90, is also used in Update as an angle in degrees:
    /// it is the straight-up aim direction and the threshold at which the weapon sprite flips.
    /// </summary>
    public const float webDragMax = 90f;

    /// <summary>
    /// Distance to the magnet currently driving the attract sound. The large start value means no
    /// magnet has reported yet, so the first SetMagSound call always claims the sound.
    /// </summary>
    private float closestDistToMag = 9999.0f;
    /// <summary>
    /// ID of the magnet that owns closestDistToMag; ResetMag only acts when it is passed this ID.
    /// </summary>
    private int closestDistToMagID = -1;

    /// <summary>
    /// Upward velocity FixedUpdate writes into the body on every physics step while jumpKey
    /// (jetpack thrust) is set.
    /// </summary>
    private float jumpMaxSpeed = 5.0f;

    /// <summary>
    /// Block row seen on the previous physics step, used to detect the start of a fall.
    /// SetPlayerPosition sets it to -1 so that a teleport to a lower row is not mistaken for
    /// falling.
    /// </summary>
    private int _lastBlockY = -1;

    /// <summary>
    /// Its _TheColliders array gets the ice physics material while the player is encased in ice.
    /// </summary>
    public ColliderGen TheCollider;

    public CapsuleCollider2D TheBodyCollider;

    /// <summary>
    /// Rotated every Update to point at the aim direction, and flipped vertically for leftward
    /// angles.
    /// </summary>
    public GameObject TheWeapon;

    public Transform TheWeaponFirePoint;
    /// <summary>
    /// World point used as the mining target when a controller is active, in place of the mouse
    /// position.
    /// </summary>
    public Transform TheMiningPoint;
    public Transform TheWeaponMuzzles;
    public GameObject[] TheWeaponMuzzleParticles;

    public GameObject DeathParticle;
    public Light DeathParticleLight;
    public GameObject PortalParticle;
    public GameObject LockJawParticle;


    public PhysicsMaterial2D PhysMatIce;

    public TextMeshPro BoostText;

    public GameObject TheInvincibleShield;
    public ParticleSystem TheInvinvibleParticle;

    /// <summary>
    /// Active while the player is pushing or pulling a physics block; StartPhysBlockMover and
    /// StopPhysBlockMover toggle it, and FixedUpdate stops it when the conditions fail.
    /// </summary>
    public GameObject PhysMover;

    public GameObject PlayerFrozenBreakParticle;

    /// <summary>
    /// The same Rigidbody is handed to playerInfo as TheRB, so constraint and velocity changes made
    /// here or there affect one body.
    /// </summary>
    public Rigidbody2D PlayerRB;

    public SpriteAnimator PlayerAnim;
    public SpriteAnimator PlayerWeaponAnim;
    /// <summary>
    /// Shown only while the player is encased in ice; the InIceBlock setter drives its freeze and
    /// break animations.
    /// </summary>
    public SpriteAnimator PlayerFreezeAnim;

    public TextMeshPro FreezerCountdownText;

    /// <summary>
    /// Allows slides when true. Init sets it false; while false, no slide ever starts in Update or
    /// FixedUpdate.
    /// </summary>
    public bool SlidingActive;

    [SerializeField]
    public PlayerController.playerInfo PlayerInfo;

    /// <summary>
    /// Pool of walking-dust emitters. FixedUpdate plays one while grounded and moves to the next
    /// each time the player leaves the ground, so the previous emitter's particles can fade out
    /// while the next one is used.
    /// </summary>
    public ParticleSystem[] TheWalkingDust;   
    /// <summary>
    /// Cached emission modules, one per TheWalkingDust entry at the same index, filled by Init;
    /// FixedUpdate writes rateOverDistance through them.
    /// </summary>
    private ParticleSystem.EmissionModule[] theWalkingDustEM;
    private int theWalkingDustIdx;

    /// <summary>
    /// Time of the last liquid damage tick; Update applies liquid damage at most once per second.
    /// </summary>
    private float _lastLiquidDamage = -1.0f;

    /// <summary>
    /// True while jetpack thrust is active. Set in Update, read by FixedUpdate to give upward
    /// velocity, and cleared by FreezePlayer, which also fades the thrust sound.
    /// </summary>
    private bool jumpKey = false;

    /// <summary>
    /// Refreshed at the start of each unpaused Update from the data store, so controller-specific
    /// branches follow the current input mode.
    /// </summary>
    private bool controllerEnabled = false;

    private float closestDistToMagRaduis;

    /// <summary>
    /// Set once by InstaKill so that a second lethal hit during the death sequence does not restart
    /// it.
    /// </summary>
    private bool playerKilled;
    /// <summary>
    /// Set by PreDeath before the actual kill; PlayerKilled reports true if either flag is set.
    /// </summary>
    private bool playerPreKilled;

    /// <summary>
    /// True on the first Update after time was stopped or the player was frozen. Several actions
    /// ignore input on that frame so the key that closed a menu does not also act in the game.
    /// Early returns in Update leave it set until a frame runs to the end.
    /// </summary>
    public bool pausedPreviousFrame;

    /// <summary>
    /// When set, the next Update recomputes the weapon's screen centre used for mouse aiming and
    /// then clears the flag.
    /// </summary>
    public bool reCalibWeaponPos;

    public GameObject OffsetItems;

    /// <summary>
    /// Slide state shared by Update, which can start a slide on key release, and FixedUpdate, which
    /// starts slides on landing, decelerates them and cancels them. slidingStart and
    /// slidingStartVel drive the two-second slow-down.
    /// </summary>
    private bool sliding;
    private float slidingStart;
    private float slidingStartVel;

    /// <summary>
    /// keyUseIsDown marks a fire or mine press that began outside the HUD. keyUseIsDownOverHud
    /// marks one that began over the HUD, and stays set while held so that dragging off the HUD
    /// does not start mining.
    /// </summary>
    private bool keyUseIsDown;
    private bool keyUseIsDownOverHud;
    /// <summary>
    /// Time of the last fire-key press, read by KeyUseBeenDownFor; ResetKeyUseDownTime sets it to
    /// 0, which that method treats as never pressed.
    /// </summary>
    private float keyUseDownTime;

    /// <summary>
    /// Limits mouse-wheel device cycling to one change per half second.
    /// </summary>
    private float lastMouseWheelSelected;

    /// <summary>
    /// Grounded state from the previous physics step; landing (false last step, true now) can start
    /// a slide.
    /// </summary>
    private bool prevGrounded;
    
    /// <summary>
    /// Level-parented sprite animators for the take-off smoke and the hard-landing dust; Init
    /// creates them, so FixedUpdate must not run before Init.
    /// </summary>
    private SpriteAnimator _PlayerTakeOffSmokeAnim;
    private SpriteAnimator _PlayerFallDustAnim;


    /*
     * DEBUG STUFF!
     */
    public int DEVCONSOLE_CPU_EATS;
    /*
     * END DEBUG STUFF!
     */


    private void Awake() {
        // Must come before the playerInfo constructor, which reads
        // Globals.PlayerController.TheInvinvibleParticle.
        Globals.PlayerController = this;
        // The constructor caches transforms, derives the ground-probe offsets from the body
        // collider and sizes the boost arrays; maximum health and oxygen are filled later by Init
        // through PlayerInfoInit.
        PlayerInfo = new playerInfo(this.gameObject, PlayerRB, PlayerAnim, PlayerWeaponAnim, TheBodyCollider, TheWeaponFirePoint, TheWeaponMuzzles);
    }

    /// <summary>
    /// Needs Awake to have run and Globals.DataStoreGeneral.CurrWorldID and the inventory to be
    /// valid, because it reads world colours and upgrade items and builds the helper animators that
    /// FixedUpdate uses.
    /// </summary>
    public void Init() {
        // The two per-world dust colours, indexed by the current world, give each dust particle a
        // random colour between them.
        ParticleSystem.MinMaxGradient pcol = new ParticleSystem.MinMaxGradient(Consts.PLAYER.WALKING_DUST_COLOR1[Globals.DataStoreGeneral.CurrWorldID], Consts.PLAYER.WALKING_DUST_COLOR2[Globals.DataStoreGeneral.CurrWorldID]);
        pcol.mode = ParticleSystemGradientMode.TwoColors;
        theWalkingDustIdx = 0;
        theWalkingDustEM = new ParticleSystem.EmissionModule[this.TheWalkingDust.Length];        

        for (int i = 0; i < TheWalkingDust.Length; i++) {
            // Particle-system modules are handles onto the live system, so the cached copies and
            // the pMain write below change the actual emitters.
            theWalkingDustEM[i] = TheWalkingDust[i].emission;
            ParticleSystem.MainModule pMain = TheWalkingDust[i].main;
            pMain.startColor = pcol;
        }


        // Recomputes max health and oxygen from upgrade items and refills both before the HUD is
        // told the new maxima.
        PlayerInfo.PlayerInfoInit();

        SlidingActive = false;

        //init player dust-jet smoke animation

        var _spriteAnimationPrefab = Resources.Load<GameObject>(@"Prefabs/SpriteAnimation");
        // Both helper animators come from one prefab and are parented to the level controller
        // rather than the player, so the effect stays where it was spawned while the player moves
        // away.
        _PlayerTakeOffSmokeAnim = Instantiate(_spriteAnimationPrefab).GetComponent<SpriteAnimator>();
        _PlayerTakeOffSmokeAnim.name = "SpriteAnimationTakeOffSmoke";
        _PlayerTakeOffSmokeAnim.transform.parent = Globals.LevelController.transform;
        _PlayerTakeOffSmokeAnim.AnimationSet(Consts.BLOCK_SPRITE_SHEETS_ID.PLAYERS, 0, 3, 0.05f, 0, false, false, false, 1);


        _PlayerFallDustAnim = Instantiate(_spriteAnimationPrefab).GetComponent<SpriteAnimator>();
        _PlayerFallDustAnim.name = "SpriteAnimationFallDust";
        _PlayerFallDustAnim.transform.parent = Globals.LevelController.transform;
        _PlayerFallDustAnim.AnimationSet(12, 0, 0, 0.04f, 0, false, false, false, 1);


        // The sprite sheet's default orientation is flipped relative to the facing flag, so a
        // player facing right starts with a flipped body sprite.
        bool setFlip = false;
        if (!PlayerInfo.FacingLeft)
            setFlip = true;

        PlayerAnim.AnimationSet(Consts.BLOCK_SPRITE_SHEETS_ID.PLAYERS, 0, 0, 0.1f, 0, true, setFlip, false);
		PlayerAnim.AnimationSetColorMat();
        // UpgradeDeviceSpriteID(0) returns 2 instead of 0 only when the current device is 0 and a
        // mining speed boost is active, so a boosted mining tool starts with its faster animation.
        PlayerWeaponAnim.AnimationSet(Consts.BLOCK_SPRITE_SHEETS_ID.DEVICES, 0, UpgradeDeviceSpriteID(0), UpgradeDeviceSpriteSpeed(0), 0, false, true, false);
		PlayerWeaponAnim.AnimationSetColorMat();

        PlayerFreezeAnim.AnimationSetFixture();

        // Resets the round-robin scan state of every scanner module: -1 in the index arrays means
        // no item, and 99999 is a distance any real item beats.
        for (int i = 0; i < lastHelperIconChk.Length; i++) {
            lastHelperIconChk[i] = -1;
            closestItemDist[i] = 99999.0f;
            closestItem[i] = -1;
            currentItem[i] = -1;
            closestItemOnScreen[i] = false;
        }

        // These modules each track a single target, so a scan cycle is one item long and the icon
        // is re-evaluated every frame; the totals for other modules are set elsewhere through the
        // public array.
        helperIconTotalItems[Consts.SCANNER_MODULES.TERRATOR1] = 1;
        helperIconTotalItems[Consts.SCANNER_MODULES.TERRATOR2] = 1;
        helperIconTotalItems[Consts.SCANNER_MODULES.AURATERRATOR] = 1;

        SetWeaponCenterUI();
    }

    /// <summary>
    /// Shared by every key-repeat caller (zoom, map scale and map size). Any new key press in
    /// Update restarts the timing, and the map callers shrink autoRepeatSpeed by 10% per repeat to
    /// accelerate.
    /// </summary>
    private float keyDownStartTime = -1.0f;
    private float autoRepeatLastTime = -1.0f;
    private bool autoRepeatDoneOne = false;
    private float autoRepeatSpeed = 0.0f;

    /// <summary>
    /// Returns true on the first call after a key press. It then returns false until the key has
    /// been down for 0.5 s, and after that returns true at most once per autoRepeatSpeed. With the
    /// 0.1 s speed set on press, holding a map-scale key fires at 0, 0.5, about 0.6 and about 0.69
    /// s, and the gaps keep shrinking as the speed is multiplied by 0.9.
    /// </summary>
    private bool AutoRepeatDelay() {
        bool did_key = false;

        if ((!autoRepeatDoneOne) ||
            (autoRepeatDoneOne && (Time.time - keyDownStartTime) > 0.500f && (Time.time - autoRepeatLastTime) > autoRepeatSpeed)) {
            autoRepeatDoneOne = true;
            autoRepeatLastTime = Time.time;
            did_key = true;
        }

        return did_key;
    }

    /// <summary>
    /// Per-scanner-module state, indexed by module type (7 slots). lastHelperIconChk is the item
    /// being examined this frame, closestItem and closestItemDist hold the best off-screen
    /// candidate of the current cycle, currentItem is what the icon shows now, and
    /// closestItemOnScreen records that a nearer candidate was already visible.
    /// </summary>
    private int[] lastHelperIconChk = new int[7];
    private int[] closestItem = new int[7];
    private float[] closestItemDist = new float[7];
    private int[] currentItem = new int[7];
    public int[] helperIconTotalItems = new int[7];
    private bool[] closestItemOnScreen = new bool[7];

    /// <summary>
    /// Places a helper icon on the screen edge along the line from the player to the item, in
    /// canvas coordinates centred on the screen. For a 1920x1080 resolution and a 64-pixel icon, an
    /// item up and to the right at (1,1) gives x = 540 and y = 540 clamped to 492.
    /// </summary>
    private Vector2 GetHelperIconPos(Vector3 itemPos, Vector2 iconSize) {
        Vector3 dir = itemPos - this.transform.position;
        // Used as y per x; when dir.x is 0 the float division gives an infinite gradient, so x
        // below comes out as 0 and the icon sits at the top or bottom centre.
        float gradient = dir.y / dir.x;
        float x = 0.0f;
        float y = 0.0f;
        float height = Globals.DataStoreGeneral.Settings.Resolution.y / 2;
        float width = Globals.DataStoreGeneral.Settings.Resolution.x / 2;

        // First assumes the line leaves through the top edge (item above) or the bottom edge (item
        // below) and solves for x at that edge.
        if (dir.y < 0) {
            x = -height / gradient;
            y = -height;
        } else {
            x = height / gradient;
            y = height;
        }

        // If that crossing lies beyond a side edge, the line leaves through the side instead. For
        // dir (4,1) at 1920x1080, x = 540 / 0.25 = 2160 > 960, so the icon goes to x = 960, y =
        // 240.
        if (x < -width) {
            x = -width;
            y = gradient * -width;
        } else if (x > width) {
            x = width;
            y = gradient * width;
        }

        // Keeps the whole icon plus a 16-pixel margin inside the screen. The axes are clamped
        // separately, so near corners the icon is only roughly on the player-to-item line.
        y = Mathf.Clamp(y, -(height - (iconSize.y / 2) - 16), (height - (iconSize.y / 2) - 16));
        x = Mathf.Clamp(x, -(width - (iconSize.x / 2) - 16), (width - (iconSize.x / 2) - 16));


        return new Vector2(x, y);
    }

    /// <summary>
    /// Returns Vector2.zero for "no usable item": an empty oxygen station, a finished puzzle, an
    /// inactive teleporter terrator or an unknown type. Callers treat zero as absent. The
    /// half-block offsets aim at the centre or top of the target block.
    /// </summary>
    private Vector2 GetItemPos(int itemType, int itemID) {
        Vector2 itemPos = Vector2.zero;

        switch (itemType) {
            case Consts.SCANNER_MODULES.OXYGEN:
                if (!Globals.Blocks.IsOxygenStationEmpty(itemID)) {
                    itemPos = Globals.Blocks.GetOxygenLoc(itemID) + new Vector2(0, 0.5f);
                }
                break;

            case Consts.SCANNER_MODULES.PUZZLE:
                // On terrator levels the puzzle door with index 0 is used whatever itemID is asked
                // for.
                if (Globals.DataStoreGeneral.IsTerratorLevel) {
                    itemPos = Globals.Blocks.GetPuzzleDoorLoc(0) + new Vector2(0.5f, 0.5f);
                } else {
                    if (!Globals.PhysBlockController.IsPuzzleComplete(itemID)) {
                        itemPos = Globals.Blocks.GetPuzzleDoorLoc(itemID) + new Vector2(0.5f, 0.5f);
                    }
                }
                break;

            case Consts.SCANNER_MODULES.TOKEN:
                itemPos = Globals.Blocks.GetTeleporterLoc(itemID) - new Vector2(0, 0.5f);
                break;

            case Consts.SCANNER_MODULES.TERRATOR1:
                // Terrator targets ignore itemID and always give the closest active terrator of
                // that kind, which fits their single-item scan cycle.
                itemPos = Globals.LevelController.TerratorSpawner.GetClosestTerrator(Consts.TERRATOR.TERRATOR_1);
                break;

            case Consts.SCANNER_MODULES.TERRATOR2:
                itemPos = Globals.LevelController.TerratorSpawner.GetClosestTerrator(Consts.TERRATOR.TERRATOR_2);
                break;

            case Consts.SCANNER_MODULES.AURATERRATOR:
                if (Globals.DataStoreGeneral.IsAuraTerratorTeleporterActive()) {
                    itemPos = Globals.LevelController.AuraTeleporterTerrator.transform.position - new Vector3(0, 0.5f);
                }
                break;

            case Consts.SCANNER_MODULES.GRAVE:
                itemPos = Globals.PhysObjectController.GetGravePos(itemID);
                break;

        }

        return itemPos;
    }



    /// <summary>
    /// Called every unpaused Update; each active scanner module examines one candidate item per
    /// frame, which spreads the search over frames.
    /// </summary>
    public void HelperIcons() {
        for (int i = 0; i < PlayerInfo.ActiveScannerModules.Count; i++) {
            HelperIcon(PlayerInfo.ActiveScannerModules[i]);
        }
    }
    /// <summary>
    /// Round robin over one module's items. Each call moves the counter on; once it reaches the
    /// module's total, the best candidate found in the cycle is committed to the HUD icon and the
    /// cycle restarts at item 0. For a total of 3, frames examine items 0, 1 and 2, and the fourth
    /// frame commits and examines item 0 again. For a total of 1 the icon is re-committed every
    /// frame.
    /// </summary>
    private void HelperIcon(int type) {
        lastHelperIconChk[type]++;

        // Icon size in canvas units after its local scale, needed so the edge clamp keeps the
        // whole icon on screen.
        Vector2 iconSize = Globals.GUI_Hud.HelperIcons[type].GetComponent<RectTransform>().sizeDelta * Globals.GUI_Hud.HelperIcons[type].GetComponent<RectTransform>().localScale;

        //if the icon is being shown on screen, update the position
        if (currentItem[type] != -1) {
            // Between commits, the icon already shown is repositioned every frame so it keeps
            // pointing at its item as the player moves.
            Globals.GUI_Hud.HelperIcons[type].GetComponent<RectTransform>().anchoredPosition = GetHelperIconPos(GetItemPos(type, currentItem[type]), iconSize);
        }


        // Counter past the last item: decide the icon for the cycle just finished.
        if (lastHelperIconChk[type] >= helperIconTotalItems[type]) { //all items have been checked

            bool showIcon = false;
            Vector2 iconPos = Vector2.zero;

            // Terrator icons depend on whether the terrator is active and how far away it is, not
            // on the round-robin result, so they can appear on screen over the creature itself.
            if (type == Consts.SCANNER_MODULES.TERRATOR1 || type == Consts.SCANNER_MODULES.TERRATOR2) {

                // TERRATOR1 keeps ID 0 and TERRATOR2 uses Consts.TERRATOR.TERRATOR_2 when asking
                // the spawner.
                int terratorID = 0;
                if (type == Consts.SCANNER_MODULES.TERRATOR2) {
                    terratorID = Consts.TERRATOR.TERRATOR_2;
                }
                
                showIcon = Globals.LevelController.TerratorSpawner.IsSpecificTerratorActive(terratorID);

                // No icon when the player is already within HELPER_ICON_HIDE_RANGE of the closest
                // terrator.
                if (showIcon && Vector2.Distance(Globals.PlayerController.PlayerInfo.CachePlayerTransform.position, Globals.LevelController.TerratorSpawner.GetClosestTerrator(terratorID)) <= Consts.TERRATOR.HELPER_ICON_HIDE_RANGE) {
                    showIcon = false;
                }

                if (showIcon) {
                    // Screen point of the terrator relative to the canvas offset. If the icon
                    // would stick out past half the resolution on either axis, it is moved to the
                    // screen edge instead.
                    iconPos = Globals.LevelController._playerCameraCamera.WorldToScreenPoint(GetItemPos(type, closestItem[type])) - Globals.GUIController.mainCanvas.GetComponent<RectTransform>().anchoredPosition;

                    if (Mathf.Abs(iconPos.x) + iconSize.x / 2 > Globals.DataStoreGeneral.Settings.Resolution.x / 2 ||
                        Mathf.Abs(iconPos.y) + iconSize.y / 2 > Globals.DataStoreGeneral.Settings.Resolution.y / 2) {
                        //item is off screen

                        iconPos = GetHelperIconPos(GetItemPos(type, closestItem[type]), iconSize);
                    }
                }
            } else {
                // Other modules show the icon only when the closest candidate of the cycle was off
                // screen; if any nearer candidate was visible, or nothing qualified, the icon is
                // hidden.
                showIcon = true;
                // Puzzle-door icons are suppressed while the player stands inside a puzzle area.
                if ((type == Consts.SCANNER_MODULES.PUZZLE) && Globals.Blocks.IsPuzzleArea(PlayerInfo.CurrBlockX, PlayerInfo.CurrBlockY)) { //don't show puzzle icon if player in puzzle room
                    showIcon = false;
                }

                if (closestItemOnScreen[type] || closestItem[type] == -1) {
                    showIcon = false;
                } else {
                    iconPos = GetHelperIconPos(GetItemPos(type, closestItem[type]), iconSize);
                }
            }

            // A zero position counts as "no icon" as well, since GetItemPos uses zero for missing
            // items.
            if (showIcon && iconPos != Vector2.zero) {
                Globals.GUI_Hud.HelperIcons[type].GetComponent<RectTransform>().anchoredPosition = iconPos;
                Globals.GUI_Hud.HelperIcons[type].GetComponent<ImageFade>().StartEffect(5);
                // Remembered so the per-frame reposition at the top of this method keeps tracking
                // this item until the next commit.
                currentItem[type] = closestItem[type];
            } else {
                Globals.GUI_Hud.HelperIcons[type].GetComponent<ImageFade>().StopEffect();
                currentItem[type] = -1;
            }

            // Starts the next cycle: item 0 is examined right below in this same call.
            lastHelperIconChk[type] = 0;
            closestItemDist[type] = 99999.0f;
            closestItem[type] = -1;
            closestItemOnScreen[type] = false;
        }


        // Examines the candidate at the current counter. Items that do not exist return zero and
        // are skipped.
        Vector2 itemPos = GetItemPos(type, lastHelperIconChk[type]);

        // Only candidates nearer than the best so far are considered. A nearer on-screen one sets
        // the on-screen flag, which hides the icon at commit, while a nearer off-screen one
        // becomes the new best.
        if (itemPos != Vector2.zero && Vector2.Distance(PlayerInfo.CachePlayerTransform.position, itemPos) < closestItemDist[type]) {       
            if (Globals.Blocks.IsOnScreen(itemPos, -1.0f)) {
                closestItemOnScreen[type] = true;
            } else {
                closestItem[type] = lastHelperIconChk[type];
                closestItemDist[type] = Vector2.Distance(PlayerInfo.CachePlayerTransform.position, itemPos);
            }
        }
    }

    /// <summary>
    /// Order matters: the pause gate, the one-frame position restore, block coordinates, tutorial
    /// triggers (which may end the frame), helper icons and playerInfo timers, jetpack, oxygen and
    /// liquid, slide start, zoom and menus, interaction, device choice, HUD versus world input,
    /// aiming, the controller key-up wait, and finally clearing pausedPreviousFrame. Any early
    /// return skips everything after it, including that final clear.
    /// </summary>
    void Update() {
        /*
         * DEBUG STUFF
         */
        if (DEVCONSOLE_CPU_EATS != 0) {
            for (int i = 0; i < DEVCONSOLE_CPU_EATS; i++) {

            }
        }
        /*
         * END DEBUG STUFF
         */


        if (Time.timeScale == 0.0f || PlayerInfo.IsFrozen) {
            pausedPreviousFrame = true;
            return;
        }

		// On the first live frame with a controller, a confirm button still held or just released
		// from a menu sets WaitForKeyUp. The end of this method clears it only once neither
		// confirm button is held, so that press is not reused as game input.
		if (pausedPreviousFrame && Globals.DataStoreGeneral.IsControllerActive()) {
			if (Globals.GUIController.InputNavUI_GetControllerHeld((int)KeyBindings.Control.SECONDARY_CONFIRM) || Globals.GUIController.InputNavUI_GetControllerUp((int)KeyBindings.Control.SECONDARY_CONFIRM)) {
				Globals.GUIController.WaitForKeyUp = true;
			}
			if (Globals.GUIController.InputNavUI_GetControllerHeld((int)KeyBindings.Control.CONFIRM) || Globals.GUIController.InputNavUI_GetControllerUp((int)KeyBindings.Control.CONFIRM)) {
				Globals.GUIController.WaitForKeyUp = true;
			}
		}

        // SetWaitOneFramePos sets the flag to 2. The next Update only counts it down to 1 and
        // returns, skipping all gameplay that frame; the one after restores the saved position,
        // re-syncs the camera and carries on normally.
        if(waitOneFramePosFlag != 0) {
            if(waitOneFramePosFlag == 2) {
                waitOneFramePosFlag--;
                return;
            } else {
                PlayerInfo.CachePlayerTransform.position = waitOneFramePos;
                Globals.LevelController._playerCameraFollow.SyncCameraPos();

                waitOneFramePosFlag = 0;
            }
        }

        // Rounding to 4 decimals before the int cast keeps values like 4.99999 from truncating to
        // 4: they round to 5.0000 and become 5. Other values still truncate toward zero, so 4.7
        // gives block 4.
        PlayerInfo.CurrBlockX = (int)Math.Round(PlayerInfo.CachePlayerTransform.position.x, 4);
        PlayerInfo.CurrBlockY = (int)Math.Round(PlayerInfo.CachePlayerTransform.position.y, 4);

        // Each tutorial message fires once: its flag is set before the modal is shown, and the
        // frame returns so at most one message appears per frame and no movement input is
        // processed behind it.
        switch (Globals.DataStoreGeneral.TutorialStage) {
            case Consts.INVENT.TUTORIAL.STAGE00:
                // Positions are compared as truncated world coordinates, so the trigger fires
                // anywhere inside the target block.
                if (!Globals.DataStoreGeneral.TutorialFirstStage00Message01 && (int)PlayerInfo.CachePlayerTransform.position.x == Consts.INVENT.TUTORIAL.POSITIONS.STAGE_00.START_MINING.x && (int)PlayerInfo.CachePlayerTransform.position.y == Consts.INVENT.TUTORIAL.POSITIONS.STAGE_00.START_MINING.y) {
                    Globals.DataStoreGeneral.TutorialFirstStage00Message01 = true;

                    Globals.GUIController.DisplayModalInfo(Globals.DataStorePirateMessages.AddStaticParams(Consts.PIRATE_MESSAGES.GAMEPLAY_MORE.TUTORIAL_STAGE00_01), new string[] { "OK" }, new Action[] { () => {
                    
                        Globals.DataStorePirateMessages.IssueMsg(Consts.PIRATE_MESSAGES.GAMEPLAY_MORE.TUTORIAL_STAGE00_01, false, true);
                    } }, 0, 0, 1, Consts.PIRATE_MESSAGES.GAMEPLAY_MORE.TUTORIAL_STAGE00_01);
                    return;

                } else {
                    if(!Globals.DataStoreGeneral.TutorialFirstStage00Message04 && (int)PlayerInfo.CachePlayerTransform.position.x == Consts.INVENT.TUTORIAL.POSITIONS.STAGE_00.USE_JETPACK.x && (int)PlayerInfo.CachePlayerTransform.position.y == Consts.INVENT.TUTORIAL.POSITIONS.STAGE_00.USE_JETPACK.y) {
                        Globals.DataStoreGeneral.TutorialFirstStage00Message04 = true;

                        Globals.GUIController.DisplayModalInfo(Globals.DataStorePirateMessages.AddStaticParams(Consts.PIRATE_MESSAGES.GAMEPLAY_MORE.TUTORIAL_STAGE00_04), new string[] { "OK" }, new Action[] { () => {
                        
                            Globals.DataStorePirateMessages.IssueMsg(Consts.PIRATE_MESSAGES.GAMEPLAY_MORE.TUTORIAL_STAGE00_04, false, true);

                        } }, 0, 0, 1, Consts.PIRATE_MESSAGES.GAMEPLAY_MORE.TUTORIAL_STAGE00_04);
                        return;

                    } else if(!Globals.DataStoreGeneral.TutorialFirstStage00Message05 && (int)PlayerInfo.CachePlayerTransform.position.x == Consts.INVENT.TUTORIAL.POSITIONS.STAGE_00.FUEL_BAR.x && (int)PlayerInfo.CachePlayerTransform.position.y == Consts.INVENT.TUTORIAL.POSITIONS.STAGE_00.FUEL_BAR.y) {
                    

                        Globals.DataStoreGeneral.TutorialFirstStage00Message05 = true;

                        Globals.GUIController.DisplayModalInfo(Globals.DataStorePirateMessages.AddStaticParams(Consts.PIRATE_MESSAGES.GAMEPLAY_MORE.TUTORIAL_STAGE00_05), new string[] { "OK" }, new Action[] { () => {
                    
                            Globals.DataStorePirateMessages.IssueMsg(Consts.PIRATE_MESSAGES.GAMEPLAY_MORE.TUTORIAL_STAGE00_05, false, true);
                            Globals.GUIController.ModalFadeChange(100);
                            Globals.GUIController.UIHighlighters[0].StopHighlight();

                        } }, 0, 0, 1);

                        // The HUD must be visible for the highlighter to point at the fuel bar;
                        // the modal is dimmed to 50 so the highlight shows through, and its OK
                        // callback restores 100 and removes the highlight.
                        if (!Globals.GUI_Hud.MainPanel.activeInHierarchy)
                            Globals.GUI_Hud.HUDStatusToggle();

                        Globals.GUIController.ModalFadeChange(50);
                        Globals.GUIController.UIHighlighters[0].StartHighlight(UIHighlighter.HighlightType.STRETCH, UIHighlighter.ArrowsType.DOWNRIGHT, Globals.GUI_Hud.FuelContainer.transform, Vector2.zero, new Vector4(-10, -20, -10, -5));
                        return;

                    } else if(!Globals.DataStoreGeneral.TutorialFirstStage00Message06 && PlayerInfo.CachePlayerTransform.position.x >= Consts.INVENT.TUTORIAL.POSITIONS.STAGE_00.HEARTS.x && (int)PlayerInfo.CachePlayerTransform.position.y == Consts.INVENT.TUTORIAL.POSITIONS.STAGE_00.HEARTS.y) {
                    

                        // Here x uses >= instead of equality, so any point at or past the trigger
                        // column on that row fires the message, and a player moving fast cannot
                        // skip over it.
                        Globals.DataStoreGeneral.TutorialFirstStage00Message06 = true;

                        Globals.GUIController.DisplayModalInfo(Globals.DataStorePirateMessages.AddStaticParams(Consts.PIRATE_MESSAGES.GAMEPLAY_MORE.TUTORIAL_STAGE00_06), new string[] { "OK" }, new Action[] { () => {
                    
                            Globals.DataStorePirateMessages.IssueMsg(Consts.PIRATE_MESSAGES.GAMEPLAY_MORE.TUTORIAL_STAGE00_06, false, true);
                            Globals.GUIController.ModalFadeChange(100);
                            Globals.GUIController.UIHighlighters[0].StopHighlight();

                        } }, 0, 0, 1);

                        if (!Globals.GUI_Hud.MainPanel.activeInHierarchy)
                            Globals.GUI_Hud.HUDStatusToggle();

                        Globals.GUIController.ModalFadeChange(50);
                        Globals.GUIController.UIHighlighters[0].StartHighlight(UIHighlighter.HighlightType.STRETCH, UIHighlighter.ArrowsType.DOWNRIGHT, Globals.GUI_Hud.HealthContainer.transform, Vector2.zero, new Vector4(-14, -21, -8, -16));
                        return;

                    } else if(!Globals.DataStoreGeneral.TutorialFirstStage00Message07 && PlayerInfo.CachePlayerTransform.position.x >= Consts.INVENT.TUTORIAL.POSITIONS.STAGE_00.OXYGEN_STATIONS.x && (int)PlayerInfo.CachePlayerTransform.position.y == Consts.INVENT.TUTORIAL.POSITIONS.STAGE_00.OXYGEN_STATIONS.y) {
                    

                        Globals.DataStoreGeneral.TutorialFirstStage00Message07 = true;

                        Globals.GUIController.DisplayModalInfo(Globals.DataStorePirateMessages.AddStaticParams(Consts.PIRATE_MESSAGES.GAMEPLAY_MORE.TUTORIAL_STAGE00_07), new string[] { "OK" }, new Action[] { () => {
                    
                            Globals.DataStorePirateMessages.IssueMsg(Consts.PIRATE_MESSAGES.GAMEPLAY_MORE.TUTORIAL_STAGE00_07, false, true);
                            Globals.GUIController.ModalFadeChange(100);
                            Globals.GUIController.UIHighlighters[0].StopHighlight();

                        } }, 0, 0, 1, Consts.PIRATE_MESSAGES.GAMEPLAY_MORE.TUTORIAL_STAGE00_07);

                        if (!Globals.GUI_Hud.MainPanel.activeInHierarchy)
                            Globals.GUI_Hud.HUDStatusToggle();

                        Globals.GUIController.ModalFadeChange(50);
                        Globals.GUIController.UIHighlighters[0].StartHighlight(UIHighlighter.HighlightType.STRETCH, UIHighlighter.ArrowsType.DOWNRIGHT, Globals.GUI_Hud.OxygenContainer.transform, Vector2.zero, new Vector4(-14, -21, -8, -16));
                        return;

                    } else if(!Globals.DataStoreGeneral.TutorialFirstStage00Message09 && (((int)PlayerInfo.CachePlayerTransform.position.x == Consts.INVENT.TUTORIAL.POSITIONS.STAGE_00.RETURN_1.x && (int)PlayerInfo.CachePlayerTransform.position.y == Consts.INVENT.TUTORIAL.POSITIONS.STAGE_00.RETURN_1.y) ||
                                                                                             ((int)PlayerInfo.CachePlayerTransform.position.x == Consts.INVENT.TUTORIAL.POSITIONS.STAGE_00.RETURN_2.x && (int)PlayerInfo.CachePlayerTransform.position.y == Consts.INVENT.TUTORIAL.POSITIONS.STAGE_00.RETURN_2.y))) {
                        // Stage 0 only completes when the backpack holds exactly 7 items on
                        // reaching either return point; otherwise nothing happens and the check
                        // repeats on later frames.
                        if(Globals.GUI_Backpack.GetNumItems() == 7) {
                            Globals.DataStoreGeneral.TutorialCompletedStage = true;
                            Globals.DataStoreGeneral.TutorialFirstStage00Message09 = true;

                            Globals.GUIController.DisplayModalInfo(Globals.DataStorePirateMessages.AddStaticParams(Consts.PIRATE_MESSAGES.GAMEPLAY_MORE.TUTORIAL_STAGE00_09), new string[] { "OK" }, new Action[] { () => { Globals.DataStorePirateMessages.IssueMsg(Consts.PIRATE_MESSAGES.GAMEPLAY_MORE.TUTORIAL_STAGE00_09, false, true); } }, 0, 0, 1, Consts.PIRATE_MESSAGES.GAMEPLAY_MORE.TUTORIAL_STAGE00_09);
                            return;
                        }
                    }
                }
                break;
            case Consts.INVENT.TUTORIAL.STAGE01:
                // Stage 1 uses the same once-only flags; the first message triggers at or beyond
                // the BUTTONS column on its row.
                if(!Globals.DataStoreGeneral.TutorialFirstStage01Message00 && PlayerInfo.CachePlayerTransform.position.x >= Consts.INVENT.TUTORIAL.POSITIONS.STAGE_01.BUTTONS.x && (int)PlayerInfo.CachePlayerTransform.position.y == Consts.INVENT.TUTORIAL.POSITIONS.STAGE_01.BUTTONS.y) {
                    Globals.DataStoreGeneral.TutorialFirstStage01Message00 = true;
                    Globals.GUIController.DisplayModalInfo(Globals.DataStorePirateMessages.AddStaticParams(Consts.PIRATE_MESSAGES.GAMEPLAY_MORE.TUTORIAL_STAGE01_00), new string[] { "OK" }, new Action[] { () => { Globals.DataStorePirateMessages.IssueMsg(Consts.PIRATE_MESSAGES.GAMEPLAY_MORE.TUTORIAL_STAGE01_00, false, true); } }, 0, 0, 1, Consts.PIRATE_MESSAGES.GAMEPLAY_MORE.TUTORIAL_STAGE01_00);
                    return;

                } else {
                    if(!Globals.DataStoreGeneral.TutorialFirstStage01Message01 && (int)PlayerInfo.CachePlayerTransform.position.x == Consts.INVENT.TUTORIAL.POSITIONS.STAGE_01.ENEMIES.x && (int)PlayerInfo.CachePlayerTransform.position.y == Consts.INVENT.TUTORIAL.POSITIONS.STAGE_01.ENEMIES.y) {
                        Globals.DataStoreGeneral.TutorialFirstStage01Message01 = true;
                        // The first enemy is spawned only after the player closes this modal, from
                        // inside the OK callback.
                        Globals.GUIController.DisplayModalInfo(Globals.DataStorePirateMessages.AddStaticParams(Consts.PIRATE_MESSAGES.GAMEPLAY_MORE.TUTORIAL_STAGE01_01), new string[] { "OK" }, new Action[] { () => { Globals.DataStorePirateMessages.IssueMsg(Consts.PIRATE_MESSAGES.GAMEPLAY_MORE.TUTORIAL_STAGE01_01, false, true); Globals.EnemyController.TutorialSpawnFirstEnemy(); } }, 0, 0, 1, Consts.PIRATE_MESSAGES.GAMEPLAY_MORE.TUTORIAL_STAGE01_01);
                        return;

                    } else if(!Globals.DataStoreGeneral.TutorialFirstStage01Message02 && (int)PlayerInfo.CachePlayerTransform.position.x == Consts.INVENT.TUTORIAL.POSITIONS.STAGE_01.ENEMIES.x && (int)PlayerInfo.CachePlayerTransform.position.y == Consts.INVENT.TUTORIAL.POSITIONS.STAGE_01.ENEMIES.y && Globals.DataStoreStats.NumEnemiesKilled[2] == 0 && Globals.EnemyController.EnemiesActiveGet() == 0) {

                        // If the player returns to the enemy spot with no kills recorded in slot 2
                        // and no enemies alive, the first enemy is spawned again, so the lesson
                        // cannot be left without a target.
                        Globals.EnemyController.TutorialSpawnFirstEnemy();
                    }
                    
                    // Runs on every frame the player stands on the ENEMIES2 block while the door
                    // counter in slot 2 is exactly 1.
                    if(Globals.DataStoreStats.NumDoorsUnlocked[2] == 1 && (int)PlayerInfo.CachePlayerTransform.position.x == Consts.INVENT.TUTORIAL.POSITIONS.STAGE_01.ENEMIES2.x && (int)PlayerInfo.CachePlayerTransform.position.y == Consts.INVENT.TUTORIAL.POSITIONS.STAGE_01.ENEMIES2.y) {
                        Globals.EnemyController.TutorialSpawnSecondEnemies();
                    }

                    if(!Globals.DataStoreGeneral.TutorialFirstStage01Message02 && PlayerInfo.CachePlayerTransform.position.x > Consts.INVENT.TUTORIAL.POSITIONS.STAGE_01.PHYS_BLOCKS.x && (int)PlayerInfo.CachePlayerTransform.position.y == Consts.INVENT.TUTORIAL.POSITIONS.STAGE_01.PHYS_BLOCKS.y) {
                        Globals.DataStoreGeneral.TutorialFirstStage01Message02 = true;
                        // Two messages chained: the second modal is opened from the first one's OK
                        // callback, so they appear one after the other.
                        Globals.GUIController.DisplayModalInfo(Globals.DataStorePirateMessages.AddStaticParams(Consts.PIRATE_MESSAGES.GAMEPLAY_MORE.TUTORIAL_STAGE01_02), new string[] { "OK" }, new Action[] { () => {
                        
                            Globals.DataStorePirateMessages.IssueMsg(Consts.PIRATE_MESSAGES.GAMEPLAY_MORE.TUTORIAL_STAGE01_02, false, true);

                            Globals.DataStoreGeneral.TutorialFirstStage01Message03 = true;
                            Globals.GUIController.DisplayModalInfo(Globals.DataStorePirateMessages.AddStaticParams(Consts.PIRATE_MESSAGES.GAMEPLAY_MORE.TUTORIAL_STAGE01_03), new string[] { "OK" }, new Action[] { () => {
                                Globals.DataStorePirateMessages.IssueMsg(Consts.PIRATE_MESSAGES.GAMEPLAY_MORE.TUTORIAL_STAGE01_03, false, true);     
                            } }, 0, 0, 1, Consts.PIRATE_MESSAGES.GAMEPLAY_MORE.TUTORIAL_STAGE01_03);

                        } }, 0, 0, 1, false, true);
                        return;

                    } else if(!Globals.DataStoreGeneral.TutorialFirstStage01Message04 && (int)PlayerInfo.CachePlayerTransform.position.x == Consts.INVENT.TUTORIAL.POSITIONS.STAGE_01.PUZZLE_ROOM.x && (int)PlayerInfo.CachePlayerTransform.position.y == Consts.INVENT.TUTORIAL.POSITIONS.STAGE_01.PUZZLE_ROOM.y) {

                        Globals.DataStoreGeneral.TutorialFirstStage01Message04 = true;
                        Globals.GUIController.DisplayModalInfo(Globals.DataStorePirateMessages.AddStaticParams(Consts.PIRATE_MESSAGES.GAMEPLAY_MORE.TUTORIAL_STAGE01_04), new string[] { "OK" }, new Action[] { () => {
                        
                            Globals.DataStorePirateMessages.IssueMsg(Consts.PIRATE_MESSAGES.GAMEPLAY_MORE.TUTORIAL_STAGE01_04, false, true);
                        
                            Globals.DataStoreGeneral.TutorialFirstStage01Message05 = true;
                            Globals.GUIController.DisplayModalInfo(Globals.DataStorePirateMessages.AddStaticParams(Consts.PIRATE_MESSAGES.GAMEPLAY_MORE.TUTORIAL_STAGE01_05), new string[] { "OK" }, new Action[] { () => {
                                Globals.DataStorePirateMessages.IssueMsg(Consts.PIRATE_MESSAGES.GAMEPLAY_MORE.TUTORIAL_STAGE01_05, false, true);
                            } }, 0, 0, 1);

                        } }, 0, 0, 1, false, true);
                        return;

                    } else if(!Globals.DataStoreGeneral.TutorialFirstStage01Message11 && Globals.DataStoreGeneral.TutorialFirstStage01Message10 && !Globals.LevelController.TerratorSpawner.IsTerratorActive(Consts.TERRATOR.TERRATOR_2)) {
                        if((PlayerInfo.CachePlayerTransform.position.x >= Consts.INVENT.TUTORIAL.POSITIONS.STAGE_01.RETURN_1.x && (int)PlayerInfo.CachePlayerTransform.position.y == Consts.INVENT.TUTORIAL.POSITIONS.STAGE_01.RETURN_1.y) || 
                            (PlayerInfo.CachePlayerTransform.position.x <= Consts.INVENT.TUTORIAL.POSITIONS.STAGE_01.RETURN_2_BETWEEN_1.x && PlayerInfo.CachePlayerTransform.position.x >= Consts.INVENT.TUTORIAL.POSITIONS.STAGE_01.RETURN_2_BETWEEN_2.x && (int)PlayerInfo.CachePlayerTransform.position.y == Consts.INVENT.TUTORIAL.POSITIONS.STAGE_01.RETURN_2_BETWEEN_1.y)) {
                            // Without the required backpack items nothing is set and the check
                            // repeats on later frames.
                            if(Globals.GUI_Backpack.HaveItemsForTutorialStage01()) {
                                Globals.DataStoreGeneral.TutorialCompletedStage = true; //only event that causes this to be set
                                Globals.DataStoreGeneral.TutorialFirstStage01Message11 = true;
                                Globals.GUIController.DisplayModalInfo(Globals.DataStorePirateMessages.AddStaticParams(Consts.PIRATE_MESSAGES.GAMEPLAY_MORE.TUTORIAL_STAGE01_11), new string[] { "OK" }, new Action[] { () => { Globals.DataStorePirateMessages.IssueMsg(Consts.PIRATE_MESSAGES.GAMEPLAY_MORE.TUTORIAL_STAGE01_11, false, true); } }, 0, 0, 1);
                                return;
                            }
                        }
                    }

                    // A one-time controller hint shown if, on reaching one of the console check
                    // rows, the player never used the hold input; firing while holding it sets the
                    // same flag and so prevents the hint.
                    if(Globals.DataStoreGeneral.IsControllerActive() && !Globals.DataStoreGeneral.TutorialControllerPressedLB && PlayerInfo.CurrBlockX == Consts.INVENT.TUTORIAL.POSITIONS.STAGE_01.CONSOLE_LB_CHECK1.x) {
                        if(PlayerInfo.CurrBlockY == Consts.INVENT.TUTORIAL.POSITIONS.STAGE_01.CONSOLE_LB_CHECK1.y || PlayerInfo.CurrBlockY == Consts.INVENT.TUTORIAL.POSITIONS.STAGE_01.CONSOLE_LB_CHECK2.y) {
                            string keyHold = Globals.GUIController._KeyBindings.GetComponent<KeyBindings>().GetActivityDesc(Consts.INVENT.TUTORIAL.KEY_STRINGS.HOLD);
                            string keyAim = Globals.GUIController._KeyBindings.GetComponent<KeyBindings>().GetActivityDesc(Consts.INVENT.TUTORIAL.KEY_STRINGS.AIM);

                            Globals.GUIController.DisplayModalInfo(string.Format("You didn't seem to use the <b>{0}</b> to help aim your weapon.<br><br>If you hold the <b>{1}</b> this will freeze the Alien at it's current position and allows you to aim the weapon/mining laser with the <b>{2}.</b>", keyHold, keyHold, keyAim), new string[] { "OK" }, new Action[] { () => { } }, 0, 0, 1);
                            Globals.DataStoreGeneral.TutorialControllerPressedLB = true;
                        }
                    }
                }
                break;
            default:
                break;
        }

        // Runs after the tutorial block, so frames that showed a tutorial modal skip the
        // helper-icon scan.
        HelperIcons();

		Globals.LevelController.TerratorSpawner.TerratorBossAreaCheck();

        // Ticks damage over time, invincibility blinking and boost expiry before any input is read
        // this frame.
        PlayerInfo.UpdatePlayer();

		// Any new key press restarts the shared auto-repeat timing at a 0.1 s interval.
		if (Input.anyKeyDown) {
			keyDownStartTime = Time.time;
			autoRepeatLastTime = Time.time;
			autoRepeatDoneOne = false;
			autoRepeatSpeed = 0.1f;
		}

		// Read once per frame and reused, since Grounded runs block lookups on each access.
		var inIceBlock = PlayerInfo.InIceBlock;
		var grounded = PlayerInfo.Grounded;

        controllerEnabled = Globals.DataStoreGeneral.IsControllerActive();

        // The developer console key is ignored in demo builds; otherwise it opens the console and
        // ends the frame.
        if(!Consts.ENV_DEMO) {
            if(Globals.GUIController.DevConsoleKeyPress()) {
                Globals.GUIController.DisplayIngameGUI("DEV_CONSOLE");
                return;
            }
        }

		bool jetKey = false;
		bool playerHasMoved = false;
        bool jetKeyPreFloat = false;
        bool floatingInAir = false;

        // This binding doubles as the controller hold/float input; later it also turns the player
        // in place and can start slides.
        bool jetpackActivateKey = Globals.GUIController.InputCheck((int)KeyBindings.Control.RIGHT_STICK_DIRECTION);

        // Holding it while grounded only blocks thrust (jetKeyPreFloat). In the air, the press
        // frame pins the body in place with FreezeAll and zero velocity, so the player can hover
        // and aim.
        if (controllerEnabled) {
			if (jetpackActivateKey) { //RT/R2
				if(grounded) {
                    jetKeyPreFloat = true;
                } else {
                    floatingInAir = true;
                    if (Globals.GUIController.InputCheckDown((int)KeyBindings.Control.RIGHT_STICK_DIRECTION)) {
                        PlayerRB.constraints = RigidbodyConstraints2D.FreezeAll;
                        PlayerRB.velocity = Vector2.zero;
					}
				}
			}

            //check if the controller is for floating in air and has been released
            if (Globals.GUIController.InputCheckUp((int)KeyBindings.Control.RIGHT_STICK_DIRECTION) &&
                (!PlayerInfo.IsFrozen && PlayerRB.constraints == RigidbodyConstraints2D.FreezeAll)
                ) {//is controller floater
                
                // On release, a hover freeze is undone back to rotation-only constraints, but only
                // when the freeze did not come from FreezePlayer (IsFrozen false).
                PlayerRB.constraints = RigidbodyConstraints2D.FreezeRotation; //unfreeze all
            }
        }
        


        // Thrust input is the keyboard or controller SECONDARY_CONFIRM, or the float hold while
        // airborne. Hovering therefore also drains fuel and sets jumpKey, while FreezeAll keeps
        // the body still.
        if (!inIceBlock && !jetKeyPreFloat) {
            if(floatingInAir || Globals.GUIController.InputCheck((int)KeyBindings.Control.SECONDARY_CONFIRM)) {

                playerHasMoved = true;

                if (PlayerInfo.JetPakFuel > 0.0f) {
                    // On the first thrust frame, start the thrust sound and cancel any fall in
                    // progress, so fall damage only measures from wherever thrust stops.
                    if (!jumpKey) {
                        Globals.SoundController.PlaySound((int)Consts.SOUND_FILES.GAMEPLAY.JETPACK_THRUST);
                        PlayerInfo.FallStartY = -1;
                    }

                    jumpKey = true;

                    // Per-frame fuel cost; at 60 fps this is about 0.83 units.
                    float fuel = JetpakFuelUse * Time.deltaTime;
                    PlayerInfo.JetPakFuel -= fuel;
                } else {
                    // Empty tank: treated the same as releasing the thrust input.
                    jetKey = true;
                }
            } else {
                jetKey = true;
            }
        } else {
            jetKey = true;
        }

        // Keeps thrust active when it was on and the hold input is still down with fuel left, for
        // example when landing while holding it, where jetKeyPreFloat skipped the thrust branch.
        if(inIceBlock == false && jetpackActivateKey && jumpKey && jetKey && PlayerInfo.JetPakFuel > 0.0f) {
            jetKey = false;
        }


		// Ends thrust: fades the sound only if thrust had been on, undoes a hover freeze that did
		// not come from FreezePlayer, and clears jumpKey so FixedUpdate stops lifting.
		if (jetKey) {
            if(jumpKey) {
                Globals.SoundController.FadeOut((int)Consts.SOUND_FILES.GAMEPLAY.JETPACK_THRUST);
            }
            if(controllerEnabled && (!PlayerInfo.IsFrozen && PlayerRB.constraints == RigidbodyConstraints2D.FreezeAll)) {
                PlayerRB.constraints = RigidbodyConstraints2D.FreezeRotation; //unfreeze all
            }
            jumpKey = false;
        }

        // Fuel regenerates only when the player stood on the ground without thrust input this
        // frame, or during knockback or while in liquid.
        if (PlayerInfo.JetPakFuel < PlayerInfo.MaxJetpakFuel) {
			if ((!playerHasMoved && grounded) || (PlayerInfo.RecentKnockBack() || PlayerInfo.InLiquid)) {
                PlayerInfo.JetPakFuel += JetpakFuelRegen * Time.deltaTime;
            }
        }


        // Inside a puzzle area oxygen does not drain, and if it has fallen to 25 or below it is
        // raised to 26. The first visit also posts a one-time message unless the tutorial was
        // shown.
        if (Globals.Blocks.IsPuzzleArea(PlayerInfo.CurrBlockX, PlayerInfo.CurrBlockY)) {
            if(!Globals.DataStoreGeneral.MsgFirstInPuzzleRoom && !Globals.DataStoreGeneral.TutorialWasShown) {
                //can't use event system yet during this tick
                Globals.DataStorePirateMessages.IssueMsg(Consts.PIRATE_MESSAGES.GAMEPLAY.FIRST_IN_PUZZLE_ROOM, false, false);      
                Globals.DataStoreGeneral.MsgFirstInPuzzleRoom = true;
            }
            //no oxygen loss
            if(PlayerInfo.Oxygen <= 25.0f)
                PlayerInfo.Oxygen = 26.0f;
            
        } else {
            // Outside puzzle areas oxygen drops by one unit every three seconds, so a 100-unit
            // supply lasts 300 s; the Oxygen setter applies the health loss at zero.
            PlayerInfo.Oxygen -= (Time.deltaTime / 3.0f);
        }

        // Liquid damage comes at most once per second and only after any suit protection has run
        // out; it goes through PlayerReduceHealth, so difficulty scaling, ice and invincibility
        // still apply.
        if (PlayerInfo.InLiquid && PlayerInfo.CanLiquidDamage() && (Time.time - _lastLiquidDamage) >= 1.0f) {
            PlayerInfo.PlayerReduceHealth(Consts.LIQUIDS.DAMAGE_PER_SEC[Globals.DataStoreGeneral.CurrWorldID]);
            _lastLiquidDamage = Time.time;
        }

		bool sKeyOnly = false;
		bool sKeyHeld = false;

		// The hold input on a motionless body blocks slide starts in the check below.
		if (jetpackActivateKey && PlayerRB.velocity == Vector2.zero) {
			sKeyOnly = true;
		}

        // Set only on the frame the hold input is first pressed.
        if(Globals.GUIController.InputCheckDown((int)KeyBindings.Control.RIGHT_STICK_DIRECTION)) {
            sKeyHeld = true;
        }

        // Releasing left or right (ChkLeftRightKey with up=true), or pressing the hold input,
        // starts a slide when grounded; it starts at the current walking speed, which FixedUpdate
        // then decays.
        if (SlidingActive && !sKeyOnly) {
            if(((ChkLeftRightKey((int)KeyBindings.Control.LEFT, true, false) || ChkLeftRightKey((int)KeyBindings.Control.RIGHT, true, false))) || sKeyHeld) {
				if(!sliding && grounded) {
					sliding = true;
					slidingStart = Time.time;
					slidingStartVel = PlayerInfo.WalkingSpeed;
				}
			}
		}


        // Ctrl+PageUp zooms in through the shared auto-repeat, so holding both keys repeats after
        // half a second.
        if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl)) {
            if (Input.GetKey(KeyCode.PageUp) && AutoRepeatDelay()) {
                Globals.GUI_Hud.TheZoomLevel.value++;
                Globals.LevelController.ZoomLevelChange();
            }
        }

        if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl)) {
            if (Input.GetKey(KeyCode.PageDown) && AutoRepeatDelay()) {
                Globals.GUI_Hud.TheZoomLevel.value--;
                Globals.LevelController.ZoomLevelChange();
            }
        }

		// Puzzle reset ends the frame; during tutorial stage 1 it is refused with a message while
		// terrator 2 is still active.
		if (pausedPreviousFrame == false && Globals.GUIController.InputCheckDown((int)KeyBindings.Control.EXT_PHYSBLOCK_RESET) && !inIceBlock) {
			if (Globals.DataStoreGeneral.TutorialStage == Consts.INVENT.TUTORIAL.STAGE01 && Globals.LevelController.TerratorSpawner.IsTerratorActive(Consts.TERRATOR.TERRATOR_2)) {
				Globals.GUIController.DisplayModalInfo("Stay in the room until the creature disappears, I need to <b>scan</b> it!", new string[] { "OK" }, new Action[] { () => { } }, 0, 0, 1);
				return;
			}
			Globals.PhysBlockController.ResetPuzzle(false);
			return;
		}

		// Escape or controller cancel opens the in-game menu, but not on the first frame after a
		// pause, nor while the minimap is being resized (ReSizing other than -1).
		if (!pausedPreviousFrame) {
			if (Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.Escape) || Globals.GUIController.InputNavUI_GetControllerCancelUpDown()) {

				if (Globals.GUI_Hud.MiniMap.ReSizing == -1) {
					Globals.GUIController.DisplayIngameGUI("ESC_MENU");
					return;
				}
			}
		}

		// Opens statistics only if that panel is not already showing, and never on the first frame
		// after a pause.
		if (pausedPreviousFrame == false && Globals.GUIController.InputCheckDown((int)KeyBindings.Control.STATISTICS) && !Globals.GUIController._Statistics.gameObject.activeInHierarchy) {
			Globals.GUIController.DisplayIngameGUI("STATS");
			return;
		}

		// The scroll wheel rescales the minimap only while the pointer is over its container.
		if (Input.GetAxis("Mouse ScrollWheel") > 0.0f) {
			if (Globals.GUI_Hud.MiniMap.IsMouseOverMapContainer) {
				Globals.GUI_Hud.MiniMap.ReScale(1);
			}
		}
		if (Input.GetAxis("Mouse ScrollWheel") < 0.0f) {
			if (Globals.GUI_Hud.MiniMap.IsMouseOverMapContainer) {
				Globals.GUI_Hud.MiniMap.ReScale(-1);
			}
		}

		// Bound keys for map scale and size use the shared repeat and multiply the interval by 0.9
		// per repeat, so holding them speeds up: 0.1 s, 0.09 s, 0.081 s and so on.
		if (Globals.GUIController.InputCheck((int)KeyBindings.Control.MAP_SCALE_IN) && AutoRepeatDelay()) {
			Globals.GUI_Hud.MiniMap.ReScale(1);
			autoRepeatSpeed *= 0.9f;
		}

		if (Globals.GUIController.InputCheck((int)KeyBindings.Control.MAP_SCALE_OUT) && AutoRepeatDelay()) {
			Globals.GUI_Hud.MiniMap.ReScale(-1);
			autoRepeatSpeed *= 0.9f;
		}

		if (Globals.GUIController.InputCheck((int)KeyBindings.Control.EXT_MAP_SIZE_IN) && AutoRepeatDelay()) {
			Globals.GUI_Hud.MiniMap.ReSize(1);
			autoRepeatSpeed *= 0.9f;
		}

		if (Globals.GUIController.InputCheck((int)KeyBindings.Control.EXT_MAP_SIZE_OUT) && AutoRepeatDelay()) {
			Globals.GUI_Hud.MiniMap.ReSize(-1);
			autoRepeatSpeed *= 0.9f;
		}

		// Panel toggles act on the press frame only.
		if (Globals.GUIController.InputCheckDown((int)KeyBindings.Control.EXT_BACKPACK_TOGGLE)) {
			Globals.GUI_Backpack.TogglePanel();
		}

		if (Globals.GUIController.InputCheckDown((int)KeyBindings.Control.EXT_MESSAGES_TOGGLE)) {
			Globals.GUI_Messages.TogglePanel();
		}

		if (Globals.GUIController.InputCheckDown((int)KeyBindings.Control.EXT_PLAYER_INFO_TOGGLE)) {
			Globals.GUI_Hud.ToggleDevInfo();
		}

		// Interaction needs a fresh press, no ice and a current interactable. Teleporters go
		// through a chain of checks that may show a message or a confirm dialog instead of
		// teleporting; only the final branch, which activates the object directly, ends the frame.
		if (pausedPreviousFrame == false && Globals.GUIController.InputCheckDown((int)KeyBindings.Control.PRI_OBJECT_INTERACT) && !inIceBlock && PlayerInfo.CurrInteractableObject) {
			//inform player of point in returning back to the ship if tutorial stage 0
            if(PlayerInfo.CurrInteractableObject.InteractableType == Consts.INTERACTABLE.TELEPORTER && Globals.DataStoreGeneral.TutorialStage == Consts.INVENT.TUTORIAL.STAGE00 && !Globals.DataStoreGeneral.TutorialCompletedStage) {
                // Tutorial stage 0: the teleporter does nothing but explain, until the stage is
                // complete; the text also mentions graves when any exist.
                string text;
                if(Globals.PhysObjectController.IsAnyGraves()) {
                    text = "No point in returning to the ship yet, keep digging and collect more loot, also check what's in the grave from when the previous Alien died.";
                } else {
                    text = "No point in returning to the ship yet, keep digging and collect more loot.";
                }
                Globals.GUIController.DisplayModalInfo(text, new string[1] { "OK" }, new Action[] { () => { } }, 0, 0, 2);
            } else if(PlayerInfo.CurrInteractableObject.InteractableType == Consts.INTERACTABLE.TELEPORTER && Globals.DataStoreGeneral.TutorialStage == Consts.INVENT.TUTORIAL.STAGE01 && !Globals.DataStoreGeneral.TutorialCompletedStage) {
                // Tutorial stage 1: the first matching reason wins. Chest plus graves, then graves
                // alone, then a seen but unsolved puzzle, then a solved puzzle whose chest still
                // holds items, otherwise the generic text.
                string text;
                if(Globals.PhysBlockController.ChestHasItemsIn(0) && Globals.PhysObjectController.IsAnyGraves()) {
                    text = "Make sure to check any unclaimed graves and in the chest before teleporting back up.";
                } else if(Globals.PhysObjectController.IsAnyGraves()) {
                    text = "No point in returning to the ship yet, keep digging and collect more loot, also check what's in the grave from when the previous Alien died.";
                } else if(!Globals.PhysBlockController.IsPuzzleComplete(0) && Globals.Blocks.IsSeen(Consts.PUZZLE.AREA_2_X, Consts.PUZZLE.AREA_2_Y)) {
                    text = "No point in returning to the ship yet, keep digging and collect more loot, also get that puzzle solved.";
                } else if(Globals.PhysBlockController.IsPuzzleComplete(0) && Globals.PhysBlockController.ChestHasItemsIn(0)) {
                    text = "No point in returning to the ship yet, keep digging and collect more loot, also check what's in the chest in the puzzle room.";
                } else {
                    text = "No point in returning to the ship yet, keep digging and collect more loot.";
                }
                Globals.GUIController.DisplayModalInfo(text, new string[1] { "OK" }, new Action[] { () => { } }, 0, 0, 2);
            } else if(PlayerInfo.CurrInteractableObject.InteractableType == Consts.INTERACTABLE.TELEPORTER && Globals.GUI_Backpack.IsBackpackEmpty() && PlayerInfo.CurrInteractableObject.MainGO.GetComponent<FixtureController>().FixtureType != Consts.FIXTURES.AURAX_TELEPORTER_TERRATOR && !Globals.DataStoreGeneral.IsTerratorLevel && !Globals.LevelController.TerratorSpawner.IsTerratorDying() && !Globals.DataStoreInventory.IsGameComplete()) {
                Globals.GUIController.DisplayModalInfo("There is nothing in the Alien's backpack for me!<br>Does it really want to return to the ship?", new string[] { "Teleport", "Cancel" }, new Action[] { () => { PlayerInfo.CurrInteractableObject.ActivateTeleporter(); }, () => { } }, 0, 1, 2);
            } else if(Globals.DataStoreGeneral.IsTerratorLevel && PlayerInfo.CurrInteractableObject.InteractableType == Consts.INTERACTABLE.TELEPORTER && PlayerInfo.CurrInteractableObject.MainGO.GetComponent<FixtureController>().FixtureType == Consts.FIXTURES.AURAX_TELEPORTER_TERRATOR && Globals.GUI_Backpack.IsItemInBackpack(Consts.DB.INVENTABLES.AURAX_BLOB.CATEGORY, Consts.DB.INVENTABLES.AURAX_BLOB.TYPE)) { //can't teleport if got Aurax
                Globals.GUIController.DisplayModalInfo("Not happening! That blob needs to get that item from the chest back up here right now!", new string[] { "OK" }, new Action[] { () => { } }, 0, 0, 2);

            } else if(PlayerInfo.CurrInteractableObject.InteractableType == Consts.INTERACTABLE.TELEPORTER && !Globals.GUI_Backpack.IsBackpackEmpty() && PlayerInfo.CurrInteractableObject.MainGO.GetComponent<FixtureController>().FixtureType == Consts.FIXTURES.AURAX_TELEPORTER_TERRATOR) {
                if(!Globals.LevelController.TerratorSpawner.IsTerratorDying()) {
                    string items = "";
                    string them = "it";
                    if(Globals.GUI_Backpack.GetNumItems() > 1) {
                        items = "s";
                        them = "them";
                    }
                    Globals.GUIController.DisplayModalInfo("I'll teleport the item" + items + " in the backpack up to the ship to keep " + them + " safe, since this teleporter seems a bit unstable.<br>Should we proceed with teleporting?", new string[] { "Teleport", "Cancel" }, new Action[] { () => { PlayerInfo.CurrInteractableObject.ActivateTeleporter(); }, () => { } }, 0, 1, 1);
                }
            } else if(PlayerInfo.CurrInteractableObject.InteractableType == Consts.INTERACTABLE.TELEPORTER && Globals.LevelController.TerratorSpawner.IsPlayerInBossArea()) {
                // Inside the boss area the teleporter asks for confirmation first.
                Globals.GUIController.DisplayModalInfo("Is the Alien scared?<br>Does it really want to return to the ship?", new string[] { "Teleport", "Cancel" }, new Action[] { () => { PlayerInfo.CurrInteractableObject.ActivateTeleporter(); }, () => { } }, 0, 1, 2);
            } else {
                // Every other interactable, or a teleporter no branch stopped, is activated
                // directly and the frame ends.
                PlayerInfo.CurrInteractableObject.ActivateObject();
                return;
            }
		}

		// Direct selection keys: the non-aim key always switches to no device (mining), while gun
		// keys need the device to be owned and hide the mining cursor block.
		if (Globals.GUIController.InputCheckDown((int)KeyBindings.Control.EXT_DEVICE_NON_AIM_SELECT) && !inIceBlock) {
			PlayerInfo.CurrDevice = Consts.DEVICES.NONE;
		}
		if (Globals.GUIController.InputCheckDown((int)KeyBindings.Control.EXT_DEVICE_GUN_SELECT) && !inIceBlock && Globals.DataStoreInventory.HasDevice(PlayerInfo.DevicePrimary)) {
			Globals.Blocks.HideCursorBlock();
			PlayerInfo.CurrDevice = PlayerInfo.DevicePrimary;
		}
		if (Globals.GUIController.InputCheckDown((int)KeyBindings.Control.EXT_DEVICE_GUN_ALT_SELECT) && !inIceBlock &&
			Globals.DataStoreInventory.HasDevice(PlayerInfo.DeviceSecondary)) {
			Globals.Blocks.HideCursorBlock();
			PlayerInfo.CurrDevice = PlayerInfo.DeviceSecondary;
		}

		if (!inIceBlock) {
			int nextDev = 0;
			// When the cycle action is bound to the mouse wheel, scrolling cycles at most once per
			// 0.5 s and the scroll direction picks the step; otherwise each press steps forward.
			if (Globals.GUIController.SettingsKeyBindings[(int)KeyBindings.Control.SECONDARY_DEVICE_CYCLE].MouseButton == Consts.MOUSE_BUTTON.WHEEL &&
				Input.GetAxis("Mouse ScrollWheel") != 0.0f) {
				if (Time.time - lastMouseWheelSelected > 0.5f) {
					if (Input.GetAxis("Mouse ScrollWheel") > 0.0f) {
						nextDev = 1;
					}
					if (Input.GetAxis("Mouse ScrollWheel") < 0.0f) {
						nextDev = -1;
					}
					lastMouseWheelSelected = Time.time;
				}
			} else {
				if (Globals.GUIController.InputCheckDown((int)KeyBindings.Control.SECONDARY_DEVICE_CYCLE)) {
					nextDev = 1;
				}
			}

			// Cycles through the ring no device, primary, secondary, wrapping past either end.
			// Slots are skipped when their device is not owned, and the secondary slot is skipped
			// when it holds the same device as the primary. From the primary, stepping forward
			// lands on the secondary if it is usable, else wraps to no device.
			if (nextDev != 0) {
				int nextWepStartAt = -1;
				int checkDevice = 0;

				bool hasPrimary = Globals.DataStoreInventory.HasDevice(PlayerInfo.DevicePrimary);
				bool hasSecondary = Globals.DataStoreInventory.HasDevice(PlayerInfo.DeviceSecondary);

				if (hasPrimary && PlayerInfo.CurrDevice == PlayerInfo.DevicePrimary) {
					checkDevice = Consts.DEVICES.FIRST;
				}

				if (hasSecondary && PlayerInfo.CurrDevice == PlayerInfo.DeviceSecondary) {
					checkDevice = Consts.DEVICES.SECOND;
				}

				// Every pass either breaks out on the no-device slot or the owned primary, or ends
				// on a usable secondary, and the ring always reaches the no-device slot, so the
				// loop finishes.
				do {
					checkDevice += nextDev;
					if (checkDevice < Consts.DEVICES.NONE) {
						checkDevice = Consts.DEVICES.SECOND;
					}

					if (checkDevice > Consts.DEVICES.SECOND) {
						checkDevice = Consts.DEVICES.NONE;
					}

					if (checkDevice == Consts.DEVICES.NONE) {
						nextWepStartAt = Consts.DEVICES.NONE;
						break;
					}

					if (checkDevice == Consts.DEVICES.FIRST && hasPrimary) {
						nextWepStartAt = PlayerInfo.DevicePrimary;
						break;
					}
				}
				while (!(checkDevice == Consts.DEVICES.SECOND && hasSecondary && PlayerInfo.DevicePrimary != PlayerInfo.DeviceSecondary));

				// The loop can only fall out here on a usable secondary, which becomes the
				// selection.
				if (checkDevice == Consts.DEVICES.SECOND && hasSecondary && PlayerInfo.DevicePrimary != PlayerInfo.DeviceSecondary) {
					nextWepStartAt = PlayerInfo.DeviceSecondary;
				}

				// Leaving no-device mode hides the mining cursor block.
				if (PlayerInfo.CurrDevice == Consts.DEVICES.NONE) {
					Globals.Blocks.HideCursorBlock();
				}

				// The CurrDevice setter informs the projectile controller, swaps the sprite, plays
				// the change sound and moves the fire point.
				PlayerInfo.CurrDevice = nextWepStartAt;
			}
		}

        if(Globals.GUIController.InputCheckDown((int)KeyBindings.Control.EXT_HUD_NO_CLEAN)) {
            Globals.GUI_Hud.HUDStatusToggle();
        }

		// The pointer only counts as over the HUD when the HUD is active and mouse input is not
		// blocked.
		bool mouseOverHUD = false;
		if (Globals.GUI_Hud.gameObject.activeInHierarchy && !Globals.GUIController.MouseDisable.activeInHierarchy) {
			if (EventSystem.current.IsPointerOverGameObject()) {
				mouseOverHUD = true;
			}
		}

		// mineKey is the held state, the other two the edges. A press records its time so
		// KeyUseBeenDownFor can report hold duration.
		bool mineKey = Globals.GUIController.InputCheck((int)KeyBindings.Control.PRI_PROJECTILE_FIRE);
		bool fireKeyDown = Globals.GUIController.InputCheckDown((int)KeyBindings.Control.PRI_PROJECTILE_FIRE);
		bool fireKeyUp = Globals.GUIController.InputCheckUp((int)KeyBindings.Control.PRI_PROJECTILE_FIRE);
		if (fireKeyDown) {
			keyUseIsDown = true;
			keyUseDownTime = Time.time;
		}

		// A left click outside the HUD closes the minimap icon buttons and the backpack item info,
		// and drops HUD focus.
		if (!mouseOverHUD && Input.GetMouseButtonDown(0)) {
			if (Globals.GUI_Hud.MiniMap.MiniMapIcons.activeInHierarchy) { //if buttons are up, turn them off
				Globals.GUI_Hud.MiniMap.MiniMapIcons.SetActive(false);
			}

			if (Globals.GUI_Backpack.BackpackItemInfo.gameObject.activeInHierarchy) { //if backpack info is up (from clicking an item) turn it off
				Globals.GUI_Backpack.BackpackItemInfo.BackpackItemInfoCloseWindow();
			}

			//need this so the HUD no longer has focus, so it doesn't continue to get controller inputs
			Globals.GUI_Hud.SetHUDFocus(false);
		}

		// Input goes to the HUD instead of the world when the pointer is over the HUD without a
		// world action in progress or a press starts there, when a panel is open, while the
		// minimap is resizing, or while a press that began over the HUD is still held. The cursor
		// shape follows ReSizing: 0 vertical, 1 horizontal, 2 diagonal, anything else normal.
		if ((mouseOverHUD && !keyUseIsDown) ||
		   (mouseOverHUD && fireKeyDown) ||
		   Globals.GUIController.GUI_PanelOpen ||
		   Globals.GUI_Hud.MiniMap.ReSizing != -1 ||
		   keyUseIsDownOverHud) {
			switch (Globals.GUI_Hud.MiniMap.ReSizing) {
				case 0:
					Globals.GUIController.SetCursorType(Consts.CURSOR.GUI_RESIZE_VERT);
					break;
				case 1:
					Globals.GUIController.SetCursorType(Consts.CURSOR.GUI_RESIZE_HORIZ);
					break;
				case 2:
					Globals.GUIController.SetCursorType(Consts.CURSOR.GUI_RESIZE_DIAG);
					break;
				default:
					Globals.GUIController.SetCursorType(Consts.CURSOR.NORMAL);
					break;
			}

			//if mouse is held down over HUD, remember that so we don't start hitting terrain, or stop hitting terrain if controller pulled out of HUD
			if (mineKey) {
				// Remembered while held, so dragging off the HUD with the button down does not
				// start mining until the button is released.
				keyUseIsDownOverHud = true;
			} else {
				keyUseIsDownOverHud = false;
			}

			//cancel any actions as you're over the HUD
			keyUseIsDown = false;
			// The block highlight is hidden while the player is moving and the pointer is on the
			// HUD.
			if (PlayerRB.velocity != Vector2.zero) {
				Globals.Blocks.HideCursorBlock();
			}
		} else {
			keyUseIsDownOverHud = false;

			// World input: the cursor shows the mining or weapon target style for the current
			// device.
			SetCursorTargetType();

			if (!inIceBlock) {
				// No device means mining. A controller highlights and mines at TheMiningPoint, the
				// mouse at the world point under the cursor, and releasing the key stops mining.
				if (PlayerInfo.CurrDevice == Consts.DEVICES.NONE) {
					int mouseStatus = -1;
					if (Globals.DataStoreGeneral.IsControllerActive()) {
						Globals.Blocks.MouseOverBlock(TheMiningPoint.position);
						if (mineKey) {
							mouseStatus = Globals.Blocks.StartMine(TheMiningPoint.position);
						}
					} else {
						Globals.Blocks.MouseOverBlock(Globals.LevelController._playerCameraCamera.ScreenToWorldPoint(Input.mousePosition));
						if (mineKey) {
							mouseStatus = Globals.Blocks.StartMine(Globals.LevelController._playerCameraCamera.ScreenToWorldPoint(Input.mousePosition));
						}
					}

					if (fireKeyUp) {
						Globals.Blocks.StopMine();
					}

					// The first attempt on an unmineable block posts a one-time message.
					if (mouseStatus == Consts.BLOCKS.MINE_START_FAIL_CANT_MINE_THIS_BLOCK && !Globals.DataStoreGeneral.MsgFirstCantMine) {
						Globals.DataStorePirateMessages.IssueMsg(Consts.PIRATE_MESSAGES.GAMEPLAY.FIRST_CANT_MINE, false, false);
						Globals.DataStoreGeneral.MsgFirstCantMine = true;
					}
				} else {
					// Weapons: KeyDown is sent on press. The flamer fires and resets only on
					// release, other devices call FireProjectile on every held frame, and
					// releasing a non-flamer device resets the projectile state.
					if (fireKeyDown) {
						Globals.ProjectileController.KeyDown();
					}

					if (PlayerInfo.CurrDevice == Consts.DEVICES.FLAMER && fireKeyUp) {
						Globals.ProjectileController.FireProjectile();
						Globals.ProjectileController.ProjectileReset();
					} else if (PlayerInfo.CurrDevice != Consts.DEVICES.FLAMER && mineKey) {
						bool shotDev = Globals.ProjectileController.FireProjectile();

						//this is primarily used to inform tutorial players they could freeze the player for more accurate firing
						if (jetpackActivateKey) {
							// Firing while holding the hold input counts as having learned it,
							// which suppresses the controller hint in the tutorial block.
							Globals.DataStoreGeneral.TutorialControllerPressedLB = true;
						}

                        // In tutorial stage 1 on a controller, gun shots are counted while no kill
                        // is recorded in slot 2, and the aiming hint appears exactly when the
                        // count reaches 10.
                        if(PlayerInfo.CurrDevice == Consts.DEVICES.GUN && shotDev && Globals.DataStoreGeneral.TutorialStage == Consts.INVENT.TUTORIAL.STAGE01 && Globals.DataStoreGeneral.TutorialFirstStage01Message01 && Globals.DataStoreGeneral.IsControllerActive()) {
							if (Globals.DataStoreStats.NumEnemiesKilled[2] == 0) {
								Globals.DataStoreGeneral.TutorialControllerFirePressed++;
								if (Globals.DataStoreGeneral.TutorialControllerFirePressed == 10) {
									string key1 = Globals.GUIController._KeyBindings.GetComponent<KeyBindings>().GetActivityDesc(Consts.INVENT.TUTORIAL.KEY_STRINGS.HOLD);
									string key2 = Globals.GUIController._KeyBindings.GetComponent<KeyBindings>().GetActivityDesc(Consts.INVENT.TUTORIAL.KEY_STRINGS.AIM);

									Globals.GUIController.DisplayModalInfo("Having problems aiming?<br><br>Try holding the <b>" + key1 + "</b> to freeze the player position and then use the <b>" + key2 + "</b> to aim the weapon.", new string[] { "OK" }, new Action[] { () => { } }, 0, 0, 1);
								}
							}
						}
					} else {
						if (fireKeyUp) {
							Globals.ProjectileController.ProjectileReset();
						}
					}
				}
			}
		}

		// Releasing or not holding the fire key ends the world use that started outside the HUD.
		if (fireKeyUp || !mineKey) {
			keyUseIsDown = false;
		}

		if (!inIceBlock) {
            // The weapon's screen centre is recomputed when camera follow is off or on request;
            // mouse aim angles are measured from it.
            if(!Globals.LevelController._playerCameraFollow.enabled || reCalibWeaponPos) {
                SetWeaponCenterUI();
                reCalibWeaponPos = false;
            }
            
            float z;
            // With a controller and a hidden cursor the aim comes from the stick. With no stick
            // input it defaults to the facing direction (0 or 180 degrees), except when mining
            // while thrusting with a mineable block directly above, which aims straight up at 90
            // degrees.
            if(controllerEnabled && Globals.DataStoreGeneral.Settings.ControllerHideCursor) {
                Vector2 axis = Globals.GUIController.InputControllerGetAxisPos((int)KeyBindings.Control.PRI_WEAPON_AIM_LOOK);
                if(axis.x == 0.0f && axis.y == 0.0f) {
                    if(PlayerInfo.CurrDevice == 0) { //if mining while jetpacking with no aim direction, point at a minable block above
                        if(Globals.GUIController.InputCheck((int)KeyBindings.Control.SECONDARY_CONFIRM)) {
                            if(Globals.Blocks.IsMinableBlock(PlayerInfo.CurrBlockX, PlayerInfo.CurrBlockY+1)) {
                              z = webDragMax;
                            } else {
                              z = PlayerInfo.FacingLeft? 180 : 0;
                            }
                        } else {
                            z = PlayerInfo.FacingLeft? 180 : 0;
                        }
                        
                    } else {
                        z = PlayerInfo.FacingLeft? 180 : 0;                        
                    }                    
                } else {
                    z = Mathf.Atan2(axis.y, axis.x) * Mathf.Rad2Deg;    
                }                                              
            } else {
                // Mouse aim: the angle from the weapon's screen centre to the pointer, in degrees
                // between -180 and 180.
                Vector2 dir = new Vector2(Input.mousePosition.x, Input.mousePosition.y) - theWeaponCenterCoordsUI;
                z = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
            }

            float upDown;
            // Angles at or beyond 90 degrees either way point left, so the sprite is flipped
            // vertically to stay upright; for example 135 degrees gives a y scale of -1.
            if(Mathf.Abs(z) >= webDragMax)
                upDown = -1;
            else
                upDown = 1;            

            TheWeapon.transform.rotation = Quaternion.Euler(0.0f, 0.0f, z);
            TheWeapon.transform.localScale = new Vector3(1.0f, upDown, 1.0f);
		}

		// Keeps WaitForKeyUp set only while a confirm button is still held; once both are up it is
		// cleared and input flows normally.
		if (Globals.GUIController.WaitForKeyUp && Globals.DataStoreGeneral.IsControllerActive()) {
			var tempisDown = Globals.GUIController.WaitForKeyUp;
			Globals.GUIController.WaitForKeyUp = false;
			if (!Globals.GUIController.InputNavUI_GetControllerHeld((int)KeyBindings.Control.CONFIRM) && !Globals.GUIController.InputNavUI_GetControllerHeld((int)KeyBindings.Control.SECONDARY_CONFIRM)) {
				tempisDown = false;
			}
			Globals.GUIController.WaitForKeyUp = tempisDown;
		}

        // Reached only by frames without an early return.
        pausedPreviousFrame = false;
    }

    /// <summary>
    /// Moves the player directly and refreshes the block coordinates with the same rounding as
    /// Update. It clears both fall trackers so the jump is not taken as a fall on the next physics
    /// step.
    /// </summary>
    public void SetPlayerPosition(Vector2 newPos) {
        PlayerInfo.CachePlayerTransform.position = newPos;

        Globals.LevelController.UpdatePlayerPos();

        PlayerInfo.CurrBlockX = (int)Math.Round(newPos.x, 4);
        PlayerInfo.CurrBlockY = (int)Math.Round(newPos.y, 4);

        PlayerInfo.FallStartY = -1;
        _lastBlockY = -1;
    }


    /// <summary>
    /// True when the player is near enough to the block edge on the facing side: a fractional x of
    /// at least 0.6 facing right, or at most 0.4 facing left. For example, x = 12.7 allows pushing
    /// right but not left.
    /// </summary>
    private bool CloseEnoughToPhysBlock(int dir) {
        bool ret = false;

        if(dir == 1) {
            if(PlayerInfo.TheBody.transform.position.x - (int)PlayerInfo.TheBody.transform.position.x >= 0.6f) {
                ret = true;
            }
        }
        if(dir == -1) {
            if(PlayerInfo.TheBody.transform.position.x - (int)PlayerInfo.TheBody.transform.position.x <= 0.4f) {
                ret = true;
            }
        }

        return ret;
    }

    /// <summary>
    /// Safe to call repeatedly; it only acts, and fades the push sound, when the mover is active.
    /// </summary>
    public void StopPhysBlockMover() {
		if (PhysMover.activeInHierarchy) {
			PhysMover.SetActive(false);
			Globals.SoundController.FadeOut((int)Consts.SOUND_FILES.GAMEPLAY.PLAYER_MOVE_BLOCK);
		}
	}

	/// <summary>
	/// Starts pushing only when the move key is held, the mover is not active, the player is
	/// grounded and not in ice, no physics blocks are moving, and the block in front is a physics
	/// block close enough and not part of the same physics block as the one under the player's
	/// feet.
	/// </summary>
	public bool StartPhysBlockMover() {
		bool ret = false;

		if(Globals.GUIController.InputCheck((int)KeyBindings.Control.PRI_MOVE_BLOCK) && !PhysMover.activeInHierarchy) {
			if(!PlayerInfo.InIceBlock) {
			    if(PlayerInfo.Grounded) {
                    if(Globals.PhysBlockController.PhysBlocksActive == 0) {
                        int dir = PlayerInfo.FacingLeft ? -1 : 1;
                        if(Globals.Blocks.IsPhysBlock(PlayerInfo.CurrBlockX+dir, PlayerInfo.CurrBlockY)) {
                            if(CloseEnoughToPhysBlock(dir)) {
                                if(!Globals.Blocks.AreBlocksInSamePhysBlock(PlayerInfo.CurrBlockX+dir, PlayerInfo.CurrBlockY, PlayerInfo.CurrBlockX, PlayerInfo.CurrBlockY-1)) {
                                    ret = true;
                                }
                            }
                        }
                    }
                }
            }
        }

		return ret;
	}

	/// <summary>
	/// Skipped entirely while frozen. It consumes the jumpKey and sliding state left by Update and
	/// ends by syncing the level controller's player position.
	/// </summary>
	void FixedUpdate() {
        if(PlayerInfo.IsFrozen)
            return;
        
		Vector2 newVel = Vector2.zero;

        // Velocity rounded to 4 decimals so tiny residuals count as zero in the idle, landing and
        // drag checks below.
        Vector2 currVel = new Vector2((float)Math.Round(PlayerRB.velocity.x, 4), (float)Math.Round(PlayerRB.velocity.y, 4));

		// Time.deltaTime inside FixedUpdate is the fixed step, so PlayTime accumulates game time
		// in physics steps.
		PlayerInfo.PlayTime += Time.deltaTime;

		var inIceBlock = PlayerInfo.InIceBlock;
		var grounded = PlayerInfo.Grounded;

		int myDirection = 0;

		bool pickPhysUp = false;
        
        // The dev console key suppresses all movement input on this step.
        bool keyIsDevConsole = false;
        
        if(Globals.GUIController.DevConsoleKeyPress()) {
            keyIsDevConsole = true;
        }

        // An active push is stopped when the move key is released, the player is iced or airborne,
        // or, with no physics blocks moving, the front block is gone or out of reach.
        if (PhysMover.activeInHierarchy) {
            int dir = PlayerInfo.FacingLeft ? -1 : 1;
            if(Globals.GUIController.InputCheck((int)KeyBindings.Control.PRI_MOVE_BLOCK) == false || inIceBlock || !grounded || (Globals.PhysBlockController.PhysBlocksActive == 0 && !Globals.Blocks.IsPhysBlock(PlayerInfo.CurrBlockX+dir, PlayerInfo.CurrBlockY)) || (Globals.PhysBlockController.PhysBlocksActive == 0 && !CloseEnoughToPhysBlock(dir))) {
                StopPhysBlockMover();
            }
        }

        if (!keyIsDevConsole) {
			if (Globals.GUIController.InputCheck((int)KeyBindings.Control.PRI_MOVE_BLOCK)) {
				if (StartPhysBlockMover()) {
					// The mover sits on the facing edge of the player's block: the block's left
					// edge facing left, its right edge facing right, at mid height.
					PhysMover.transform.position = new Vector2((float)(PlayerInfo.CurrBlockX + (PlayerInfo.FacingLeft ? 0 : 1)), PlayerInfo.CurrBlockY + 0.5f);
					PhysMover.SetActive(true);
					Globals.SoundController.PlaySound((int)Consts.SOUND_FILES.GAMEPLAY.PLAYER_MOVE_BLOCK);
				}

				// While the move key is held, left or right sets the push direction; pickPhysUp is
				// true when that direction matches the facing side. Right is checked last, so it
				// wins when both are pressed.
				if (ChkLeftRightKey((int)KeyBindings.Control.LEFT, false, false)) {
					if (PlayerInfo.FacingLeft) {
						pickPhysUp = true; //note "FacingLeft" - same direction as movement blocks will be picked up at physblock
						myDirection = -1;
					} else {
						pickPhysUp = false;
						myDirection = -1;
					}
				}
				if (ChkLeftRightKey((int)KeyBindings.Control.RIGHT, false, false)) {
					if (PlayerInfo.FacingLeft) {
						pickPhysUp = false;
						myDirection = 1;
					} else {
						pickPhysUp = true;
						myDirection = 1;
					}
				}
			}
		}
        
    
        // Re-checks the same conditions as StartPhysBlockMover. If they hold, the block is made
        // physical in the chosen direction, unless it lies in a completed puzzle area (area IDs of
        // 255 skip that check), in which case a refusal sound plays once.
        if (myDirection != 0 && !inIceBlock) {
            if (grounded) {
                if (Globals.PhysBlockController.PhysBlocksActive == 0) {
                    int dir = PlayerInfo.FacingLeft ? -1 : 1;
                    if(Globals.Blocks.IsPhysBlock(PlayerInfo.CurrBlockX + dir, PlayerInfo.CurrBlockY)) {
                        if(CloseEnoughToPhysBlock(dir)) {
                            if(!Globals.Blocks.AreBlocksInSamePhysBlock(PlayerInfo.CurrBlockX+dir, PlayerInfo.CurrBlockY, PlayerInfo.CurrBlockX, PlayerInfo.CurrBlockY-1)) {
                                //move in puzzle rooms only if uncompleted
                                int puzzleAreaID = Globals.Blocks.GetPuzzleAreaGroupID(PlayerInfo.CurrBlockX+dir, PlayerInfo.CurrBlockY);
                                if(puzzleAreaID == 255 || !Globals.PhysBlockController.IsPuzzleComplete(puzzleAreaID))
                                    Globals.Blocks.MakeBlockPhysical(PlayerInfo.CurrBlockX+dir, PlayerInfo.CurrBlockY, myDirection, pickPhysUp);
                                else {
                                    if(!Globals.SoundController.IsPlaying((int)Consts.SOUND_FILES.GAMEPLAY.PLAYER_MOVE_BLOCK_CANT)) {
                                        Globals.SoundController.PlaySound((int)Consts.SOUND_FILES.GAMEPLAY.PLAYER_MOVE_BLOCK_CANT);
                                    }
                                }
                            } else {
                                // A failed check clears the direction, so the input falls through
                                // to normal walking below.
                                myDirection = 0;
                            }
                        } else {
                            myDirection = 0;
                        }
                    } else {
                        myDirection = 0;
                    }
                }
            }
        }
       
        //falling damage
        if (PlayerInfo.CurrBlockY < _lastBlockY && PlayerInfo.FallStartY == -1 && !PlayerInfo.InLiquid) {
            // A fall starts when the block row drops and no fall is already tracked; being in
            // liquid never starts one.
            PlayerInfo.FallStartY = _lastBlockY;
        }

        if (PlayerInfo.FallStartY != -1) {
            if (grounded) {
                // Damage applies only beyond the safe distance, which doubles when inventory item
                // 26/13 is held. It grows with the square of the excess: with a safe distance of
                // 5, falling 8 rows gives 4 blocks counted, 4*4 + 15 = 31 before difficulty
                // scaling.
                int safeFallDist = Consts.PLAYER.SAFE_FALL_DIST;
                if(Globals.DataStoreInventory.GetItem(26, 13).ItemInvCount > 0) {
                    safeFallDist *= 2;
                }

                if (!inIceBlock && (PlayerInfo.FallStartY - PlayerInfo.CurrBlockY) > safeFallDist) {
		            int blocksFallen = (PlayerInfo.FallStartY - PlayerInfo.CurrBlockY) - safeFallDist + 1;
                    float damage = (blocksFallen * blocksFallen) + 15;

                    // Marks this damage as fall damage; the Health setter clears the flag after
                    // applying it.
                    PlayerInfo.ThisHealthIsFallDamage = true;
                    PlayerInfo.PlayerReduceHealth(damage);

                    _PlayerFallDustAnim.AnimationStart(PlayerInfo.CurrBlockX+0.5f, PlayerInfo.CurrBlockY);

                    Globals.SoundController.PlaySound((int)Consts.SOUND_FILES.GAMEPLAY.LAND_AFTER_FALL);
                    Globals.LevelController._playerCameraFollow.StartShake(0.2f, 0.1f);
                }
                // Any landing ends the tracked fall, including harmless ones and landings in ice.
                PlayerInfo.FallStartY = -1;
            }
        }
        // Updated every step so the next step can detect a drop in row.
        _lastBlockY = PlayerInfo.CurrBlockY;

        // In liquid, drag rises by 2 per physics step towards 70, reaching it after 35 steps from
        // zero, and jumps straight to 70 once vertical velocity is zero; leaving liquid resets
        // drag through the InLiquid setter.
        if(PlayerInfo.InLiquid) {
            if(PlayerRB.drag < liquidDragMax) {
                PlayerRB.drag += 2.0f;
                if(currVel.y == 0.0f) {
                    PlayerRB.drag = liquidDragMax;
                }
            }
        }

        // dirHoriz: -1 for left, 1 for right, 0 when neither or both are held.
        int dirHoriz = 0;

        bool hasChangedHorizDir = false;

        bool downInputProc = Globals.GUIController.InputCheck((int)KeyBindings.Control.RIGHT_STICK_DIRECTION);

        if (!keyIsDevConsole && myDirection == 0) {
            // While the hold input is down, left and right only turn the player in place
            // (ChkLeftRightKey with onlyController=true) and never produce walking velocity.
            if(downInputProc) {
			    if (!PlayerInfo.FacingLeft) { //if looking right, and press left, look left
				    if (ChkLeftRightKey((int) KeyBindings.Control.LEFT, false, true)) {
					    PlayerInfo.FacingLeft = true;
				    }
                }
                if (PlayerInfo.FacingLeft) { //if looking left, and press right, look right
				    if (ChkLeftRightKey((int) KeyBindings.Control.RIGHT, false, true)) {
					    PlayerInfo.FacingLeft = false;
				    }
                }
			} else {

				if (Globals.GUIController.InputCheck((int)KeyBindings.Control.LEFT)) {
					dirHoriz = -1;
				}

				if (Globals.GUIController.InputCheck((int)KeyBindings.Control.RIGHT)) {
					if (dirHoriz == 0) {
						dirHoriz = 1;
					} else {
						dirHoriz = 0;
					}
				}
			}
        }

		// A slide starts when landing after being airborne, or when the hold input is down,
		// provided no left or right is held (or the hold input is down). hasChangedHorizDir stops
		// the slide from being cancelled again in this same step.
		if (SlidingActive && grounded && !sliding && (!prevGrounded || downInputProc)) {
			if (downInputProc || (!ChkLeftRightKey((int)KeyBindings.Control.LEFT, false, false) && !ChkLeftRightKey((int)KeyBindings.Control.RIGHT, false, false))) {
				sliding = true;
				slidingStart = Time.time;
				slidingStartVel = Mathf.Abs(currVel.x);
				hasChangedHorizDir = true;
			}
		}

		// In ice the body only shows the wait sprite and no velocity is written, so physics
		// carries the body on its ice material.
		if (inIceBlock) {
			PlayerAnim.SwapSprite(Consts.BLOCK_SPRITE_SHEETS_ID.PLAYERS, 0, Consts.SPRITE_ANIM.PLAYERS.WAIT, 0.1f, false);
		} else {
			// A slide with no direction input decays x velocity by 2 per second of step time; at a
			// 0.02 s step that is a 4% reduction per step.
			if(SlidingActive && dirHoriz == 0 && sliding) {
				newVel = new Vector2(currVel.x * (1.0f - Time.deltaTime * 2.0f), currVel.y); //after jumping over something, slow down as you land to retain control
			} else {
				// Otherwise walking replaces x velocity outright and keeps the current y.
				newVel = new Vector2(dirHoriz *	PlayerInfo.WalkingSpeed, currVel.y);
			}

			if (sliding) {
				// A slide ends if a direction key is pressed (unless a controller is in use with
				// the hold input down) or the player leaves the ground. Otherwise speed eases from
				// the start speed to 0 over two seconds in the facing direction: starting at 3, it
				// is 1.5 after one second. When time runs out, x is zeroed.
				if ((!hasChangedHorizDir && (ChkLeftRightKey((int)KeyBindings.Control.LEFT, false, false) || ChkLeftRightKey((int)KeyBindings.Control.RIGHT, false, false)) &&
                               (!controllerEnabled || !downInputProc)) || grounded == false) {
					sliding = false;
				} else {
					float slidDuration = (Time.time - slidingStart) / 2.0f;
					if (slidDuration <= 1.0f && grounded) {
						newVel = new Vector2(Mathf.Lerp(PlayerInfo.FacingLeft ? -slidingStartVel : slidingStartVel, 0.0f, slidDuration), 0.0f);
					} else {
						sliding = false;
						newVel.x = 0.0f;
						currVel.x = 0.0f;
					}
				}
			}

			if (jumpKey == true) {
				// Thrust overrides vertical velocity every step it is active.
				newVel.y = jumpMaxSpeed;
			}

			// Facing follows horizontal velocity with a 0.01 dead zone, so tiny drift does not
			// flip the sprite; the checks avoid assigning an unchanged value.
			if (newVel.x < -0.01) {
				if (PlayerInfo.FacingLeft == false) {
					PlayerInfo.FacingLeft = true;
				}
			} else {
				if (newVel.x > 0.01) {
					if (PlayerInfo.FacingLeft) {
						PlayerInfo.FacingLeft = false;
					}
				}
			}


			// Idle sprite when not thrusting and either fully still or sliding without pushing a
			// block.
			if (jumpKey == false && ((currVel.x == 0.0f && currVel.y == 0.0f) || (sliding && !PhysMover.activeInHierarchy))) {
				PlayerAnim.SwapSprite(Consts.BLOCK_SPRITE_SHEETS_ID.PLAYERS, 0, Consts.SPRITE_ANIM.PLAYERS.WAIT, 0.1f, false);
			} else {
				if (jumpKey == true) {
					// The take-off sprite is only started when thrust begins from standing, which
					// is the only time y velocity is still zero.
					if (grounded && currVel.y == 0.0f) { //this will only happen when jump sets velocity (no recent jumpPad)
						PlayerAnim.InitSwapSprite(Consts.BLOCK_SPRITE_SHEETS_ID.PLAYERS, 0, Consts.SPRITE_ANIM.PLAYERS.MOVING_BALL_UP, 0.06f);
					}

					//jump start dust smoke
					if(PlayerInfo.GroundedJet && !_PlayerTakeOffSmokeAnim.enabled) {
                        _PlayerTakeOffSmokeAnim.AnimationSetFlip(!PlayerInfo.FacingLeft);
						_PlayerTakeOffSmokeAnim.AnimationStart(PlayerInfo.CachePlayerTransform.position.x + PlayerAnim.transform.localPosition.x, (float)PlayerInfo.CurrBlockY + 0.5f);
					}

					PlayerAnim.SwapSprite(Consts.BLOCK_SPRITE_SHEETS_ID.PLAYERS, 0, Consts.SPRITE_ANIM.PLAYERS.MOVING_JETPACK, 0.06f, false);
				} else {
					if (grounded) {
                        // Walk frame time grows as movementModifier shrinks: in liquid or web
                        // (0.4) it is 0.075 s instead of 0.03 s. A speed boost halves it, and web
                        // damage on the YUUP world doubles it.
                        float mod = 0.03f / PlayerInfo.movementModifier;
                        if(PlayerInfo.IsBoostActive(Consts.BOOSTS.SPEED))
                            mod /= 2.0f;
                        if(Globals.DataStoreGeneral.CurrWorldID == Consts.WORLD.YUUP && PlayerInfo.IsProlongedDamage()) {
                            mod *= 2.0f;
                        }
                        PlayerAnim.SwapSprite(Consts.BLOCK_SPRITE_SHEETS_ID.PLAYERS, 0, Consts.SPRITE_ANIM.PLAYERS.MOVING, mod, false);
					} else {
						PlayerAnim.SwapSprite(Consts.BLOCK_SPRITE_SHEETS_ID.PLAYERS, 0, Consts.SPRITE_ANIM.PLAYERS.WAIT, 0.1f, false);
					}
				}
			}

			// The weapon sprite is refreshed every step, so boost changes to the mining animation
			// show up right away.
			PlayerWeaponAnim.SwapSprite(Consts.BLOCK_SPRITE_SHEETS_ID.DEVICES, PlayerInfo.CurrDevice, UpgradeDeviceSpriteID(0), UpgradeDeviceSpriteSpeed(0), false);

			// Sliding raises dust emission from 20 to 50 per distance. Leaving the ground stops
			// the current emitter and moves to the next one in the pool.
			if (grounded) {
                if(sliding) {
                    theWalkingDustEM[theWalkingDustIdx].rateOverDistance = PlayerController.JetpakFuelUse;
                } else {
                    theWalkingDustEM[theWalkingDustIdx].rateOverDistance = 20.0f;
                }
				if (TheWalkingDust[theWalkingDustIdx].isPlaying == false) {
					TheWalkingDust[theWalkingDustIdx].Play();
				}
			} else {
				if (TheWalkingDust[theWalkingDustIdx].isPlaying) {
					TheWalkingDust[theWalkingDustIdx].Stop(true, ParticleSystemStopBehavior.StopEmitting);
					theWalkingDustIdx++;
					if (theWalkingDustIdx >= TheWalkingDust.Length) {
						theWalkingDustIdx = 0;
					}
				}
			}

			// During knockback, KnockBack has already set the velocity, and the computed walk
			// velocity is discarded.
			if (!PlayerInfo.KnockBack()) {
				PlayerRB.velocity = newVel;
			}
		}

		// Any movement takes focus from the HUD so stray key presses stop driving HUD panels.
		if (Vector2.zero != newVel) { //if player has moved around, cancel panels that popup from key presses on the HUD
			Globals.GUI_Hud.SetHUDFocus(false);
		}

        Globals.LevelController.UpdatePlayerPos();

        prevGrounded = grounded;
    }

	/// <summary>
	/// Stores the last-played time and total play time, rounded to whole seconds, for the current
	/// game, then saves the general data store.
	/// </summary>
	public void SaveData() {
		//save latest time, increment time played
		Globals.DataStoreDB.TableUpdateData(Consts.DB_INFO.Tables.GameData, new DataStoreDB.DataFields.GameData { LastPlayed = Utils.Time.GetCurr(), PlayTime = Mathf.RoundToInt(PlayerInfo.PlayTime) }, Globals.DataStoreGeneral.CurrGameID);

		Globals.DataStoreGeneral.SaveData();
    }


    /// <summary>
    /// Fast frame time while any mining speed boost is active, otherwise the normal 0.3 s; the
    /// argument is not used.
    /// </summary>
    private float UpgradeDeviceSpriteSpeed(int spriteID) {
        float ret = 0.3f;

        if(PlayerInfo.GetMiningSpeedBoost() != 1.0f) {
            ret = 0.03f;
        }

        return ret;
    }

    /// <summary>
    /// Uses the alternate sprite 2 only for device 0 under a mining speed boost; otherwise returns
    /// the argument unchanged.
    /// </summary>
    private int UpgradeDeviceSpriteID(int spriteID) {
        int ret = spriteID;

        if (PlayerInfo.CurrDevice == 0 && PlayerInfo.GetMiningSpeedBoost() != 1.0f) {
            ret = 2;
        }

        return ret;
    }


    private Vector2 theWeaponCenterCoordsUI;
    /// <summary>
    /// Screen position of the weapon pivot; mouse aiming measures angles from here until the next
    /// recalculation.
    /// </summary>
    public void SetWeaponCenterUI() {
		theWeaponCenterCoordsUI = Globals.LevelController._playerCameraCamera.WorldToScreenPoint(TheWeapon.transform.position);
    }


    /// <summary>
    /// Runs once per life: it records death stats and a boss-fight flag, fails the current tutorial
    /// stage, ends boosts, stops pushing, flaming, spawning and the cursor, freezes the player and
    /// hands off to DeathProcess.
    /// </summary>
    public void InstaKill(int deathType) {
        if(playerKilled)
            return;

        if(deathType == Consts.DEATH.TENTACLE)
            Globals.DataStoreStats.StatsIncreaseEatenTimes();
        Globals.DataStoreStats.NumTimesDied[Globals.DataStoreGeneral.CurrWorldID]++;
		
        if(Globals.LevelController.TerratorSpawner.IsTerratorActive(Consts.TERRATOR.TERRATOR_3)) {
            Globals.DataStoreGeneral.KilledDuringBossFight = true;
        }
        playerKilled = true;

        if(Globals.DataStoreGeneral.TutorialStage != Consts.INVENT.TUTORIAL.STAGE_NONE)
            Globals.DataStoreGeneral.TutorialCompletedStage = false;

        PlayerInfo.EndAllBoosts();
        PhysMover.SetActive(false);
        Globals.ProjectileController.StopFlameThrower();
        PlayerInfo.FreezePlayer();
        Globals.EnemyController.StopEnemiesSpawning = true;
        Globals.Blocks.HideCursorBlock();

        Globals.DataStoreInventory.RemoveNewItemFlags();

        StartCoroutine(DeathProcess(deathType));
    }

    /// <summary>
    /// Runs from the death modal's OK button and leaves the world by teleporting to the ship with
    /// the death type.
    /// </summary>
    private void DeathFinish(int deathType) {
        Utils.Trace.InWorld = false;
        Globals.SoundController.NoSounds = false;

        Globals.GUIController.TeleportToShip(null, deathType, false);
    }

    public void HidePlayerSprite() {
        PlayerAnim.gameObject.SetActive(false);
        PlayerWeaponAnim.gameObject.SetActive(false);
        Globals.Blocks.StopMine();
    }

    public void PreDeath() {
        playerPreKilled = true;

        Globals.GUIController.SetCursorVisible(false);
        Globals.Blocks.HideCursorBlock();
        Globals.ProjectileController.StopFlameThrower();

        Globals.SoundController.FadeAllDeath();
    }


    public bool PlayerKilled() {
        return playerKilled || playerPreKilled;
    }

    /// <summary>
    /// Death sequence. Unless the death is by tentacle, a particle and light grow from 0.1 to 1 at
    /// 1.5 per second (about 0.6 s) and shrink back while the sprites disappear. It then waits for
    /// world events to settle, ramps time to a stop, creates a grave, saves the level and shows the
    /// death modal.
    /// </summary>
    public IEnumerator DeathProcess(int deathType) {
        Globals.GUIController.SetCursorVisible(false);

        Globals.LevelController.PauseGame(false, true);

        Globals.GUI_Hud.DisableHUD(false);

        if(deathType != Consts.DEATH.TENTACLE)
            Globals.SoundController.PlaySound((int)Consts.SOUND_FILES.GAMEPLAY.PLAYER_DEATH);
        Globals.SoundController.FadeAllDeath();
        Globals.SoundController.NoSounds = true;

        Globals.LevelController.LightsPlayerSpotClose.GetComponent<LightFader2>().enabled = true;

        PlayerAnim.enabled = false;
        PlayerWeaponAnim.enabled = false;

        if(deathType == Consts.DEATH.SHIP_EXPLOSION) {
            PlayerAnim.gameObject.SetActive(false);
            PlayerWeaponAnim.gameObject.SetActive(false);
        }

        // Tentacle deaths skip the sound and particle burst; the light intensity is restored
        // afterwards so the next burst starts from the same maximum.
        if(deathType != Consts.DEATH.TENTACLE) {

            float maxLightIntensity = DeathParticleLight.intensity;
            DeathParticleLight.intensity = 0.0f;

            DeathParticle.SetActive(true);
            DeathParticleLight.gameObject.SetActive(true);

            float scale = 0.1f;

            while(scale < 1.0f) {
                DeathParticle.transform.localScale = new Vector3(scale, scale, scale);
                scale += Time.deltaTime * 1.5f;
                DeathParticleLight.intensity = maxLightIntensity * scale;
                yield return null;
            }

            HidePlayerSprite();

            while(scale > 0.1f) {
                DeathParticle.transform.localScale = new Vector3(scale, scale, scale);
                scale -= Time.deltaTime * 1.5f;
                DeathParticleLight.intensity = maxLightIntensity * scale;
                yield return null;
            }

            DeathParticle.SetActive(false);
            DeathParticleLight.gameObject.SetActive(false);
            DeathParticleLight.intensity = maxLightIntensity;
        }

        //make sure no chest open is in progress
        while(Globals.PhysBlockController.PhysBlocksActive != 0 || Globals.PhysBlockController.IsDoingFinalChestCameraPan()) {
            yield return null;
        }

        // Along with the physics-block and chest-pan wait above, these loops keep the sequence
        // from stopping time and saving while a chest opening, a terrator death or a token pickup
        // effect is still running.
        while(Globals.LevelController.TerratorSpawner.IsTerratorDying()) {
            yield return null;
        }
        while(Globals.LevelController.PickupTokenEfffect.IsParticlePlaying()) {
            yield return null;
        }


        // Time.timeScale is lowered by real elapsed time each frame, so from 1 it reaches 0 in
        // about one real second; unscaled time is needed because scaled delta shrinks as the game
        // slows.
        while(Time.timeScale > 0.0f) {
            float timeLeft = Time.unscaledDeltaTime;
            if((Time.timeScale - timeLeft) > 0.0f) {
                Time.timeScale -= timeLeft;
            } else {
                Time.timeScale = 0.0f;
            }
            yield return null;
        }
        //might have been some last loop precision problems so set it to 0 after while loop
        Time.timeScale = 0.0f;

        // The grave is created before saving, so it is part of the saved level, and its result
        // selects the extra line in the message.
        bool graveCreated = Globals.GUI_Backpack.CreateGrave();

        yield return StartCoroutine(Globals.LevelController.SaveLevel());

        Utils.Trace.InWorld = false;

        // Health reaching zero always reports LAVA, so this block refines the text from the
        // player's state when the message is built: standing in liquid, oxygen at zero, or the
        // fall-damage flag, with later checks overriding earlier ones.
        string message = Consts.DEATH.TEXT[deathType];
        if(deathType == Consts.DEATH.LAVA) {
            if(Globals.Blocks.IsLiquid((int)this.transform.position.x, (int)this.transform.position.y)) {
                message = string.Format(Consts.DEATH.TEXT[Consts.DEATH.LAVA_ON_SITE], Consts.LIQUIDS.TYPES[Globals.DataStoreGeneral.CurrWorldID].ToLower());
            }
            if(PlayerInfo.Oxygen <= 0) {
                message = Consts.DEATH.TEXT[Consts.DEATH.OXYGEN];
            }
            if(PlayerInfo.ThisHealthIsFallDamage) {
                message = Consts.DEATH.TEXT[Consts.DEATH.FALL_DAMAGE];
            }
        }
        if(deathType == Consts.DEATH.SHIP_EXPLOSION && PlayerInfo.IsBoostActive(Consts.BOOSTS.INVINCIBILITY))  {
            message += "<br>Not even the invincibility force field could help it!";
        }
        message += "<br>Hopefully the next one will be more careful.";
        if(graveCreated) {
            message += "<br>They should look around this area for any goodies that might have been dropped.";
        }
        // DeathFinish only runs when the player confirms this modal.
        Globals.GUIController.DisplayModalInfo(message, new string[] { "OK" }, new Action[] { () => { DeathFinish(deathType); } }, 0, 0, 1);

        yield return new WaitForSeconds(5);
    }


    /// <summary>
    /// Only the magnet that currently owns the sound can release it; its distance is reset so any
    /// magnet can claim the sound next.
    /// </summary>
    public void ResetMag(int magID) {
        if(closestDistToMagID == magID) {
            closestDistToMag = 999.0f;
            Globals.SoundController.StopSound((int)Consts.SOUND_FILES.GAMEPLAY.MAG_ATTRACT);
        }
    }

    /// <summary>
    /// The nearest magnet, or the one that already owns the sound, sets the distance and radius,
    /// both reduced by 1. Volume falls linearly with distance over that radius: radius 5 and
    /// distance 3 give 2/4, so volume 0.5; at distance 0 it is full.
    /// </summary>
    public void SetMagSound(Vector2 magDevicePos, int magID, float radius) {
        float dist = Vector2.Distance(PlayerInfo.CachePlayerTransform.position, magDevicePos) - 1.0f; //taking 1 as center is a bit off

        if(dist < closestDistToMag || closestDistToMagID == magID) {
            closestDistToMag = dist;
            closestDistToMagID = magID;
            closestDistToMagRaduis = radius - 1.0f;
        }

        if(!Globals.SoundController.IsPlaying((int)Consts.SOUND_FILES.GAMEPLAY.MAG_ATTRACT)) {
            Globals.SoundController.PlaySound((int)Consts.SOUND_FILES.GAMEPLAY.MAG_ATTRACT, 0.0f);
        }

        float vol = 1.0f - Mathf.Clamp(closestDistToMag / closestDistToMagRaduis, 0.0f, 999f);

        Globals.SoundController.ChangeVolAbsolute((int)Consts.SOUND_FILES.GAMEPLAY.MAG_ATTRACT, vol);
    }



    /// <summary>
    /// Waits for the end of the frame so the rendered image is complete, then reads the screen into
    /// a texture. Apply and PNG encoding are spread over separate frames.
    /// </summary>
    public IEnumerator screenShotCoroutine() {
        yield return new WaitForEndOfFrame();
        string timestamp = DateTime.UtcNow.ToString("yyyy_MM_dd_HH_mm_ss");
        // Saved under a Screenshots folder one level above the data folder, named with a UTC
        // timestamp so each capture gets its own file.
        string path = Application.dataPath + "/../VELDANIA_Games/Screenshots/VELDANIA_Screenshot_" + timestamp + ".png";
        Texture2D screenImage = new Texture2D(Screen.width, Screen.height);
        screenImage.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        yield return null;
        screenImage.Apply();
        yield return null;
        byte[] imageBytes = screenImage.EncodeToPNG();
        // The file write runs on a background thread after a short sleep, keeping disk I/O off the
        // main thread; the encoded bytes are captured by the lambda.
        yield return null;

        // extra thread to free-up up Unity's main thread from I/O operations causing lag
        new Thread(() => {
           System.Threading.Thread.Sleep(100);
           // write our PNG bytes in a file
           File.WriteAllBytes(path, imageBytes);
        }).Start();
    }


    /// <summary>
    /// Portal travel: freezes the player, fades the body out at 2 alpha per second while the portal
    /// particle runs, moves the player with camera follow on for one frame, fades back to the
    /// original alpha, and unfreezes only when the portal sound finishes fading.
    /// </summary>
    public IEnumerator PortalPlayerTo(Vector2 portalPos) {
        Globals.SoundController.PlaySoundFadeIn((int)Consts.SOUND_FILES.GAMEPLAY.PORTALTO, 2.0f);

        //close help icons
        Globals.GUI_Hud.HideHelperIcons();

        PlayerInfo.FreezePlayer();

        PortalParticle.SetActive(true);

        Color col = PlayerInfo.TheBodyAnim.AnimationGetColorVal();
        float origAlpha = col.a;
        while(PortalParticle.activeSelf || col.a > 0.0f) {
            col.a -= Time.deltaTime * 2.0f;
            if(col.a < 0.0f)
                col.a = 0.0f;
            PlayerInfo.SetPlayerColor(col);
            yield return null;
        }

        Vector2 moveToPos = portalPos;

        // Lands the body centred on the target block with its collider bottom on the block's lower
        // edge: integer row plus half the capsule height, and x plus half a block.
        moveToPos.y = (int)moveToPos.y + (PlayerInfo.TheBody.GetComponent<CapsuleCollider2D>().size.y / 2.0f);
        moveToPos.x += 0.5f;


        PlayerInfo.CameraFollow = true;
        Globals.PlayerController.SetPlayerPosition(moveToPos);
        yield return null;
        PlayerInfo.CameraFollow = false;

        PortalParticle.SetActive(true);

        yield return null;

        while(PortalParticle.activeSelf || col.a < origAlpha) {
            col.a += Time.deltaTime * 2.0f;
            if(col.a > origAlpha)
                col.a = origAlpha;
            PlayerInfo.SetPlayerColor(col);
            yield return null;
        }

        if(Globals.DataStoreGeneral.CurrWorldID == Consts.WORLD.LELANTOS) {
            Globals.DataStoreGeneral.MsgLelantosPortalActivationTimes++;
        }

        Globals.SoundController.FadeOut((int)Consts.SOUND_FILES.GAMEPLAY.PORTALTO, 2.0f, () => { Globals.PlayerController.PlayerInfo.UnFreezePlayer(); });
    }


    private IEnumerator TEST_DEBUG_Rotate() {
        Vector3 startPos = Globals.LevelController.Camera3D.transform.localPosition;

        float step = 0.0f;

        while(step <= 1.0f) {
            step += Time.deltaTime / 2.0f;
            Globals.LevelController.Camera3D.transform.localPosition = Vector3.Lerp(startPos, new Vector3(-0.8f, 0f, -3f), step);
            Globals.LevelController.Camera3D.transform.localRotation = Quaternion.Euler(0.0f, Mathf.Lerp(0, 37, step), 0.0f);
            yield return null;
        }
    }
           

    /// <summary>
    /// Sets the cursor to the mining target style for no device and the weapon target style for any
    /// other.
    /// </summary>
    public void SetCursorTargetType() {
        if(Globals.PlayerController.PlayerInfo.CurrDevice == Consts.DEVICES.NONE)
            Globals.GUIController.SetCursorType(Consts.CURSOR.TARGET);
        else
            Globals.GUIController.SetCursorType(Consts.CURSOR.TARGET_REAL);
    }


    /// <summary>
    /// Returns false when the two-argument check (second argument true) matches and onlyController
    /// is set; otherwise returns the plain one-argument check. With up=true, release checks are
    /// used instead of held checks.
    /// </summary>
    public bool ChkLeftRightKey(int key, bool up, bool onlyController) {
		bool ret;
		if (up) {
			ret = Globals.GUIController.InputCheckUp(key, true);
		} else {
			ret = Globals.GUIController.InputCheck(key, true);
		}
		if (ret && onlyController) {
			ret = false;
		} else {
			if (up) {
				ret = Globals.GUIController.InputCheckUp(key);
			} else {
				ret = Globals.GUIController.InputCheck(key);
			}
		}

		return ret;
    }


    /// <summary>
    /// With checkDown, returns 0 if the press time was reset, on the press frame itself, or when
    /// the key is not held; otherwise, or without checkDown, it returns seconds since the last
    /// recorded press.
    /// </summary>
    public float KeyUseBeenDownFor(bool checkDown) {
        if(checkDown) {
            if(keyUseDownTime == 0.0f || Globals.GUIController.InputCheckDown((int)KeyBindings.Control.PRI_PROJECTILE_FIRE, false, true) || !Globals.GUIController.InputCheck((int)KeyBindings.Control.PRI_PROJECTILE_FIRE))
                return 0.0f;
        }
        return Time.time - keyUseDownTime;
    }
    public void ResetKeyUseDownTime() {
        keyUseDownTime = 0.0f;
    }

    private Vector3 waitOneFramePos;
    private int waitOneFramePosFlag;
    /// <summary>
    /// Saves the current position and arms the two-step restore at the top of Update: the first
    /// later frame is skipped, and the second puts the player back here and re-syncs the camera.
    /// </summary>
    public void SetWaitOneFramePos() {
        waitOneFramePos = this.transform.position;
        waitOneFramePosFlag = 2;
        Globals.LevelController._playerCameraFollow.SyncCameraPos();
    }


	[Serializable]
	public class playerInfo {
		/// <summary>
		/// Backing fields; health and oxygen should change only through the Health and Oxygen
		/// properties so clamping, sounds, messages and death handling run.
		/// </summary>
		private float _health;
		private float _oxygen;
        private float _jetpakFuel;

        /// <summary>
        /// Set for the duration of a single Health assignment by PlayerReduceHealth to mute the
        /// damage sound.
        /// </summary>
        private bool _healthSupressSound;

        public Transform CachePlayerTransform; //of TheBody, but can't use "transform" all over

        /// <summary>
        /// Scanner module types whose helper icons are scanned each frame; SetCustomzieParams
        /// appends to it and nothing here removes entries.
        /// </summary>
        public List<int> ActiveScannerModules = new List<int>();

		public float MaxOxygen = 100.0f;
		public float MaxHealth = 100.0f;
		public float MaxJetpakFuel = 100.0f;

		/// <summary>
		/// Ground-probe offsets relative to the body position: just below the capsule's bottom, and
		/// 0.02 inside each side.
		/// </summary>
		private float TheGroundColliderOffsetY;
		private float TheGroundColliderOffsetXLeft;
		private float TheGroundColliderOffsetXRight;


		private float _lastOxygenDamage = -1.0f;

		/// <summary>
		/// Knockback time remaining in seconds and the velocity applied during it.
		/// </summary>
		private float _knockbackCount;
		private Vector2 _knockbackDir;


		private float _lastDamageSound = -1.0f;
		/// <summary>
		/// Row where the current fall began, or -1 for no fall; thrust, liquid, webs and teleports
		/// reset it.
		/// </summary>
		public int FallStartY = -1;

		/// <summary>
		/// Blink alpha while invincible, moving between 0.3 and 1 in the direction given by
		/// _invincibleAlphaDir.
		/// </summary>
		private float _invincibleAlpha = 1.0f;
		private int _invincibleAlphaDir = 1;

		/// <summary>
		/// Base walking speed in units per second; the constructor sets it to 3 and WalkingSpeed
		/// applies the modifiers.
		/// </summary>
		private float _walkSpeed = -1.0f;
        public float LastShotFiredTime = 0.0f;

        /// <summary>
        /// Last colour given to the body and weapon sprites; the invincibility blink changes its
        /// alpha.
        /// </summary>
        private Color _playerColor = Color.white;

        [NonSerialized]
        public Vector2 PosWhenEaten = Vector2.zero;

		private bool _inLiquid;
        private float _inLiquidEnterTime;

        private bool _inWeb;

        public bool DEVCONSOLE_StopOxygenLoss;
        public bool DEVCONSOLE_Invincible;

		private bool _inIceBlock;
		private bool _removingInBlock;

        [NonSerialized]
        public bool ThisHealthIsFallDamage;

        public int CurrBlockX;
        public int CurrBlockY;
        public int CurrBlockAccessLevel;
        public float CurrBlockCrackSpeed;

        public float PlayTime;

        /// <summary>
        /// Damage-over-time state: start time (0 means none running), duration, damage per tick,
        /// last tick time, colour pulse progress and direction, the effect type, and a flag for the
        /// fade back to white after it ends.
        /// </summary>
        private float _prolongedDamageStartedAt;
        private float _prolongedDamageDur;
        private int _prolongedDamage;
        private bool _prolongedDamageColorReturningNormal;
        private float _prolongedDamageLastDamage;
        private float _prolongedDamageLerp;
        private int _prolongedDamageLerpDir;
        private int _prolongedDamageType;

        /// <summary>
        /// Per boost type: active stack count, shared end time, and the last whole second shown in
        /// the boost text (-1 forces a redraw).
        /// </summary>
        private int[] boostActive;
        private float[] boostEndTime;
        private int[] boostLastDisplayedTime;
        private int suitProtLastDisplayedTime;

        /// <summary>
        /// Total stacked boosts over all types; music pitch rises when it goes 0 to 1 and returns
        /// when it reaches 0.
        /// </summary>
        private int numBoostsActive;

        public GameObject TheBody;
        public Rigidbody2D TheRB;
        public SpriteAnimator TheWeaponAnim;
        public SpriteAnimator TheBodyAnim;

        public InteractableObject CurrInteractableObject;

        public bool suppressKnockback;

        public TextMeshPro BoostText;

        /// <summary>
        /// -1 marks the first assignment, which skips the swap sound and sprite change in the
        /// CurrDevice setter.
        /// </summary>
        private int _currDevice = -1;
        public int DevicePrimary = 1;
        public int DeviceSecondary = 1;

        private bool _facingLeft = true;

        public CapsuleCollider2D TheGroundCollider;

        public Transform firePoint;
        public Transform muzzles;
        /// <summary>
        /// Product of the active boosts' mining multipliers; 1.0 means unboosted.
        /// </summary>
        private float miningSpeedBoost;        
        /// <summary>
        /// Movement scale: 0.4 in liquid or web, otherwise 1; it slows the walk animation.
        /// </summary>
        public float movementModifier = 1.0f;		
        
        private bool _invincible;
        private float _invincibleEndTime;
        private ParticleSystem.ColorOverLifetimeModule TheInvinvibleParticleCOL;
        private Gradient TheInvinvibleParticleGradient = new Gradient();
        GradientColorKey[] TheInvinvibleParticleColorKeys;
        GradientAlphaKey[] TheInvinvibleParticleAlphaKeys;

        private bool frozen;

        public bool CameraFollow = true;

		/// <summary>
		/// Takes the serialized references from the controller, sets the base walk speed to 3 and
		/// derives the ground probes from the body collider's size and offset. For offset y 0 and
		/// height 0.9, the bottom probe sits 0.47 below the body position.
		/// </summary>
		public playerInfo(GameObject go, Rigidbody2D rb, SpriteAnimator bodySA, SpriteAnimator weaponSA, CapsuleCollider2D bodyCol, Transform fp, Transform muz) {
            TheBody = go;
            TheRB = rb;
            TheBodyAnim = bodySA;
            TheWeaponAnim = weaponSA;
            TheGroundCollider = bodyCol;
            firePoint = fp;
            muzzles = muz;

			BoostText = go.GetComponent<PlayerController>().BoostText;

            _walkSpeed = 3.0f;

            CachePlayerTransform = TheBody.transform;

            TheGroundColliderOffsetY = TheGroundCollider.offset.y - TheGroundCollider.size.y / 2.0f - 0.02f;
            TheGroundColliderOffsetXLeft = TheGroundCollider.offset.x - TheGroundCollider.size.x / 2.0f + 0.02f;
            TheGroundColliderOffsetXRight = TheGroundCollider.offset.x + TheGroundCollider.size.x / 2.0f - 0.02f;

            // All boost arrays are sized to the number of boost descriptions, so boost type values
            // must be indexes into that table.
            boostActive = new int[Consts.PLAYER.BOOSTS.DESCRIPTION.Length];
            boostEndTime = new float[Consts.PLAYER.BOOSTS.DESCRIPTION.Length];
            boostLastDisplayedTime = new int[Consts.PLAYER.BOOSTS.DESCRIPTION.Length];
            miningSpeedBoost = 1.0f;
            numBoostsActive = 0;

            TheInvinvibleParticleCOL = Globals.PlayerController.TheInvinvibleParticle.colorOverLifetime;
            // Invincibility particle gradient: constant white, with alpha rising from 0 to a peak
            // at the midpoint and back to 0; the peak is rewritten every frame to follow the
            // blink.
            TheInvinvibleParticleColorKeys = new GradientColorKey[] {
                new GradientColorKey(Color.white, 0),
                new GradientColorKey(Color.white, 1)
            };
            TheInvinvibleParticleAlphaKeys = new GradientAlphaKey[] {
                new GradientAlphaKey(0, 0),
                new GradientAlphaKey(1, 0.5f),
                new GradientAlphaKey(0, 1)
            };
        }

        /// <summary>
        /// Max health and oxygen start at 100 and gain 25 for each owned upgrade in item group 27
        /// (four slots each, so at most 200); both stats are then refilled and the HUD is set to
        /// the new maxima.
        /// </summary>
        public void PlayerInfoInit() {
            MaxHealth = 100.0f;
            for(int i = 0; i < 4; i++) {
                if(Globals.DataStoreInventory.GetItem(27, i).ItemInvCount != 0)
                    MaxHealth += 25.0f;
            }
            MaxOxygen = 100.0f;
            for(int i = 0; i < 4; i++) {
                if(Globals.DataStoreInventory.GetItem(27, 4 + i).ItemInvCount != 0)
                    MaxOxygen += 25.0f;
            }

            _health = MaxHealth;
            _oxygen = MaxOxygen;

            Globals.GUI_Hud.SetHealthOxygenImmediateMax(MaxHealth, MaxOxygen, MaxJetpakFuel);
        }

        /// <summary>
        /// Starts or replaces damage over time. It is ignored while invincible, and while in ice
        /// unless it is an ice freeze. If the last tick was a second or more ago, the tick time is
        /// reset to 0 so the next update damages right away. An ice freeze on the YUUP world also
        /// encases the player.
        /// </summary>
        public void ProlongedDamage(float pDur, int pDam, int type = 0) {
            if(_inIceBlock && type != Consts.DAMAGE_TYPE.ICE_FREEZE)
                return;
            if(_invincible)
                return;
            
            _prolongedDamageDur = pDur;
            _prolongedDamage = pDam;
            _prolongedDamageStartedAt = Time.time;
            _prolongedDamageColorReturningNormal = false;
            _prolongedDamageLerpDir = 1;
            _prolongedDamageType = type;
            if(Time.time - _prolongedDamageLastDamage >= 1.0f) {
                _prolongedDamageLastDamage = 0.0f;
            }

            if(Globals.DataStoreGeneral.CurrWorldID == Consts.WORLD.YUUP && type == Consts.DAMAGE_TYPE.ICE_FREEZE) {
                InIceBlock = true;
                Globals.Blocks.HideCursorBlock();
                Globals.ProjectileController.ProjectileReset();
            }
        }


        /// <summary>
        /// Per-frame tick called from Update before input is read.
        /// </summary>
        public void UpdatePlayer() {
            ProlongedDamageUpdate();
            InvincibilityUpadate();
            BoostUpdate();
        }

        /// <summary>
        /// Writes the colour to both the body and weapon sprites and remembers it for the
        /// invincibility blink.
        /// </summary>
        public void SetPlayerColor(Color col) {
            _playerColor = col;
            TheBodyAnim.AnimationSetColorVal(col);
            TheWeaponAnim.AnimationSetColorVal(col);
        }

        /// <summary>
        /// Starting while already invincible keeps the blink phase and only extends the end time;
        /// it never shortens it.
        /// </summary>
        public void StartInvincibility(float dur) {
            if(!_invincible) {
                _invincibleAlpha = 1.0f;
                _invincibleAlphaDir = -1;
                _invincibleEndTime = 0.0f;
            }
            _invincible = true;
            
            _invincibleEndTime = Mathf.Max(_invincibleEndTime, Time.time+dur);
            
        }

        public bool IsInvincible() {
            return _invincible;
        }

        public bool IsProlongedDamage() {
            // Running means a start time has been recorded; ProlongedDamageUpdate resets it to 0
            // when the duration ends.
            return (_prolongedDamageStartedAt == 0.0f) ? false : true;
        }

        /// <summary>
        /// While active, removes the per-tick damage at most once per second with a floating
        /// number, and ends the effect when its duration has passed. The sprite colour pulses
        /// between white and the effect colour at 4 per second (0.25 s per half), and after the end
        /// it continues until the colour is back at white.
        /// </summary>
        private void ProlongedDamageUpdate() {
            if(_prolongedDamageStartedAt == 0.0f && _prolongedDamageColorReturningNormal == false)
                return;

            int cat = 0;
            Color32 col = Consts.PLAYER.POISON_COLOR[_prolongedDamageType];
            
            switch(_prolongedDamageType) {
                case Consts.DAMAGE_TYPE.LIGHT_POISON:
                    cat = Consts.FLOATING_TEXT.TYPES.DAMAGE_PLAYER_POISON;
                    break;
                case Consts.DAMAGE_TYPE.HEAVY_POISON:
                    cat = Consts.FLOATING_TEXT.TYPES.DAMAGE_PLAYER_POISON_HEAT;
                    break;
                case Consts.DAMAGE_TYPE.ICE_FREEZE:
                    cat = Consts.FLOATING_TEXT.TYPES.DAMAGE_PLAYER_POISON_COLD;
                    break;
                case Consts.DAMAGE_TYPE.WEB:
                    cat = Consts.FLOATING_TEXT.TYPES.DAMAGE_PLAYER_POISON_COLD;
                    break;
            }
            
            if(!_prolongedDamageColorReturningNormal) {
                if(Time.time - _prolongedDamageLastDamage >= 1.0f) {
                    Health -= _prolongedDamage;
                    if(_prolongedDamage != 0)   
                        Globals.LevelController.ftGroup.StartFT(CachePlayerTransform.position, cat, GUIController.stringInts[_prolongedDamage]);
                    _prolongedDamageLastDamage = Time.time;
                }
                if(Time.time - _prolongedDamageStartedAt >= _prolongedDamageDur) {
                    _prolongedDamageStartedAt = 0.0f;
                    _prolongedDamageColorReturningNormal = true;
                }
            }

            // On the YUUP world the ice casing breaks as soon as the effect ends, with two seconds
            // of invincibility.
            if(Globals.DataStoreGeneral.CurrWorldID == Consts.WORLD.YUUP && _inIceBlock && _prolongedDamageColorReturningNormal) {
                InIceBlock = false;
                StartInvincibility(2.0f);
            }

            // The pulse value is not clamped here; Color.Lerp clamps it, and the direction
            // reverses once it passes 1 or drops below 0.
            _prolongedDamageLerp += Time.deltaTime * _prolongedDamageLerpDir * 4.0f;
            SetPlayerColor(Color.Lerp(Color.white, col, _prolongedDamageLerp));
            
            if((_prolongedDamageLerp >= 1.0f && _prolongedDamageLerpDir == 1) || (_prolongedDamageLerp <= 0.0f && _prolongedDamageLerpDir == -1)) {
                if(_prolongedDamageColorReturningNormal && _prolongedDamageLerp <= 0.0f) {
                    _prolongedDamageColorReturningNormal = false;
                }
                _prolongedDamageLerpDir *= -1;
            }          
        }

        /// <summary>
        /// Applies owned upgrades. Crack speed drops 25% per owned item in group 25 (three owned:
        /// 0.27 becomes 0.0675). Jetpack capacity rises 25% per owned item 26/10-12 and is
        /// refilled. Backpack weight starts at 100 and gains 10, 20, 30 and 40 for items 26/0-3, so
        /// 200 with all four. Scanner modules are appended for the owned scanners.
        /// </summary>
        public void SetCustomzieParams() {
            CurrBlockCrackSpeed = 0.27f;

            int bonus = 0;
            for(int i = 0; i < 3; i++) {
                if(Globals.DataStoreInventory.GetItem(25, i).ItemInvCount != 0) {
                    bonus++;
                }
            }
            CurrBlockCrackSpeed = CurrBlockCrackSpeed - CurrBlockCrackSpeed * (float)(bonus * 25) / 100.0f;

            MaxJetpakFuel = Consts.PLAYER.JETPACK_MAX;
            int jbonus = 0;
            for(int i = 0; i < 3; i++) {
                if(Globals.DataStoreInventory.GetItem(26, 10 + i).ItemInvCount != 0) {
                    jbonus++;
                }
            }
            MaxJetpakFuel *= 1.0f + jbonus * 25.0f / 100.0f;
            _jetpakFuel = MaxJetpakFuel;
            
            int rbonus = 100;
            for(int i = 0; i < 4; i++) {
                if(Globals.DataStoreInventory.GetItem(26, i).ItemInvCount != 0) {
                    //larger bag is slightly larger
                    rbonus += 10 * (i+1);
                }
            }

            Globals.GUI_Backpack.maxWeight = rbonus;


            if(Globals.DataStoreInventory.GetItem(26, 4).ItemInvCount != 0) {
                ActiveScannerModules.Add(Consts.SCANNER_MODULES.OXYGEN);
            }
            if(Globals.DataStoreInventory.GetItem(26, 5).ItemInvCount != 0) {
                ActiveScannerModules.Add(Consts.SCANNER_MODULES.TOKEN);
            }
            if(Globals.DataStoreGeneral.IsAuraTerratorTeleporterActive()) {
                ActiveScannerModules.Add(Consts.SCANNER_MODULES.AURATERRATOR);
            }
            if(Globals.DataStoreInventory.GetItem(26, 7).ItemInvCount != 0) {
                ActiveScannerModules.Add(Consts.SCANNER_MODULES.PUZZLE);
            }
            if(Globals.DataStoreInventory.GetItem(26, 6).ItemInvCount != 0) {
				// upTo is one past the highest terrator index to scan for; it depends on how many
				// terrators are dead and whether this is a terrator level, and each terrator
				// module is added only if upTo passes its index.
				int upTo = 0;
                if(Globals.DataStoreGeneral.TerratorsKilled == 0) {
                    upTo = Consts.TERRATOR.TERRATOR_1 + 1;
                    if(Globals.DataStoreGeneral.IsTerratorLevel) {
                        upTo = Consts.TERRATOR.TERRATOR_2 + 1;
                    }
                } else if(Globals.DataStoreGeneral.TerratorsKilled == 1 && Globals.DataStoreGeneral.IsTerratorLevel) {
                    upTo = Consts.TERRATOR.TERRATOR_1 + 1;
				}
				if (upTo > Consts.TERRATOR.TERRATOR_1) {
					ActiveScannerModules.Add(Consts.SCANNER_MODULES.TERRATOR1);
				}
				if (upTo > Consts.TERRATOR.TERRATOR_2) {
					ActiveScannerModules.Add(Consts.SCANNER_MODULES.TERRATOR2);
				}
			}
            if(Globals.DataStoreInventory.GetItem(26, 8).ItemInvCount != 0) {
                ActiveScannerModules.Add(Consts.SCANNER_MODULES.GRAVE);
            }

			// Device slots come from the saved customisation; CurrDevice is not changed here.
			DevicePrimary = Globals.DataStoreGeneral.Customize.CurrPrimaryGun;
			DeviceSecondary = Globals.DataStoreGeneral.Customize.CurrSecondaryGun;
        }

        /// <summary>
        /// Base speed, adjusted only while grounded: halved by web damage on the YUUP world,
        /// doubled by the speed boost. From 3 this gives 1.5, or 3 with both. In the air the base
        /// value is returned.
        /// </summary>
        public float WalkingSpeed {
			get {
                float ws = _walkSpeed;
                if(Grounded) {
                    if((Globals.DataStoreGeneral.CurrWorldID == Consts.WORLD.YUUP) &&
                        IsProlongedDamage() && _prolongedDamageType == Consts.DAMAGE_TYPE.WEB) {
                        ws /= 2.0f;
                    }
                    if(IsBoostActive(Consts.BOOSTS.SPEED)) ws *= 2.0f;
                }
				return ws;
			}
			set {
				_walkSpeed = value;
			}
		}

        public bool IsBoostActive(int boostType) {
            return (boostActive[boostType] > 0);
        }
        public float GetMiningSpeedBoost() {
            return miningSpeedBoost;
        }

        /// <summary>
        /// Ends one stack of every active boost type; types stacked more than once stay active with
        /// a lower count.
        /// </summary>
        public void EndAllBoosts() {
            for(int i = 0; i < boostActive.Length; i++) {
                if(IsBoostActive(i))
                    EndBoost(i);
            }
        }

        /// <summary>
        /// Boosts stack: the first activation sets the end time to now plus its duration, and each
        /// further one adds another duration. With 10 s boosts started at 5 s and 8 s, the end time
        /// is 25 s. Each stack counts toward numBoostsActive.
        /// </summary>
        public void StartBoost(int boostType) {
            boostActive[boostType]++;
            boostLastDisplayedTime[boostType] = -1;
            suitProtLastDisplayedTime = -1;
            numBoostsActive++;
            if(boostActive[boostType] == 1) {
                boostEndTime[boostType] = Time.time + Consts.PLAYER.BOOSTS.DURATION[boostType];
            } else {
                boostEndTime[boostType] += Consts.PLAYER.BOOSTS.DURATION[boostType];
            }

            switch(boostType) {
                case Consts.BOOSTS.MINING:
                    MiningMadnessStart(boostType);
                    break;
                case Consts.BOOSTS.MINING_CRIT:
                    Globals.Blocks.SetMiningCursorExp();
                    MiningMadnessStart(boostType);
                    break;
                case Consts.BOOSTS.INVINCIBILITY:
                    Globals.PlayerController.TheInvincibleShield.SetActive(true);
                    StartInvincibility(boostEndTime[boostType] - Time.time);
                    MiningMadnessStart(boostType);
                    break;
                case Consts.BOOSTS.SPEED:
                    break;
            }

            //speed up music but only if first boost activated
            if(numBoostsActive == 1) {
                Globals.SoundController.ChangePitch(Consts.SOUND_FILES.MUSIC_PACKS.SPACE + Globals.DataStoreGeneral.CurrWorldID, 2.0f);
                Globals.SoundController.ChangePitch(Consts.SOUND_FILES.MUSIC_PACKS.HUB + Globals.DataStoreGeneral.CurrWorldID, 2.0f);
            }
            // Redraws the boost text at once instead of waiting for the next frame's tick.
            BoostUpdate();
        }

        /// <summary>
        /// Multiplies the mining speed by this boost's factor. The weapon sprite switches to the
        /// looping boosted animation only on the first boost, when the previous factor was exactly
        /// 1 and the current device is 0.
        /// </summary>
        private void MiningMadnessStart(int boostType) {
            float originalSpeed = miningSpeedBoost;
            miningSpeedBoost *= Consts.PLAYER.BOOSTS.MINING_SPEED_BOOST[boostType];

            if(!Globals.DataStoreGeneral.MsgFirstMiningMadness) {    
                Globals.DataStorePirateMessages.IssueMsg(Consts.PIRATE_MESSAGES.GAMEPLAY.FIRST_MINING_MADNESS, false, false);           
                Globals.DataStoreGeneral.MsgFirstMiningMadness = true;
            }

            if (_currDevice == 0 && originalSpeed == 1.0f) {
				TheWeaponAnim.SwapSprite(Consts.BLOCK_SPRITE_SHEETS_ID.DEVICES, _currDevice, Globals.PlayerController.UpgradeDeviceSpriteID(0), Globals.PlayerController.UpgradeDeviceSpriteSpeed(0), false);
				TheWeaponAnim.SetLoop(true);
            }
        }

        /// <summary>
        /// Divides out this boost's factor, undoing one MiningMadnessStart.
        /// </summary>
        private void MiningMadnessStop(int boostType) {
            miningSpeedBoost /= Consts.PLAYER.BOOSTS.MINING_SPEED_BOOST[boostType];
            if(Mathf.Approximately(miningSpeedBoost, 0.0f)) {
				TheWeaponAnim.SetLoop(false);
            }
        }


        public bool IsBoostsActive() {
            return (numBoostsActive > 0);
        }

        /// <summary>
        /// Removes one stack of the type and undoes its effects; music pitch returns to normal when
        /// no boosts remain.
        /// </summary>
        public void EndBoost(int boostType) {
            numBoostsActive--;
            
            boostActive[boostType]--;
            
            switch(boostType) {
                case Consts.BOOSTS.MINING:
                    MiningMadnessStop(boostType);
                    break;
                case Consts.BOOSTS.MINING_CRIT:
                    Globals.Blocks.SetMiningCursorExp();
                    MiningMadnessStop(boostType);
                    break;
                case Consts.BOOSTS.INVINCIBILITY:
                    Globals.PlayerController.TheInvincibleShield.SetActive(false);
                    MiningMadnessStop(boostType);
                    break;
                case Consts.BOOSTS.SPEED:
                    break;
            }
            //return music to normal speed
            if(numBoostsActive == 0) {
                Globals.SoundController.ChangePitch(Consts.SOUND_FILES.MUSIC_PACKS.SPACE + Globals.DataStoreGeneral.CurrWorldID, 1.0f);
                Globals.SoundController.ChangePitch(Consts.SOUND_FILES.MUSIC_PACKS.HUB + Globals.DataStoreGeneral.CurrWorldID, 1.0f);
            }
        }

        /// <summary>
        /// Ends expired boosts and builds the on-screen text, joining entries with
        /// "&lt;br&gt;+&lt;br&gt;" and showing seconds left rounded up. Expiry removes one stack
        /// per call, so stacked types unwind over successive frames. The text is reassigned only
        /// when a shown second changes, but the object is shown or hidden every call.
        /// </summary>
        private void BoostUpdate() {
            string boostText = "";
            bool doUpdate = false;
            bool turnTextOn = false;
            if(numBoostsActive != 0) {
                for(int i = 0; i < boostActive.Length; i++) {
                    if(boostActive[i] > 0) {
                        if(boostEndTime[i] < Time.time) {
                            EndBoost(i);
                        } else {
                            turnTextOn = true;
                            if(boostText != "") boostText += "<br>+<br>";
                            int currTime = Mathf.CeilToInt(boostEndTime[i] - Time.time);
                            if(currTime != boostLastDisplayedTime[i]) {
                                doUpdate = true;
                                boostLastDisplayedTime[i] = currTime;
                            }
                            boostText += string.Format(Consts.PLAYER.BOOSTS.DESCRIPTION[i], currTime);
                        }
                    }
                }
            }
            // While in liquid with suit protection still running, the remaining protection time is
            // shown as well.
            if(_inLiquid && !CanLiquidDamage()) {
                if(boostText != "") boostText += "<br>+<br>";
                turnTextOn = true;
                int currTime = SuitProtectionTimeLeft();
                if(currTime != suitProtLastDisplayedTime) {
                    suitProtLastDisplayedTime = currTime;
                    doUpdate = true;
                }
                boostText += string.Format("SUIT PROTECTION [{0}]", currTime);
            } else {
                suitProtLastDisplayedTime = -1;
            }

            if(doUpdate) {
                BoostText.text = boostText;
            }
            BoostText.gameObject.SetActive(turnTextOn);
        }

        /// <summary>
        /// While invincible, the alpha bounces between 0.3 and 1 at 2 per second, with the particle
        /// gradient peak following it. After the end time, alpha climbs back to 1 and only then is
        /// _invincible cleared, so damage stays blocked during that fade: from 0.5 it takes another
        /// 0.25 s.
        /// </summary>
        private void InvincibilityUpadate() {
            if(_invincible && _invincibleEndTime > Time.time) {
                _invincibleAlpha += Time.deltaTime *2.0f * _invincibleAlphaDir;
                if(_invincibleAlpha <= 0.3f) {
                    _invincibleAlpha = 0.3f;
                    _invincibleAlphaDir *= -1;
                } else if(_invincibleAlpha >= 1.0f){
                    _invincibleAlpha = 1.0f;
                    _invincibleAlphaDir *= -1;
                }
                _playerColor.a = _invincibleAlpha;
                SetPlayerColor(_playerColor);

                TheInvinvibleParticleAlphaKeys[1].alpha = _invincibleAlpha;
                TheInvinvibleParticleGradient.SetKeys(TheInvinvibleParticleColorKeys, TheInvinvibleParticleAlphaKeys);
                TheInvinvibleParticleCOL.color = TheInvinvibleParticleGradient;
            } else if(_invincibleAlpha < 1.0f) {
                _invincibleAlpha += Time.deltaTime *2.0f;
                
                Color col = _playerColor;
                col.a = _invincibleAlpha;
                SetPlayerColor(col);
            } else {
                _invincible = false;
            }
        }

        /// <summary>
        /// Every assignment notifies the projectile controller. Only a real change away from a
        /// previous device swaps the weapon sprite and plays the change sound, while every
        /// assignment moves the fire point from the per-device table and updates the HUD icon.
        /// </summary>
        public int CurrDevice {
            get {
                return _currDevice;
            }
            set {
                Globals.ProjectileController.SwapDevice(_currDevice, value);
                //if curr device on to start with (not first load) then play switch sound
                if (_currDevice != -1 && _currDevice != value) {
                    _currDevice = value;
                    TheWeaponAnim.SwapSprite(Consts.BLOCK_SPRITE_SHEETS_ID.DEVICES, value, Globals.PlayerController.UpgradeDeviceSpriteID(0), Globals.PlayerController.UpgradeDeviceSpriteSpeed(0), false);
                    Globals.SoundController.PlaySound((int)Consts.SOUND_FILES.GAMEPLAY.DEVICE_CHANGE);
                }
                _currDevice = value;

                firePoint.localPosition = Consts.DEVICES.FIRE_POINT[_currDevice];
                Globals.GUI_Hud.SetActiveDeviceImg(_currDevice);
            }
        }

		/// <summary>
		/// Each assignment mirrors the body sprite's x offset, so it must only be set when the
		/// value actually changes; two identical assignments would leave the offset unmirrored.
		/// </summary>
		public bool FacingLeft {
			get {
				return _facingLeft;
			}
			set {
				_facingLeft = value;
                TheBodyAnim.AnimationFlipX(false);
				TheBodyAnim.transform.localPosition = new Vector2(TheBodyAnim.transform.localPosition.x * -1.0f, TheBodyAnim.transform.localPosition.y);
			}
		}

		public bool RecentKnockBack() {
			return (_knockbackCount == 0.0f) ? false : true;
		}

		/// <summary>
		/// Knockback lasts 0.1 s and pushes diagonally up away from the source. If a block or
		/// closed door is on the side it would push into, x is reversed. With walls on both sides
		/// it pushes away from the source again, and downward if a block is directly above.
		/// </summary>
		public void KnockBackStart(float posX, float posY, float knockBackAmt) {
            if(suppressKnockback || _invincible)
                return;

			_knockbackCount = 0.1f;
			if (posX > CachePlayerTransform.position.x) {
                _knockbackDir = new Vector2(-knockBackAmt, knockBackAmt);
                //if blocks to left and right assume knockback in up direction to get player unstuck
                if (Globals.Blocks.IsVisible(CurrBlockX-1, CurrBlockY) || Globals.Blocks.IsDoorClosed(CurrBlockX-1, CurrBlockY)) {
					_knockbackDir.x *= -1.0f;
				}
			} else {
				_knockbackDir = new Vector2(knockBackAmt, knockBackAmt);
				//if blocks to left and right assume knockback in up direction to get player unstuck
				if (Globals.Blocks.IsVisible(CurrBlockX+1, CurrBlockY) || Globals.Blocks.IsDoorClosed(CurrBlockX+1, CurrBlockY)) {
					_knockbackDir.x *= -1.0f;
				}
			}
            if (Globals.Blocks.IsVisible(CurrBlockX-1, CurrBlockY) || Globals.Blocks.IsDoorClosed(CurrBlockX-1, CurrBlockY)) {
			    if (Globals.Blocks.IsVisible(CurrBlockX+1, CurrBlockY) || Globals.Blocks.IsDoorClosed(CurrBlockX+1, CurrBlockY)) {
                    if (posX > CachePlayerTransform.position.x) {
					    _knockbackDir = new Vector2(-knockBackAmt, knockBackAmt);
				    } else {
					    _knockbackDir = new Vector2(knockBackAmt, knockBackAmt);
				    }

				    if (Globals.Blocks.IsVisible(CurrBlockX, CurrBlockY+1)) {
					    _knockbackDir.y *= -1.0f;
				    }
                }
            }
		}

        /// <summary>
        /// Reverses the vertical part of the current knockback.
        /// </summary>
        public void SetKnockBackDown() {
            _knockbackDir.y *= -1.0f;
        }

		/// <summary>
		/// Applies the knockback velocity on each physics step until the timer runs out; returning
		/// true tells FixedUpdate not to overwrite the velocity.
		/// </summary>
		public bool KnockBack() {
			if (_knockbackCount <= 0.0f) {
				return false;
			}
			TheRB.velocity = _knockbackDir;
			_knockbackCount -= Time.deltaTime;
			return true;
		}
		

		/// <summary>
		/// Grounded when either bottom corner probe lies in a visible block; IsVisible is the only
		/// solidity test used.
		/// </summary>
		public bool Grounded {
			get {
				float bottomPos = CachePlayerTransform.position.y + TheGroundColliderOffsetY;

				if (Globals.Blocks.IsVisible((int)(CachePlayerTransform.position.x + TheGroundColliderOffsetXLeft), (int)bottomPos)) {
					return true;
				}

				if (Globals.Blocks.IsVisible((int)(CachePlayerTransform.position.x + TheGroundColliderOffsetXRight), (int)bottomPos)) {
					return true;
				}

				return false;
			}
		}

        /// <summary>
        /// A single probe further down, by 1 minus the collider height, on the side behind the
        /// player; used to decide whether take-off smoke has ground to appear on.
        /// </summary>
        public bool GroundedJet {
			get {
				float bottomPos = CachePlayerTransform.position.y + TheGroundColliderOffsetY - (1.0f-TheGroundCollider.size.y);

                float xOffset = (_facingLeft ? 0.24f : -0.22f);
                
				if (Globals.Blocks.IsVisible((int)(CachePlayerTransform.position.x + xOffset), (int)bottomPos)) {
					return true;
				}
            
				return false;
			}
		}

        /// <summary>
        /// Entering ice positions the freeze sprite for the facing side, plays its freeze animation
        /// and gives the body and all colliders the ice material. Leaving plays the break
        /// animation, sound and particle, and the materials are cleared only when the break
        /// animation finishes.
        /// </summary>
        public bool InIceBlock {
            get {
                return _inIceBlock;
            }
            set {
                if(_inIceBlock != value) {
				    if (value == true) {
                        if(_inIceBlock == false) {
                            if(_facingLeft)
                                Globals.PlayerController.PlayerFreezeAnim.transform.localPosition = new Vector2(0.05f, 0);
                            else
                                Globals.PlayerController.PlayerFreezeAnim.transform.localPosition = new Vector2(-0.09f, 0);
                        
                            Globals.PlayerController.PlayerFrozenBreakParticle.SetActive(false);
                            Globals.PlayerController.PlayerFreezeAnim.gameObject.SetActive(true);
                            Globals.PlayerController.PlayerFreezeAnim.InitSwapSprite(Consts.BLOCK_SPRITE_SHEETS_ID.PLAYERS, 0, 5, 0.1f);
                            Globals.PlayerController.PlayerFreezeAnim.AnimationSet(Consts.BLOCK_SPRITE_SHEETS_ID.PLAYERS, 0, 7, 0.1f, 0, true, false, false);
					        Globals.PlayerController.PlayerRB.sharedMaterial = Globals.PlayerController.PhysMatIce;
                            for(int i = 0; i < Globals.PlayerController.TheCollider._TheColliders.Length; i++) {
						        Globals.PlayerController.TheCollider._TheColliders[i].sharedMaterial = Globals.PlayerController.PhysMatIce;
					        }
				        }
			        } else {
                        Globals.PlayerController.PlayerFreezeAnim.SetStopCallBack(() => { 
                            Globals.PlayerController.PlayerFreezeAnim.gameObject.SetActive(false);
				            Globals.PlayerController.PlayerRB.sharedMaterial = null;
					        for (int i = 0; i < Globals.PlayerController.TheCollider._TheColliders.Length; i++) {
						        Globals.PlayerController.TheCollider._TheColliders[i].sharedMaterial = null;
					        }
                        } );
                        Globals.PlayerController.PlayerFreezeAnim.AnimationSet(
                            Consts.BLOCK_SPRITE_SHEETS_ID.PLAYERS, 0, 6, 0.05f, 0, false, false, false);
                        
                        Globals.SoundController.PlaySound((int)Consts.SOUND_FILES.GAMEPLAY.ICE_CRACK);
                        Globals.PlayerController.PlayerFrozenBreakParticle.SetActive(true);
			        }
                }
			    _inIceBlock = value;
            }
        }

        /// <summary>
        /// Whole seconds of suit protection left, never negative: with 10 s of protection after 3.2
        /// s in liquid, it returns 7.
        /// </summary>
        private int SuitProtectionTimeLeft() {
            return Mathf.CeilToInt(Mathf.Max(Consts.LIQUIDS.SUIT_PROTECTION_TIME[Globals.DataStoreGeneral.CurrWorldID] - InLiquidDur, 0.0f));
        }
		/// <summary>
		/// Damage is allowed without a protective suit, or once time in liquid exceeds the world's
		/// protection time.
		/// </summary>
		public bool CanLiquidDamage() {
			bool protectedSuit = IsLiquidProtection();
            //if protection and this liquid has not hurt you in a while then liquid damage can happen
			return !protectedSuit || (protectedSuit && InLiquidDur > Consts.LIQUIDS.SUIT_PROTECTION_TIME[Globals.DataStoreGeneral.CurrWorldID]);
		}

        /// <summary>
        /// The suit item that counts depends on the world: group 28 slot 0 for the lava and
        /// LELANTOS worlds, slot 1 for the toxic world, slot 2 for YUUP.
        /// </summary>
        public bool IsLiquidProtection() {
            bool protectedSuit = false;
            if (Globals.DataStoreGeneral.CurrWorldID == Consts.WORLD.LAVA || Globals.DataStoreGeneral.CurrWorldID == Consts.WORLD.LELANTOS) {
				if (Globals.DataStoreInventory.GetItem(28, 0).ItemInvCount > 0) {
					protectedSuit = true;
				}
			}
			if (Globals.DataStoreGeneral.CurrWorldID == Consts.WORLD.TOXIC && Globals.DataStoreInventory.GetItem(28, 1).ItemInvCount > 0) {
				protectedSuit = true;
			}
			if (Globals.DataStoreGeneral.CurrWorldID == Consts.WORLD.YUUP && Globals.DataStoreInventory.GetItem(28, 2).ItemInvCount > 0) {
				protectedSuit = true;
			}

            return protectedSuit;
        }

		/// <summary>
		/// Seconds since the enter time, which the InLiquid setter resets.
		/// </summary>
		public float InLiquidDur {
			get {
				return Time.time - _inLiquidEnterTime;
			}
		}
        /// <summary>
        /// Setting true slows movement and resets the enter time unless damage over time is
        /// running; it counts the entry once per world type and posts a first-liquid message if
        /// unprotected. Setting false resets drag and speed and, for poisonous liquids where damage
        /// is allowed, starts damage over time. Either way any tracked fall is cancelled.
        /// </summary>
        public bool InLiquid {
			get {
				return _inLiquid;
			}
			set {
                bool wasInLiquid = _inLiquid;
				_inLiquid = value;
				if (_inLiquid) {
					movementModifier = 0.4f;

					if(!IsProlongedDamage()) {
						_inLiquidEnterTime = Time.time;
					}

                    if(wasInLiquid == false) {
						switch (Globals.DataStoreGeneral.CurrWorldID) {
							case 1:
								Globals.DataStoreGeneral.MsgBeenInLavaTimes++;
								break;
							case Consts.WORLD.YUUP:
								Globals.DataStoreGeneral.MsgBeenInFrozenWaterTimes++;
								break;
							case Consts.WORLD.LELANTOS:
								Globals.DataStoreGeneral.MsgPoisenedByToxicWaterTimes++;
								break;
						}
                    }

                    if(!Globals.DataStoreGeneral.MsgFirstLiquid && !IsLiquidProtection()) {
                        Globals.DataStorePirateMessages.IssueMsg(Consts.PIRATE_MESSAGES.GAMEPLAY.FIRST_LIQUID_LAVA + Globals.DataStoreGeneral.CurrWorldID, false, false);
                        Globals.DataStoreGeneral.MsgFirstLiquid = true;
                    }                    
				} else {
					TheRB.drag = 0.0f;
					movementModifier = 1.0f;

                    if(Consts.LIQUIDS.POISON_AMT[Globals.DataStoreGeneral.CurrWorldID] > 0 && CanLiquidDamage()) {
                        ProlongedDamage(Consts.LIQUIDS.POISON_DUR[Globals.DataStoreGeneral.CurrWorldID], Consts.LIQUIDS.POISON_AMT[Globals.DataStoreGeneral.CurrWorldID], Consts.LIQUIDS.POISON_TYPE[Globals.DataStoreGeneral.CurrWorldID]);
                    }
				}

				FallStartY = -1;
			}
		}

        public bool IsFrozen {
            get {
                return frozen;
            }
        }

		/// <summary>
		/// Entering a web slows movement, sets heavy drag, cancels falls and counts the entry once.
		/// Leaving a web restores drag and speed, and starts heavy poison if the enemy type has
		/// poison damage.
		/// </summary>
		public void SetInWeb(bool inWeb, int enemyType) {
			if (inWeb) {
				movementModifier = 0.4f;
				TheRB.drag = webDragMax;
				FallStartY = -1;

                if(!_inWeb)
                    Globals.DataStoreGeneral.MsgStuckInCreebleWebTimes++;
                
                if(!Globals.DataStoreGeneral.MsgFirstStuckInWeb) {
                    Globals.DataStorePirateMessages.IssueMsg(Consts.PIRATE_MESSAGES.GAMEPLAY.FIRST_STUCK_IN_WEB, false, false);
                    Globals.DataStoreGeneral.MsgFirstStuckInWeb = true;
                }
			} else {
				if (_inWeb) {
					TheRB.drag = 0.0f;
					movementModifier = 1.0f;
					if (Globals.DataStoreEnemy.GetEnemyData(enemyType).PoisonDamage > 0) {						
						ProlongedDamage(Globals.DataStoreEnemy.GetEnemyData(enemyType).PoisonDur, Globals.DataStoreEnemy.GetEnemyData(enemyType).PoisonDamage, Consts.DAMAGE_TYPE.HEAVY_POISON);
					}
				}
			}
			_inWeb = inWeb;
		}

		/// <summary>
		/// Values are clamped to 0..MaxJetpakFuel; hitting empty posts a one-time message unless
		/// the tutorial was shown.
		/// </summary>
		public float JetPakFuel {
			get {
				return _jetpakFuel;
			}
			set {
                if(value <= 0.0f) {
					_jetpakFuel = 0.0f;

					if (!Globals.DataStoreGeneral.MsgFirstOutOfFuel && !Globals.DataStoreGeneral.TutorialWasShown) {
						Globals.DataStorePirateMessages.IssueMsg(Consts.PIRATE_MESSAGES.GAMEPLAY.FIRST_OUT_OF_FUEL, false, false);
						Globals.DataStoreGeneral.MsgFirstOutOfFuel = true;
					}
				} else if(value > MaxJetpakFuel) {
					_jetpakFuel = MaxJetpakFuel;
                } else {
                    _jetpakFuel = value;
                }
            }
		}

		public float InitHealth {
			set {
				_health = value;
			}
		}

		public void PlayerReduceHealth(float amt) {
            PlayerReduceHealth(amt, false);
        }
        /// <summary>
        /// Ignored while in ice or invincible. Damage is scaled by the difficulty level's health
        /// modifier; the floating text shows it truncated to an int and is skipped below 1.
        /// </summary>
        public void PlayerReduceHealth(float amt, bool suppressSound) {
			if (_inIceBlock)
				return;

			if (_invincible)
				return;

			float gameAmt = amt * Consts.GAME_DIFFICULTY.PLAYER_HEALTH_MOD[Globals.DataStoreGeneral.DifficultyLevel];
            _healthSupressSound = suppressSound;
			Health -= gameAmt;
            _healthSupressSound = false;

			if ((int)gameAmt != 0) {
				Globals.LevelController.ftGroup.StartFT(CachePlayerTransform.position, Consts.FLOATING_TEXT.TYPES.DAMAGE_PLAYER, GUIController.stringInts[(int)gameAmt]);
			}
		}

        public void PlayerIncreaseHealth(float amt) {
            Health += amt;
        }

		public float GetCurrHealth() {
			return Health;
		}
        public void SetHealth(float amt) {
            Health = amt;
        }


        /// <summary>
        /// Assignments are ignored under developer invincibility. Values are clamped to
        /// 0..MaxHealth. A damage sound plays on decreases unless muted or the last one is still
        /// playing. Zero health kills via InstaKill, 25 or less flashes the HUD and posts a
        /// one-time warning, and the fall-damage flag is cleared after every assignment.
        /// </summary>
        private float Health {
			get {
				return _health;
			}
			set {
                if(DEVCONSOLE_Invincible)
                    return;

				float clampedValue = Mathf.Clamp(value, 0, MaxHealth);
				if (!_healthSupressSound && clampedValue < _health && (Time.time - _lastDamageSound > Globals.SoundController.GetLength((int)Consts.SOUND_FILES.GAMEPLAY.PLAYER_DAMAGE))) {
					Globals.SoundController.PlaySound((int)Consts.SOUND_FILES.GAMEPLAY.PLAYER_DAMAGE);
					_lastDamageSound = Time.time;
				}
				_health = clampedValue;
                if(_health <= 0.0f) {
					Globals.PlayerController.InstaKill(Consts.DEATH.LAVA);
				} else if(_health <= 25.0f) {
                    if(!Globals.DataStoreGeneral.MsgFirstLowHealth) {
                        Globals.DataStorePirateMessages.IssueMsg(Consts.PIRATE_MESSAGES.GAMEPLAY.FIRST_LOW_HEALTH, false, false);
                        Globals.DataStoreGeneral.MsgFirstLowHealth = true;
                    }
                    Globals.GUI_Hud.FlashHealth(true);
                } else if(Oxygen != 0.0f) {
                    // The health flash is turned off only while oxygen is above zero.
                    Globals.GUI_Hud.FlashHealth(false);
                }
                ThisHealthIsFallDamage = false;
			}
		}

        /// <summary>
        /// Low-health and low-oxygen pip intervals and last play times; the oxygen interval drops
        /// from 2 s to 1 s once oxygen runs out, and returns to 2 s when it recovers.
        /// </summary>
        public float healthLowPipDelay = 2.0f;
        public float healthLowPipPlayTime = -1.0f;
        public float oxygenLowPipDelay = 2.0f;
        public float oxygenLowPipPlayTime = -1.0f;
        /// <summary>
        /// Decreases are cancelled under developer options or invincibility, and the value is
        /// clamped to 0..MaxOxygen. At zero oxygen health drops once per second. While alive, it
        /// also drives the low-health pip, the low-oxygen alarm, HUD flashing and first-time
        /// messages.
        /// </summary>
        public float Oxygen {
			get {
				return _oxygen;
			}
			set {
                bool devControlled = false;
                if(value < _oxygen) {
                    if(DEVCONSOLE_StopOxygenLoss || DEVCONSOLE_Invincible || _invincible) {
                        devControlled = true;
                        value = _oxygen;
                    }
                }

				float clampedValue = Mathf.Clamp(value, 0f, MaxOxygen);
                _oxygen = clampedValue;
				if (_oxygen <= 0.0f) {
					if (Time.time - _lastOxygenDamage >= 1.0f) {
						// This health loss goes through PlayerReduceHealth, so difficulty scaling,
						// ice and invincibility apply.
						PlayerReduceHealth(Consts.PLAYER.OXYGEN_HEALTH_LOSS_PER_SEC);
						_lastOxygenDamage = Time.time;
					}
                    if(oxygenLowPipDelay == 2.0f) {
                        oxygenLowPipDelay = 1.0f;
                    }
				}


				if (Health > 0.0f) {
                    if(Health <= 25.0f && Time.time - healthLowPipPlayTime >= healthLowPipDelay) {
                        healthLowPipPlayTime = Time.time;
                        Globals.SoundController.PlaySound((int)Consts.SOUND_FILES.GAMEPLAY.HEALTH_LOW_PIP);
                    }

					// Below the danger level the alarm starts once, then pips repeat at the pip
					// interval; skipped when the drop was cancelled by developer options or
					// invincibility.
					if (_oxygen <= Consts.PLAYER.OXYGEN_LOW_DANGER && !devControlled) {
						if (Globals.SoundController.IsPlaying((int)Consts.SOUND_FILES.GAMEPLAY.OXYGEN_LOW)) {
                            if(Time.time - oxygenLowPipPlayTime >= oxygenLowPipDelay) {
                                oxygenLowPipPlayTime = Time.time;
							    Globals.SoundController.PlaySound((int)Consts.SOUND_FILES.GAMEPLAY.OXYGEN_LOW_PIP);
                            }
						} else {
							Globals.SoundController.PlaySound((int)Consts.SOUND_FILES.GAMEPLAY.OXYGEN_LOW);
							Globals.GUI_Hud.FlashOxygen(true);
						}

                        // During tutorial stage 0 a one-time highlighted modal points at the
                        // oxygen bar instead of the normal first-low-oxygen message.
                        if(Globals.DataStoreGeneral.TutorialStage == Consts.INVENT.TUTORIAL.STAGE00) {
                            if (!Globals.DataStoreGeneral.TutorialFirstStage00Message08) {
                                Globals.DataStoreGeneral.TutorialFirstStage00Message08 = true;

                                Globals.GUIController.DisplayModalInfo(Globals.DataStorePirateMessages.AddStaticParams(Consts.PIRATE_MESSAGES.GAMEPLAY_MORE.TUTORIAL_STAGE00_08), new string[] { "OK" }, new Action[] { () => {
                    
                                    Globals.DataStorePirateMessages.IssueMsg(Consts.PIRATE_MESSAGES.GAMEPLAY_MORE.TUTORIAL_STAGE00_08, false, true);
                                    Globals.GUIController.ModalFadeChange(100);
                                    Globals.GUIController.UIHighlighters[0].StopHighlight();

                                } }, 0, 0, 1);

                                if(!Globals.GUI_Hud.MainPanel.activeInHierarchy)
                                    Globals.GUI_Hud.HUDStatusToggle();

                                Globals.GUIController.ModalFadeChange(50);
                                Globals.GUIController.UIHighlighters[0].StartHighlight(UIHighlighter.HighlightType.STRETCH, UIHighlighter.ArrowsType.DOWNRIGHT, Globals.GUI_Hud.OxygenContainer.transform, Vector2.zero, new Vector4(-14, -21, -8, -16));
                                
                            }
                        } else if (!Globals.DataStoreGeneral.MsgFirstLowOxygen) {
							Globals.DataStorePirateMessages.IssueMsg(Consts.PIRATE_MESSAGES.GAMEPLAY.FIRST_LOW_OXYGEN, false, false);
							Globals.DataStoreGeneral.MsgFirstLowOxygen = true;
						}
					} else {
						if (Globals.SoundController.IsPlaying((int)Consts.SOUND_FILES.GAMEPLAY.OXYGEN_LOW)) {
							Globals.SoundController.StopSound((int)Consts.SOUND_FILES.GAMEPLAY.OXYGEN_LOW);
							Globals.GUI_Hud.FlashOxygen(false);
                            oxygenLowPipDelay = 2.0f;
						}
					}
				}
			}
		}

        /// <summary>
        /// Pins the body with zero velocity and the idle sprite, disables the ground collider and
        /// camera follow, and ends thrust with its sound. Update and FixedUpdate skip their work
        /// while frozen.
        /// </summary>
        public void FreezePlayer() {
            TheRB.constraints = RigidbodyConstraints2D.FreezeAll;
            TheRB.velocity = Vector2.zero;
            TheBodyAnim.SwapSprite(Consts.BLOCK_SPRITE_SHEETS_ID.PLAYERS, 0, Consts.SPRITE_ANIM.PLAYERS.WAIT, 
                0.1f, false);
            TheGroundCollider.enabled = false;

            CameraFollow = false;

            frozen = true;


            if(Globals.PlayerController.jumpKey) {
                Globals.SoundController.FadeOut((int)Consts.SOUND_FILES.GAMEPLAY.JETPACK_THRUST);
            }
            Globals.PlayerController.jumpKey = false;
        }
        /// <summary>
        /// Restores rotation-only constraints, the ground collider and camera follow; the sprite
        /// and thrust are left for the next frames to update.
        /// </summary>
        public void UnFreezePlayer() {
            TheRB.constraints = RigidbodyConstraints2D.FreezeRotation;
            TheGroundCollider.enabled = true;

            CameraFollow = true;

            frozen = false;
        }
	}
}
