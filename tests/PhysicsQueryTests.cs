// The 2D physics queries the game reads back: a grave dropped where another lies finds it by its collider and takes its loot.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PhysicsQueryTests
{
    // Two graves dropped on one spot in Metis (as the backpack drops its overflow) merge: one stays, holding both packets' items.
    [Fact]
    public void GraveDroppedOnAnotherMergesTheirLoot()
    {
        using (TestGame game = new TestGame().EnterWorld(2, true))
        {
            Vector2 spot = Globals.PlayerController.transform.position;
            int grave = Consts.PHYS_OBJECT_TYPES.GRAVE;
            Globals.PhysObjectController.SpawnObject(spot, grave, new List<Packet.PacketData> { new Packet.PacketData { ItemType = 1, ItemID = 2, Qty = 3 } }, 0, false);
            Globals.PhysObjectController.SpawnObject(spot, grave, new List<Packet.PacketData> { new Packet.PacketData { ItemType = 1, ItemID = 2, Qty = 4 }, new Packet.PacketData { ItemType = 1, ItemID = 5, Qty = 1 } }, 0, false);
            PhysObject[] graves = Globals.PhysObjectController.GetComponentsInChildren<PhysObject>().Where(p => p.ObjectType == grave).ToArray();
            Assert.Single(graves);
            Assert.Equal(new[] { "2x7", "5x1" }, graves[0].PacketItems.Select(i => i.ItemID + "x" + i.Qty).OrderBy(s => s));
        }
    }
}
