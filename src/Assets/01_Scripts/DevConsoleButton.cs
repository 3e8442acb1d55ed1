/*
 * Gives one dev console button its hover, click and selection styling, and forwards clicks to the
 * owning DevConsole. Pointer enter and exit swap outline sprite, gradient material and text
 * colour. A left click selects the button and then calls DevConsole.ButtonAction. ButtonType 1 is
 * styled differently throughout: hover only tints the root Image green, and selection leaves its
 * green outline as it is.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DevConsoleButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    public DevConsole DevConsole;
    public Image Background, Outline;
    public TextMeshProUGUI Text;
    public Image GradientImage;
    /// <summary>
    /// Read as the value stored in DevConsole.selectedButton and also as the index of this button
    /// in DevConsole.DevConsoleButtons, so the two must agree.
    /// </summary>
    public int ButtonType;

    #region ========== MOUSE OVER STUFF ==========

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (ButtonType == 1)
        {
            GetComponent<Image>().color = Globals.GUIController.GreenColor;
            return;
        }

        Outline.sprite = Globals.GUIController.Outline5px;
        GradientImage.material = Globals.GUIController.MatGradientUILight;
        Text.color = Globals.GUIController.OrangeLightColor;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (ButtonType == 1)
        {
            GetComponent<Image>().color = Globals.GUIController.GreenDisabledColor;
            return;
        }

        Outline.sprite = Globals.GUIController.Outline2px;
        GradientImage.material = Globals.GUIController.MatGradientUI;
        Text.color = Globals.GUIController.OrangeMediumColor;
    }

    /// <summary>
    /// Right and middle clicks are ignored.
    /// </summary>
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
    /// Selection runs before the console action so that selectedButton already names this button
    /// when ButtonAction reads it.
    /// </summary>
    public void ClickButton()
    {
        SelectButton();
        DevConsole.ButtonAction();
    }

    public void UnSelectButton()
    {
        //*GREEN BORDER
        Outline.color = Globals.GUIController.GreenColor;
        //*EFFECT
        GradientImage.material = Globals.GUIController.MatGradientUI;
    }

    public void SelectButton()
    {
        //TURN BACK THE OLD COLORS
        if (DevConsole.selectedButton != -1)
        {
            DevConsole.DevConsoleButtons[DevConsole.selectedButton].UnSelectButton();
        }

        DevConsole.selectedButton = ButtonType;

        if (ButtonType != 1)
        {
            //*ORANGE BORDER
            Outline.color = Globals.GUIController.OrangeLightColor;
        }

        //*EFFECT
        if (ButtonType != 1)
        {
            GradientImage.material = Globals.GUIController.MatGradientUILight;
        }
    }

    #endregion ========== SELECTION STUFF ==========
}
