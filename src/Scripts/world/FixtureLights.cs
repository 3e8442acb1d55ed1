/*
 * Shows a fixture's animated light, which either turns on at once or fades in from zero. Update
 * runs only during a fade and switches itself off when the target intensity is reached.
 */
using UnityEngine;

public class FixtureLights : MonoBehaviour
{
    public FixtureController  theController;
    public GameObject         lightGO;
    public GameObject         particleGO;
    public Light              theLight;
    public SpriteAnimator	  _anim;
    public ParticleSystem	  lightParticleDust;


    private float finalIntensity;

    /// <summary>
    /// Stores the target intensity and starts the light dark; TurnOnLight and FadeOnLight both rely
    /// on this target.
    /// </summary>
    public void Init(float i)
    {
        finalIntensity = i;
        theLight.intensity = 0;
    }

    void Start()
    {
        _anim.AnimationSetFixture();
        _anim.AnimationSet((int)Consts.DB_INFO.Tables.BlocksFixtureInfo, theController.FixtureType, 0, 0.1f, 0, true, false, false, 0);

        enabled = false;
    }

    public void TurnOnLight()
    {
        theLight.intensity = finalIntensity;
        lightGO.SetActive(true);
        particleGO.SetActive(true);
    }

    public void FadeOnLight()
    {
        lightGO.SetActive(true);
        enabled = true;
        particleGO.SetActive(true);
    }

    void Update()
    {
        // Adds finalIntensity per second, so the fade takes about one second whatever the target;
        // a target of 0 ends on the first frame.
        theLight.intensity += finalIntensity * Time.deltaTime;
        if (theLight.intensity >= finalIntensity)
        {
            theLight.intensity = finalIntensity;
            enabled = false;
        }
    }


}
