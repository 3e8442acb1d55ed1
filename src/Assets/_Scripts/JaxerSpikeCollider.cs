using UnityEngine;

public class JaxerSpikeCollider : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("ThePlayerTag"))
        { // do knockback, damage
            // Knockback follows the player's horizontal velocity. Zero or negative velocity pushes
            // left.
            float dir = 0f;
            if (Globals.PlayerController.PlayerInfo.TheRB.velocity.x > 0f)
            {
                dir = 1f;
            } else
            {
                dir = -1f;
            }
            Globals.PlayerController.PlayerInfo.PlayerReduceHealth(5f);
            // The knockback target is one unit to the side at the player's current height.
            Globals.PlayerController.PlayerInfo.KnockBackStart(Globals.PlayerController.PlayerInfo.CachePlayerTransform.position.x + dir, Globals.PlayerController.PlayerInfo.CachePlayerTransform.position.y, 3f);
            // The int casts truncate toward zero, so negative coordinates round up. The downward
            // knockback is applied only when IsVisible reports true for the tile one above the
            // spike.
            if(Globals.Blocks.IsVisible((int)transform.position.x, (int)transform.position.y + 1)) // we don't want to make it possible for the player to fall down prematurely
            { // if there is a block in the way, we can't do this
                Globals.PlayerController.PlayerInfo.SetKnockBackDown();
            }
        }
    }
}
