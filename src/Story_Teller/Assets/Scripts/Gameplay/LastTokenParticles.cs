/*
 * Flags the linked PickupTokenEffect once Unity reports this particle system stopped.
 */
using UnityEngine;

public class LastTokenParticles: MonoBehaviour {
  public PickupTokenEffect TheMainGO;

  void OnParticleSystemStopped() { //Called at end
    TheMainGO.ParticlesFinished = true;
  }
}
