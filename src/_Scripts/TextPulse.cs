/*
 * Swings a TextMeshPro text between its own colour and a copy at a quarter of its alpha, on
 * unscaled time, so the pulse runs even when the time scale is zero. StartEffect records both
 * colours and enables the component. Update lerps one way per half-cycle and then swaps the ends.
 * StopEffect either restores the colour at once or lets the pulse finish back at the starting
 * colour.
 */
using UnityEngine;
using TMPro;

// Pulses a text's colour (alpha) while enabled
public class TextPulse : MonoBehaviour
{
    private TextMeshProUGUI TheText;
    private Color32 startTextColor;
    private Color32 endTextColor;
    private Color32 fromTextColor;
    private Color32 toTextColor;
    private int direction = 1;
    private float t;
    private float pulseSpeed;
    private bool stopping;

    void Update()
    {
        // not started yet
        if (TheText == null)
        {
            enabled = false;
            return;
        }

        // At the default speed of 1.5, each half of the pulse takes about 0.67 seconds.
        t += Time.unscaledDeltaTime * pulseSpeed;
        TheText.color = Color32.Lerp(fromTextColor, toTextColor, t);

        if (t >= 1)
        {
            direction *= -1;
            // stopping: finish once back at the starting colour
            if (stopping && direction == 1)
            {
                StopEffect(true);
                return;
            }
            if (direction == 1)
            {
                fromTextColor = startTextColor;
                toTextColor = endTextColor;
            }
            else
            {
                fromTextColor = endTextColor;
                toTextColor = startTextColor;
            }
            t = 0;
        }
    }

    public void StartEffect()
    {
        StartEffect(1.5f);
    }

    public void StartEffect(float speed)
    {
        pulseSpeed = speed;
        stopping = false;
        //already running
        if (enabled && TheText != null) return;

        TheText = GetComponent<TextMeshProUGUI>();
        // This is read only on a fresh start, so restarting during a pulse never takes a faded
        // colour as the start.
        startTextColor = TheText.color;
        endTextColor = startTextColor;
        // For example, alpha 200 gives 50.
        endTextColor.a = (byte)(startTextColor.a / 4);

        direction = 1;
        fromTextColor = startTextColor;
        toTextColor = endTextColor;

        t = 0;
        enabled = true;
    }

    public void StopEffect(bool immediately)
    {
        if (!enabled || TheText == null) return;
        if (immediately)
        {
            TheText.color = startTextColor;
            stopping = false;
            enabled = false;
        }
        else
        {
            stopping = true;
        }
    }
}
