/*
 * Main menu link that opens one of the Consts.DEMO_LINKS URLs. Hover turns the text and circle
 * green and sets growing. While the main menu component is enabled, Update eases the circle's
 * parent scale up to 1.1, or back down to 1, at 1.2 units per second. Controller inputs 21 and 22
 * open links 0 and 1 on the entries with buttonNum 0 and 1.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public class DemoLinks : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    public MainMenu TheMainMenu;
    public TextMeshProUGUI TheText;
    public Image TheCircle;
                                                     
    public int buttonNum;

    float maxScale = 1.1f;
    bool growing = false;


    //----------------------------------------------------
    void Update()
    {
        //grow circle
        float scale = TheCircle.transform.parent.localScale.x;

        // While the main menu component is disabled, the animation freezes at its current scale
        // and controller link input is ignored.
        if (!TheMainMenu.enabled)
            return;

        if (growing && scale < maxScale)
        {
            // At 60 fps one frame adds about 0.02, so growing from 1 to the 1.1 cap takes around
            // five frames.
            scale += Time.deltaTime * 1.2f;
            scale = Mathf.Min(maxScale, scale);

            TheCircle.transform.parent.localScale = new Vector3(scale, scale, scale);
        }

        if (!growing && scale != 1)
        {
            scale -= Time.deltaTime * 1.2f;
            scale = Mathf.Max(1, scale);
            TheCircle.transform.parent.localScale = new Vector3(scale, scale, scale);
        }

        if (buttonNum == 0 && Globals.GUIController.InputNavUI_GetControllerDown(21))
            Application.OpenURL(Consts.DEMO_LINKS[0]);

        if (buttonNum == 1 && Globals.GUIController.InputNavUI_GetControllerDown(22))
            Application.OpenURL(Consts.DEMO_LINKS[1]);

    }

    //--------------------------------------------------------
    public void OnPointerEnter(PointerEventData eventData)
    {
        TheText.color = Globals.GUIController.GreenColor;
        TheCircle.color = Globals.GUIController.GreenColor;
        growing = true;
    }

    //--------------------------------------------------------
    public void OnPointerExit(PointerEventData eventData)
    {
        TheText.color = Globals.GUIController.OrangeLightColor;
        TheCircle.color = Globals.GUIController.OrangeLightColor;
        growing = false;
    }

    //--------------------------------------------------------
    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button != PointerEventData.InputButton.Left)
            return;

        // A mouse click picks the link by sibling index, not buttonNum, so the entry's position
        // under its parent decides which URL opens.
        Application.OpenURL(Consts.DEMO_LINKS[transform.GetSiblingIndex()]);
    }

}
