/*
 * Particle hits from this stream burn the player at most once per second. Each burn is
 * ProlongedDamage with 4 scaled by the difficulty's health modifier and rounded up (a modifier of
 * 1.2 gives 5), plus knockback away from the stream.
 */
using UnityEngine;

public class FireStream : MonoBehaviour
{
    public LightFader TheLight;

    private float lastFlameDamageTime = 0;

    void OnParticleCollision()
    {
        if (Time.time - lastFlameDamageTime > 1.0f)
        {
            Globals.PlayerController.PlayerInfo.ProlongedDamage(2, Mathf.CeilToInt(4 * Consts.GAME_DIFFICULTY.ENEMY_HEALTH_MOD[Globals.DataStoreGeneral.DifficultyLevel]), 1);
            Globals.PlayerController.PlayerInfo.KnockBackStart(transform.position.x, transform.position.y, 5);
            lastFlameDamageTime = Time.time;
        }
    }

}
