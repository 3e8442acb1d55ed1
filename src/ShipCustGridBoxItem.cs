/*
 * Handles one cell of a ShipCustGridBox. Hovering brightens its outline and background, and a left
 * click switches to the box's tab group and selects the cell. SelectItem moves the box's shared
 * overlay and CurrItem onto this cell, then asks ShipCustomize to show the item's details.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ShipCustGridBoxItem : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
	public ShipCustGridBox GridBox;
	public Image Background;
	public Image OutLine;
	public RawImage Icon;
	public GameObject LockIcon;
	public GameObject GotAllMaterials;
	public UIAnimator LockIconBreak;
	
	public void OnPointerEnter(PointerEventData eventData)
	{
		// Hover styling is skipped for the cell that is both selected and focused, so it keeps its
		// orange selection look.
		if (GridBox.CurrItem != transform.GetSiblingIndex() || !GridBox.hasFocus)
		{
			OutLine.color = Globals.GUIController.GreenColor;
			OutLine.sprite = Globals.GUIController.Outline5px;

			Background.color = Globals.GUIController.BackgroundLightColor;
		}
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		if (GridBox.CurrItem != transform.GetSiblingIndex() || !GridBox.hasFocus)
		{	
			NormalItem();
		}
	}
	
	public void OnPointerClick(PointerEventData eventData)
	{
		if (eventData.button == PointerEventData.InputButton.Left)
		{
			Globals.ShipCustomize.ChangeTabGroup(GridBox.GridBoxTabGroup);
			SelectItem();
		}
	}

	public void NormalItem()
	{
		OutLine.color = Globals.GUIController.GreenColor;
		OutLine.sprite = Globals.GUIController.Outline2px;
		Background.color = Globals.GUIController.BackgroundDarkColor;
	}

	public void SelectItem()
	{
		if (GridBox.CurrItem != -1)
		{
			// Deselects the previous cell by index first, which hides the shared overlay before it
			// is shown again here.
			GridBox.GridBoxContainer.transform.GetChild(GridBox.CurrItem).GetComponent<ShipCustGridBoxItem>().DeSelectItem();
		}
		
		GridBox.SelectedItemOverlay.SetActive(true);
		// The shared overlay is reparented here keeping its local layout, and as first sibling it
		// draws behind the cell's other children.
		GridBox.SelectedItemOverlay.transform.SetParent(transform, false);
		GridBox.SelectedItemOverlay.transform.SetAsFirstSibling();
		GridBox.SelectedItemOverlay.GetComponent<Image>().color = Globals.GUIController.OrangeLightColor;
	
		OutLine.color = Globals.GUIController.OrangeLightColor;
		OutLine.sprite = Globals.GUIController.Outline5px;
		
		Background.color = Globals.GUIController.BackgroundLightColor;
		
		// CurrItem is set before UpdateItemInfo, which is passed this index.
		GridBox.CurrItem = transform.GetSiblingIndex();

		Globals.ShipCustomize.UpdateItemInfo(GridBox.InventoryType, GridBox.CurrItem);
	}
	
	public void DeSelectItem()
	{
		GridBox.SelectedItemOverlay.SetActive(false);
		NormalItem();
	}

	/// <summary>
	/// Hide/ShowSelection only toggle the overlay and the outline colour; CurrItem and the outline
	/// sprite are left unchanged.
	/// </summary>
	public void HideSelection()
	{
		GridBox.SelectedItemOverlay.SetActive(false);
		OutLine.color = Globals.GUIController.GreenColor;
	}
	
	public void ShowSelection()
	{
		GridBox.SelectedItemOverlay.SetActive(true);
		OutLine.color = Globals.GUIController.OrangeLightColor;
	}
}
