/*
 * Scrolls this vertical-layout content so a chosen child sits at the top. A request made while the
 * object is inactive is kept, then applied one frame after enabling, once the layout has been
 * rebuilt so child positions are current.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ShipNetMessageRefresher : MonoBehaviour {

	int ScrollToItem = -1;

	void OnEnable() {
		if (ScrollToItem != -1) {
			StartCoroutine(ScrollToCO());
		}
	}

	public void SetScrollTo(int item) {
		ScrollToItem = item;
		if (gameObject.activeInHierarchy) {
			ScrollTo();
		}
	}

	IEnumerator ScrollToCO() {
		yield return null;
		LayoutRebuilder.ForceRebuildLayoutImmediate(GetComponent<RectTransform>());
		ScrollTo();
	}

	void ScrollTo() {
		if (ScrollToItem == -1) {
			return;
		}
		float newPos = Mathf.Abs(transform.GetChild(ScrollToItem).GetComponent<RectTransform>().localPosition.y) - GetComponent<VerticalLayoutGroup>().spacing;
		// Caps the offset at content height minus parent height, the furthest it can scroll
		// without overshooting the end.
		newPos = Mathf.Min(newPos, GetComponent<RectTransform>().rect.height - transform.parent.GetComponent<RectTransform>().rect.height);
		GetComponent<RectTransform>().anchoredPosition = new Vector2(0, newPos);
		ScrollToItem = -1;
	}
}
