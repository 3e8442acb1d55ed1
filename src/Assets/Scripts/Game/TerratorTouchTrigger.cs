/*
 * Forwards every 2D trigger-stay contact on this collider to the handler on TheSegment.
 */
using UnityEngine;

public class TerratorTouchTrigger : MonoBehaviour
{
    public TerratorSegment TheSegment;

    private void OnTriggerStay2D(Collider2D collision)
    {
        TheSegment.TerratorTouchOnTriggerStay2D(collision);
    }
}
