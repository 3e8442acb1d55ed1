/*
 * Handles keyboard and controller navigation through the list of message items in a HUD panel, and
 * opens and closes that panel. Each frame, Update reads the navigation inputs, but only while a
 * world is loaded, the game is not paused without a modal controller, and HUD tab group 2 is
 * current. It acts only when exactly one input is held and an item is selected. Moves go through
 * ScrollItemIntoView, which skips inactive children, and then select the neighbouring item.
 * AutoRepeatDelay throttles held keys with timing fields that each new press resets.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUI_Messages : MonoBehaviour
{
	public void Awake()
	{
		// Registers this instance in Globals, which is how GUI_MessagesButton reaches TogglePanel.
		Globals.GUI_Messages = this;
	}

	public void Init()
	{
		// Puts the container's scroll offset back at the top; later code treats y = 0 as the top
		// and clamps upward scrolling there.
		this.MessageContainer.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0.00001f);
	}

	private void Update()
	{
		if (Globals.DataStoreGeneral.CurrWorldID == -1 || (Time.timeScale == 0f && !Globals.GUI_Hud.ModalControllerActive) || Globals.GUI_Hud.TabOrderIdx != 2)
		{
			return;
		}
		if (Globals.GUIController.InputNavUI_AnyKeyDown())
		{
			// A fresh press restarts the repeat timers, so the first step fires at once and
			// repeats wait 0.5 s.
			this.keyDownStartTime = Time.time;
			this.autoRepeatLastTime = Time.time;
			this.autoRepeatDoneOne = false;
		}
		int pressedCount = 0;
		// An arrow key counts only when it is not remapped, or through the controller's navigation
		// mapping while a modal controller is active.
		bool down = (Input.GetKey(KeyCode.DownArrow) && !Globals.GUIController.IsStandardKeyRemapped.DownArrow) || (Globals.GUI_Hud.ModalControllerActive && Globals.GUIController.InputNavUI_GetKey(KeyCode.DownArrow, true));
		bool up = (Input.GetKey(KeyCode.UpArrow) && !Globals.GUIController.IsStandardKeyRemapped.UpArrow) || (Globals.GUI_Hud.ModalControllerActive && Globals.GUIController.InputNavUI_GetKey(KeyCode.UpArrow, true));
		bool left = (Input.GetKey(KeyCode.LeftArrow) && !Globals.GUIController.IsStandardKeyRemapped.LeftArrow) || (Globals.GUI_Hud.ModalControllerActive && Globals.GUIController.InputNavUI_GetKey(KeyCode.LeftArrow, true));
		bool right = (Input.GetKey(KeyCode.RightArrow) && !Globals.GUIController.IsStandardKeyRemapped.RightArrow) || (Globals.GUI_Hud.ModalControllerActive && Globals.GUIController.InputNavUI_GetKey(KeyCode.RightArrow, true));
		bool pageDown = Input.GetKey(KeyCode.PageDown) && !Globals.GUIController.IsStandardKeyRemapped.PageDown;
		bool pageUp = Input.GetKey(KeyCode.PageUp) && !Globals.GUIController.IsStandardKeyRemapped.PageUp;
		bool home = Input.GetKey(KeyCode.Home) && !Globals.GUIController.IsStandardKeyRemapped.Home;
		bool end = Input.GetKey(KeyCode.End) && !Globals.GUIController.IsStandardKeyRemapped.End;
		// Controller inputs 7 to 10 only add to pressedCount and trigger no move themselves, so
		// holding one together with an arrow blocks the arrow.
		bool controllerHeld8 = Globals.GUI_Hud.ModalControllerActive && Globals.GUIController.InputNavUI_GetControllerHeld(8);
		bool controllerHeld10 = Globals.GUI_Hud.ModalControllerActive && Globals.GUIController.InputNavUI_GetControllerHeld(10);
		bool controllerHeld7 = Globals.GUI_Hud.ModalControllerActive && Globals.GUIController.InputNavUI_GetControllerHeld(7);
		bool controllerHeld9 = Globals.GUI_Hud.ModalControllerActive && Globals.GUIController.InputNavUI_GetControllerHeld(9);
		// pressedCount stays 0 unless some navigation input is held, so any two keys held together
		// cancel each other.
		if (Globals.GUIController.InputNavUI_AnyKey())
		{
			pressedCount += (down ? 1 : 0);
			pressedCount += (up ? 1 : 0);
			pressedCount += (left ? 1 : 0);
			pressedCount += (right ? 1 : 0);
			pressedCount += (pageDown ? 1 : 0);
			pressedCount += (pageUp ? 1 : 0);
			pressedCount += (home ? 1 : 0);
			pressedCount += (end ? 1 : 0);
			pressedCount += (controllerHeld8 ? 1 : 0);
			pressedCount += (controllerHeld10 ? 1 : 0);
			pressedCount += (controllerHeld7 ? 1 : 0);
			pressedCount += (controllerHeld9 ? 1 : 0);
		}
		if (pressedCount == 1 && this.CurrItem != -1)
		{
			// Shift scrolls the content by 10 units and leaves the selection alone. Otherwise the
			// selection moves to the next item, unless a controller is active, the current item's
			// top is aligned with the view (item y + spacing + container y == 0) and the item is
			// taller than the viewport. In that case the view scrolls within the item instead.
			// Example: an aligned item 300 high in a 200-high viewport scrolls rather than
			// advancing.
			if ((right || down || pageDown) && this.AutoRepeatDelay())
			{
				if (Input.GetKey(KeyCode.RightShift) || Input.GetKey(KeyCode.LeftShift))
				{
					this.MessageContainer.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, this.MessageContainer.GetComponent<RectTransform>().anchoredPosition.y + 10f);
				}
				else if (!Globals.DataStoreGeneral.IsControllerActive() || this.MessageContainer.transform.GetChild(this.CurrItem).GetComponent<RectTransform>().anchoredPosition.y + this.MessageContainer.GetComponent<VerticalLayoutGroup>().spacing + this.MessageContainer.GetComponent<RectTransform>().anchoredPosition.y != 0f || this.MessageContainer.transform.GetChild(this.CurrItem).GetComponent<RectTransform>().rect.height - this.MessageContainer.GetComponent<RectTransform>().parent.GetComponent<RectTransform>().rect.height <= 0f)
				{
					// Uses the store's active-message count, so the selection stops at the last
					// active message even if the container has more children.
					if (this.CurrItem < Globals.DataStorePirateMessages.GetNumActiveMsgs() - 1)
					{
						this.ScrollItemIntoView(this.CurrItem + 1, 1);
						this.MessageContainer.transform.GetChild(this.CurrItem + 1).GetComponent<HUDMsgItem>().SelectItem(true, false);
					}
				}
				else
				{
					Globals.GUIController.GridScrollIntoView2(1, this.MessageContainer.transform.GetChild(this.CurrItem).GetComponent<RectTransform>(), this.MessageContainer.GetComponent<RectTransform>(), true, true);
				}
			}
			// Mirror of the forward case. Shift scrolls up but is clamped at 0; with a controller,
			// the selection steps back only when the item is aligned or fits in the viewport.
			if ((left || up || pageUp) && this.AutoRepeatDelay())
			{
				if (Input.GetKey(KeyCode.RightShift) || Input.GetKey(KeyCode.LeftShift))
				{
					this.MessageContainer.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, Mathf.Max(0f, this.MessageContainer.GetComponent<RectTransform>().anchoredPosition.y - 10f));
				}
				else if (!Globals.DataStoreGeneral.IsControllerActive() || this.MessageContainer.transform.GetChild(this.CurrItem).GetComponent<RectTransform>().anchoredPosition.y + this.MessageContainer.GetComponent<VerticalLayoutGroup>().spacing + this.MessageContainer.GetComponent<RectTransform>().anchoredPosition.y == 0f || this.MessageContainer.transform.GetChild(this.CurrItem).GetComponent<RectTransform>().rect.height - this.MessageContainer.GetComponent<RectTransform>().parent.GetComponent<RectTransform>().rect.height <= 0f)
				{
					// At the first item nothing happens.
					if (this.CurrItem > 0)
					{
						this.ScrollItemIntoView(this.CurrItem - 1, 0);
						this.MessageContainer.transform.GetChild(this.CurrItem - 1).GetComponent<HUDMsgItem>().SelectItem(true, false);
					}
				}
				else
				{
					Globals.GUIController.GridScrollIntoView2(1, this.MessageContainer.transform.GetChild(this.CurrItem).GetComponent<RectTransform>(), this.MessageContainer.GetComponent<RectTransform>(), true, false);
				}
			}
			if (home)
			{
				// Home and End skip AutoRepeatDelay, so they repeat every frame while held.
				this.ScrollItemIntoView(0, 0);
				this.MessageContainer.transform.GetChild(0).GetComponent<HUDMsgItem>().SelectItem(true, false);
			}
			if (end)
			{
				this.ScrollItemIntoView(Globals.DataStorePirateMessages.GetNumActiveMsgs() - 1, 1);
				this.MessageContainer.transform.GetChild(Globals.DataStorePirateMessages.GetNumActiveMsgs() - 1).GetComponent<HUDMsgItem>().SelectItem(true, false);
			}
		}
	}

	/// <summary>
	/// Searches from item for an active child, backward when dir is 0 and forward otherwise, and
	/// scrolls it into view. If none exists, CurrItem moves one step against dir. Example: moving
	/// up from 2 with children 0 and 1 inactive ends at -1 and sets CurrItem to 3. The caller still
	/// selects the requested index.
	/// </summary>
	private void ScrollItemIntoView(int item, int dir)
	{
		if (dir == 0)
		{
			while (item >= 0 && !this.MessageContainer.transform.GetChild(item).gameObject.activeInHierarchy)
			{
				item--;
			}
			if (item == -1)
			{
				this.CurrItem++;
				return;
			}
		}
		else
		{
			while (item < this.MessageContainer.transform.childCount && !this.MessageContainer.transform.GetChild(item).gameObject.activeInHierarchy)
			{
				item++;
			}
			if (item == this.MessageContainer.transform.childCount)
			{
				this.CurrItem--;
				return;
			}
		}
		Globals.GUIController.GridScrollIntoView2(dir, this.MessageContainer.transform.GetChild(item).GetComponent<RectTransform>(), this.MessageContainer.GetComponent<RectTransform>(), true, false);
	}

	private bool AutoRepeatDelay()
	{
		// Always true on the first call after a press. After that it needs the key held for more
		// than 0.5 s and more than 0.1 s since the last step. Example: a press at t = 1.0 steps
		// then, next after 1.5, then every 0.1 s. Each successful call consumes the slot.
		bool ready = !this.autoRepeatDoneOne || (this.autoRepeatDoneOne && Time.time - this.keyDownStartTime > 0.5f && Time.time - this.autoRepeatLastTime > 0.1f);
		if (ready)
		{
			this.autoRepeatDoneOne = true;
			this.autoRepeatLastTime = Time.time;
		}
		return ready;
	}

	public bool IsOpen()
	{
		return this.open;
	}

	public void TogglePanel()
	{
		if (this.open)
		{
			this.ClosePanel();
			return;
		}
		// Opening also switches to tab group 2, which Update requires; ClosePanel switches to
		// group 3.
		this.OpenPanel();
		Globals.GUI_Hud.ChangeTabGroupHUD(2);
	}

	public void OpenPanel()
	{
		this.open = true;
		base.gameObject.SetActive(true);
	}

	public void ClosePanel()
	{
		this.open = false;
		base.gameObject.SetActive(false);
		Globals.GUI_Hud.ChangeTabGroupHUD(3);
	}

	public void HighLightGroup(bool highlight)
	{
		// -1 means no item is selected.
		if (this.CurrItem != -1)
		{
			this.MessageContainer.transform.GetChild(this.CurrItem).GetComponent<HUDMsgItem>().HighLight(highlight);
		}
	}

	public GameObject MessageContainer;

	public GameObject HUDMsgItemPrefab;

	public GameObject SelectedItemOverlay;

	private bool open;

	/// <summary>
	/// Index into MessageContainer's children; -1 means nothing is selected.
	/// </summary>
	public int CurrItem = -1;

	/// <summary>
	/// Set to -1 until the first navigation press.
	/// </summary>
	private float keyDownStartTime = -1f;

	private float autoRepeatLastTime = -1f;

	/// <summary>
	/// False until the first step after a press, so that step skips the repeat delay.
	/// </summary>
	private bool autoRepeatDoneOne;
}
