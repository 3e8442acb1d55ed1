using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine;

public partial class DataStoreInventory : MonoBehaviour
{
    static private int DefAccessLevel = 99;
    static private int DefCrackLevel = 99;

    [SerializeField] private List<InventoryTypes> Inventory;    //List of all things unlocked by the player and stored here.
    private int nextIconSprite = 0;

    static private bool isDirty = false;
    static public bool IsDirty {get { return isDirty; }}

    private void Awake() {
        Globals.DataStoreInventory = this;
    }
}
