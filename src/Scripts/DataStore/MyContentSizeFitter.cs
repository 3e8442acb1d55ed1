using UnityEngine;
using UnityEngine.UI;

// Keeps a vertical list's height fitted to its shown children (the HUD's message list)
public class MyContentSizeFitter : MonoBehaviour
{
	// the child at idx has just been added (it counts even if not shown yet)
	public void AddNewChild(int idx)
	{
		VerticalLayoutGroup layout = GetComponent<VerticalLayoutGroup>();
		RectTransform rect = GetComponent<RectTransform>();
		float height = layout.padding.top + layout.padding.bottom;
		int shown = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			if (i == idx || transform.GetChild(i).gameObject.activeSelf)
			{
				height += transform.GetChild(i).GetComponent<RectTransform>().rect.height;
				shown++;
			}
		}
		if (shown > 1)
		{
			height += layout.spacing * (shown - 1);
		}
		rect.sizeDelta = new Vector2(rect.sizeDelta.x, height);
	}
}
