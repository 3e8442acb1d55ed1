/*
 * Fades an Image's alpha over 1/speed seconds of scaled time, pausing while timeScale is 0, then
 * disables itself. StartEffect activates the GameObject and fades up to alpha 255 from the current
 * colour. StopEffect fades down to alpha 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageFade : MonoBehaviour
{
    private Image theImage;
    private Color32 startColor;
    private Color32 endColor;
    private int dir;

    private float t = 0;
    private float speed;


    void Update()
    {
        if (Time.timeScale == 0) return;
        // Example: speed 2 passes t = 1 after just over half a second.
        t += Time.deltaTime * speed;
        theImage.color = Color32.Lerp(startColor, endColor, t);
        if (t > 1)
        {
            theImage.color = endColor;
            enabled = false;

            // t resets, so the next effect starts from the Image's colour at that time.
            t = 0;
        }
    }

    public void StartEffect(float s)
    {
        // A repeat start is ignored while active and already fading in.
        if (gameObject.activeInHierarchy && dir == 1) return;
        theImage = GetComponent<Image>();
        startColor = theImage.color;
        endColor = startColor;
        endColor.a = 255;
        speed = s;
        dir = 1;
        gameObject.SetActive(true);
        enabled = true;
    }

    public void StopEffect()
    {
        // A repeat stop is ignored while active and already fading out; the speed from the last
        // StartEffect is reused.
        if (gameObject.activeInHierarchy && dir == -1) return;
        theImage = GetComponent<Image>();
        startColor = theImage.color;
        endColor = startColor;
        endColor.a = 0;

        dir = -1;
        enabled = true;
    }
}
