/*
 * Drives one pooled enemy projectile from firing to impact. FireProjectile recolours it when the
 * subtype changes, places it and turns it on. Update then waits a delay based on the projectile's
 * number, shows it, moves it in a fixed direction picked by that number, and calls DoImpact after
 * one second of flight. A trigger hit on the player, reported through TriggerEnter, ends the
 * flight early at the player's position. DoImpact hides the projectile, starts the impact effect
 * and disables this component, so Update stops until the next FireProjectile.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Cinemachine;

public class EnemyProjectileType9Nav : MonoBehaviour
{
    public EnemyProjectiles TheController;
    public EnemyProjectileType9 TheType;

    public GameObject TheProjectile;
    public GameObject TheImpact;

    public ParticleSystem ProjectileParticleMain;
    public ParticleSystem ProjectileParticleStretchy;
    public ParticleSystem ProjectileParticleTail;
    public Light ProjectileLight;
    /// <summary>
    /// Module structs are cached in Awake; assigning their properties writes through to the
    /// particle systems, which is how SetNewColor recolours them.
    /// </summary>
    ParticleSystem.MainModule ProjectileParticleMainColor;
    ParticleSystem.ColorOverLifetimeModule ProjectileParticleTailCOL;

    public ParticleSystem ImpactParticleMain;
    public ParticleSystem ImpactParticleFastSparks;
    public ParticleSystem ImpactParticleFire;
    public ParticleSystem ImpactParticleGlow;
    public Light ImpactLight;
    public ParticleSystemRenderer ProjectileParticleStretchyRenderer;
    public ParticleSystemRenderer ImpactParticleMainRenderer;
    public ParticleSystemRenderer ImpactParticleFastSparksRenderer;
    public ParticleSystemRenderer ImpactParticleFireRenderer;
    ParticleSystem.ColorOverLifetimeModule ImpactParticleMainCOL;
    ParticleSystem.ColorOverLifetimeModule ImpactParticleFastSparksCOL;
    ParticleSystem.ColorOverLifetimeModule ImpactParticleFireCOL;
    ParticleSystem.ColorOverLifetimeModule ImpactParticleGlowCOL;

    EnemyProjectileImpact epi;

    int projectilNo;
    float startTime;
    float activeStartTime;

    /// <summary>
    /// Holds the subtype last applied by SetNewColor and is -1 until Awake applies subtype 0, so
    /// FireProjectile only recolours when the requested index differs.
    /// </summary>
    int lastSubType = -1;

    void Awake ()
    {
        epi = TheImpact.GetComponent<EnemyProjectileImpact>();

        ProjectileParticleMainColor = ProjectileParticleMain.main;
        ProjectileParticleTailCOL = ProjectileParticleTail.colorOverLifetime;

        ImpactParticleMainCOL = ImpactParticleMain.colorOverLifetime;
        ImpactParticleFastSparksCOL = ImpactParticleFastSparks.colorOverLifetime;
        ImpactParticleFireCOL = ImpactParticleFire.colorOverLifetime;
        ImpactParticleGlowCOL = ImpactParticleGlow.colorOverLifetime;


        // Applying subtype 0 and then deactivating leaves the object coloured and idle in the pool
        // until FireProjectile.
        int subType = 0;
        SetNewColor(subType);
        gameObject.SetActive(false);
    }

    public void FireProjectile(Vector3 sp, int subType, int pNo)
    {
        if (lastSubType != subType)
        {
            SetNewColor(subType);
        }


        // pNo sets both the launch delay (0.1 s per number) and the direction of travel in Update.
        projectilNo = pNo;
        transform.position = sp;
        enabled = true;
        // Both visuals start hidden; Update shows the projectile only once the launch delay has
        // passed.
        TheProjectile.SetActive(false);
        TheImpact.SetActive(false);

        ProjectileLight.enabled = true;
        ImpactLight.enabled = true;

        // startTime marks the firing call; activeStartTime is reset to 0 and is only set when
        // Update shows the projectile.
        startTime = Time.time;
        activeStartTime = 0;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Every value comes from ProjectileSubTypes[subType], so subType must be a valid index of that
    /// array or the access throws. The bullet material goes to the stretchy renderer and three
    /// impact renderers, while the glow keeps its own material.
    /// </summary>
    private void SetNewColor(int subType)
    {
        ProjectileLight.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeLight;
        ImpactLight.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeImpactLight;


        ProjectileParticleMainColor.startColor = TheType.ProjectileSubTypes[subType].ProjectileSubTypeMainColor;
        ProjectileParticleTailCOL.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeTailColor;

        ImpactParticleMainCOL.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeImpactMainColor;
        ImpactParticleFastSparksCOL.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeImpactFastSparksColor;
        ImpactParticleFireCOL.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeImpactFireColor;
        ImpactParticleGlowCOL.color = TheType.ProjectileSubTypes[subType].ProjectileSubTypeImpactGlowColor;

        ProjectileParticleStretchyRenderer.material = TheType.ProjectileSubTypes[subType].ProjectileSubTypeMatBullet;
        ImpactParticleMainRenderer.material = TheType.ProjectileSubTypes[subType].ProjectileSubTypeMatBullet;
        ImpactParticleFastSparksRenderer.material = TheType.ProjectileSubTypes[subType].ProjectileSubTypeMatBullet;
        ImpactParticleFireRenderer.material = TheType.ProjectileSubTypes[subType].ProjectileSubTypeMatBullet;

        lastSubType = subType;
    }

    void Update()
    {

        // Nothing advances while the game is paused at time scale zero.
        if (Time.timeScale == 0)
        {
            return;
        }

        // Staggered launch: projectile 3, for instance, waits 0.3 s after firing before it
        // appears.
        if (Time.time - startTime < 0.1f * projectilNo)
        {
            return;
        }

        // Runs once per flight, because TheProjectile stays active afterwards. While the
        // controller's enemy is inactive, the projectile is never shown and activeStartTime stays
        // 0.
        if (TheProjectile.activeInHierarchy == false  && TheController.TheEnemyAI.gameObject.activeInHierarchy)
        {
            TheProjectile.SetActive(true);
            activeStartTime = Time.time;

            // Projectile 0 launches without this fire sound.
            if (projectilNo != 0)
            {
                TheController.PlayProjectileFireSound();
            }
        }


        // Flight lasts one second from activation. If activation never happened, activeStartTime
        // is 0, so this triggers the impact as soon as the game clock passes one second.
        if (Time.time - activeStartTime > 1)
        {
            DoImpact(transform.position);
            return;
        }


        // Each axis moves 4 units per second, and the switch zeroes or negates them: 0 goes right,
        // 1 right-down, 2 down, 3 left-down, 4 left, 5 left-up, 6 up, 8 right, and any other
        // number right-up.
        float amtX = Time.deltaTime * 4;
        float amtY = amtX;
        switch (projectilNo)
        {
            case 0:
                amtY = 0;
                break;
            case 1:
                amtY *= -1;
                break;
            case 2:
                amtX = 0;
                amtY *= -1;
                break;
            case 3:
                amtX *= -1;
                amtY *= -1;
                break;
            case 4:
                amtX *= -1;
                amtY = 0;
                break;
            case 5:
                amtX *= -1;
                break;
            case 6:
                amtX = 0;
                break;
            case 8:
                amtY = 0;
                break;
        }

        // The new position is built from a Vector2, so z is set to 0 on every frame.
        transform.position = new Vector2(transform.position.x + amtX, transform.position.y + amtY);

    }

    /// <summary>
    /// Hits on anything without the player tag are ignored; a player hit places the impact at the
    /// player rather than at the projectile.
    /// </summary>
    public void TriggerEnter(GameObject other)
    {
        if (other.CompareTag("ThePlayerTag"))
        {
            DoImpact(Globals.PlayerController.transform.position);
            TheController.ProjectileImpactPlayer(false, -1, 0, 0);
        }
    }

    /// <summary>
    /// Disabling the component stops Update until FireProjectile sets enabled again; the object
    /// itself stays active so the impact can play.
    /// </summary>
    void DoImpact(Vector3 impactPos)
    {
        TheProjectile.SetActive(false);
        epi.EnableImpact();
        TheImpact.transform.position = impactPos;

        enabled = false;
    }
}
