/*
 * Flashes a HUD message row: the background moves between a very dark and a light colour, while
 * outline and text alpha drop from 1 to 0.6. t bounces between 0 and 1 at two units per second, so
 * each half cycle takes half a second. FlashNew starts it. It stops itself after five full cycles,
 * or once a different message is selected. FlashInstaStop stops at once and leaves the colours as
 * they are.
 */
using UnityEngine;

public class HUDMsgFlash : MonoBehaviour
{
    private int flashCycles;
    private float t;
    private int dir;
    private HUDMsgItem theMsg;

    void Awake()
    {
        // Off until FlashNew sets the direction and turns it on.
        enabled = false;
        theMsg = GetComponent<HUDMsgItem>();
    }

    void Update()
    {
        t += Time.deltaTime * 2f * dir;
        t = Mathf.Clamp01(t);

        theMsg.MainAreaBackground.color = Color.Lerp(Globals.GUIController.BackgroundVeryDarkColor, Globals.GUIController.BackgroundLightColor, t);
        Color tempOLCol = theMsg.MainOutLine.color;
        tempOLCol.a = Mathf.Lerp(1f, 0.6f, t);
        theMsg.MainOutLine.color = tempOLCol;
        tempOLCol = theMsg.Text.color;
        tempOLCol.a = Mathf.Lerp(1f, 0.6f, t);
        theMsg.Text.color = tempOLCol;

        // The clamp lands t exactly on 0 or 1, so the direction flips. A cycle is counted only on
        // the return to 0, where the dark look is shown.
        if (t <= 0f || t >= 1f)
        {
            dir *= -1;
            if (t <= 0f)
            {
                flashCycles++;
                // CurrItem holds the selected row's sibling index; a flash on any other row ends
                // here.
                if (flashCycles == 5 || Globals.GUI_Messages.CurrItem != transform.GetSiblingIndex())
                {
                    enabled = false;
                }
            }
        }
    }

    public void FlashNew()
    {
        enabled = true;
        flashCycles = 0;
        t = 0f;
        dir = 1;
    }

    public void FlashInstaStop()
    {
        enabled = false;
    }
}
