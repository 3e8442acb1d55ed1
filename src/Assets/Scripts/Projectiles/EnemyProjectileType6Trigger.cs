using UnityEngine;

public class EnemyProjectileType6Trigger : MonoBehaviour
{ // class

    public EnemyProjectileType6Nav Controller;               // so we can inform the parent fireball of collisions

    /// <summary>
    /// Forwards every 2D trigger contact on this object to the nav script.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    { // OnTriggerEnter2D()
        Controller.TriggerEnter(other.gameObject);
    } // OnTriggerEnter2D()

} // class
