/*
 * Relays this object's renderer visibility changes to the linked spawner, which counts visible
 * points.
 */
using UnityEngine;

public class JaxerSpawnerVisible : MonoBehaviour
{
    public JaxerSpawner theSpawner;

    void OnBecameVisible()
    {
        theSpawner.PointBecameVisible();
    }

    void OnBecameInvisible()
    {
        theSpawner.PointBecameInvisible();
    }

}
