/*
 * Holds packet items in a grave fixture. AddItems appends items, and ActivateObject pauses the
 * game and opens the packet panel with them. The panel is given DeActivateObject as the callback
 * that hides the grave's light, sets animation 1 and turns off its trigger and particles. SaveData
 * writes one packet item row per item in the list.
 */
using System.Collections.Generic;
using UnityEngine;
using static DataStoreDB;
using static DataStoreDB.DataFields;
using static Utils.Trace;


public class FixtureUnknownGrave : MonoBehaviour
{
    public FixtureController theController;
    public GameObject        Trigger;
    public GameObject        Lights;
    public GameObject        Particles;
    public SpriteAnimator	_anim;

    private List<Packet.PacketData> PacketItems = new List<Packet.PacketData>();

    void Start()
    {

        _anim.AnimationSetFixture();
        _anim.AnimationSet((int)Consts.DB_INFO.Tables.BlocksFixtureInfo, theController.FixtureType, 0, 0.05f, 0f, true, false, false, 0);

    }
    /// <summary>
    /// Unlike the puzzle chest, the light is hidden in every world, world 0 included.
    /// </summary>
    public void DeActivateObject()
    {
        // Turn Light Off
        Lights.SetActive(false);
        //go DownLess

        _anim.AnimationSet((int)Consts.DB_INFO.Tables.BlocksFixtureInfo, theController.FixtureType, 1, 0.05f, 0f, true, false, false, 0);
        Trigger.SetActive(false);
        Particles.GetComponent<ParticleSystem>().Stop(true, ParticleSystemStopBehavior.StopEmitting);
    }

    public void ActivateObject()
    {
        Globals.LevelController.PauseGame(true, false);
        // The grave passes its own list and fixture ID, with DeActivateObject to run when the
        // panel is done.
        Globals.GUIController._Packet.GetComponent<Packet>().SetData(Packet.PACKET_UNKNGRAVE, PacketItems, DeActivateObject, theController.FixtureID);
        Globals.GUIController.DisplayPanel("PACKET");

	}

    public void AddItems(List<GamePacketItemData> packetItems)
    {
        for (int i = 0; i < packetItems.Count; i++)
			PacketItems.Add(new Packet.PacketData { ItemType = packetItems[i].PacketItemType, ItemID = packetItems[i].PacketItemID, Qty = packetItems[i].PacketItemQty });
	}

    public void SaveData()
    {
        // Nothing is written for an empty list, and no state row is kept for the grave.
        for (int i = 0; i < PacketItems.Count; i++)
            Globals.DataStoreDB.TableWriteData(Consts.DB_INFO.Tables.GamePacketItemData, new GamePacketItemData { FixtureType = theController.FixtureType, FixtureID = theController.FixtureID, PacketItemType = PacketItems[i].ItemType, PacketItemID = PacketItems[i].ItemID, PacketItemQty = PacketItems[i].Qty });
    }

}
