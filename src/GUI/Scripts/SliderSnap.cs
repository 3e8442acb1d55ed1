/*
 * Snaps a UI Slider to SnapValue, and to its ends, when a drag comes close to them, and shows the
 * position in a label as a number in brackets. Each change refreshes the label first. Unless
 * NoSnap is set, it then compares the new value with lastValue to find the drag direction.
 * SetSliderVal moves the slider from code and clears lastValue, so that change is only recorded.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SliderSnap : MonoBehaviour
{
    public float SnapValue;
    public TextMeshProUGUI TheTextValue;
    private Slider theSlider;

    public bool StartAtZero;
    public bool NoSnap;

    /// <summary>
    /// -1 means no previous value; while it is set, ValueChanged only stores the value.
    /// </summary>
    private float lastValue = -1f;

    void Awake()
    {
        theSlider = GetComponent<Slider>();
        theSlider.onValueChanged.AddListener(delegate { ValueChanged(); });
    }

    void SetTextVal(float val)
    {
        float valRange = theSlider.maxValue - theSlider.minValue;
        float newValue = val - theSlider.minValue;

        int newVal = 0;

        if (theSlider.wholeNumbers)
        {
            newVal = (int)theSlider.value + (StartAtZero ? 0 : 1);
        }
        else
        {
            // Non-whole sliders show a percentage of the range: with min 0, max 2 and value 0.5
            // the label reads (25).
            newVal = Mathf.RoundToInt((newValue / valRange) * 100f);
        }

        TheTextValue.text = "(" + newVal + ")";
    }

    void ValueChanged()
    {
        float currVal = theSlider.value;

        // The snap window is a tenth of the range, slightly shortened. With min 0, max 1 and
        // SnapValue 0.5 it is 0.0999, so an upward drag landing on 0.55 snaps back to 0.5.
        float range = (theSlider.maxValue - theSlider.minValue) / 10f - 0.0001f;

        SetTextVal(currVal);

        if (NoSnap) { return; }

        if (lastValue != -1f)
        {
            if (currVal > lastValue)
            {
                if (currVal > SnapValue && currVal < (SnapValue + range))
                {
                    // Assigning the value raises onValueChanged again. The nested call sees
                    // exactly SnapValue, fails the strict comparisons and records it as lastValue.
                    theSlider.value = SnapValue;
                    return;
                }
                else if (currVal > theSlider.maxValue - 0.09f)
                {
                    theSlider.value = theSlider.maxValue;
                    return;
                }

            }
            else
            {
                if (currVal < SnapValue && currVal > (SnapValue - range))
                {
                    theSlider.value = SnapValue;
                    return;
                }
                else if (currVal < theSlider.minValue + 0.009f)
                {
                    theSlider.value = theSlider.minValue;
                    return;
                }
            }
        }

        lastValue = currVal;
    }

    public void SetSliderVal(float v)
    {
        lastValue = -1f;
        theSlider.value = v;
        SetTextVal(v);
    }

}
