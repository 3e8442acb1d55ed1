/*
 * Handles the achievements window's buttons, with ButtonType choosing the look and behaviour:
 * CLOSE tints the button's own Image, while CANCEL changes the outline, gradient and text.
 * Clicking either type ends in AchievementsWindow.CloseWindow(true), directly for CLOSE or through
 * ChangeTabGroup and ButtonAction for CANCEL. Highlight records keyboard or controller focus in
 * selected, so a reset after hover keeps the focused gradient.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public class AchievementsWindowGSButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    private static class BUTTONS
    {
        public const int CLOSE = 0;
        public const int CANCEL = 1;
    }

    public AchievementsWindow ThePanel;
    public Image Background;
    public Image Outline;
    public TextMeshProUGUI Text;
    public Image GradientImage;
    public int ButtonType;

    /// <summary>
    /// Set by Highlight; ResetButton reads it so the light gradient survives pointer exit while the
    /// button has focus.
    /// </summary>
    private bool selected = false; // Controller selected

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Close
        if (ButtonType == BUTTONS.CLOSE)
        {
            this.GetComponent<Image>().color = Globals.GUIController.GreenColor;
        }
        else // Cancel
        {
            Outline.sprite = Globals.GUIController.Outline5px;
            GradientImage.material = Globals.GUIController.MatGradientUILight;
            Text.color = Globals.GUIController.OrangeLightColor;
        }
    }

    void OnEnable()
    {
        // Resetting on enable clears any hover look left over from when the window was last
        // closed.
        ResetButton();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        ResetButton();
    }

    /* Used to reset aesthetics */
    void ResetButton()
    {
        if (ButtonType == BUTTONS.CLOSE)
        {
            this.GetComponent<Image>().color = Globals.GUIController.GreenDisabledColor;
        }
        else // Cancel
        {
            Outline.sprite = Globals.GUIController.Outline2px;
            Text.color = Globals.GUIController.OrangeMediumColor;
            if (selected == false)
            {
                GradientImage.material = Globals.GUIController.MatGradientUI;
            }
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            if (ButtonType == BUTTONS.CLOSE)
            {
                Globals.SoundController.PlaySound(9);
                ThePanel.CloseWindow(true);
            }
            else // Cancel
            {
                this.ClickButton();
            }
        }
    }

    public void ClickButton()
    {
        // Cancel
        if (ButtonType == BUTTONS.CANCEL)
        {
            // Moves focus to the CLOSE group, which clears the list highlight, before closing.
            ThePanel.ChangeTabGroup(AchievementsWindow.TAB_GROUPS.CLOSE);
        }

        // Handles both types, including CLOSE when Update triggers it from the keyboard or a
        // controller.
        ThePanel.ButtonAction();
    }

    // Used for kb/controller navigation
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
