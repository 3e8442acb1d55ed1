/*
 * One token slot in a ShipPlanetToken group: it reacts to pointer hover and clicks, and shows its
 * state through outline colour, outline thickness and gradient material. Selection and hover
 * indices are stored on the parent ShipPlanetToken. InternalID serves as this slot's child index,
 * so PopulateTokens must have set it to the slot's position. The slot with InternalID 10 uses the
 * second circle outline sprites and the second overlay.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ShipPlanetTokenItem : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
	public RawImage ItemIcon;
	public Image OutLine;
	public Image Background;
	public Image GradientImage;

	/// <summary>
	/// ItemID indexes the teleporter token inventory; InternalID is the child position assigned by
	/// PopulateTokens.
	/// </summary>
	public int ItemID = 0;
	public int InternalID = 0;

	public ShipPlanetToken ShipPlanetToken;

	public void OnPointerEnter(PointerEventData eventData)
	{
		// The selected slot keeps its orange look while hovered, and only the hover index is
		// recorded.
		if (InternalID != ShipPlanetToken.SelectedItem)
		{
			MouseOverItem(InternalID);
		}

		ShipPlanetToken.MouseOverItem = InternalID;
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		if (InternalID != ShipPlanetToken.SelectedItem)
		{
			NormalItem(InternalID);
		}
		ShipPlanetToken.MouseOverItem = -1;
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		Globals.ShipTeleporter.ChangeTabGroup(ShipPlanetToken.TabGroup);
		SelectItem();
	}

	public void SetIconVisible()
    {
		ItemIcon.enabled = true;
	}

	/// <summary>
	/// Picks the 2 px or the 5 px circle outline; any px other than 2 gives 5 px.
	/// </summary>
	Sprite OutlinePX(int px)
    {
		if(InternalID == 10)
        {
            if (px == 2)
            {
				return Globals.GUIController.Circle2Outline2px;
			}
            else
            {
				return Globals.GUIController.Circle2Outline5px;
			}
        }
        else
        {
            if (px == 2)
            {
				return Globals.GUIController.CircleOutline2px;
			}
            else
            {
				return Globals.GUIController.CircleOutline5px;
			}
        }
	}

	/// <summary>
	/// Restyles the sibling at the given index rather than this object, which lets SelectItem
	/// restore the previous selection.
	/// </summary>
	void MouseOverItem(int item)
	{
		transform.parent.GetChild(item).GetComponent<ShipPlanetTokenItem>().OutLine.color = Globals.GUIController.GreenColor;
		transform.parent.GetChild(item).GetComponent<ShipPlanetTokenItem>().OutLine.sprite = OutlinePX(5);
		transform.parent.GetChild(item).GetComponent<ShipPlanetTokenItem>().GradientImage.material = Globals.GUIController.MatGradientUILight;
	}

	void NormalItem(int item)
	{
		transform.parent.GetChild(item).GetComponent<ShipPlanetTokenItem>().OutLine.color = Globals.GUIController.GreenColor;
		transform.parent.GetChild(item).GetComponent<ShipPlanetTokenItem>().OutLine.sprite = OutlinePX(2);
		transform.parent.GetChild(item).GetComponent<ShipPlanetTokenItem>().GradientImage.material = Globals.GUIController.MatGradientUI;
	}

	/// <summary>
	/// Does nothing if this slot is already selected. Otherwise the old selection returns to its
	/// hover or normal look, depending on MouseOverItem. The matching overlay is moved under this
	/// slot as its first child so that it draws behind, and the info box shows this token.
	/// </summary>
	public void SelectItem()
	{
		if (ShipPlanetToken.SelectedItem != InternalID)
		{
			if (ShipPlanetToken.SelectedItem != -1)
			{
				if (ShipPlanetToken.MouseOverItem == ShipPlanetToken.SelectedItem)
				{
					MouseOverItem(ShipPlanetToken.SelectedItem);
				}
				else
				{
					NormalItem(ShipPlanetToken.SelectedItem);
				}
			}

			if (InternalID == 10)
			{
				ShipPlanetToken.SelectedItemOverlay.SetActive(false);
				ShipPlanetToken.SelectedItemOverlay2.SetActive(true);
				ShipPlanetToken.SelectedItemOverlay2.transform.SetParent(this.transform, false);
				ShipPlanetToken.SelectedItemOverlay2.transform.SetAsFirstSibling();
				ShipPlanetToken.SelectedItemOverlay2.GetComponent<Image>().color = Globals.GUIController.OrangeLightColor;
			}
			else
			{
				ShipPlanetToken.SelectedItemOverlay2.SetActive(false);
				ShipPlanetToken.SelectedItemOverlay.SetActive(true);
				ShipPlanetToken.SelectedItemOverlay.transform.SetParent(this.transform, false);
				ShipPlanetToken.SelectedItemOverlay.transform.SetAsFirstSibling();
				ShipPlanetToken.SelectedItemOverlay.GetComponent<Image>().color = Globals.GUIController.OrangeLightColor;
			}

			OutLine.color = Globals.GUIController.OrangeLightColor;
			OutLine.sprite = OutlinePX(5);
			GradientImage.material = Globals.GUIController.MatGradientUILight;
			ShipPlanetToken.SelectedItem = InternalID;

			Globals.ShipTeleporter.UpdateInfoBoxItem(Consts.INVENT.TYPE_TELEPORTER_TOKENS, ItemID);
		}
	}

	public void DeSelectItem()
	{
		ShipPlanetToken.SelectedItem = -1;

		// Restyles by sibling index, while the overlay choice below goes by InternalID.
		NormalItem(transform.GetSiblingIndex());

		if (InternalID == 10)
		{
			ShipPlanetToken.SelectedItemOverlay2.SetActive(false);
		}
		else
		{
			ShipPlanetToken.SelectedItemOverlay.SetActive(false);
		}
	}
}
