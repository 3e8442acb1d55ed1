/*
 * Tints the button's Image with the hover colour while the pointer is over it and the faded colour
 * after it leaves. A left click runs ClickTheButton, which gives focus through FocusControl when
 * present and opens the entry of Consts.SOCIAL_MEDIA.URLS at ButtonType's integer value.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SocialMediaButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    public MainMenuSettings theMain;
    public Consts.SOCIAL_MEDIA.TYPES ButtonType;

    public void OnPointerEnter(PointerEventData eventData)
    {
        GetComponent<Image>().color = Consts.SOCIAL_MEDIA.HOVER_COL;
    }

    public void OnPointerExit(PointerEventData evenData)
    {
        GetComponent<Image>().color = Consts.SOCIAL_MEDIA.FADED_COL;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            ClickTheButton();
        }
    }

    public void ClickTheButton()
    {
        if (GetComponent<FocusControl>()) { GetComponent<FocusControl>().SetFocus(); }

        Application.OpenURL(Consts.SOCIAL_MEDIA.URLS[(int)ButtonType]);
    }

}
