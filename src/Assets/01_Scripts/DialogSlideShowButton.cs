/*
 * Handles hover and left click for the slide show's buttons and routes clicks to DialogSlideShow.
 * The NEXT button shows hover by swapping its outline sprite and gradient material. Every other
 * button shows hover by raising outline, background and text alpha from 0.39215687 to fully
 * opaque. A click stores ButtonType in selectedButton and then starts the action.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DialogSlideShowButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    public DialogSlideShow DialogSlideShow;
    public Image Background, Outline;
    public TextMeshProUGUI Text;
    public Image GradientImage;
    /// <summary>
    /// Compared against the DialogSlideShow.BUTTONS values, so it must hold one of them.
    /// </summary>
    public int ButtonType;

    #region ========== MOUSE OVER STUFF ==========

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (ButtonType == DialogSlideShow.BUTTONS.NEXT)
        {
            Outline.sprite = Globals.GUIController.Outline5px;
            GradientImage.material = Globals.GUIController.MatGradientUILight;

            return;
        }

        // Only alpha changes here, so the colours set elsewhere are kept.
        Color theCol = Outline.color;
        theCol.a = RGB.OPACITY._FULLY_OPAQUE;
        Outline.color = theCol;

        theCol = Background.color;
        theCol.a = RGB.OPACITY._FULLY_OPAQUE;
        Background.color = theCol;

        theCol = Text.color;
        theCol.a = RGB.OPACITY._FULLY_OPAQUE;
        Text.color = theCol;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (ButtonType == DialogSlideShow.BUTTONS.NEXT)
        {
            Outline.sprite = Globals.GUIController.Outline2px;
            GradientImage.material = Globals.GUIController.MatGradientUI;

            return;
        }

        Color theCol = Outline.color;
        theCol.a = 0.39215687f;
        Outline.color = theCol;

        theCol = Background.color;
        theCol.a = 0.39215687f;
        Background.color = theCol;

        theCol = Text.color;
        theCol.a = 0.39215687f;
        Text.color = theCol;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button != PointerEventData.InputButton.Left)
        {
            return;
        }

        ClickButton();
    }

    #endregion ========== MOUSE OVER STUFF ==========

    #region ========== SELECTION STUFF ==========

    /// <summary>
    /// The button type must be stored before ButtonAction, because the coroutine reads
    /// selectedButton after its delay.
    /// </summary>
    public void ClickButton()
    {
        DialogSlideShow.selectedButton = ButtonType;
        DialogSlideShow.ButtonAction();
    }

    #endregion ========== SELECTION STUFF ==========
}
