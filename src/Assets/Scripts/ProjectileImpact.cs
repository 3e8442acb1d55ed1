/*
 * Shows a projectile's impact effect and hides it again. EnableImpact picks a sorting layer,
 * particle order and light state: the terrator layer when asked, TilesFG with the light off when
 * the impact sits in liquid, and the default layer otherwise. The last layer and light state are
 * cached so unchanged settings are not reapplied. When the particles stop, ProjectileImpactStop
 * calls ParticleSystemHasStopped, which hides this object and its collider object.
 */
using UnityEngine;

public class ProjectileImpact : MonoBehaviour {
    //pass off to the impact
    public GameObject ColliderObject;
    public GameObject TheLight;
    public ParticleSystemRenderer[] TheParticles;

    private string lastLayer;
    private bool lastLightActive = true;

    public void EnableImpact(bool terrator) {
        string sortLayer = "SortLayerAnimationsInfrontLiquid";
        int particleSortOrder = 10;
        bool turnOnLight = true;

        if (terrator) {
            sortLayer = "TerratorInFront";
            particleSortOrder = 10;
        }
        //the weapon shot it
        else if (Globals.Blocks.IsLiquid((int)transform.position.x, (int)transform.position.y)) {
            sortLayer = "TilesFG";
            particleSortOrder = -1;
            turnOnLight = false;
        }

        // lastLayer starts null, so the first call always sets the particles.
        if (sortLayer != lastLayer) {
            for (int i = 0; i < TheParticles.Length; i++) {
                TheParticles[i].sortingLayerName = sortLayer;
                TheParticles[i].sortingOrder = particleSortOrder;
            }
        }
        if (turnOnLight != lastLightActive) {
            TheLight.SetActive(turnOnLight);
        }
        
        lastLayer = sortLayer;
        lastLightActive = turnOnLight;

        gameObject.SetActive(true);
    }

    //hook into event
    public void ParticleSystemHasStopped() {
        ColliderObject.SetActive(false);
        gameObject.SetActive(false);
    }
}
