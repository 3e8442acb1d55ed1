/*
 * Splits this object's own label text on spaces and copies the first and third pieces into the
 * width and height labels, so "1920 x 1080" gives 1920 and 1080.
 */
using TMPro;
using UnityEngine;

public class SettingsResLabel : MonoBehaviour {
    public TextMeshProUGUI TheWidth, TheHeight;

    void Start() {
        // - Break apart resolution text and UI
        string[] resParts = GetComponent<TextMeshProUGUI>().text.Split(' ');
        TheWidth.text = resParts[0];
        TheHeight.text = resParts[2];
    }
}
