/*
 * Assigns the weapon currently selected in the weapon scroller to either the primary or the
 * secondary gun slot. Pointer enter and exit switch the outline sprite, gradient material and text
 * colour between a light and a medium style taken from the shared GUI controller. A left click
 * runs SetWeaponType and plays a sound. DisableButton and EnableButton toggle
 * Background.raycastTarget, and SetWeaponType checks that same flag, so it works as the button's
 * enabled state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

public class ShipCustWeaponSetButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    public Image Background;
    public Image OutLine;
    public TextMeshProUGUI ButtonText;
    public Image GradientImage;
    /// <summary>
    /// A value of 1 writes the primary gun. Any other value writes the secondary gun.
    /// </summary>
    public int WeaponType;

    public void OnPointerEnter(PointerEventData eventData)
    {
        OutLine.color = Globals.GUIController.GreenColor;
        OutLine.sprite = Globals.GUIController.Outline5px;
        GradientImage.material = Globals.GUIController.MatGradientUILight;
        ButtonText.color = Globals.GUIController.OrangeLightColor;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        OutLine.color = Globals.GUIController.GreenColor;
        OutLine.sprite = Globals.GUIController.Outline2px;
        GradientImage.material = Globals.GUIController.MatGradientUI;
        ButtonText.color = Globals.GUIController.OrangeMediumColor;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            SetWeaponType();
            Globals.SoundController.PlaySound(9);
        }
    }

    public void SetWeaponType()
    {
        // A disabled button does nothing here, even when this method is called directly rather
        // than from a click.
        if (!Background.raycastTarget) { return; }

        // Item 0 skips the inventory check, so it can be assigned without any built copies. Any
        // other item with an ItemInvCount of 0 shows a modal instead, and the loadout stays
        // unchanged.
        if (Globals.ShipCustomize.WeaponsSelect.CurrItem != 0)
        {
            if (Globals.DataStoreInventory.GetItem(24, Globals.ShipCustomize.WeaponsSelect.CurrItem).ItemInvCount == 0)
            {
                Globals.GUIController.DisplayModalInfo("You need to build the weapon before you can use it.", new string[] { "OK" }, new System.Action[] { () => { } });
                return;
            }
        }

        if (WeaponType == 1)
        { Globals.DataStoreGeneral.Customize.CurrPrimaryGun = Globals.ShipCustomize.WeaponsSelect.CurrItem; }
        else
        { Globals.DataStoreGeneral.Customize.CurrSecondaryGun = Globals.ShipCustomize.WeaponsSelect.CurrItem; }

        // Runs only after the chosen slot has been stored, so the ship's weapon images reflect the
        // new assignment.
        Globals.ShipCustomize.SetWeaponsImage();
    }

    public void DisableButton()
    {
        OutLine.color = Globals.GUIController.ButtonDisableColor;
        ButtonText.color = Globals.GUIController.ButtonDisableColor;
        Background.raycastTarget = false;
    }

    public void EnableButton()
    {
        OutLine.color = Globals.GUIController.GreenColor;
        ButtonText.color = Globals.GUIController.OrangeMediumColor;
        Background.raycastTarget = true;
    }
}
