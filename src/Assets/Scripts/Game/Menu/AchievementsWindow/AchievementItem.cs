/*
 * Drives one row of the achievements list: hover, click and keyboard highlight change its outline,
 * gradient and text colours, and selecting it moves the window's shared overlay under it. The
 * row's sibling index is used as its achievement index, both for the window's SelectedAchievement
 * and AchievementItemButtons and for the achievement name table, so list order, sibling order and
 * table order must agree. Selection state lives only in the window, so a newly selected row resets
 * the previous one through that list.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public class AchievementItem : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    public AchievementsWindow TheAchievementWindow;    
    public Image Background;
    public Image Outline;
    public Image GradientImage;
    public Image TheAchievementIcon;
    public TextMeshProUGUI TheAchievementName;
    public TextMeshProUGUI TheAchievementDesc;

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Only rows that are not selected react to hover; the selected row keeps its selected
        // look.
        if (TheAchievementWindow.SelectedAchievement != transform.GetSiblingIndex())
        {
            Outline.color = Globals.GUIController.GreenColor;
            Outline.sprite = Globals.GUIController.Outline5px;
            GradientImage.material = Globals.GUIController.MatGradientUILight;
            TheAchievementName.color = GetAchieveColor(true);
            TheAchievementDesc.color = GetAchieveColor(true);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (TheAchievementWindow.SelectedAchievement != transform.GetSiblingIndex())
        {
            NormalItem();
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            Globals.SoundController.PlaySound(9);
            this.ClickButton();
        }
    }

    public void NormalItem()
    {
        Outline.color = Globals.GUIController.GreenColor;
        Outline.sprite = Globals.GUIController.Outline2px;
        GradientImage.material = Globals.GUIController.MatGradientUI;
        TheAchievementName.color = GetAchieveColor(false);
        TheAchievementDesc.color = GetAchieveColor(false);
    }

    public void ClickButton()
    {
        // SelectButton sets the same colour again; both mouse clicks and the window's keyboard
        // navigation reach selection through here.
        Outline.color = Globals.GUIController.OrangeLightColor;
        this.SelectButton();
    }

    public void SelectButton()
    {
        // -1 means nothing has been selected yet, and reselecting the same row must not reset it,
        // so only a different earlier selection is returned to normal.
        if (TheAchievementWindow.SelectedAchievement != -1 && TheAchievementWindow.SelectedAchievement != transform.GetSiblingIndex())
        {
            TheAchievementWindow.AchievementItemButtons[TheAchievementWindow.SelectedAchievement].NormalItem();
        }
        TheAchievementWindow.SelectedAchievement = transform.GetSiblingIndex();
        Outline.sprite = Globals.GUIController.Outline5px;
        Outline.color = Globals.GUIController.OrangeLightColor;
        TheAchievementName.color = GetAchieveColor(true);
        TheAchievementDesc.color = GetAchieveColor(true);
        GradientImage.material = Globals.GUIController.MatGradientUILight;
        TheAchievementWindow.SelectedAchievementOverlay.SetActive(true);
        TheAchievementWindow.SelectedAchievementOverlay.transform.SetParent(this.transform, false);
        // As the first child, the overlay draws before the row's other children, so it sits behind
        // them.
        TheAchievementWindow.SelectedAchievementOverlay.transform.SetAsFirstSibling();
        // The overlay is 35 units larger than the row on each axis, e.g. a 400 x 100 row gets a
        // 435 x 135 overlay; the size comes from the row's sizeDelta.
        TheAchievementWindow.SelectedAchievementOverlay.GetComponent<RectTransform>().sizeDelta = new Vector2(this.GetComponent<RectTransform>().sizeDelta.x + 35, this.GetComponent<RectTransform>().sizeDelta.y + 35);
    }

    public void Highlight(bool highlight) // Called by KB/Controller
    {
        // Orange marks that keyboard or controller focus is on the list; green keeps the selection
        // visible while focus is on another tab group.
        if (highlight)
        {
            TheAchievementWindow.SelectedAchievementOverlay.GetComponent<Image>().color = Globals.GUIController.OrangeLightColor;
            Outline.color = Globals.GUIController.OrangeLightColor;
        }
        else
        {
            TheAchievementWindow.SelectedAchievementOverlay.GetComponent<Image>().color = Globals.GUIController.GreenColor;
            Outline.color = Globals.GUIController.GreenColor;
        }
    }

    private Color32 GetAchieveColor(bool highlight)
    {
        Color32 color;

        // There are four outcomes: earned rows use orange (light when highlighted, medium
        // otherwise), and unearned rows use the matching grey pair.
        if (Globals.Achievements.IsAchievementGot(Consts.ACHIEVEMENTS.ACHIEVE_API_NAME[transform.GetSiblingIndex()]))
        {
            if (highlight)
            {
                color = Globals.GUIController.OrangeLightColor;        
            }
            else
            {
                color = Globals.GUIController.OrangeMediumColor;
            }
        }
        else
        {
            if (highlight)
            {
                color = Globals.GUIController.AchievementTextGreyHighlight;
            }
            else
            {
                color = Globals.GUIController.AchievementTextGrey;
            }
        }

        return color;
    }
}
