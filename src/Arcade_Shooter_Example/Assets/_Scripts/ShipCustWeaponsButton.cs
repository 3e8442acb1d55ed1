/*
 * Left or right arrow that drives a ShipCustWeapons picker. Hover thickens the outline and
 * lightens the gradient unless DisabledScrollButton is set. A left click switches ShipCustomize to
 * tab group 3 and scrolls the linked picker one item in the ScrollRight direction. The picker sets
 * DisabledScrollButton and the dark styling when its selection reaches either end.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ShipCustWeaponsButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    public ShipCustWeapons WeaponsSelect;
    public Image Background;
    public Image Outline;
    public bool ScrollRight;
    public Image GradientImage;

    /// <summary>
    /// Written by ShipCustWeapons.SelectionChanged. While it is true, hover has no effect and
    /// clicks are ignored.
    /// </summary>
    [HideInInspector] public bool DisabledScrollButton;

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (!DisabledScrollButton)
        {
            Outline.sprite = Globals.GUIController.ArrowOutline5px;
            GradientImage.material = Globals.GUIController.MatGradientUILight; 
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (!DisabledScrollButton)
        { NormalButton(); }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            // A disabled arrow also skips the tab change, not just the scroll.
            if (DisabledScrollButton) { return; }
            Globals.ShipCustomize.ChangeTabGroup(3);

            if (eventData.button == PointerEventData.InputButton.Left)
            { WeaponsSelect.ScrollItem(ScrollRight, 1); }
        }
    }

    /// <summary>
    /// Also called by the picker when it disables this arrow, which resets any hover styling.
    /// </summary>
    public void NormalButton()
    {
        Outline.sprite = Globals.GUIController.ArrowOutline2px;
        GradientImage.material = Globals.GUIController.MatGradientUI;
    }
}
