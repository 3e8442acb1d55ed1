/*
 * Stores which way a physics block moves and whether it was pushed, set by SetType or
 * MagnetizeBlock; CanBlockCrush reads both. ShakeBlock jiggles the block in place for shakeTime
 * seconds and then puts it back.
 */
using System.Collections;
using UnityEngine;

public class PhysBlock : MonoBehaviour
{
    public int BlockToUse;

    [Header("Seconds a block shakes when it can't move")]
    public float shakeTime = 0.3f;
    public float shakeAmount = 0.05f;

    private Utils.IntVector2 moveDir;
    private bool push;
    private bool shaking;

    public void SetType(Utils.IntVector2 dir, bool pushed, int physID)
    {
        moveDir = dir;
        push = pushed;
    }

    public void MagnetizeBlock(Utils.IntVector2 dir)
    {
        moveDir = dir;
        push = false;
    }

    //ONLY A BLOCK FALLING BY ITSELF CAN SQUISH THE PLAYER, NOT ONE THE PLAYER PUSHES
    public bool CanBlockCrush()
    {
        return !push && moveDir.Y == -1;
    }

    public void ShakeBlock()
    {
        // A shake that is already running is not restarted, so startPos is never taken from a
        // shaken position.
        if (!shaking)
        {
            StartCoroutine(ShakeCO());
        }
    }

    private IEnumerator ShakeCO()
    {
        shaking = true;
        Vector3 startPos = transform.position;
        float startTime = Time.time;
        while (Time.time - startTime < shakeTime)
        {
            transform.position = startPos + (Vector3)(Random.insideUnitCircle * shakeAmount);
            yield return null;
        }
        transform.position = startPos;
        shaking = false;
    }
}
