using UnityEngine;
using TMPro;

// Teleport screen: animates the dots after "Please wait" and shows how far the level load has got (debug counter)
public class TeleportTextAnimate : MonoBehaviour
{
    public GameObject theCounter;

    private int debugCounter;
    private int debugCounterMax;

    void Update()
    {
        int dots = (int)(Time.unscaledTime * 3f) % 4;
        Globals.GUIController.TeleportTextDots.text = new string('.', dots);
    }

    public void SetDebugCounterMax(int max)
    {
        debugCounterMax = max;
        SetDebugCounter(0);
    }

    public void SetDebugCounter(int counter)
    {
        debugCounter = counter;
        theCounter.GetComponent<TextMeshProUGUI>().text = debugCounter + "/" + debugCounterMax;
    }
}
