/*
 * Pulses an Image's scale between its original size and bigSize times that size, keeping the X to
 * Y ratio. Each half cycle takes about two thirds of a second of scaled time. The pulse starts
 * fresh whenever the component is enabled and freezes while timeScale is 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImagePulseSize : MonoBehaviour
{
    public float bigSize = 1.8f;

    private Image TheImage;

    private float startSize = 1f;

    private int direction = 1;

    private float t;
    private float fromSize;
    private float toSize;
    private float defaultSizeX;
    private float defaultSizeY;

    void Awake()
    {
        TheImage = GetComponent<Image>();
        // The original scale is taken once, here; the pulse multiplies it rather than replacing
        // it.
        defaultSizeX = TheImage.rectTransform.localScale.x;
        defaultSizeY = TheImage.rectTransform.localScale.y;
    }

    void OnEnable()
    {
        startSize = 1f;
        direction = 1;
        // Restores the original scale on every enable, so a pulse cut off by disabling does not
        // carry over.
        TheImage.rectTransform.localScale = new Vector3(defaultSizeX, defaultSizeY, 1);
        fromSize = startSize;
        toSize = bigSize;

        t = 0;

    }

    void Update()
    {
        if (Time.timeScale == 0) return;

        // At 1.5 per second, each half cycle lasts 1/1.5 ≈ 0.67 s; for example, with bigSize 1.8
        // the image grows to 1.8× in that time.
        t += Time.deltaTime * 1.5f;
        float newSize = Mathf.SmoothStep(fromSize, toSize, t);
        TheImage.rectTransform.localScale = new Vector3(defaultSizeX * newSize, defaultSizeY * newSize, 1);

        if (t >= 1)
        {
            direction *= -1;
            if (direction == 1)
            {
                fromSize = startSize;
                toSize = bigSize;
            }
            else
            {
                fromSize = bigSize;
                toSize = startSize;
            }
            t = 0;
        }
    }
}
