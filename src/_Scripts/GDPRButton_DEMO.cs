/*
 * Drives one button on the GDPR_DEMO panel. Pointer enter and exit switch between a hover look and
 * a resting look. A left click either plays sound 9 and closes the panel, or sets the panel's tab
 * group and calls its ButtonAction. ButtonType picks the behaviour, and 0 marks the close button,
 * which only recolours the Image on its own GameObject. The private selected flag is written by
 * Highlight and read by ResetButton, so a highlighted button keeps its light gradient after the
 * pointer leaves.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GDPRButton_DEMO : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    public GDPR_DEMO ThePanel;
    public Image Background;
    public Image Outline;
    public TextMeshProUGUI Text;
    /// <summary>
    /// Compared with the BUTTONS constants. Any value other than 0 gets the outline hover look, but
    /// ClickButton only sets a tab group for 1 or 2 before calling ButtonAction.
    /// </summary>
    public int ButtonType;
    public Image GradientImage;

    //------------------------
    private bool selected;

    private static class BUTTONS
    {
        public const int CLOSE = 0;
        public const int OK = 1;
        public const int CANCEL = 2;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (ButtonType == BUTTONS.CLOSE)
        {
            // The close button's hover and reset paths touch only this Image, never Outline, Text
            // or GradientImage.
            GetComponent<Image>().color = Globals.GUIController.GreenColor;
        }
        else
        {
            Outline.sprite = Globals.GUIController.Outline5px;
            GradientImage.material = Globals.GUIController.MatGradientUILight;
            Text.color = Globals.GUIController.OrangeLightColor;
        }
    }

    void OnEnable()
    {
        // Runs each time the button is shown, so a button hidden while hovered comes back in its
        // resting look.
        ResetButton();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        ResetButton();
    }

    private void ResetButton()
    {
        if (ButtonType == BUTTONS.CLOSE)
        {
            GetComponent<Image>().color = Globals.GUIController.GreenDisabledColor;
        }
        else
        {
            Outline.sprite = Globals.GUIController.Outline2px;
            Text.color = Globals.GUIController.OrangeMediumColor;
            // Skipped while Highlight has marked the button selected, so the light gradient
            // survives the pointer leaving; outline sprite and text colour still reset.
            if (!selected) GradientImage.material = Globals.GUIController.MatGradientUI;
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Only the left mouse button acts; other buttons are ignored.
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            if (ButtonType == BUTTONS.CLOSE)
            {
                Globals.SoundController.PlaySound(9);
                ThePanel.CloseWindow();
            }
            else
            {
                ClickButton();
            }
        }
    }

    public void ClickButton()
    {
        switch (ButtonType)
        {
            case BUTTONS.OK: ThePanel.ChangeTabGroup(GDPR_DEMO.TAB_GROUPS.OK); break;
            case BUTTONS.CANCEL: ThePanel.ChangeTabGroup(GDPR_DEMO.TAB_GROUPS.CANCEL); break;
        }
        // Must come after the tab group is set, because ButtonActionInternal reads CurrTabGroup
        // after its delay to choose between closing and quitting.
        ThePanel.ButtonAction();
    }

    /// <summary>
    /// Changes the outline colour rather than its sprite, and records selected so that ResetButton
    /// leaves the gradient alone.
    /// </summary>
    public void Highlight(bool highlight)
    {
        if (highlight)
        {
            Outline.color = Globals.GUIController.OrangeLightColor;
            GradientImage.material = Globals.GUIController.MatGradientUILight;
            selected = true;
        }
        else
        {
            Outline.color = Globals.GUIController.GreenColor;
            GradientImage.material = Globals.GUIController.MatGradientUI;
            selected = false;
        }
    }
}
