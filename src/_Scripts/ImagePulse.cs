/*
 * Pulses a UI Image between its normal scale and 7% larger, and between two colours. It bounces
 * forever until StopEffect restores scale 1 and the colour captured at start. Each half cycle
 * lasts 1/pulseSpeed seconds, in unscaled time that keeps running during pause, or in scaled time
 * that freezes at timeScale 0, chosen per StartEffect call.
 */
using UnityEngine;
using UnityEngine.UI;
using Color32 = UnityEngine.Color32;
using Color = UnityEngine.Color;

public class ImagePulse : MonoBehaviour
{
    private bool runDuringPause;
    private Image TheImage;
    private float startSize;
    private float incSize = 0.07f;
    private int direction = 1;
    private Color32 startTextColor;
    private Color32 endTextColor;
    private Color32 fromTextColor;
    private Color32 toTextColor;

    private float t;
    private float fromSize;
    private float toSize;
    private float defaultSize;
    private Color32 defaultColour;
    private float pulseSpeed;
    private bool pulseScale;


    void Update()
    {
        if (runDuringPause == true)
        {
            // Unscaled time keeps the pulse moving while timeScale is 0.
            t += Time.unscaledDeltaTime * pulseSpeed;
        }
        else
        {
            if (Time.timeScale == 0) return;
            t += Time.deltaTime * pulseSpeed;
        }

        if (pulseScale)
        {
            float newSize = Mathf.SmoothStep(fromSize, toSize, t);
            TheImage.rectTransform.localScale = new Vector3(newSize, newSize, newSize);
        }
        // Colour animates even when the scale pulse is off.
        TheImage.color = Color32.Lerp(fromTextColor, toTextColor, t);

        // SmoothStep and Color32.Lerp clamp t, so an overshoot shows the end value; t then
        // restarts at 0 with the endpoints swapped.
        if (t >= 1)
        {
            direction *= -1;
            if (direction == 1)
            {
                fromSize = startSize;
                toSize = startSize + incSize;

                fromTextColor = startTextColor;
                toTextColor = endTextColor;
            }
            else
            {
                fromSize = startSize + incSize;
                toSize = startSize;

                fromTextColor = endTextColor;
                toTextColor = startTextColor;
            }
            t = 0;
        }
    }

    public void StartEffect(float speed, bool scale, Color sColor, Color eColor)
    {
        StartEffect(speed, scale, sColor, eColor, false);
    }

    public void StartEffect(float speed, bool scale, Color sColor, Color eColor, bool rdp)
    {
        //already running
        if (enabled) return;
        // A call while already running is ignored, so new speed or colours apply only after
        // StopEffect.
        runDuringPause = rdp;

        pulseSpeed = speed;
        pulseScale = scale;

        TheImage = GetComponent<Image>();
        defaultSize = 1f;
        // This colour is what StopEffect restores; scale always returns to 1.
        defaultColour = TheImage.color;
        startTextColor = sColor;
        endTextColor = eColor;

        startSize = 1f;

        direction = 1;
        fromSize = startSize;
        toSize = startSize + incSize;

        fromTextColor = startTextColor;
        toTextColor = endTextColor;

        t = 0;
        enabled = true;
    }

    public void StopEffect()
    {
        if (!enabled) return;
        // Restores both scale and colour before disabling, so the Image does not stay mid-pulse.
        TheImage.rectTransform.localScale = new Vector3(defaultSize, defaultSize, defaultSize);
        TheImage.color = defaultColour;
        enabled = false;
    }
}
