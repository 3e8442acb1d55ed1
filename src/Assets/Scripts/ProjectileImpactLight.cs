/*
 * Each frame lowers the light's intensity by its starting value times deltaTime / life, so it
 * reaches 0 after life seconds; enabling the light again restores the starting value read in
 * Awake.
 */
using UnityEngine;

public class ProjectileImpactLight : MonoBehaviour {
    [Header("Seconds to dim the light")]
    public float life = 0.2f;

    public Light li;

    private float initIntensity;

    void Awake() {
        initIntensity = li.intensity;
    }

    void OnEnable() {
        li.intensity = initIntensity;
    }

    void Update() {
        li.intensity = li.intensity - (initIntensity * (Time.deltaTime / life));
    }
}
