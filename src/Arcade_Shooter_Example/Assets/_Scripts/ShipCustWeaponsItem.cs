/*
 * Holds one scroller item's lock and materials icons, which ShipCustWeapons toggles.
 */
using UnityEngine;

public class ShipCustWeaponsItem : MonoBehaviour
{
    public GameObject LockIcon;
    public GameObject GotAllMaterialsIcon;
}
