/*
 * Animates a portal and, when activated, runs the player's portal coroutine toward the end point
 * looked up by this fixture's ID.
 */
using UnityEngine;

public class FixturePortal : MonoBehaviour
{
    public FixtureController theController;
    public GameObject        Trigger;
    public SpriteRenderer   ThePortalNum;

    void Start()
    {
        GetComponent<SpriteAnimator>().AnimationSetFixture();
        GetComponent<SpriteAnimator>().AnimationSet((int)Consts.DB_INFO.Tables.BlocksFixtureInfo, theController.FixtureType, 0, 0.05f, 0, true, false, false, 0);


    }

    public void ActivateObject()
    {
        // The coroutine runs on this component, so it stops if this portal is disabled or
        // destroyed.
        StartCoroutine(Globals.PlayerController.PortalPlayerTo(Globals.Blocks.GetPortalEndPoint(theController.FixtureID)));

    }


}
