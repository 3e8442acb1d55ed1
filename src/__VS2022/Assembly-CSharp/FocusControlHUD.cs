/*
 * Left clicks switch the HUD tab group to TabIdx. SetFocus separately frames FocusObject with the
 * HUD focus rectangle, which it parents to FocusObject.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FocusControlHUD : MonoBehaviour, IPointerClickHandler
{
	public GameObject FocusObject;

	public GameObject FocusObjectParent;

	public Vector2 FocusRectBorder;

	public Vector2 FocusRectOffset;

	public int TabIdx;

	public void OnPointerClick(PointerEventData eventData)
	{
		if (eventData.button == PointerEventData.InputButton.Left)
		{
			if (TabIdx == 12)
			{
				// For TabIdx 12, the parent's position among its siblings is stored as the
				// selected scanner item before the tab changes.
				Globals.GUI_Hud.selectedItemScannerItem = FocusObjectParent.transform.GetSiblingIndex();
			}
			Globals.GUI_Hud.ChangeTabGroupHUD(TabIdx);
		}
	}

	public void SetFocus()
	{
		Globals.GUI_Hud.FocusRectHUD.transform.SetParent(FocusObject.transform);
		// The anchored offset is relative to FocusObject, because the rectangle was reparented to
		// it just before.
		Globals.GUI_Hud.FocusRectHUD.GetComponent<RectTransform>().anchoredPosition = FocusRectOffset;
		Globals.GUI_Hud.FocusRectHUD.GetComponent<RectTransform>().sizeDelta = new Vector2(FocusObject.GetComponent<RectTransform>().rect.width + FocusRectBorder.x, FocusObject.GetComponent<RectTransform>().rect.height + FocusRectBorder.y);
		Globals.GUI_Hud.FocusRectHUD.SetActive(value: true);
	}
}
