/*
 * Ship upgrade entry in the build list. Hovering toggles its MouseOver highlight. A left click
 * asks the ship customisation screen to select the upgrade named by upgradeType and upgradeID. The
 * click is refused with a one-button modal message while the wheel button at child index 3 of the
 * ship computer's wheel controller reports itself locked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

public class BuildItem : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    public GameObject MouseOver;
    public int upgradeType;
    public int upgradeID;
    public GameObject GotAllMaterials;

    //--------------------------------------------------------
    public void OnPointerEnter(PointerEventData eventData)
    {
        MouseOver.SetActive(true);
    }

    //--------------------------------------------------------
    public void OnPointerExit(PointerEventData eventData)
    {
        MouseOver.SetActive(false);
    }

    //--------------------------------------------------------
    public void OnPointerClick(PointerEventData eventData) 
    {        
        if(eventData.button == PointerEventData.InputButton.Left)
        {
            // The highlight is hidden before either outcome, so it does not stay lit under the
            // modal or after the selection changes.
            MouseOver.SetActive(false);

            //Are we allowed to change upgrades on ship?
            WheelButton wb = Globals.ShipComputer.TheWheelController.transform.GetChild(3).GetComponent<WheelButton>();
            if (wb.IsLocked())
            {
                // The single OK option runs an empty action, so dismissing the modal only closes
                // it.
                Globals.GUIController.DisplayModalInfo("Let's teleport down to the planet first.", new string[] { "OK" }, new System.Action[] { () => { } }, 0, 0, 1);
                return;
            }

            Globals.ShipCustomize.SelectUpgradeFromType(upgradeType, upgradeID);
        }
    }

}
