/*
 * Controls a chest that appears once a puzzle is complete and hands its packet items to the packet
 * panel. SetVisible restores it from saved items and state, SpawnChest makes it appear with a
 * spawn effect, and AddItems fills it. State 3 keeps it behind a frozen shield with the trigger
 * off, until RemoveFrozenShield plays the break animation and sets state 1. ActivateObject pauses
 * the game and opens the panel, giving it DeActivateObject as the callback that switches the chest
 * to its empty look.
 */
using System.Collections.Generic;
using UnityEngine;
using static DataStoreDB;
using static DataStoreDB.DataFields;
using static Utils.Trace;


public class FixturePuzzleChest : MonoBehaviour
{
    public FixtureController theController;
    public GameObject        Trigger;
    public GameObject        Lights;
    public GameObject        Particles;
    public GameObject        ParticlesCreate;
    public GameObject        ParticlesIceBreak;
    public SpriteAnimator	_anim;


    public GameObject       _frozenAnim;

    /// <summary>
    /// Items still in the chest; this same list is passed to the packet panel.
    /// </summary>
    private List<Packet.PacketData> PacketItems = new List<Packet.PacketData>();
    private int puzzleChestState;

    /// <summary>
    /// Items are appended to any the list already holds.
    /// </summary>
    public void SetVisible(List<GamePacketItemData> packetItems, int state)
    {
        gameObject.SetActive(true);
        puzzleChestState = state;

        // convert data
        for (int i = 0; i < packetItems.Count; i++)
            PacketItems.Add(new Packet.PacketData { ItemType = packetItems[i].PacketItemType, ItemID = packetItems[i].PacketItemID, Qty = packetItems[i].PacketItemQty });

        _anim.AnimationSetFixture();
        //long go DownUp if there are packet items, but Short Less if not
        if (PacketItems.Count == 0)
        {
            // An empty chest goes straight to its empty look. Otherwise animation 2, the particles
            // and the lights run, and the minimap flashes the chest.
            DeActivateObject();
        }
        else
        {
            _anim.AnimationSet((int)Consts.DB_INFO.Tables.BlocksFixtureInfo, theController.FixtureType, 2, 0.1f, 0f, true, false, false, 0);
            Particles.SetActive(true);
            Lights.SetActive(true);
            Globals.GUI_Hud.MiniMap.FlashChest(theController.FixtureID, (int)transform.position.x, (int)transform.position.y, false);
        }

        // Done whether or not the chest is empty, together with marking the puzzle complete.
        Globals.Blocks.UpdateMiniMapPuzzleChest(theController.FixtureID, (int)transform.position.x, (int)transform.position.y);
        Globals.PhysBlockController.SetPuzzleComplete(theController.FixtureID);

        if (state == 3)
        {
            _frozenAnim.SetActive(true);
            Trigger.SetActive(false);
        }
        else
        {
            // Outside terrator levels, a non-frozen chest leaves its shield and trigger as they
            // are.
            if (Globals.DataStoreGeneral.IsTerratorLevel)
            {
                _frozenAnim.SetActive(false);
                Trigger.SetActive(true);
            }
        }

    }

    public void RemoveFrozenShield()
    {
        Globals.SoundController.PlaySound(Consts.SoundFile.SND_ICEBERG);
        Globals.DataStoreGeneral.FinalChestAvailable = true;
        ParticlesIceBreak.SetActive(true);
        // The trigger is enabled only when the break animation finishes, and state 1 is what
        // SaveData then stores.
        _frozenAnim.GetComponent<SpriteAnimatorSimple>().PlayOnce(() =>
        {
            puzzleChestState = 1;
            Trigger.SetActive(true);
        });
    }

    public bool HasItemsIn()
    {
        return (PacketItems.Count > 0);
    }

    /// <summary>
    /// Stops at the first token item; returns false for an empty chest.
    /// </summary>
    public bool HasTokenIn()
    {
        bool tokenExists = false;
        for (int i = 0; i < PacketItems.Count; i++)
        {
            if (PacketItems[i].ItemType == Packet.PACKET_ITEM_TOKEN)
            {
                tokenExists = true;
                break;
            }
        }

        return tokenExists;
    }

    public void SpawnChest(int state)
    {
        _anim.AnimationSetFixture();
        // The swap sprite comes from animation 1, and then animation 2 is set as in SetVisible.
        _anim.InitSwapSprite((int)Consts.DB_INFO.Tables.BlocksFixtureInfo, theController.FixtureType, 1, 0.1f);
        _anim.AnimationSet((int)Consts.DB_INFO.Tables.BlocksFixtureInfo, theController.FixtureType, 2, 0.1f, 0f, true, false, false, 0);
        Particles.SetActive(true);
        ParticlesCreate.SetActive(true);
        Lights.SetActive(true);
        puzzleChestState = state;
        gameObject.SetActive(true);
        Globals.SoundController.PlaySound(Consts.SoundFile.SND_CHEST_SPAWN);

        Globals.PhysBlockController.SetPuzzleComplete(theController.FixtureID);

        // Unlike SetVisible, a non-frozen spawn never touches the shield or trigger.
        if (state == 3)
        {
            _frozenAnim.SetActive(true);
            Trigger.SetActive(false);
        }
    }

    /// <summary>
    /// Switches the chest to its empty look. In world 0 the light dims to 0.5 instead of being
    /// hidden, animation 4 is set, and the trigger and particle emission stop so the chest can't be
    /// opened again.
    /// </summary>
    void DeActivateObject()
    {
        // Turn Light Off
        if (Globals.DataStoreGeneral.CurrWorldID == 0)
            Lights.GetComponent<Light>().intensity = 0.5f;
        else
            Lights.SetActive(false);

        //go DownLess
        _anim.AnimationSet((int)Consts.DB_INFO.Tables.BlocksFixtureInfo, theController.FixtureType, 4, 0.1f, 0f, true, false, false, 0);
        Trigger.SetActive(false);
        Particles.GetComponent<ParticleSystem>().Stop(true, ParticleSystemStopBehavior.StopEmitting);
    }

    public void ActivateObject()
    {
        Globals.LevelController.PauseGame(true, false);
        // The panel receives DeActivateObject as its callback and the fixture ID to identify the
        // chest.
        Globals.GUIController._Packet.GetComponent<Packet>().SetData(Packet.PACKET_PUZZLECHEST, PacketItems, DeActivateObject, theController.FixtureID);
        Globals.GUIController.DisplayPanel("PACKET");

    }

    public void AddItems(List<GamePacketItemData> packetItems)
    {
        for (int i = 0; i < packetItems.Count; i++)
            PacketItems.Add(new Packet.PacketData { ItemType = packetItems[i].PacketItemType, ItemID = packetItems[i].PacketItemID, Qty = packetItems[i].PacketItemQty });
    }

    public void SaveData()
    {
        // Writes one chest row with the state, then one packet item row per item; an empty chest
        // writes only the state row.
        Globals.DataStoreDB.TableWriteData(Consts.DB_INFO.Tables.GamePuzzleChestData, new GamePuzzleChestData{ChestID = theController.FixtureID, ChestState = puzzleChestState});

        for (int i = 0; i < PacketItems.Count; i++)
            Globals.DataStoreDB.TableWriteData(Consts.DB_INFO.Tables.GamePacketItemData, new GamePacketItemData { FixtureType = theController.FixtureType, FixtureID = theController.FixtureID, PacketItemType = PacketItems[i].ItemType, PacketItemID = PacketItems[i].ItemID, PacketItemQty = PacketItems[i].Qty});
    }

}
