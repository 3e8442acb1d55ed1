/*
 * Handles keyboard and UI-navigation input for items in a scroll view. It moves a selection index
 * and scrolls the content so the new item stays visible. KeyBoardCheck is meant to run each frame:
 * it counts held navigation keys, acts only when exactly one is counted, and gates each move
 * through AutoRepeatDelay. Up and down moves search neighbouring children for one on another row
 * near a remembered virtual column, while TabType 0 has its own paging and selects through
 * ShipMsgItem. Item indices are child indices of ScrollViewContent throughout.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShipNetTabScrollView : MonoBehaviour {
	public int TabType;
	public GameObject SelectedItemOverlay;
	public GameObject ScrollViewContent;
	public int NumColumns;
	public int NumRowsVisible;
	public int NumRowsTotal;
	bool autoRepeatDoneOne = false;
	float keyDownStartTime = -1f;
	float autoRepeatLastTime = -1f;
	public int NetworkItemCount;
	/// <summary>
	/// Treated as 1-based by the column-centre formula, and saved and restored around SelectItem on
	/// vertical moves, so stepping through a short row can return to the same column.
	/// </summary>
	public int virtualSelectedColumn = -1;
	public int SelectedItem = -1;
	public int MouseOverItem = -1;

	/// <summary>
	/// Passes the flag to the selected message item; nothing happens with no selection or when
	/// TabType is not 0.
	/// </summary>
	public void HighLightGroup(bool highlight) {
		if (SelectedItem != -1) {
			if (TabType == 0) {
				ScrollViewContent.transform.GetChild(SelectedItem).GetComponent<ShipMsgItem>().HighLightGroup(highlight);
			}
		}
	}

	public void KeyBoardCheck() {
		// A fresh press restarts the auto-repeat timing, so the first move happens at once and
		// repeats wait again.
		if (Globals.GUIController.InputNavUI_AnyKeyDown()) {
			keyDownStartTime = Time.time;
			autoRepeatLastTime = Time.time;
			autoRepeatDoneOne = false;
		}

		// Navigation acts only when this total is exactly 1, so a combination of held keys
		// produces no move that frame.
		int numKeyDown = 0;
		if (Input.anyKey) {
			numKeyDown += Input.GetKey(KeyCode.DownArrow) ? 1 : 0;
			numKeyDown += Input.GetKey(KeyCode.S) ? 1 : 0;
			numKeyDown += Input.GetKey(KeyCode.UpArrow) ? 1 : 0;
			numKeyDown += Input.GetKey(KeyCode.W) ? 1 : 0;
			numKeyDown += Input.GetKey(KeyCode.LeftArrow) ? 1 : 0;
			numKeyDown += Input.GetKey(KeyCode.A) ? 1 : 0;
			numKeyDown += Input.GetKey(KeyCode.RightArrow) ? 1 : 0;
			numKeyDown += Input.GetKey(KeyCode.D) ? 1 : 0;
			numKeyDown += Input.GetKey(KeyCode.Home) ? 1 : 0;
			numKeyDown += Input.GetKey(KeyCode.End) ? 1 : 0;
			numKeyDown += Input.GetKey(KeyCode.PageDown) ? 1 : 0;
			numKeyDown += Input.GetKey(KeyCode.PageUp) ? 1 : 0;
		}
		numKeyDown += Globals.GUIController.InputNavUI_GetKey(KeyCode.LeftArrow, true, true) ? 1 : 0;
		numKeyDown += Globals.GUIController.InputNavUI_GetKey(KeyCode.RightArrow, true, true) ? 1 : 0;
		numKeyDown += Globals.GUIController.InputNavUI_GetKey(KeyCode.UpArrow, true, true) ? 1 : 0;
		numKeyDown += Globals.GUIController.InputNavUI_GetKey(KeyCode.DownArrow, true, true) ? 1 : 0;
		if (numKeyDown == 1) {
			// Right and left step one index, bounded by NetworkItemCount and 0; the scroll helper
			// gets dir 1 for forward moves and 0 for backward ones.
			if (Globals.GUIController.InputNavUI_GetKey(KeyCode.RightArrow) && AutoRepeatDelay() && SelectedItem + 1 < NetworkItemCount) { // RIGHT
				ScrollItemIntoView(SelectedItem + 1, 1);
				SelectItem(SelectedItem + 1);
			}

			if (Globals.GUIController.InputNavUI_GetKey(KeyCode.LeftArrow) && AutoRepeatDelay() && SelectedItem > 0) { // LEFT
				ScrollItemIntoView(SelectedItem - 1, 0);
				SelectItem(SelectedItem - 1);
			}

			if (Globals.GUIController.InputNavUI_GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.PageDown)) { // DOWN
				if (AutoRepeatDelay()) {
					int nextItem;
					int itemsDown = 1;
					// Walks active items from the selection downward. The first one whose bottom
					// edge lies below the visible bottom becomes both the new top of the view and
					// the selection. If none does, the last active item is selected. With a
					// selection of -1 the walk starts at 0.
					if (Input.GetKey(KeyCode.PageDown)) {
						if (TabType == 0) {
							int goHere = Mathf.Max(SelectedItem, 0);
							for (int x = Mathf.Max(SelectedItem, 0); x < ScrollViewContent.transform.childCount; x++) {
								if (ScrollViewContent.transform.GetChild(x).gameObject.activeInHierarchy) {
									// Visible bottom in content space. For example, offset 200 and
									// viewport 300 give 500, so an item at y -480 with height 40
									// reaches 520 and triggers the page.
									float scrollViewContentBottom = ScrollViewContent.GetComponent<RectTransform>().anchoredPosition.y + ScrollViewContent.transform.parent.GetComponent<RectTransform>().rect.height;
									if (Mathf.Abs(ScrollViewContent.transform.GetChild(x).localPosition.y) + ScrollViewContent.transform.GetChild(x).GetComponent<RectTransform>().rect.height > scrollViewContentBottom) {
										ScrollViewContent.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, Mathf.Abs(ScrollViewContent.transform.GetChild(x).localPosition.y) - ScrollViewContent.GetComponent<VerticalLayoutGroup>().padding.top);
										SelectItem(x);
										return;
									}
									goHere = x;
								}
							}
							SelectItem(goHere);
							return;
						}
						// For other tabs a page is NumRowsVisible single-row steps.
						itemsDown = NumRowsVisible;
					}
					for (int y = 0; y < itemsDown; y++) {
						if (SelectedItem < 0) {
							break;
						}
						// X centre of the virtual column: padding + (col-1)*(width+spacing) +
						// width/2. For example, padding 10, width 100, spacing 20 and column 3
						// give 10+240+50 = 300.
						float column = Globals.DataStorePirateList.GroupScrollPadding.X + ((virtualSelectedColumn - 1) * (Globals.DataStorePirateList.GroupItemSize.x + Globals.DataStorePirateList.GroupSpacing.x)) + Globals.DataStorePirateList.GroupItemSize.x / 2;
						float itemY = ScrollViewContent.transform.GetChild(SelectedItem).GetComponent<RectTransform>().localPosition.y;
						bool onNextLine = false;
						bool changeVirtualCol = true;
						nextItem = -1;

						// Scans forward up to NumColumns*itemsDown children for the first one on a
						// lower row (smaller y) whose right edge passes the column centre.
						for (int x = 1; x <= NumColumns * itemsDown; x++) {
							// Hitting the end after reaching the next row falls back to the last
							// item, and the remembered column is then not restored.
							if (SelectedItem + x == NetworkItemCount) { // down and no next item
								if (onNextLine) {
									nextItem = NetworkItemCount - 1;
									changeVirtualCol = false;
								}
								break;
							}
							if (ScrollViewContent.transform.GetChild(SelectedItem + x).GetComponent<RectTransform>().localPosition.y < itemY) {
								onNextLine = true;
								if (ScrollViewContent.transform.GetChild(SelectedItem + x).GetComponent<RectTransform>().localPosition.x + ScrollViewContent.transform.GetChild(SelectedItem + x).GetComponent<RectTransform>().sizeDelta.x > column) {
									nextItem = SelectedItem + x;
									break;
								}
							}
						}

						if (nextItem != -1) {
							ScrollItemIntoView(nextItem, 1);
							// SelectItem is called only to refresh the info box; the remembered
							// column is saved and put back around it.
							int tempVrtCol = virtualSelectedColumn;
							SelectItem(nextItem); // refresh info box
							if (changeVirtualCol) {
								virtualSelectedColumn = tempVrtCol;
							}
						}
					}
				}
			}

			if (Globals.GUIController.InputNavUI_GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.PageUp)) { // UP
				if (AutoRepeatDelay()) {
					int nextItem;
					int itemsDown = 1;
					if (Input.GetKey(KeyCode.PageUp)) {
						if (TabType == 0) {
							// Walks back to the first active item whose top is above the current
							// scroll offset. It scrolls so that item's bottom meets the viewport
							// bottom and selects it. Otherwise, including when nothing is
							// selected, it selects item 0.
							for (int x = SelectedItem; x >= 0; x--) {
								if ((ScrollViewContent.transform.GetChild(x).gameObject.activeInHierarchy && Mathf.Abs(ScrollViewContent.transform.GetChild(x).localPosition.y) < ScrollViewContent.GetComponent<RectTransform>().anchoredPosition.y)) {
									ScrollViewContent.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, Mathf.Abs(ScrollViewContent.transform.GetChild(x).localPosition.y) - ScrollViewContent.transform.parent.GetComponent<RectTransform>().rect.height + ScrollViewContent.transform.GetChild(x).GetComponent<RectTransform>().rect.height + ScrollViewContent.GetComponent<VerticalLayoutGroup>().spacing);
									SelectItem(x);
									return;
								}
							}
							SelectItem(0);
							return;
						}
						itemsDown = NumRowsVisible;
					}
					for (int y = 0; y < itemsDown; y++) {
						if (SelectedItem < 0) {
							break;
						}
						float column = Globals.DataStorePirateList.GroupScrollPadding.X + ((virtualSelectedColumn - 1) * (Globals.DataStorePirateList.GroupItemSize.x + Globals.DataStorePirateList.GroupSpacing.x)) + Globals.DataStorePirateList.GroupItemSize.x / 2;
						float itemY = ScrollViewContent.transform.GetChild(SelectedItem).GetComponent<RectTransform>().localPosition.y;

						nextItem = -1;

						// Scans backward for the nearest child on a higher row whose left edge is
						// left of the column centre; TabType 0 takes the first higher item
						// regardless of x.
						for (int x = 1; x <= NumColumns * itemsDown; x++) { 
							if (SelectedItem - x < 0) { // up and no next item
								break;
							}
							if (ScrollViewContent.transform.GetChild(SelectedItem - x).GetComponent<RectTransform>().localPosition.y > itemY) {
								if (ScrollViewContent.transform.GetChild(SelectedItem - x).GetComponent<RectTransform>().localPosition.x < column || TabType == 0) {
									nextItem = SelectedItem - x;
									break;
								}
							}
						}

						if (nextItem != -1) {
							ScrollItemIntoView(nextItem, 0);
							int tempVrtCol = virtualSelectedColumn;
							SelectItem(nextItem); // refresh info box
							virtualSelectedColumn = tempVrtCol;
						}
					}
				}
			}

			if (Globals.GUIController.InputNavUI_GetKey(KeyCode.Home)) {
				if (GetComponent<ScrollRect>().verticalScrollbar) {
					GetComponent<ScrollRect>().verticalScrollbar.value = 1f;
				}
				SelectItem(0);
			}
			if (Globals.GUIController.InputNavUI_GetKey(KeyCode.End)) {
				if (GetComponent<ScrollRect>().verticalScrollbar) {
					GetComponent<ScrollRect>().verticalScrollbar.value = 0f;
				}
				SelectItem(NetworkItemCount - 1);
			}
		}
	}

	/// <summary>
	/// TabType 0 uses GridScrollIntoView2 with just the item and content rects. Other tabs pass
	/// grid spacing, padding and visible-row count to GridScrollIntoView, and only when a vertical
	/// scrollbar exists.
	/// </summary>
	void ScrollItemIntoView(int item, int dir) {
		if (TabType == 0) {
			Globals.GUIController.GridScrollIntoView2(dir, ScrollViewContent.transform.GetChild(item).GetComponent<RectTransform>(), ScrollViewContent.GetComponent<RectTransform>());
		} else {
			if (GetComponent<ScrollRect>().verticalScrollbar) {
				Globals.GUIController.GridScrollIntoView(dir, ScrollViewContent.transform.GetChild(item).GetComponent<RectTransform>(), ScrollViewContent.GetComponent<RectTransform>(), Globals.DataStorePirateList.GroupSpacing.y, Globals.DataStorePirateList.GroupScrollPadding.Y, NumRowsVisible);
			}
		}
	}

	public void SelectItem(int item) {
		if (TabType == 0) {
			ScrollViewContent.transform.GetChild(item).GetComponent<ShipMsgItem>().SelectItem();
		}
	}

	/// <summary>
	/// True on the first call after a press, then only after the key has been held over 0.5 s and
	/// over 0.1 s has passed since the last true. For example, a press at t=0 gives true at 0,
	/// false until past 0.5, then true at 0.51 and next after 0.61.
	/// </summary>
	bool AutoRepeatDelay() {
		bool temp = (!autoRepeatDoneOne || (autoRepeatDoneOne && Time.time - keyDownStartTime > .5f && Time.time - autoRepeatLastTime > .1f));
		if (temp) {
			autoRepeatDoneOne = true;
			autoRepeatLastTime = Time.time;
		}
		return temp;
	}
}
