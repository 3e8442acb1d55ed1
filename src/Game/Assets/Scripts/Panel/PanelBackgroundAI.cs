using UnityEngine;
using UnityEngine.UI;

public class PanelBackgroundAI : MonoBehaviour {
    public GameObject[] BackgroundImage;
    public Image[] AlphaPanels;

    /// <summary>
    /// Image b is sized to its parent's rect with no layout rebuild, so that rect must already be
    /// current. Only the alpha panels are recoloured, and planet indexes both the texture and alpha
    /// tables.
    /// </summary>
    public void CalcBackground(int planet, int b) {
        // - Determine background to use
        BackgroundImage[b].GetComponent<RawImage>().texture = Globals.GUIController.PanelBackgrounds[planet];

        // - Make the information areas show the background a little bit (this is the alpha layer)
        for(int Idx=0;Idx<AlphaPanels.Length;Idx++) {
            AlphaPanels[Idx].color = new Color(AlphaPanels[Idx].color.r, AlphaPanels[Idx].color.g, AlphaPanels[Idx].color.b, Consts.UI_INFO.BACKGROUND_IMG_ALPHA_PANELS.ALPHA_VAL[planet]);
        }

        // - Size background and pan it out by a random amount if it's too big
        float height = BackgroundImage[b].transform.parent.GetComponent<RectTransform>().rect.height / BackgroundImage[b].GetComponent<RawImage>().texture.height;
        float width = BackgroundImage[b].GetComponent<RawImage>().texture.width * height;
        float panAmt = -(width - BackgroundImage[b].transform.parent.GetComponent<RectTransform>().rect.width);

        float ranPanPos = Random.Range(0, panAmt);
        BackgroundImage[b].GetComponent<RectTransform>().anchoredPosition = new Vector2(ranPanPos, 0);
        BackgroundImage[b].GetComponent<RectTransform>().sizeDelta = new Vector2(width, 0);
    }
}
