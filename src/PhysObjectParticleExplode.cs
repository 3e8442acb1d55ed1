/*
 * Forwards the particle-stopped callback to the owning PhysObject.
 */
using UnityEngine;

public class PhysObjectParticleExplode : MonoBehaviour
{
    public PhysObject TheMainObject;

    private void OnParticleSystemStopped()
    {
        TheMainObject.ParticleSystemStopped();
    }
}
