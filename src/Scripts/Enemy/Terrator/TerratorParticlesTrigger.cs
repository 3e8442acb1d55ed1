/*
 * Applies prolonged damage to the player while enough of this particle system's trigger particles
 * sit inside it, at most once every 0.25 seconds.
 */
using UnityEngine;

public class TerratorParticlesTrigger : MonoBehaviour {
    public TerratorSegment TheSeg;
    public ParticleSystem ParticleMain;

    private float lastImpactTime;

    /// <summary>
    /// Reused buffer so each trigger callback avoids allocating a new list.
    /// </summary>
    private System.Collections.Generic.List<ParticleSystem.Particle> triggerInside = new System.Collections.Generic.List<ParticleSystem.Particle>(5);
    void OnParticleTrigger()
    {
        // Cooldown check comes first so particles are not fetched during the 0.25 s window after a
        // hit.
        if(Time.time - lastImpactTime >= 0.25f) {
            int triggerCount = ParticleMain.GetTriggerParticles(ParticleSystemTriggerEventType.Inside, triggerInside);
            if(triggerCount > 0) {
                for(int i = 0; i < triggerCount; i++) {
                    // Only particles whose current colour alpha is above 17 (of 255) count; the
                    // first match applies damage and restarts the cooldown.
                    if(triggerInside[i].GetCurrentColor(ParticleMain).a > 17f) {
                        Globals.PlayerController.PlayerInfo.ProlongedDamage(3f, 5);
                        lastImpactTime = Time.time;
                        break;
                    }
                }
            }
        }
    }
}
