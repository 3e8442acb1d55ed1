using UnityEngine;

public class LightFader2 : MonoBehaviour
{
    [Header("Seconds to fade")]
    public float fadeTime = 1f;

    private Light theLight;
    private float fullIntensity;
    private float fadeStart;
    private bool fadingOn;

    void Awake()
    {
        theLight = GetComponent<Light>();
        enabled = false;
    }

    //ENABLING THE FADER FADES THE LIGHT OFF - UNSCALED AS TIME IS SLOWED OR STOPPED WHEN IT IS USED
    void OnEnable()
    {
        if (!fadingOn)
        {
            fullIntensity = theLight.intensity;
        }
        fadeStart = Time.unscaledTime;
    }

    //FADE THE LIGHT BACK ON TO WHERE IT WAS
    public void FadeOn()
    {
        fadingOn = true;
        fadeStart = Time.unscaledTime;
        enabled = true;
    }

    void Update()
    {
        float lerp = Mathf.Clamp01((Time.unscaledTime - fadeStart) / fadeTime);
        if (fadingOn)
        {
            theLight.intensity = Mathf.Lerp(0f, fullIntensity, lerp);
            if (lerp == 1f)
            {
                fadingOn = false;
                enabled = false;
            }
        }
        else
        {
            theLight.intensity = Mathf.Lerp(fullIntensity, 0f, lerp);
        }
    }
}
