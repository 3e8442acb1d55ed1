/*
 * Fades a Light up from zero whenever its object is enabled, and down to zero when SetState gets
 * the off state, then deactivates the object. Update changes intensity linearly, so a full swing
 * takes toFull or toOff seconds.
 */
using UnityEngine;

public class LightFader : MonoBehaviour
{
    [Header("Seconds to fade to full")]
    public float toFull = 0.3f;
    [Header("Seconds to fade to off")]
    public float toOff = 0.8f;

    private Light theLight;
    private float initIntensity = -1f;
    private bool fadingOff;

    //The light fades in each time it is switched on
    void OnEnable()
    {
        theLight = GetComponent<Light>();
        // Only the first enable reads the full level; a later enable would read zero or a
        // part-faded value.
        if (initIntensity < 0f)
        {
            initIntensity = theLight.intensity;
        }
        theLight.intensity = 0f;
        fadingOff = false;
    }

    public void SetState(int state)
    {
        if (state == Consts.PHYSICS.LIGHT.STATE.OFF)
        {
            fadingOff = true;
        }
        else
        {
            fadingOff = false;
            // If the object was inactive, its OnEnable restarts the fade from zero; if it was
            // already active, Update fades up from the current level.
            gameObject.SetActive(true);
        }
    }

    void Update()
    {
        if (fadingOff)
        {
            theLight.intensity -= initIntensity * Time.deltaTime / toOff;
            if (theLight.intensity <= 0f)
            {
                theLight.intensity = 0f;
                gameObject.SetActive(false);
            }
        }
        else if (theLight.intensity < initIntensity)
        {
            theLight.intensity = Mathf.Min(initIntensity, theLight.intensity + initIntensity * Time.deltaTime / toFull);
        }
    }
}
