/*
 * Drives a flamethrower effect: StartFlame turns the object on and plays the particle system, and
 * StopFlame stops emission. Update fades a light up to its starting intensity, holds it, then
 * fades it out and deactivates the object, while moving the light to the average position of the
 * live particles. Particle collisions dissolve webs and damage enemies or terrator segments
 * through the shared Globals controllers.
 */
using UnityEngine;

public class FlameThrowerController : MonoBehaviour
{
    public ParticleSystem thePS;
    public Light theLight;
    [Header ("Seconds to fade to full")]
    public float toFull = 0.3f;
    [Header ("Seconds to fade to off")]
    public float toOff = 0.8f;
    /// <summary>
    /// -1 means the light's intensity and z depth have not been recorded yet; the first StartFlame
    /// stores them and later calls reuse them.
    /// </summary>
    private float initIntensity = -1f;
    /// <summary>
    /// 0 fades in, 1 holds full, 2 fades out; the switch in Update ignores any other value.
    /// </summary>
    private int lightState;
    private float lightZ;

    /// <summary>
    /// GetParticles copies at most this many particles, so the live count and the average are
    /// capped at 200.
    /// </summary>
    private ParticleSystem.Particle[] m_Particles = new ParticleSystem.Particle[200];
    /// <summary>
    /// Peak live particle count since the last StartFlame.
    /// </summary>
    private int maxP;
    private ParticleSystem.InheritVelocityModule theInheritVel;

    public void StartFlame ()
    {
        if (initIntensity == -1)
        {
            initIntensity = theLight.intensity;
            lightZ = theLight.transform.position.z;
        }

        // Starts dark so the fade-in ramps from zero.
        theLight.intensity = 0;

        this.gameObject.SetActive (true);

        thePS.Play();

        lightState = 0;
        maxP = 0;
    }

    public void StopFlame()
    {
        thePS.Stop(true, ParticleSystemStopBehavior.StopEmitting);
        // The fade-out that follows deactivates the object once the intensity reaches zero.
        lightState = 2;
    }

    private void Update()
    {
        switch(lightState)
        {
            case 0:
                // Example: with toFull 0.3 at 60 fps, each frame adds about 5.6% of initIntensity,
                // so full brightness takes about 18 frames.
                theLight.intensity += initIntensity * (Time.deltaTime / toFull);
                if(theLight.intensity >= initIntensity)
                {
                    theLight.intensity = initIntensity;
                    lightState++;
                }
                break;

            case 2:
                theLight.intensity -= initIntensity * (Time.deltaTime / toOff);
                if(theLight.intensity <= 0)
                {
                    theLight.intensity = 0;
                    this.gameObject.SetActive(false);
                }
                break;
        }

        int numParticlesAlive = thePS.GetParticles(m_Particles);
        if(numParticlesAlive == 0)
        {
            return;
        }

        if(numParticlesAlive > maxP)
        {
            maxP = numParticlesAlive;
        }

        // Only from the full state: with a peak of 120, fewer than 60 live particles starts the
        // fade-out, even if StopFlame was never called.
        if (numParticlesAlive < maxP / 2 && lightState == 1)
        {
            lightState++;
        }

        Vector3 aveP = Vector3.zero;

        for(int i = 0; i < numParticlesAlive; i++)
        {
            aveP += m_Particles[i].position;
        }

        aveP /= numParticlesAlive;
        // The light follows the particles' mean x and y but keeps its recorded depth.
        aveP.z = lightZ;

        theLight.transform.position = aveP;
    }

    private void OnParticleCollision (GameObject other)
    {
        if(other.CompareTag("EnemyWeb"))
        {
            other.transform.parent.GetComponent<Webs>().DisolveNow(3);
            return;
        }

        if (other.CompareTag ("EnemyTag"))
        {
            float damage = Globals.EnemyController.GetFlameThrowerDamage();
            damage = damage * Globals.DataStoreEnemy.GetFlameThrowerDamageModifier(other.transform.parent.GetComponent<EnemyAI>().GetEnemyType());

            // The int casts truncate the enemy's position to a block cell, and an enemy in a
            // liquid block takes no flame damage.
            if (Globals.Blocks.IsLiquid((int)other.transform.position.x, (int)other.transform.position.y))
            {
                damage = 0;
            }

            if(damage > 0)
            {
                Globals.EnemyController.DamageEnemy(other.transform.parent.GetComponent<EnemyAI>().EnemySlotNo, damage, true, true, true, 1f, 3);
            }
        }
        else if(other.CompareTag("TerratorSegmentTag"))
        {
            float damage = Globals.EnemyController.GetFlameThrowerDamage();
            // The modifier index is 39 plus the current world id, not an enemy type read from the
            // segment.
            damage = damage * Globals.DataStoreEnemy.GetFlameThrowerDamageModifier(39 + Globals.DataStoreGeneral.CurrWorldID);

            other.GetComponent<TerratorSegment>().DamageTerrator(3, damage, 1f);
        }
    }
}
