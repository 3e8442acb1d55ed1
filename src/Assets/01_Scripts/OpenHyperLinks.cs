/*
 * Colours the links of a TextMeshProUGUI text with hoverColor while the pointer is over the text,
 * and opens the first link's url on a left click. OnPointerEnter saves the plain text in
 * normalText and writes a coloured copy in its place. OnPointerExit puts normalText back.
 * isLinkHighlighted ties the three handlers together: while the coloured copy is showing,
 * OnPointerClick reads the url from the saved text.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;

// Makes the <link="url"> of a text work: coloured with hoverColor while the mouse is over it, opened on click
public class OpenHyperLinks : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    public Color hoverColor;
    public bool isLinkHighlighted;

    private string normalText;

    public void OnPointerEnter(PointerEventData eventData)
    {
        TextMeshProUGUI theText = GetComponent<TextMeshProUGUI>();
        // Text without a link is left as it is, and isLinkHighlighted stays false, so
        // OnPointerExit then does nothing.
        if (GetLink(theText.text) == null)
        {
            return;
        }
        Color32 col = hoverColor;
        normalText = theText.text;
        // Wraps every link in a colour tag built from the colour's bytes as hex, with alpha
        // dropped; for example, hoverColor (1, 0, 0) gives
        // <color=#FF0000><link=...>...</link></color>.
        theText.text = normalText.Replace("<link=", "<color=#" + col.r.ToString("X2") + col.g.ToString("X2") + col.b.ToString("X2") + "><link=").Replace("</link>", "</link></color>");
        isLinkHighlighted = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (!isLinkHighlighted)
        {
            return;
        }
        GetComponent<TextMeshProUGUI>().text = normalText;
        isLinkHighlighted = false;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        string url = GetLink(isLinkHighlighted ? normalText : GetComponent<TextMeshProUGUI>().text);
        if (eventData.button == PointerEventData.InputButton.Left && url != null)
        {
            Application.OpenURL(url);
        }
    }

    // The first link's url in the text, null if none
    private string GetLink(string text)
    {
        int start = text.IndexOf("<link=\"");
        if (start < 0)
        {
            return null;
        }
        // Skips the 7 characters of <link=" so that start points at the url. For example, with
        // <link="a"> at 0, start becomes 7, end is 8 and the url is "a". A missing closing quote
        // gives null.
        start += 7;
        int end = text.IndexOf('"', start);
        return end < 0 ? null : text.Substring(start, end - start);
    }
}
