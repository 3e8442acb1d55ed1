/*
 * A reusable world object (vase, webs, grave, sand, bomb or egg) whose collider, setup, pickup and
 * death behaviour all depend on ObjectType. PhysObjectInit prepares and activates it: it sets the
 * type, sizes the body collider, snaps the body into its block using that collider, and then runs
 * SetupObject. Pickup and the lifetime countdown in Update lead to KillObject, KillObjectNoAnim or
 * plain deactivation rather than Destroy, so the same instance can be initialised again later.
 * Graves also do work each frame. When one comes to rest, it absorbs nearby graves' items, leaves
 * liquid, and keeps its flashing minimap marker on the cell it occupies.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using static Utils;
using Time = UnityEngine.Time;

public class PhysObject : MonoBehaviour {

    public InteractableObject InteractObject;

    public GameObject PickupTrigger;
    public GameObject TheBody;
    public Light TheLight;

    /// <summary>
    /// Compared against Consts.PHYS_OBJECT_TYPES in every switch below. It must be set before
    /// SetupObjectCollider and SetupObject run.
    /// </summary>
    public int ObjectType;

    [NonSerialized]
    public List<Packet.PacketData> PacketItems = new List<Packet.PacketData>();

    public GameObject ParticleExplode;
    public EnemyDrakerEggController DrakerEggExplode;

    private int droppedFrom;
    /// <summary>
    /// True while a nonzero lifetime counts down in Update. Every kill path clears it so the
    /// countdown stops.
    /// </summary>
    private bool dropped;
    /// <summary>
    /// Seconds counted since a dropped object was initialised. GetLifeTimeUsed returns it.
    /// </summary>
    private float droppedActiveTime;
    private GameObject TheParticles;

    /// <summary>
    /// Time.time of the last bomb tick sound. It is reset to 0 on init, so the first tick plays
    /// almost at once.
    /// </summary>
    private float guldBombSoundDealyStart;
    private float objectLifeTime;

    /// <summary>
    /// The body's velocity on the previous frame. It starts nonzero, so a grave spawned at rest
    /// still counts as having just settled on its first Update.
    /// </summary>
    private Vector2 prevVel = new Vector2(1f, 1f);

    /// <summary>
    /// Grid cell where this grave's minimap marker is drawn. It is used to detect moves and to
    /// decide whether a merged grave's marker must be cleared.
    /// </summary>
    public IntVector2 MiniMapPos;
    /// <summary>
    /// Shared result buffer for the overlap queries in KillObject and MergeCloseGraves. Its length
    /// of 10 caps the hits a single query can return.
    /// </summary>
    private Collider2D[] _collidersHit = new Collider2D[10];

    public float GetLifeTimeUsed()
    {
        return droppedActiveTime;
    }

    /// <summary>
    /// Runs as the packet panel's callback for a grave. It disables interaction, hides the grave
    /// particles, and plays the activating animation.
    /// </summary>
    public void CloseGrave()
    {
        InteractObject.gameObject.SetActive(false);
        if (ObjectType == Consts.PHYS_OBJECT_TYPES.GRAVE)
        {
            TheParticles.SetActive(false);
        }
        // The freeze flag and the callback are set before SwapSprite starts the activating
        // animation. Ending that animation removes the object and its minimap marker through
        // KillObjectNoAnim(true).
        TheBody.GetComponent<SpriteAnimator>().FreezeOnLastFrame(true);
        TheBody.GetComponent<SpriteAnimator>().SetFreezeOnLastFrameCallBack(() => { KillObjectNoAnim(true); });
        TheBody.GetComponent<SpriteAnimator>().SwapSprite(Consts.CATEGORIES.PHYS_OBJECTS, ObjectType, Consts.PHYS_OBJECT_ANIM_TYPES.ACTIVATING, 0.1f);
    }

    public void PickupItem()
    {
        // Graves open their packet instead of entering the backpack, bombs explode when touched,
        // and eggs ignore pickup. Every other type is added to the backpack.
        switch(ObjectType)
        {
            case Consts.PHYS_OBJECT_TYPES.GRAVE:
                Globals.LevelController.PauseGame(true, false);
                // Passes CloseGrave as the callback, so the grave only closes through the packet
                // panel.
                Globals.GUIController._Packet.GetComponent<Packet>().SetData(0, PacketItems, CloseGrave);
                Globals.GUIController.DisplayPanel("PACKET");
                break;
            case Consts.PHYS_OBJECT_TYPES.GULD_BOMB:
                KillObject();
                break;
            case Consts.PHYS_OBJECT_TYPES.DRAKER_EGG:
                break;
            default:
                int Qty = 1;
                string ItemName = Globals.DataStoreInventory.GetItem(Consts.CATEGORIES.PHYS_OBJECTS, ObjectType).ItemName;
                if (ObjectType == Consts.PHYS_OBJECT_TYPES.SAND)
                {
                    // The integer Random.Range excludes its upper bound, so sand gives 1 to 3
                    // units, for example "<name> (2)".
                    Qty = UnityEngine.Random.Range(1, 4);
                    ItemName += " (" + Qty + ")";
                }

                // If the backpack refuses the item, the method returns with the object still
                // active and able to be picked up again.
                if (Globals.GUI_Backpack.AddToBackpack(Consts.CATEGORIES.PHYS_OBJECTS, ObjectType, Qty, false, 1) != Consts.ERROR_CODE.OK) { return; }

                Globals.SoundController.PlaySound(3);
                // Shows the item name as floating text at the body's position, with the quantity
                // added for sand.
                Globals.LevelController.ftGroup.StartFT(new Vector2(TheBody.transform.position.x, TheBody.transform.position.y), 4, ItemName);
                gameObject.SetActive(false);
                break;
        }
    }

    public void PhysObjectInit(Vector2 loadPos, int oType, List<Packet.PacketData> packetItems, float lifeTime, int from)
    {
        // A lifetime of exactly 0 makes the object permanent. Any other value starts the countdown
        // in Update.
        if (lifeTime == 0f)
        {
            dropped = false;
        }
        else
        {
            dropped = true;
            droppedActiveTime = 0f;
        }

        ObjectType = oType;
        PacketItems = packetItems;
        droppedFrom = from;
        guldBombSoundDealyStart = 0f;
        objectLifeTime = lifeTime;

        // The collider must be sized first because the edge checks below read its size.
        SetupObjectCollider();
        Vector2 pos = loadPos;
        if (oType != Consts.PHYS_OBJECT_TYPES.GULD_BOMB && oType != Consts.PHYS_OBJECT_TYPES.DRAKER_EGG)
        {
            // Every type except bombs and eggs is snapped vertically to the middle of its block
            // row, so a y of 7.8 becomes 7.5.
            pos = new Vector2(loadPos.x, (int)loadPos.y + 0.5f);

        }

        // Pulls the body right when its left edge crosses into the previous block. For a vase,
        // half-width is 0.355, so x 10.2 gives 9.845 (cell 9, not 10) and the new x is 10 + 0.355
        // + 0.01 = 10.365.
        if ((int)(loadPos.x - (TheBody.GetComponent<BoxCollider2D>().size.x / 2f)) != (int)loadPos.x)
        {
            pos = new Vector2((int)loadPos.x + (TheBody.GetComponent<BoxCollider2D>().size.x / 2f) + 0.01f, pos.y);
        }

        // Pulls the body left when its right edge crosses into the next block. For a vase, x 10.9
        // reaches 11.255, so x becomes 10 + 1 - 0.355 - 0.01 = 10.635. Both checks read loadPos.x,
        // so if both apply, this one wins.
        if ((int)(loadPos.x + (TheBody.GetComponent<BoxCollider2D>().size.x / 2f)) != (int)(loadPos.x))
        {
            pos = new Vector2((int)loadPos.x + 1 - (TheBody.GetComponent<BoxCollider2D>().size.x / 2f) - 0.01f, pos.y);
        }

        // A body that lands in a door cell moves one block left when snapping pushed it right and
        // the block to its left is not visible. Otherwise it moves one block right.
        if (Globals.Blocks.IsDoor((int)pos.x, (int)pos.y))
        {
            if (loadPos.x < pos.x && !Globals.Blocks.IsVisible((int)pos.x - 1, (int)pos.y))
            {
                pos = pos - new Vector2(1, 0);
            }
            else
            {
                pos = pos + new Vector2(1, 0);
            }
        }

        TheBody.transform.position = pos;

        if (SpriteInfo.HasSubType(Consts.CATEGORIES.PHYS_OBJECTS, ObjectType, Consts.PHYS_OBJECT_ANIM_TYPES.INITIAL))
        {
            TheBody.GetComponent<SpriteAnimator>().InitSwapSprite(Consts.CATEGORIES.PHYS_OBJECTS, ObjectType, Consts.PHYS_OBJECT_ANIM_TYPES.INITIAL, 0.05f);
        }

        float animSpeed = 0.1f;
        // Eggs animate twice as fast as the other types.
        if(ObjectType == Consts.PHYS_OBJECT_TYPES.DRAKER_EGG) { animSpeed = 0.05f; }
        TheBody.GetComponent<SpriteAnimator>().AnimationSet(Consts.CATEGORIES.PHYS_OBJECTS, ObjectType, Consts.PHYS_OBJECT_ANIM_TYPES.NORMAL, animSpeed);

        // SetupObject runs after the collider is final because it copies that collider onto the
        // pickup trigger.
        SetupObject();
        GetComponent<ColliderGen>().Reset(1);
        gameObject.SetActive(true);
        // Resetting the velocity history makes a reused grave run its settle logic again.
        prevVel = new Vector2(1f, 1f);
    }

    /// <summary>
    /// Removes the minimap marker first (graves only). It then plays subtype 2 once if that subtype
    /// exists, handing this GameObject to AninmationSetGODisable.
    /// </summary>
    public void KillObject()
    {
        RemoveFromMiniMap();

        if (SpriteInfo.HasSubType(Consts.CATEGORIES.PHYS_OBJECTS, ObjectType, 2))
        {
            TheBody.GetComponent<SpriteAnimator>().AnimationSet(Consts.CATEGORIES.PHYS_OBJECTS, ObjectType, 2, 0.05f, 0f, false);
            TheBody.GetComponent<SpriteAnimator>().AninmationSetGODisable(gameObject);
        }
        else
        {
            // Bombs and eggs stay active here because their effects below must keep running. A
            // bomb is deactivated later by ParticleSystemStopped.
            if(ObjectType != Consts.PHYS_OBJECT_TYPES.GULD_BOMB && ObjectType != Consts.PHYS_OBJECT_TYPES.DRAKER_EGG) { gameObject.SetActive(false); }
        }

        if(ObjectType == Consts.PHYS_OBJECT_TYPES.GULD_BOMB)
        {
            // Damages the player only when the player is within 2.5 units on the player layer.
            if (Physics2D.OverlapCircleNonAlloc(TheBody.transform.position, 2.5f, _collidersHit, Consts.LAYERS.MASKS.THE_PLAYER) != 0)
            {
                float dist = Vector2.Distance(TheBody.transform.position, Globals.PlayerController.PlayerInfo.TheBody.transform.position);
                float pct = 1f;
                // Full damage applies up to 0.5 units, then falls linearly to zero at 2.5. For
                // example, 1.5 units gives 1 - 1/2 = 0.5 of the damage.
                if(dist > 0.5f) { pct = Mathf.Clamp01(1f - (dist - 0.5f) / 2f); }

                if (pct != 0)
                {
                    Globals.PlayerController.PlayerInfo.PlayerReduceHealth(Globals.DataStoreEnemy.GetEnemyData(20).DamageAmtProjectile * pct);
                    Globals.PlayerController.PlayerInfo.KnockBackStart(TheBody.transform.position.x, TheBody.transform.position.y, 8f);
                }
            }

            // Hides the body and shows the explosion at its position. ParticleSystemStopped undoes
            // both afterwards.
            ParticleExplode.transform.position = TheBody.transform.position;
            TheBody.SetActive(false);
            ParticleExplode.SetActive(true);
            Globals.SoundController.PlaySound(140);
        }

        // An egg plays subtype 4 once and launches its projectile from the body's position.
        if (ObjectType == Consts.PHYS_OBJECT_TYPES.DRAKER_EGG)
        {
            dropped = false;
            TheBody.GetComponent<SpriteAnimator>().AnimationSet(Consts.CATEGORIES.PHYS_OBJECTS, ObjectType, 4, 0.05f, 0f, false);
            DrakerEggExplode.StartDrakerEggProjectile(TheBody.transform.position);
        }

        // Clearing dropped stops Update from calling KillObject again on every later frame.
        dropped = false;
        return;
    }

    /// <summary>
    /// Ends a bomb's explosion by hiding the particles and re-enabling the body. It then
    /// deactivates the whole object so it is ready for reuse.
    /// </summary>
    public void ParticleSystemStopped()
    {
        if(ObjectType == Consts.PHYS_OBJECT_TYPES.GULD_BOMB) { ParticleExplode.SetActive(false); }
        TheBody.SetActive(true);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// MergeCloseGraves passes false when the absorbed grave shares the survivor's cell, which
    /// keeps the survivor's marker on the map.
    /// </summary>
    public void KillObjectNoAnim(bool removeMiniMap)
    {
        if (removeMiniMap) { RemoveFromMiniMap(); }
        dropped = false;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Only graves have minimap state. The marker is identified by sibling index, the same key that
    /// FlashGrave and MoveFlashingGrave use.
    /// </summary>
    void RemoveFromMiniMap()
    {
        if (ObjectType == Consts.PHYS_OBJECT_TYPES.GRAVE)
        {
            Globals.Blocks.SetSeen(MiniMapPos.X, MiniMapPos.Y, true, true);
            Globals.GUI_Hud.MiniMap.StopFlashingGrave(transform.GetSiblingIndex());
        }
    }

    #region Object Setup
    /// <summary>
    /// Types not listed here keep whatever collider an earlier use of this instance left behind.
    /// </summary>
    void SetupObjectCollider()
    {
        switch (ObjectType)
        {
            case Consts.PHYS_OBJECT_TYPES.VASE1:
                TheBody.GetComponent<BoxCollider2D>().offset = new Vector2(0f, -0.39f);
                TheBody.GetComponent<BoxCollider2D>().size = new Vector2(0.71f, 0.22f);
                break;
            case Consts.PHYS_OBJECT_TYPES.WEB_O:
                TheBody.GetComponent<BoxCollider2D>().offset = new Vector2(0f, 0f);
                TheBody.GetComponent<BoxCollider2D>().size = new Vector2(0.17f, 0.17f);
                break;
            case Consts.PHYS_OBJECT_TYPES.WEB_X:
                TheBody.GetComponent<BoxCollider2D>().offset = new Vector2(0f, 0f);
                TheBody.GetComponent<BoxCollider2D>().size = new Vector2(0.17f, 0.17f);
                break;
            case Consts.PHYS_OBJECT_TYPES.GRAVE:
                TheBody.GetComponent<BoxCollider2D>().offset = new Vector2(0f, -0.16f);
                TheBody.GetComponent<BoxCollider2D>().size = new Vector2(0.75f, 0.65f);
                break;
            case Consts.PHYS_OBJECT_TYPES.SAND:
                TheBody.GetComponent<BoxCollider2D>().offset = new Vector2(0f, 0f);
                TheBody.GetComponent<BoxCollider2D>().size = new Vector2(0.17f, 0.17f);
                break;
            case Consts.PHYS_OBJECT_TYPES.GULD_BOMB:
                TheBody.GetComponent<BoxCollider2D>().offset = new Vector2(0f, 0f);
                TheBody.GetComponent<BoxCollider2D>().size = new Vector2(0.25f, 0.25f);
                break;
            case Consts.PHYS_OBJECT_TYPES.DRAKER_EGG:
                TheBody.GetComponent<BoxCollider2D>().offset = new Vector2(0f, 0f);
                TheBody.GetComponent<BoxCollider2D>().size = new Vector2(0.24f, 0.3f);
                break;
        }
    }

    /// <summary>
    /// Most types make the pickup trigger match the body collider, so touching the body picks the
    /// object up. Sorting order comes from sibling index, so with index 4 the order is 8 for a vase
    /// and 12 for webs, sand, bombs and eggs.
    /// </summary>
    void SetupObject()
    {
        switch(ObjectType)
        {
            case Consts.PHYS_OBJECT_TYPES.VASE1:
                PickupTrigger.SetActive(true);
                TheLight.enabled = false;
                InteractObject.gameObject.SetActive(false);

                PickupTrigger.GetComponent<BoxCollider2D>().offset = TheBody.GetComponent<BoxCollider2D>().offset;
                PickupTrigger.GetComponent<BoxCollider2D>().size = TheBody.GetComponent<BoxCollider2D>().size;

                TheBody.GetComponent<MeshRenderer>().sortingOrder = transform.GetSiblingIndex() * 2;
                break;
            case Consts.PHYS_OBJECT_TYPES.WEB_O:
                PickupTrigger.SetActive(true);
                TheLight.enabled = false;
                InteractObject.gameObject.SetActive(false);

                PickupTrigger.GetComponent<BoxCollider2D>().offset = TheBody.GetComponent<BoxCollider2D>().offset;
                PickupTrigger.GetComponent<BoxCollider2D>().size = TheBody.GetComponent<BoxCollider2D>().size;

                TheBody.GetComponent<MeshRenderer>().sortingOrder = transform.GetSiblingIndex() * 3;
                break;
            case Consts.PHYS_OBJECT_TYPES.WEB_X:
                PickupTrigger.SetActive(true);
                TheLight.enabled = false;
                InteractObject.gameObject.SetActive(false);

                PickupTrigger.GetComponent<BoxCollider2D>().offset = TheBody.GetComponent<BoxCollider2D>().offset;
                PickupTrigger.GetComponent<BoxCollider2D>().size = TheBody.GetComponent<BoxCollider2D>().size;

                TheBody.GetComponent<MeshRenderer>().sortingOrder = transform.GetSiblingIndex() * 3;
                break;
            // Graves use the interactable, not the pickup trigger, and are lit.
            case Consts.PHYS_OBJECT_TYPES.GRAVE:
                PickupTrigger.SetActive(false);
                TheLight.enabled = true;
                TheLight.transform.localPosition = new Vector3(0f, -0.07f, -0.5f);

                InteractObject.gameObject.SetActive(true);

                TheBody.GetComponent<MeshRenderer>().sortingOrder = transform.GetSiblingIndex();
                InteractObject.AnimationSpeed = 0.15f;
                InteractObject.InteractableType = 3;

                prevVel = new Vector2(1f, 1f);

                List<Sprite> spritesToUse = new List<Sprite>();
                // Keeps only the sprites whose third underscore-separated name field parses to
                // ACTIVATING. Convert.ToInt16 throws if a name has fewer than three fields or a
                // non-numeric third field.
                for(int i = 0; i < Globals.PhysObjectController.TheSprites.Length; i++)
                {
                    if(Convert.ToInt16(Globals.PhysObjectController.TheSprites[i].name.Split('_')[2]) == Consts.PHYS_OBJECT_ANIM_TYPES.ACTIVATING)
                    {
                        spritesToUse.Add(Globals.PhysObjectController.TheSprites[i]);
                    }
                }
                InteractObject.TheFrames = spritesToUse.ToArray();

                // The previous particle instance is destroyed so reuse never stacks two of them.
                if (TheParticles != null) { Destroy(TheParticles); }
                TheParticles = Instantiate(Resources.Load("Prefabs/Particles/Particle_Grave") as GameObject, TheBody.transform);
                TheParticles.transform.localPosition = new Vector3(0f, -0.059f, 0f);
                foreach (ParticleSystem pSys in TheParticles.GetComponent<GraveParticles>().ParticlesThatNeedSortOrders)
                {
                    // Particles draw one sorting order above the grave body.
                    pSys.GetComponent<ParticleSystemRenderer>().sortingOrder = TheBody.GetComponent<MeshRenderer>().sortingOrder + 1;
                }

                // Records the grave's cell and starts its flashing marker. RemoveFromMiniMap and
                // Update rely on this value.
                MiniMapPos = (IntVector2)TheBody.transform.position;
                Globals.GUI_Hud.MiniMap.UpdateSprite(MiniMapPos.X, MiniMapPos.Y, Globals.PhysObjectController.MiniMapGraveColorIdx);
                Globals.GUI_Hud.MiniMap.FlashGrave(transform.GetSiblingIndex(), MiniMapPos.X, MiniMapPos.Y);
                break;
            case Consts.PHYS_OBJECT_TYPES.SAND:
                PickupTrigger.SetActive(true);
                TheLight.enabled = false;
                InteractObject.gameObject.SetActive(false);

                PickupTrigger.GetComponent<BoxCollider2D>().offset = TheBody.GetComponent<BoxCollider2D>().offset;
                PickupTrigger.GetComponent<BoxCollider2D>().size = TheBody.GetComponent<BoxCollider2D>().size;

                TheBody.GetComponent<MeshRenderer>().sortingOrder = transform.GetSiblingIndex() * 3;
                break;
            case Consts.PHYS_OBJECT_TYPES.GULD_BOMB:
                PickupTrigger.SetActive(true);
                TheLight.enabled = false;
                InteractObject.gameObject.SetActive(false);

                PickupTrigger.GetComponent<BoxCollider2D>().offset = TheBody.GetComponent<BoxCollider2D>().offset;
                PickupTrigger.GetComponent<BoxCollider2D>().size = TheBody.GetComponent<BoxCollider2D>().size;

                TheBody.GetComponent<MeshRenderer>().sortingOrder = transform.GetSiblingIndex() * 3;
                break;
            case Consts.PHYS_OBJECT_TYPES.DRAKER_EGG:
                // The egg's trigger stays off, but it is still sized to match the body.
                PickupTrigger.SetActive(false);
                TheLight.enabled = false;
                InteractObject.gameObject.SetActive(false);

                PickupTrigger.GetComponent<BoxCollider2D>().offset = TheBody.GetComponent<BoxCollider2D>().offset;
                PickupTrigger.GetComponent<BoxCollider2D>().size = TheBody.GetComponent<BoxCollider2D>().size;

                TheBody.GetComponent<MeshRenderer>().sortingOrder = transform.GetSiblingIndex() * 3;
                break;
        }
    }

    /// <summary>
    /// Hides the grave particles without destroying them, so SetupObject or MoveObject can show
    /// them again.
    /// </summary>
    public void DisableParticles()
    {
        TheParticles.SetActive(false);
    }

    #endregion

    void Update()
    {
        if(dropped)
        {
            droppedActiveTime += Time.deltaTime;
            float timeleft = objectLifeTime - droppedActiveTime;
            if (timeleft < 0f)
            {
                KillObject();
            }
            else if (ObjectType == Consts.PHYS_OBJECT_TYPES.GULD_BOMB && Time.time - guldBombSoundDealyStart > 0.4f - ((3f - timeleft) / 10f))
            {
                Globals.SoundController.PlaySound(139);
                guldBombSoundDealyStart = Time.time;
            }
        }

        if (ObjectType == Consts.PHYS_OBJECT_TYPES.GRAVE)
        {
            // A grave counts as settled on the first frame its velocity is exactly zero after a
            // nonzero frame. That means this block runs once per landing, not every frame at rest.
            if(prevVel != new Vector2(0f, 0f) && TheBody.GetComponent<Rigidbody2D>().velocity == new Vector2(0f, 0f))
            {
                // Merging runs first, so the surviving grave is the one that may then be moved.
                MergeCloseGraves();

                int xo = (int)TheBody.transform.position.x;
                int yo = (int)TheBody.transform.position.y;
                if (Globals.Blocks.IsLiquid(xo, yo))
                {
                    Vector2 temp = Globals.GUI_Backpack.GetSpawnSpotOutsideLiquid(TheBody.transform.position);
                    // Moves the grave only when the liquid-free spot is on a different row.
                    if(((int)temp.y) != yo) { MoveObject(temp); }
                }

                // Graves settling inside fixed cell ranges in worlds 1 and 3 are relocated to
                // positions defined in Consts.
                if (Globals.DataStoreGeneral.CurrWorldID == 1 && xo >= 136 && xo <= 145 && yo >= 41 && yo <= 43)
                {
                    MoveObject(Consts.PHYS_OBJECT_TYPES.GRAVE_TARTARUS_BLOCKS_MOVE_POS);
                }

                if (Globals.DataStoreGeneral.CurrWorldID == 3 && xo >= 109 && xo <= 118 && yo >= 37 && yo <= 39)
                {
                    MoveObject(Consts.PHYS_OBJECT_TYPES.GRAVE_LELANTOS_BLOCKS_MOVE_POS);
                }
            }
            // Stored after the settle check, so the next frame compares against this frame's
            // velocity.
            prevVel = TheBody.GetComponent<Rigidbody2D>().velocity;

            // When the grave changes cell, it redraws the old cell and draws the marker in the new
            // one. It also moves the flashing entry that is keyed by sibling index.
            if (transform.hasChanged && (IntVector2)TheBody.transform.position != MiniMapPos)
            {
                Globals.Blocks.SetSeen(MiniMapPos.X, MiniMapPos.Y, true, false);
                MiniMapPos = (IntVector2)TheBody.transform.position;
                Globals.GUI_Hud.MiniMap.UpdateSprite(MiniMapPos.X, MiniMapPos.Y, Globals.PhysObjectController.MiniMapGraveColorIdx);
                Globals.GUI_Hud.MiniMap.MoveFlashingGrave(transform.GetSiblingIndex(), MiniMapPos.X, MiniMapPos.Y);
            }
        }
    }

    /// <summary>
    /// Moves the body in two stages. The activating animation plays forward once, then the body
    /// jumps to newPos and the animation plays reversed. Finally, looping normal animation,
    /// particles and interaction come back. Each stop callback is set before the SwapSprite it
    /// responds to.
    /// </summary>
    void MoveObject(Vector2 newPos)
    {
        InteractObject.gameObject.SetActive(false);
        int animType = -1;
        float animSpeed = 0f;
        if (ObjectType == Consts.PHYS_OBJECT_TYPES.GRAVE)
        {
            animType = Consts.PHYS_OBJECT_ANIM_TYPES.ACTIVATING;
            animSpeed = 0.1f;
            TheParticles.SetActive(false);
        }

        TheBody.GetComponent<SpriteAnimator>().SetStopCallBack(() => {
            TheBody.transform.position = newPos;
            // Replaces the outer callback before the reverse animation starts, so the jump happens
            // only once.
            TheBody.GetComponent<SpriteAnimator>().SetStopCallBack(() => {
                TheBody.GetComponent<SpriteAnimator>().Reverse(false);
                TheBody.GetComponent<SpriteAnimator>().SetLoop(true);
                TheBody.GetComponent<SpriteAnimator>().AnimationSet(Consts.CATEGORIES.PHYS_OBJECTS, ObjectType, Consts.PHYS_OBJECT_ANIM_TYPES.NORMAL, 0.1f);

                if (ObjectType == Consts.PHYS_OBJECT_TYPES.GRAVE) { TheParticles.SetActive(true); }
                InteractObject.gameObject.SetActive(true);
            });
            TheBody.GetComponent<SpriteAnimator>().Reverse(true);
            TheBody.GetComponent<SpriteAnimator>().SwapSprite(Consts.CATEGORIES.PHYS_OBJECTS, ObjectType, animType, animSpeed);
        });

        TheBody.GetComponent<SpriteAnimator>().SetLoop(false);
        TheBody.GetComponent<SpriteAnimator>().SwapSprite(Consts.CATEGORIES.PHYS_OBJECTS, ObjectType, animType, animSpeed);
    }

    public bool MergeCloseGraves()
    {
        bool foundCloseGrave = false;
        // Starting at the buffer length forces at least one query.
        int foundObjects = _collidersHit.Length;
        // A full buffer may have missed graves. Those merged in this pass are deactivated, so they
        // drop out of the next query, and the loop runs again. It stops once a query returns fewer
        // than 10 hits or a pass merges nothing.
        while(foundObjects == _collidersHit.Length)
        {
            foundObjects = Physics2D.OverlapCircleNonAlloc(TheBody.transform.position, 1f, _collidersHit, Consts.LAYERS.MASKS.PHYS_OBJECTS);
            bool mergedThisPass = false;
            for (int i = 0; i < foundObjects; i++)
            {
                // Expects each hit collider to sit on a direct child of a PhysObject.
                PhysObject po = _collidersHit[i].transform.parent.GetComponent<PhysObject>();
                // Sibling index identifies this object, so the grave's own collider is skipped.
                if (po.ObjectType == Consts.PHYS_OBJECT_TYPES.GRAVE && transform.GetSiblingIndex() != po.transform.GetSiblingIndex())
                {
                    // Items with the same ItemType and ItemID are summed, and new ones are
                    // appended. For example, (1,5,qty 2) merged with (1,5,qty 3) and (2,1,qty 1)
                    // gives (1,5,qty 5) and (2,1,qty 1). Appended entries are the other grave's
                    // PacketData objects themselves.
                    for (int p = 0; p < po.PacketItems.Count; p++)
                    {
                        bool found = false;
                        for (int pp = 0; pp < PacketItems.Count; pp++)
                        {
                            if (PacketItems[pp].ItemType == po.PacketItems[p].ItemType && PacketItems[pp].ItemID == po.PacketItems[p].ItemID)
                            {
                                PacketItems[pp].Qty += po.PacketItems[p].Qty;
                                found = true;
                                break;
                            }
                        }
                        if (!found)
                        {
                            PacketItems.Add(po.PacketItems[p]);
                        }
                    }

                    bool removeMiniMap = false;
                    // A grave in the same cell shares this grave's marker, so its removal must not
                    // clear it.
                    if(MiniMapPos != po.MiniMapPos) { removeMiniMap = true; }

                    po.KillObjectNoAnim(removeMiniMap);
                    foundCloseGrave = true;
                    mergedThisPass = true;
                }
            }
            if (!mergedThisPass) { break; }
        }
        return foundCloseGrave;
    }
}
