/*
 * Whenever any 2D collision begins on this object, reports block number blockToUse to the assigned
 * BlockController.
 */
using UnityEngine;

public class PhysBlockStop : MonoBehaviour
{
    public PhysBlockController BlockController;
    public int blockToUse;

    void OnCollisionEnter2D(Collision2D collision)
    {
        BlockController.BlockStopped(blockToUse);
    }
}
