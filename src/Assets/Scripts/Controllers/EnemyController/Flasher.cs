using System.Collections;
using UnityEngine;

/// <summary>
/// Drives the "_FlashAmount" shader float up to a peak and back to zero as a coroutine.
/// FlashInitLoad must run before FlashInit or FlashIt, because both use theMesh.
/// </summary>
public class Flasher
{
    private bool flashing;
    private bool flashStop;
    private MeshRenderer theMesh;
    private float flashMaxAlpha;
    private float flashSpeed;
    public void FlashInitLoad(MeshRenderer theM)
    {
        theMesh = theM;
    }
    public void FlashInit(bool lightColor)
    {
        flashing = false;
        flashStop = false;
        theMesh.material.SetFloat("_FlashAmount", 0);
        // Index 0 of the damage flash tables is for light colours and index 1 is for all others.
        if (lightColor)
        {
            flashMaxAlpha = Consts.ENEMY.DAMAGE_FLASH_MAX_ALPHA[0];
            flashSpeed = Consts.ENEMY.DAMAGE_FLASH_SPEED[0];
        }
        else
        {
            flashMaxAlpha = Consts.ENEMY.DAMAGE_FLASH_MAX_ALPHA[1];
            flashSpeed = Consts.ENEMY.DAMAGE_FLASH_SPEED[1];
        }
    }
    public IEnumerator FlashIt()
    {
        /* This code can be called before the last call has
         * finished its coroutine. So both have a while loop and both set varaiables that
         * corrupts each other. So keep stopping all efforts until the last one has finished.
        */
        while (flashing)
        {
            flashStop = true;
            yield return null;
        }
        flashStop = false;
        // The rise starts from the current amount, so a flash that cut off another one carries on
        // from where it stopped instead of jumping back to zero.
        float myA = theMesh.material.GetFloat("_FlashAmount");
        flashing = true;
        while (myA < flashMaxAlpha && !flashStop)
        {
            theMesh.material.SetFloat("_FlashAmount", myA);
            myA += Time.deltaTime * flashSpeed;
            myA = Mathf.Clamp(myA, 0, flashMaxAlpha);
            yield return null;
        }
        myA = flashMaxAlpha;
        while (myA > 0 && !flashStop)
        {
            theMesh.material.SetFloat("_FlashAmount", myA);
            myA -= Time.deltaTime * flashSpeed;
            myA = Mathf.Clamp(myA, 0, flashMaxAlpha);
            yield return null;
        }
        // A stopped flash leaves the amount where it was, so the next FlashIt picks it up.
        if (!flashStop)
        {
            theMesh.material.SetFloat("_FlashAmount", 0);
        }
        flashing = false;
    }
}
