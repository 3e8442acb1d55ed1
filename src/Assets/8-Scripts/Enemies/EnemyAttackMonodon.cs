using System.Collections.Generic;
using UnityEngine;

public class EnemyAttackMonodon : MonoBehaviour
{
    [SerializeField]
    private List<ParticleSystem.Particle> triggerInside = new List<ParticleSystem.Particle>(4); // no need to be static, since we need a different list in each particle system trigger
    public EnemyAI TheEnemyAI;
    public ParticleSystem AttackParticleMain; // this is the particle of the burning tip
    [HideInInspector] private float lastImpactTime;

    private void OnParticleTrigger()
    {
        // Damage lands at most once per second after the last hit; lastImpactTime starts at 0, so
        // nothing lands in the first second.
        if ((Time.time - lastImpactTime) >= 1f)
        {
            // Get number of particles colliding with player
            int numEnter = AttackParticleMain.GetTriggerParticles(ParticleSystemTriggerEventType.Inside, triggerInside);

            float CollidingMaxLifeTime = 0;
            float lifeTimeLimit = 999;
            float damagePercent = 0;

            switch (numEnter)
            {
                // The limit stays 999, above any byte alpha, so zero particles never deal damage.
                case 0: // no colliding particles, this function shouldn't have been called, will show if there was an error in on particle funtion or physics setup
                    break;
                case 1:
                    // The tip's Color32 alpha (0-255) serves as its lifetime; fewer touching
                    // particles need a brighter tip.
                    CollidingMaxLifeTime = triggerInside[0].GetCurrentColor(AttackParticleMain).a;
                    lifeTimeLimit = 55;
                    damagePercent = 0.5f;
                    break;
                case 2:
                    // The byte sum divides as int, so alphas 45 and 44 give 44, just meeting the
                    // limit.
                    CollidingMaxLifeTime = (triggerInside[0].GetCurrentColor(AttackParticleMain).a + triggerInside[1].GetCurrentColor(AttackParticleMain).a) / 2; // average
                    lifeTimeLimit = 44;
                    damagePercent = 0.7f;
                    break;
                case 3:
                    CollidingMaxLifeTime = (triggerInside[0].GetCurrentColor(AttackParticleMain).a + triggerInside[1].GetCurrentColor(AttackParticleMain).a + triggerInside[2].GetCurrentColor(AttackParticleMain).a) / 3; 
                    lifeTimeLimit = 33;
                    damagePercent = 1f;
                    break;
                // The alpha check is skipped here; the count alone passes the condition below.
                default: // more than 3 at a time
                    damagePercent = 1f;
                    break;
            }
            // damage only if the burning tip particles are above the set limit
            if (CollidingMaxLifeTime >= lifeTimeLimit || numEnter > 3)
            {
                TheEnemyAI.DamagePlayerOnParticles(damagePercent);
                lastImpactTime = Time.time;
            }
        }
    }   
}
