/*
 * Drives one action button of the game-select panel. Hovering swaps its outline sprite, gradient
 * material and text colour, and leaving it or re-enabling it restores them. A left click on the
 * close cross plays a sound and closes the panel. Any other button tells the panel which tab group
 * to switch to, then calls the panel's ButtonAction, which acts on that group. The panel calls
 * Highlight while tabbing, and the selected flag it sets stops ResetButton from clearing that
 * highlight's gradient.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// This code goes on the AbantonButton, ChangeButton, LoadButton prefabs 


public class MainMenuGSButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    /// <summary>
    /// Values for ButtonType, set per prefab. They differ from the panel's TAB_GROUPS numbering, so
    /// ClickButton maps each one.
    /// </summary>
    private static class BUTTONS
    {
        public const int CLOSE = 0; // x in the top right hand corner
        public const int LOAD_GAME = 1;
        public const int REMOVE_GAME = 2;
        public const int RENAME_GAME = 3; 
        public const int CANCEL = 4;
    }

    // --------------

    public MainMenuGameSelect ThePanel;
    public Image Background;
    public Image Outline;
    public TextMeshProUGUI Text;
    public Image GradientImage;
    public int ButtonType; // != TAB_GROUPS, since some tab groups have more buttons that map to them, depending on selection
    /// <summary>
    /// Only Highlight sets this. While true, ResetButton leaves the light gradient in place because
    /// this button is the panel's current tab group.
    /// </summary>
    private bool selected = false;

    public void OnPointerEnter(PointerEventData eventData)
    {
        // The close cross has no outline or text to change, so it shows hover by recolouring its
        // own Image.
        if (ButtonType == BUTTONS.CLOSE)
        {
            GetComponent<Image>().color = Globals.GUIController.GreenColor;
        }
        else
        {
            Outline.sprite = Globals.GUIController.Outline5px;
            GradientImage.material = Globals.GUIController.MatGradientUILight;
            Text.color = Globals.GUIController.OrangeLightColor;
        }
    }

    /// <summary>
    /// Restores the idle look each time the panel is shown again, so a hover look left over from
    /// before it was hidden does not stay.
    /// </summary>
    void OnEnable() // If called from MainMenuGSW having opened this again
    {
        ResetButton();
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        ResetButton();
    }
    void ResetButton()
    {
        // overall pressed (as opposed to hover over) button 
        if (ButtonType == BUTTONS.CLOSE) // Close X in top right corner
        {
            GetComponent<Image>().color = Globals.GUIController.GreenDisabledColor;
        }
        else
        {
            Outline.sprite = Globals.GUIController.Outline2px;
            Text.color = Globals.GUIController.OrangeMediumColor;
            // Outline colour is not touched here, so a tab highlight's outline colour also
            // survives the pointer leaving.
            if (!selected)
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
            else
            {
                ClickButton();
            }
        }
    }


    public void ClickButton()
    {
        // Change current with to this group and make it do its thing (load/remove game)
        switch (ButtonType)
        {
            case BUTTONS.LOAD_GAME:
                ThePanel.ChangeTabGroup((int)MainMenuGameSelect.TAB_GROUPS.LOAD, false);
                break;
            case BUTTONS.REMOVE_GAME:
                ThePanel.ChangeTabGroup((int)MainMenuGameSelect.TAB_GROUPS.REMOVE, false);
                break;
            case BUTTONS.RENAME_GAME:
                // Rename passes true so the panel skips drawing the tab highlight; the panel's
                // rename action switches back to the games group itself.
                ThePanel.ChangeTabGroup((int)MainMenuGameSelect.TAB_GROUPS.RENAME, true);
                break;
            case BUTTONS.CANCEL:
                ThePanel.ChangeTabGroup((int)MainMenuGameSelect.TAB_GROUPS.CANCEL, false);
                break;
        }
        // This runs even when ChangeTabGroup returned early because the group was already current,
        // so the action follows whatever CurrTabGroup holds.
        ThePanel.ButtonAction();
    }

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
