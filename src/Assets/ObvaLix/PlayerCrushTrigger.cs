/*
 * Passes each entering collider's PhysBlock component to the shared PhysBlockController crush
 * check.
 */
using UnityEngine;

public class PlayerCrushTrigger : MonoBehaviour
{
    private float lastCrush;

	private void OnTriggerEnter2D(Collider2D collision)
	{
		Globals.PhysBlockController.ChkForCrush(collision.GetComponent<PhysBlock>());
	}
}
