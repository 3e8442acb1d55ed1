/*
 * Frames FocusObject with the shared FocusRect, parenting the rectangle to FocusObject itself and
 * offsetting it locally by FocusRectOffset. The rectangle is sized to FocusObject's rect plus
 * FocusRectBorder.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FocusControlWorldMap : MonoBehaviour, ISelectHandler
{
	public WorldMap TheMain;

	public GameObject FocusObject;

	public GameObject FocusObjectGroup;

	public Vector2 FocusRectBorder;

	public Vector2 FocusRectOffset;

	public void OnSelect(BaseEventData bed)
	{
		SetFocus(set: true);
	}

	public void SetFocus(bool set)
	{
		Globals.GUIController.FocusRect.transform.SetParent(FocusObject.transform);
		Globals.GUIController.FocusRect.transform.localPosition = FocusRectOffset;
		Globals.GUIController.FocusRect.GetComponent<RectTransform>().sizeDelta = new Vector2(FocusObject.GetComponent<RectTransform>().rect.width + FocusRectBorder.x, FocusObject.GetComponent<RectTransform>().rect.height + FocusRectBorder.y);
		Globals.GUIController.FocusRect.SetActive(value: true);
		// UI selection passes true, so TheMain.SetTabIdx receives FocusObjectGroup rather than
		// this object. Passing false only moves the rectangle.
		if (set)
		{
			TheMain.SetTabIdx(FocusObjectGroup);
		}
	}
}
