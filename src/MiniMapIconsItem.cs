using UnityEngine;
using UnityEngine.UI;

// An item of the mini-map's item scanner list: its check box shows the item's icons on the mini-map
public class MiniMapIconsItem : MonoBehaviour
{
    public Toggle TheChkBox;

    public GameObject TheIcon;

    public GameObject TheTitle;

    public int ItemType;

    public int ItemID;
}
