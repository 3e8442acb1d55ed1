/*
 * One relic slot in the ship inventory: it handles hover and left clicks, marks the chosen relic
 * with an orange outline, the shared overlay and a lit back gradient, and plays that relic's intro
 * sound. Selection state lives on Globals.ShipInventory as sibling indices (RelicSelectedItem,
 * RelicSelectedItemMO), so the slot order under the parent defines identity. HighLightGroup
 * switches the selected slot between orange and green depending on whether the relics tab is
 * active, and Refresh shows its details only on that tab.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ShipRelicItem : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
	public int ItemID = 0;

	public Image MainOutLine;

	public Image GradientImage;

	public GameObject GreyOutMain;

	public RawImage ItemIcon;

	// Use this for initialization
	void Start()
	{
		// The first slot selects itself on start when no relic is selected yet.
		if (Globals.ShipInventory.RelicSelectedItem == -1 && transform.GetSiblingIndex() == 0)
		{
			SelectItem();
		}
	}

	public void OnPointerEnter(PointerEventData eventData)
	{
		if (Globals.ShipInventory.RelicSelectedItem != transform.GetSiblingIndex())
		{
			MouseOverItem(transform.GetSiblingIndex());
		}

		// The hover index is recorded even for the selected slot, so that SelectItem can restore
		// the right look later.
		Globals.ShipInventory.RelicSelectedItemMO = transform.GetSiblingIndex();
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		if (Globals.ShipInventory.RelicSelectedItem != transform.GetSiblingIndex())
		{
			NormalItem(transform.GetSiblingIndex());
		}

		Globals.ShipInventory.RelicSelectedItemMO = -1;
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		// Only left clicks switch to the relics tab and select the slot.
		if (eventData.button == PointerEventData.InputButton.Left)
		{
			Globals.ShipInventory.ChangeTabGroup(Consts.INVENT.TAB_RELICS);
			SelectItem();
		}
	}

	void MouseOverItem(int item)
	{
		transform.parent.GetChild(item).GetComponent<ShipRelicItem>().MainOutLine.color = Globals.GUIController.GreenColor;
		transform.parent.GetChild(item).GetComponent<ShipRelicItem>().MainOutLine.sprite = Globals.GUIController.Outline5px;
		Globals.DataStoreInventory.SetItemBackGradient(Consts.INVENT.TYPE_RELICS, transform.parent.GetChild(item).GetComponent<ShipRelicItem>().ItemID, null, null, true);
	}

	void NormalItem(int item)
	{
		transform.parent.GetChild(item).GetComponent<ShipRelicItem>().MainOutLine.color = Globals.GUIController.GreenColor;
		transform.parent.GetChild(item).GetComponent<ShipRelicItem>().MainOutLine.sprite = Globals.GUIController.Outline2px;
		Globals.DataStoreInventory.SetItemBackGradient(Consts.INVENT.TYPE_RELICS, transform.parent.GetChild(item).GetComponent<ShipRelicItem>().ItemID, null, null, false);
	}

	public void SelectItem()
	{
		Globals.ShipInventory.StopRelicSound();
		// After any relic sound is stopped, the intro sound SFX_RELIC_INTRO_SOUND offset by ItemID
		// plays, only on the relics tab and only for relics with a positive count. This runs even
		// when the slot is already selected.
		if (Globals.ShipInventory.CurrentTabGroup == Consts.INVENT.TAB_RELICS && Globals.DataStoreInventory.GetItem(Consts.INVENT.TYPE_RELICS, ItemID).ItemInvCount > 0)
		{
			Globals.SoundController.PlaySound(Consts.AUDIO.SFX_RELIC_INTRO_SOUND + ItemID);
		}

		if (Globals.ShipInventory.RelicSelectedItem != transform.GetSiblingIndex())
		{
			if (Globals.ShipInventory.RelicSelectedItem != -1)
			{
				if (Globals.ShipInventory.RelicSelectedItemMO == Globals.ShipInventory.RelicSelectedItem)
				{
					MouseOverItem(Globals.ShipInventory.RelicSelectedItem);
				}
				else
				{
					NormalItem(Globals.ShipInventory.RelicSelectedItem);
				}
			}
			// The shared overlay is moved under this slot as its first child so that it draws
			// behind the slot's other children.
			Globals.ShipInventory.RelicSelectedItemOverlay.SetActive(true);
			Globals.ShipInventory.RelicSelectedItemOverlay.transform.SetParent(this.transform, false);
			Globals.ShipInventory.RelicSelectedItemOverlay.transform.SetAsFirstSibling();
			MainOutLine.color = Globals.GUIController.OrangeLightColor;
			MainOutLine.sprite = Globals.GUIController.Outline5px;
			Globals.DataStoreInventory.SetItemBackGradient(Consts.INVENT.TYPE_RELICS, ItemID, null, null, true);
			Globals.ShipInventory.RelicSelectedItem = transform.GetSiblingIndex();
			// Highlight colours depend on the active tab, so a selection made from another tab
			// shows green.
			if (Globals.ShipInventory.CurrentTabGroup == Consts.INVENT.TAB_RELICS)
			{
				HighLightGroup(true);
			}
			else
			{
				HighLightGroup(false);
			}

			Refresh();
		}
	}

	/// <summary>
	/// With highlight off, the overlay stays active but turns green, and the back gradient is
	/// switched off.
	/// </summary>
	public void HighLightGroup(bool highlight)
	{
		if (highlight)
		{
			Globals.ShipInventory.RelicSelectedItemOverlay.SetActive(true);
			Globals.ShipInventory.RelicSelectedItemOverlay.GetComponent<Image>().color = Globals.GUIController.OrangeLightColor;
			MainOutLine.color = Globals.GUIController.OrangeLightColor;
			GradientImage.material = Globals.GUIController.MatGradientUILight;
		}
		else
		{
			Globals.ShipInventory.RelicSelectedItemOverlay.GetComponent<Image>().color = Globals.GUIController.GreenColor;
			MainOutLine.color = Globals.GUIController.GreenColor;
			GradientImage.material = Globals.GUIController.MatGradientUI;
		}

		Globals.DataStoreInventory.SetItemBackGradient(Consts.INVENT.TYPE_RELICS, ItemID, null, null, highlight);
	}

	/// <summary>
	/// Shows this relic in the info box only while the relics tab is active.
	/// </summary>
	public void Refresh()
	{
		if (Globals.ShipInventory.CurrentTabGroup == Consts.INVENT.TAB_RELICS)
		{
			Globals.ShipInventory.UpdateInfoBox(Consts.INVENT.TYPE_RELICS, ItemID);
		}
	}
}
