using UnityEngine;

public class EnemyProjectileType8Trigger : MonoBehaviour
{ // class

    public EnemyProjectileType8Nav Controller;               // so we can inform the parent fireball of collisions

    /// <summary>
    /// Unity calls this only when the system's stop action is set to Callback.
    /// </summary>
    private void OnParticleSystemStopped()
    { // OnParticleSystemStopped()
        Controller.ParticleStopped();                       // so the parent nav script can deactive the projectile
    } // OnParticleSystemStopped()
} // class
