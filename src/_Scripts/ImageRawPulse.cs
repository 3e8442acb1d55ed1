/*
 * Pulses a RawImage's scale uniformly between 1 and 1 + incSize. Each half cycle lasts about 0.67
 * s of scaled time, and the pulse pauses at timeScale 0. StartEffect resets the scale to 1 and
 * enables the bounce. StopEffect puts the scale back to 1 and disables it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageRawPulse : MonoBehaviour
{
    //increment size you want it to grow to (0.2f is more for raw images)
    public float incSize = 0.2f;

    private RawImage TheImage;
    private float startSize;

    private int direction = 1;

    private float t;
    private float fromSize;
    private float toSize;
    private float defaultSize;


    void Update()
    {
        // Frozen while the game is paused.
        if (Time.timeScale == 0) return;
        t += Time.deltaTime * 1.5f;
        float newSize = Mathf.SmoothStep(fromSize, toSize, t);
        TheImage.rectTransform.localScale = new Vector3(newSize, newSize, newSize);

        // On reaching the end, the endpoints swap: grow from 1 to 1.2 with the default incSize,
        // then shrink back.
        if (t >= 1)
        {
            direction *= -1;
            if (direction == 1)
            {
                fromSize = startSize;
                toSize = startSize + incSize;
            }
            else
            {
                fromSize = startSize + incSize;
                toSize = startSize;
            }
            t = 0;
        }
    }

    public void StartEffect()
    {
        //already running
        if (enabled) return;

        // The RawImage is fetched here rather than in Awake, so Update relies on StartEffect
        // having run first.
        TheImage = GetComponent<RawImage>();
        defaultSize = 1f;

        startSize = defaultSize;

        direction = 1;
        // Overwrites any earlier scale so each run starts from 1.
        TheImage.rectTransform.localScale = new Vector3(defaultSize, defaultSize, defaultSize);
        fromSize = startSize;
        toSize = startSize + incSize;

        t = 0;
        enabled = true;
    }

    public void StopEffect()
    {
        if (!enabled) return;
        // Resets to scale 1, not to whatever scale the object had before StartEffect.
        TheImage.rectTransform.localScale = new Vector3(defaultSize, defaultSize, defaultSize);
        enabled = false;
    }
}
