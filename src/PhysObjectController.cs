/*
 * Keeps a pool of PhysObject children under this transform, reusing inactive ones for spawns and
 * adding a new child when every one is busy. LoadData must run first: it loads the prefab,
 * registers a minimap color, builds 30 pooled objects and respawns saved objects with their packet
 * items, yielding a frame whenever more than 1/60 s has passed. SaveData writes active,
 * non-decaying objects that hold packet items back to two tables, linking packet rows to object
 * rows by a fresh sequential ID. Objects of type 3 are treated as graves by the counting methods,
 * by merging on spawn and by position lookup.
 */
using static Consts;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PhysObjectController : MonoBehaviour
{
    public Sprite[] TheSprites;
    public int MiniMapGraveColorIdx;

    /// <summary>
    /// Starting pool size, set in LoadData; SpawnObject can grow the pool past it.
    /// </summary>
    private int TotalPoolNum;
    /// <summary>
    /// Round-robin cursor into the children; starting at -1 makes the first search begin at child
    /// 0.
    /// </summary>
    private int LastUsedIdx;
    /// <summary>
    /// Prefab loaded in LoadData; CreatePoolObject instantiates it, so no pooling works before
    /// LoadData.
    /// </summary>
    private GameObject TheObject;

    private void Awake()
    {
        Globals.PhysObjectController = this;
    }

    // This needs to return true only if grave contains packet items.
    // We can't use timer on graves as they need to remain active.
    public bool IsAnyGraves()
    {
        bool areGraves = false;
        foreach (Transform child in transform)
        {
            if (child.gameObject.activeInHierarchy && child.GetComponent<PhysObject>().ObjectType == 3 && child.GetComponent<PhysObject>().PacketItems.Count > 0)
            {
                areGraves = true;
                break;
            }
        }

        return areGraves;
    }

    public int NumActGraves()
    {
        int actGraves = 0;
        foreach (Transform child in transform)
        {
            // Same filter as IsAnyGraves, so IsAnyGraves is true exactly when this count is above
            // zero.
            if (child.gameObject.activeInHierarchy && child.GetComponent<PhysObject>().ObjectType == 3 && child.GetComponent<PhysObject>().PacketItems.Count > 0)
            {
                actGraves++;
            }
        }

        return actGraves;
    }

    public IEnumerator LoadData()
    {
        // Preload

        TheObject = Resources.Load("Prefabs/PhysObject") as GameObject;
        MiniMapGraveColorIdx = Globals.GUI_Hud.MiniMap.AddColorBlock(MINI_MAP_COLORS.GRAVE);
        LastUsedIdx = -1;
        TotalPoolNum = 30;

        for (int l = 0; l < TotalPoolNum; l++)
        {
            CreatePoolObject();
            // The yield timestamp is shared with LevelController, so the 1/60 s budget spans all
            // loaders; it is reset after resuming so the budget counts from the new frame.
            if (Time.realtimeSinceStartup - Globals.LevelController.lastLoadYieldTime > 1.0f / 60)
            {
                yield return null;
                Globals.LevelController.lastLoadYieldTime = Time.realtimeSinceStartup;
            }
        }

        // Groups packet item rows by their (ObjectType, ObjectID) pair so each object row below
        // can pick up its own items; SaveData writes the same pair to both tables.
        Dictionary<KeyValuePair<int, int>, List<DataStoreDB.DataFields.GamePhysObjPackItemData>> DBPackItems = new Dictionary<KeyValuePair<int, int>, List<DataStoreDB.DataFields.GamePhysObjPackItemData>>();
        foreach (DataStoreDB.DataFields.GamePhysObjPackItemData pdata in Globals.DataStoreDB.ReadDataFile(DB_INFO.Tables.GamePhysObjPackItemData, null, Globals.DataStoreGeneral.CurrGameID, Globals.DataStoreGeneral.CurrWorldID))
        {
            KeyValuePair<int, int> KVP = new KeyValuePair<int, int>(pdata.ObjectType, pdata.ObjectID);
            if (!DBPackItems.ContainsKey(KVP))
            {
                DBPackItems.Add(KVP, new List<DataStoreDB.DataFields.GamePhysObjPackItemData>());
            }
            DBPackItems[KVP].Add(pdata);
        }

        if (Time.realtimeSinceStartup - Globals.LevelController.lastLoadYieldTime > 1.0f / 60)
        {
            yield return null;
            Globals.LevelController.lastLoadYieldTime = Time.realtimeSinceStartup;
        }

        foreach (DataStoreDB.DataFields.GamePhysObjData objdata in Globals.DataStoreDB.ReadDataFile(DB_INFO.Tables.GamePhysObjData, null, Globals.DataStoreGeneral.CurrGameID, Globals.DataStoreGeneral.CurrWorldID))
        {
            KeyValuePair<int, int> KVP = new KeyValuePair<int, int>(objdata.ObjectType, objdata.ObjectID);

            List<Packet.PacketData> PacketItems = new List<Packet.PacketData>();

            // The ContainsKey test in the loop condition leaves PacketItems empty for objects with
            // no saved items instead of failing on the lookup.
            for (int i = 0; DBPackItems.ContainsKey(KVP) && i < DBPackItems[KVP].Count; i++)
            {
                PacketItems.Add(new Packet.PacketData { ItemType = DBPackItems[KVP][i].PacketItemType, ItemID = DBPackItems[KVP][i].PacketItemID, Qty = DBPackItems[KVP][i].PacketItemQty });
            }

            // Respawned with lifetime 0, not hidden, and droppedFrom 2.
            SpawnObject(new Vector2(objdata.PosX, objdata.PosY), objdata.ObjectType, PacketItems, 0, false, 2);
            if (Time.realtimeSinceStartup - Globals.LevelController.lastLoadYieldTime > 1.0f / 60)
            {
                yield return null;
                Globals.LevelController.lastLoadYieldTime = Time.realtimeSinceStartup;
            }
        }
    }

    private void CreatePoolObject()
    {
        GameObject newObj = Instantiate(TheObject, transform);
        newObj.SetActive(false);
        // Set after instantiation, so the nth child gets sorting order n (the first gets 1) and
        // later pooled objects draw above earlier ones.
        newObj.GetComponent<PhysObject>().TheBody.GetComponent<MeshRenderer>().sortingOrder = transform.childCount;

        // Counts every pooled object in slot 6 of the player's helper icon totals, including those
        // SpawnObject adds on demand.
        Globals.PlayerController.helperIconTotalItems[6]++;
        if (Globals.DataStoreGeneral.CurrWorldID == 3)
        {
            // Only in world ID 3 does each pooled object get its egg projectile set up.
            newObj.GetComponent<PhysObject>().DrakerEggExplode.DrakerEggProjectileInit();
        }
    }

    public void SaveData()
    {
        // IDs are renumbered from 0 on every save and count only written objects, so IDs read in
        // LoadData are not kept; both tables share the ID.
        int NewObjID = 0;
        // Both tables are opened before the loop and closed after it, with all writes in between.
        Globals.DataStoreDB.TableWriteInit(DB_INFO.Tables.GamePhysObjData, Globals.DataStoreGeneral.CurrGameID, Globals.DataStoreGeneral.CurrWorldID);
        Globals.DataStoreDB.TableWriteInit(DB_INFO.Tables.GamePhysObjPackItemData, Globals.DataStoreGeneral.CurrGameID, Globals.DataStoreGeneral.CurrWorldID);
        foreach (Transform child in transform)
        {
            // Objects with no packet items are skipped too, so an emptied grave is not saved. The
            // decay check looks up item category 17 by the object's type.
            if (child.gameObject.activeInHierarchy && Globals.DataStoreInventory.GetItem(17, child.GetComponent<PhysObject>().ObjectType).DroppedLifeTime == 0 && child.GetComponent<PhysObject>().PacketItems.Count > 0) // So we don't save drops that decay
            {
                Globals.DataStoreDB.TableWriteData(DB_INFO.Tables.GamePhysObjData, new DataStoreDB.DataFields.GamePhysObjData
                {
                    ObjectType = child.GetComponent<PhysObject>().ObjectType,
                    ObjectID = NewObjID,
                    PosX = child.GetComponent<PhysObject>().TheBody.transform.position.x,
                    PosY = child.GetComponent<PhysObject>().TheBody.transform.position.y,
                });
                // Packet items are written only when that item's PhysObjectType is 22; other saved
                // objects reload with an empty list.
                if (Globals.DataStoreInventory.GetItem(17, child.GetComponent<PhysObject>().ObjectType).PhysObjectType == 22)
                {
                    for (int i = 0; i < child.GetComponent<PhysObject>().PacketItems.Count; ++i)
                    {
                        Globals.DataStoreDB.TableWriteData(DB_INFO.Tables.GamePhysObjPackItemData, new DataStoreDB.DataFields.GamePhysObjPackItemData
                        {
                            ObjectType = child.GetComponent<PhysObject>().ObjectType,
                            ObjectID = NewObjID,
                            PacketItemType = child.GetComponent<PhysObject>().PacketItems[i].ItemType,
                            PacketItemID = child.GetComponent<PhysObject>().PacketItems[i].ItemID,
                            PacketItemQty = child.GetComponent<PhysObject>().PacketItems[i].Qty
                        });
                    }
                }
                // Incremented only for written objects, so IDs stay contiguous: three saved
                // objects get 0, 1 and 2.
                ++NewObjID;
            }
        }
        Globals.DataStoreDB.TableWriteClose(DB_INFO.Tables.GamePhysObjData);
        Globals.DataStoreDB.TableWriteClose(DB_INFO.Tables.GamePhysObjPackItemData);
    }

    public void SpawnObject(Vector2 spawnPos, int objectType, List<Packet.PacketData> packetItems, float lifeTime, bool hideIt, int droppedFrom = 0)
    {
        bool hasUnused = false;
        // Starts just after the last used slot and wraps, testing each child at most once; with 30
        // children and LastUsedIdx 29 the first check is child 0.
        for (int i = 0; i < transform.childCount; ++i)
        {
            LastUsedIdx++;
            if (LastUsedIdx >= transform.childCount) LastUsedIdx = 0;
            if (!transform.GetChild(LastUsedIdx).gameObject.activeInHierarchy)
            {
                hasUnused = true;
                break;
            }
        }

        // If all used, create one more and use that
        if (!hasUnused)
        {
            CreatePoolObject();
            // The new child is appended last, so its index is childCount - 1.
            LastUsedIdx = transform.childCount - 1;
        }

        transform.GetChild(LastUsedIdx).GetComponent<PhysObject>().PhysObjectInit(spawnPos, objectType, packetItems, lifeTime, droppedFrom);

        bool merged = false;
        if (objectType == 3)
        {
            // Only graves try to merge. Hiding applies only when MergeCloseGraves returns false,
            // turning off mesh, particles and light while the grave stays active.
            merged = transform.GetChild(LastUsedIdx).GetComponent<PhysObject>().MergeCloseGraves();
            if (hideIt && !merged)
            {
                transform.GetChild(LastUsedIdx).GetComponent<PhysObject>().TheBody.GetComponent<MeshRenderer>().enabled = false;
                transform.GetChild(LastUsedIdx).GetComponent<PhysObject>().DisableParticles();
                transform.GetChild(LastUsedIdx).GetComponent<PhysObject>().TheLight.enabled = false;
            }
        }
    }

    /// <summary>
    /// The result is the chosen block's center, e.g. block (4, 7) yields (4.5, 7.5).
    /// </summary>
    public Vector2 GetNewGravePos(Vector2 currPos)
    {
        // Climb down to ledge
        Vector2Int startPos = Globals.Blocks.GetNearestEmptyBlock((int)currPos.x, (int)currPos.y);
        // Two passes: each walks down while blocks stay empty, ignoring fixtures, and stops on the
        // last empty block above the first solid one or at y 0. Between passes the position is
        // snapped again to the nearest empty block.
        for (int i = 0; i < 2; ++i)
        {
            for (int y = startPos.y; y >= 0; --y)
            {
                if (!Globals.Blocks.IsEmptyIgnoreFixtures(startPos.x, y)) break; // Get at least 1 space above ground
                startPos.y = y;
            }
            if (i == 0) startPos = Globals.Blocks.GetNearestEmptyBlock(startPos.x, startPos.y);
        }
        // Return block center
        return (Vector2)startPos + new Vector2(.5f, .5f);
    }

    public Vector2 GetGravePos(int obj)
    {
        // Find grave directly via object index.
        Vector2 gravePos = Vector2.zero;
        // obj must be a valid child index, as GetChild is called with it directly; Vector2.zero is
        // returned when that child is inactive or not a grave.
        if (transform.GetChild(obj).gameObject.activeInHierarchy && transform.GetChild(obj).GetComponent<PhysObject>().ObjectType == 3)
        {
            gravePos = (Vector2)transform.GetChild(obj).GetComponent<PhysObject>().TheBody.transform.position;
        }
        return gravePos;
    }
}
