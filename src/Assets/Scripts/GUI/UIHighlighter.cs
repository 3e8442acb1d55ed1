using UnityEngine;

// Tutorial highlight: a frame stretched over a UI element, with arrows pointing at it
public class UIHighlighter : MonoBehaviour
{
    public enum HighlightType
    {
        STRETCH
    }

    // One bit per arrow (child of Arrows: top, bottom, left, right, down-right)
    [System.Flags]
    public enum ArrowsType
    {
        TOP = 1,
        BOTTOM = 2,
        ALL_HORIZONTAL = 4 | 8,
        ALL = TOP | BOTTOM | ALL_HORIZONTAL,
        DOWNRIGHT = 16
    }

    public GameObject[] Arrows;

    public void StartHighlight(HighlightType type, ArrowsType arrows, Transform target, Vector2 offset)
    {
        StartHighlight(type, arrows, target, offset, Vector4.zero);
    }

    // border: left, top, right, bottom inset from the target's edges (negative = outside)
    public void StartHighlight(HighlightType type, ArrowsType arrows, Transform target, Vector2 offset, Vector4 border)
    {
        RectTransform rect = GetComponent<RectTransform>();
        transform.SetParent(target, false);
        transform.SetAsLastSibling();

        if (type == HighlightType.STRETCH)
        {
            rect.anchorMin = Vector2.zero;
            rect.anchorMax = new Vector2(1f, 1f);
            rect.sizeDelta = new Vector2(-(border.x + border.z), -(border.y + border.w));
            rect.anchoredPosition = offset + new Vector2((border.x - border.z) / 2f, (border.w - border.y) / 2f);
        }

        for (int i = 0; i < Arrows.Length; i++)
        {
            Arrows[i].SetActive(((int)arrows & (1 << i)) != 0);
        }

        gameObject.SetActive(true);
    }

    public void StopHighlight()
    {
        gameObject.SetActive(false);
        transform.SetParent(Globals.GUIController.UIHighlighterContainer.transform, false);
    }
}
