/*
 * Starts or stops all the drop particle systems in theDrops through one property: setting
 * StopLiquidDrops stores the flag and applies it to every entry, children included.
 */
using UnityEngine;

public class LiquidDropController : MonoBehaviour
{
    [SerializeField]
    private ParticleSystem[] theDrops = new ParticleSystem[0];    //The drops falling into the liquids

    private bool stopLiquidDrops;

    public bool StopLiquidDrops
    {
        get { return stopLiquidDrops; }
        set
        {
            stopLiquidDrops = value;
            for (int i = 0; i < theDrops.Length; i++)
            {
                if (stopLiquidDrops)
                {
                    // StopEmitting halts new drops but lets those already in the air finish
                    // falling.
                    theDrops[i].Stop(true, ParticleSystemStopBehavior.StopEmitting);
                }
                else
                {
                    theDrops[i].Play(true);
                }
            }
        }
    }
}
