/*
 * Drives the look and clicks of the world map's bottom buttons, whose role comes from ButtonType
 * matched against the BUTTONS constants. The close button (3) only tints its own Image between two
 * greens, and clicking it closes the panel. The other buttons swap outline sprite, gradient
 * material and text color on hover; clicking one tells the WorldMap panel which tab object is
 * current, switches its tab group and runs its action. Highlight marks a button as selected, and
 * that flag stops ResetButton from dropping the light gradient when the pointer leaves.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WorldMapButton : MonoBehaviour, IPointerEnterHandler, IEventSystemHandler, IPointerExitHandler, IPointerClickHandler
{
    public void OnPointerEnter(PointerEventData eventData)
    {
        if (this.ButtonType == 3)
        {
            base.GetComponent<Image>().color = Globals.GUIController.GreenColor;
            return;
        }
        this.Outline.sprite = Globals.GUIController.Outline5px;
        this.GradientImage.material = Globals.GUIController.MatGradientUILight;
        this.Text.color = Globals.GUIController.OrangeLightColor;
    }

    private void OnEnable()
    {
        // Runs on each activation, so a button hidden while hovered comes back in its resting
        // look.
        this.ResetButton();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        this.ResetButton();
    }

    private void ResetButton()
    {
        if (this.ButtonType == 3)
        {
            base.GetComponent<Image>().color = Globals.GUIController.GreenDisabledColor;
            return;
        }
        this.Outline.sprite = Globals.GUIController.Outline2px;
        this.Text.color = Globals.GUIController.OrangeMediumColor;
        // A selected button keeps the light gradient set by Highlight(true); only its outline and
        // text return to rest.
        if (!this.selected)
        {
            this.GradientImage.material = Globals.GUIController.MatGradientUI;
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            if (this.ButtonType == 3)
            {
                Globals.SoundController.PlaySound(9, false);
                this.ThePanel.CloseWindow();
                return;
            }
            this.ClickButton();
        }
    }

    public void ClickButton()
    {
        // The tab index is set before the tab group changes, so ButtonAction sees both. HELP (0),
        // TELEPORT (1) and CANCEL (2) each pick the tab group of the same number; a type outside 0
        // to 2 leaves the tab group as it was.
        this.ThePanel.SetTabIdx(base.gameObject);
        switch (this.ButtonType)
        {
            case 0:
                this.ThePanel.ChangeTabGroup(0);
                break;
            case 2:
                this.ThePanel.ChangeTabGroup(2);
                break;
            case 1:
                this.ThePanel.ChangeTabGroup(1);
                break;
        }
        this.ThePanel.ButtonAction();
    }

    public void Highlight(bool highlight)
    {
        if (highlight)
        {
            this.Outline.color = Globals.GUIController.OrangeLightColor;
            this.GradientImage.material = Globals.GUIController.MatGradientUILight;
            this.selected = true;
            return;
        }
        this.Outline.color = Globals.GUIController.GreenColor;
        this.GradientImage.material = Globals.GUIController.MatGradientUI;
        this.selected = false;
    }

    public WorldMap ThePanel;

    public Image Background;

    public Image Outline;

    public TextMeshProUGUI Text;

    private bool selected;

    public int ButtonType;

    public Image GradientImage;

    public static class BUTTONS
    {
        public const int HELP = 0;

        public const int TELEPORT = 1;

        public const int CANCEL = 2;

        public const int CLOSE = 3;
    }
}
