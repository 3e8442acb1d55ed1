/*
 * Sets cursor type 2 while the pointer hovers this element and restores type 0 on exit or disable,
 * each only when the condition checked there holds.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GUI_Hand : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
	public void OnPointerEnter(PointerEventData eventData)
	{
		Globals.GUIController.SetCursorType(2);
	}
	public void OnPointerExit(PointerEventData evenData)
	{
		if (Globals.GUIController.GUI_PanelOpen)
		{
			Globals.GUIController.SetCursorType(0);
		}
	}
	public void OnDisable()
	{
		if (Globals.LevelController == null)
		{
			Globals.GUIController.SetCursorType(0);
		}
	}
}
