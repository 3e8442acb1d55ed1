/*
 * Shared settings for type 9 enemy projectiles: the pooled EnemyProjectileType9Nav objects and
 * per-subtype colours, gradients and material. Each Nav reads ProjectileSubTypes by the subtype
 * index it is fired with.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using Cinemachine;

public class EnemyProjectileType9 : MonoBehaviour
{
    /// <summary>
    /// One entry per subtype; the tail and impact colours are gradients applied as colour over
    /// lifetime.
    /// </summary>
    [System.Serializable]
    public class ProjectileSubType
    {
        public Material ProjectileSubTypeMatBullet;

        public Color ProjectileSubTypeMainColor;
        public Gradient ProjectileSubTypeTailColor;
        public Color ProjectileSubTypeLight;

        public Gradient ProjectileSubTypeImpactMainColor;
        public Gradient ProjectileSubTypeImpactFastSparksColor;
        public Gradient ProjectileSubTypeImpactFireColor;
        public Gradient ProjectileSubTypeImpactGlowColor;
        public Color ProjectileSubTypeImpactLight;
    }

    public EnemyProjectileType9Nav[] TheProjectiles;

    [SerializeField]
    public ProjectileSubType[] ProjectileSubTypes;
}
