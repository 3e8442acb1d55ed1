/*
 * Gives the help window's buttons hover feedback and forwards every left click to
 * WorldMapHelp.ClickButton, whatever the button's type. ButtonType 0, the close button in the
 * private BUTTONS constants, only tints its own Image green on hover and back to the disabled
 * green on exit. Other types swap outline sprite, gradient material and text color, with no
 * selected state to keep.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WorldMapHelpButton : MonoBehaviour, IPointerEnterHandler, IEventSystemHandler, IPointerExitHandler, IPointerClickHandler
{
    public void OnPointerEnter(PointerEventData eventData)
    {
        if (this.ButtonType == 0)
        {
            base.GetComponent<Image>().color = Globals.GUIController.GreenColor;
            return;
        }
        this.Outline.sprite = Globals.GUIController.Outline5px;
        this.GradientImage.material = Globals.GUIController.MatGradientUILight;
        this.Text.color = Globals.GUIController.OrangeLightColor;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (this.ButtonType == 0)
        {
            base.GetComponent<Image>().color = Globals.GUIController.GreenDisabledColor;
            return;
        }
        this.Outline.sprite = Globals.GUIController.Outline2px;
        this.Text.color = Globals.GUIController.OrangeMediumColor;
        this.GradientImage.material = Globals.GUIController.MatGradientUI;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            // OK and close end the same way: the help window shuts after its sound.
            this.WorldMapHelp.ClickButton();
        }
    }

    public WorldMapHelp WorldMapHelp;

    public Image Background;

    public Image Outline;

    public TextMeshProUGUI Text;

    public Image GradientImage;

    public int ButtonType;

    private static class BUTTONS
    {
        public const int CLOSE = 0;

        public const int OK = 1;
    }
}
