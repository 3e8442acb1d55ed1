using UnityEngine;

public class JaxerSpawner : MonoBehaviour
{
    //NOTE every spawner must be an high enough point that the player can't actually reach it

    public GameObject VisiblePointStart;
    public GameObject VisiblePointEnd;

    private Vector2 startPoint;
    private Vector2 endPoint;

    /// <summary>
    /// SetStatus mirrors any status other than 0 into the spawned enemy's touch flag.
    /// </summary>
    private int status = 0; // 0 = idle, 1 = ready to start upswing

    private int dir = 0;
    private int enemySlot = -1;
    private int visiblePoints = 0;

    public int GetJaxerStatus()
    {
        return status;
    }

    /// <summary>
    /// When dir is -1, start and end are swapped so callers get points in travel order. dir is 0
    /// until the first marker becomes visible, and SwapDir leaves 0 unchanged.
    /// </summary>
    public Vector2 GetJaxerStartPoint()
    {
        Vector2 sp = startPoint;
        if(dir == -1)
        {
            sp = endPoint;
        }
        return sp;
    }

    public Vector2 GetJaxerEndPoint()
    {
        Vector2 ep = endPoint;
        if (dir == -1)
        {
            ep = startPoint;
        }
        return ep;
    }

    public int GetJaxerDir()
    {
        return dir;
    }

    public void SwapDir()
    {
        dir = dir * -1;
    }

    public void SetStatus(int st)
    {
        status = st;
        if (enemySlot != -1)
        { // if this spawner actually has an enemy available
            if (status == 0)
            {
                Globals.EnemyController.SetEnemyTouch(enemySlot, false);
            } else
            {
                Globals.EnemyController.SetEnemyTouch(enemySlot, true);
            }
        }
    }

    public void JaxerSetupSpawn(Vector2 sp, Vector2 ep)
    {
        //we let the prefab initialize itself on startup because otherwise physics 2d disables itself and doesn't provide sufficient warnging to correct the problem (by spawning not within a close distance of the player)
        startPoint = sp;
        endPoint = ep;
        // Cleared before SetStatus(0) so setup doesn't touch the enemy controller.
        enemySlot = -1;

        // For example, sp.y 2 and ep.y 10 give height 7. The collider is then 3 by 7, centred at
        // local y 4.5, spanning y 1 to 8, and the end marker sits at y 8.
        var height = ep.y - sp.y - 1f;
        GetComponent<BoxCollider2D>().offset = new Vector2(0.5f, height / 2f + 1f);
        GetComponent<BoxCollider2D>().size = new Vector2(3f, height);

        VisiblePointStart.transform.localPosition = new Vector2(0.5f, 1f);
        VisiblePointEnd.transform.localPosition = new Vector2(0.5f, height + 1f);

        SetStatus(0);
    }

    /// <summary>
    /// visiblePoints counts how many of the two markers are on screen. The enemy is spawned only
    /// when the count goes from 0 to 1, and removed only when it drops back to 0.
    /// </summary>
    public void PointBecameVisible()
    {
        visiblePoints++;
        if(visiblePoints == 1)
        {
            dir = 1;
            SetStatus(0);
            // Spawned half a unit inside the start point.
            enemySlot = Globals.EnemyController.SpawnEnemyAt((int)Consts.ENEMY.JAXER, startPoint.x + 0.5f, startPoint.y + 0.5f, false, this);
        }
    }

    public void PointBecameInvisible()
    {
        visiblePoints--;
        if(visiblePoints == 0 && enemySlot != -1)
        {
            SetStatus(0); // we want to make sure that the jaxer thing isn't in the middle of an action
            Globals.EnemyController.RemoveEnemy(enemySlot); // this works well for when terrator wants to get in on the jaxer action
            enemySlot = -1;
        }
    }

    /// <summary>
    /// Status only goes from 0 to 1 here. It returns to 0 through JaxerRemoved, invisibility or a
    /// new setup.
    /// </summary>
    void OnTriggerStay2D(Collider2D collision)
    {
        if (status != 0)
        {
            return; // there's nothing we need to do if we're already going
        }

        if (collision.CompareTag("ThePlayerTag"))
        {
            SetStatus(1);
        }
    }

    public void JaxerRemoved()
    {
        SetStatus(0);
    }

}
