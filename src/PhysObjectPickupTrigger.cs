/*
 * Any 2D collider entering this trigger calls PickupItem on TheObject.
 */
using UnityEngine;

public class PhysObjectPickupTrigger : MonoBehaviour
{
    public PhysObject TheObject;

    private void OnTriggerEnter2D()
    {
        TheObject.PickupItem();
    }
}
