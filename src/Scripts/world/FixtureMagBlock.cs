/*
 * Animates a fixture and, while it is on screen, pulses its light between intensity 1 and its
 * starting intensity, with a random start delay and pulse speed per block. While something stays
 * in the trigger it reports the block's position, instance ID and radius to the player controller,
 * and it resets that entry on exit.
 */
using UnityEngine;
using static Utils.Trace;
public class FixtureMagBlock : MonoBehaviour
{
    public FixtureController theController;
    public GameObject[]      Particles;
    public SpriteAnimator    _anim;
    public CircleCollider2D  theTrigger;
    private float maxIntenstiy;
    private float delay;
    private float speed;
    private float pingPongStart = 0;


    void Start()
    {

        _anim.AnimationSetFixture();
        _anim.AnimationSet((int)Consts.DB_INFO.Tables.BlocksFixtureInfo, theController.FixtureType, 0, 0.1f, 0, true, false, false, 0);

        // delay is used up only once. speed is the seconds per half cycle, so a full pulse takes 2
        // to 6 seconds.
        delay = UnityEngine.Random.Range(0f, 1f);
        speed = UnityEngine.Random.Range(1f, 3f);

        maxIntenstiy = theController.FixtureLight.intensity;
        enabled = false;
    }

    void Update()
    {
        if (delay > 0)
        {
            delay -= Time.deltaTime;
            return;
        }

        // Restarts the pulse at intensity 1 each time the block becomes visible, because PingPong
        // gives 0 at the start.
        if (pingPongStart == 0) pingPongStart = Time.time;

        theController.FixtureLight.intensity = Mathf.SmoothStep(1, maxIntenstiy, Mathf.PingPong((Time.time - pingPongStart) / speed, 1));

    }

    private void OnBecameInvisible()
    {
        enabled = false;
    }

    void OnBecameVisible()
    {
        pingPongStart = 0;
        enabled = true;
    }

    void OnTriggerExit2D()
    {
        Globals.PlayerController.ResetMag(GetInstanceID());
    }

    void OnTriggerStay2D()
    {
        Globals.PlayerController.SetMagSound(transform.position, GetInstanceID(), theTrigger.radius);
    }
}
