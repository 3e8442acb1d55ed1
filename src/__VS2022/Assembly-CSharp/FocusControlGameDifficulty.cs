/*
 * On UI selection, places the shared FocusRect under TheMain at FocusObject's position and sizes
 * it to FocusObject's rect plus FocusRectBorder. It then shows the rectangle and reports this
 * object to TheMain.SetTabIdx with selectButton set.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FocusControlGameDifficulty : MonoBehaviour, ISelectHandler
{
	public GameDifficulty TheMain;

	public GameObject FocusObject;

	public Vector2 FocusRectBorder;

	public void OnSelect(BaseEventData bed)
	{
		Globals.GUIController.FocusRect.transform.SetParent(TheMain.transform);
		Globals.GUIController.FocusRect.transform.position = FocusObject.transform.position;
		// The border is added once to the full width and height, not to each side.
		Globals.GUIController.FocusRect.GetComponent<RectTransform>().sizeDelta = new Vector2(FocusObject.GetComponent<RectTransform>().rect.width + FocusRectBorder.x, FocusObject.GetComponent<RectTransform>().rect.height + FocusRectBorder.y);
		Globals.GUIController.FocusRect.SetActive(value: true);
		TheMain.SetTabIdx(base.gameObject, selectButton: true);
	}
}
