/*
 * Themes a UI panel for one world. GetWorldBackgroundColorIdx picks a world ID from the main menu,
 * the ship teleporter's selected planet, or the current world. CalcBackground uses that ID to
 * index the panel textures and the per-world color and alpha tables. It tints the listed images
 * and toggles and sets the alpha on the info panels. It then scales the background to the panel
 * height, shifts it by a random horizontal offset, and puts an optional second copy directly after
 * it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelBackground : MonoBehaviour {
    public GameObject BackgroundImage, BackgroundImage2;
    public Image[] ColorizeItems;
    public Toggle[] ColorizeToggles;
    public Image[] AlphaPanels;

    // - Determine correct world background color based on save data
    public int GetWorldBackgroundColorIdx() {
        // With both IDs at -1 the main menu's world is used; a game without a world uses the
        // planet selected on the ship.
        int theWorldID;
        // - No world has been selected yet, landing pad or main menu
        if(Globals.DataStoreGeneral.CurrWorldID == -1 && Globals.DataStoreGeneral.CurrGameID == -1)
            theWorldID = Globals.GUIController._MainMenu.GetComponent<MainMenu>().BackgroundWorldID;
        else if(Globals.DataStoreGeneral.CurrWorldID == -1)
            theWorldID = Globals.ShipTeleporter.PlanetContainer.transform.GetChild(Globals.ShipTeleporter.SelectedPlanet).GetComponent<ShipPlanet>().PlanetID;
        else
            theWorldID = Globals.DataStoreGeneral.CurrWorldID;

        return theWorldID;
    }

    public void CalcBackground() {
        // Forces layout first so the rect sizes read further down reflect the current layout.
        LayoutRebuilder.ForceRebuildLayoutImmediate(GetComponent<RectTransform>());
        int theWorldID = GetWorldBackgroundColorIdx();

        // - Determine background to use
        BackgroundImage.GetComponent<RawImage>().texture = Globals.GUIController.PanelBackgrounds[theWorldID];
        if(BackgroundImage2) 
            BackgroundImage2.GetComponent<RawImage>().texture = Globals.GUIController.PanelBackgrounds[theWorldID];

        // - Colorize inputs, headers, and info areas
        for(int Idx=0;Idx<ColorizeItems.Length;Idx++) {
            // Each item keeps its own alpha; only the RGB comes from the world color.
            float a = ColorizeItems[Idx].color.a;
            Color newColor = Consts.UI_INFO.BACKGROUND_IMG_COLORS.WORLDS_INPUTS[theWorldID];
            newColor.a = a;
            ColorizeItems[Idx].color = newColor;
        }

        for(int Idx=0;Idx<ColorizeToggles.Length;Idx++) {
            ColorBlock cb = ColorizeToggles[Idx].colors;
            cb.normalColor = Consts.UI_INFO.BACKGROUND_IMG_COLORS.WORLDS_INPUTS[theWorldID];
            cb.highlightedColor = Consts.UI_INFO.BACKGROUND_IMG_COLORS.WORLDS_TOGGLE_HI[theWorldID];
            ColorizeToggles[Idx].colors = cb;
        }

        // - Make the information areas show the background a little bit (this is the alpha layer)
        for(int Idx=0;Idx<AlphaPanels.Length;Idx++) {
            // Keeps each panel's RGB and replaces only its alpha with the world's value.
            AlphaPanels[Idx].color = new Color(AlphaPanels[Idx].color.r, AlphaPanels[Idx].color.g, AlphaPanels[Idx].color.b, Consts.UI_INFO.BACKGROUND_IMG_ALPHA_PANELS.ALPHA_VAL[theWorldID]);
        }

        // - Size background and pan it out by a random amount if it's too big
        float height = GetComponent<RectTransform>().rect.height / BackgroundImage.GetComponent<RawImage>().texture.height;
        float width = BackgroundImage.GetComponent<RawImage>().texture.width * height;
        float panAmt = -(width - GetComponent<RectTransform>().rect.width);
        float ranPanPos = Random.Range(0, panAmt);
        BackgroundImage.GetComponent<RectTransform>().anchoredPosition = new Vector2(ranPanPos, 0);
        BackgroundImage.GetComponent<RectTransform>().sizeDelta = new Vector2(width, 0);
        if(BackgroundImage2) { 
            // The second copy starts exactly one scaled width to the right, so the two sit edge to
            // edge.
            BackgroundImage2.GetComponent<RectTransform>().anchoredPosition = new Vector2(ranPanPos + width, 0);
            BackgroundImage2.GetComponent<RectTransform>().sizeDelta = new Vector2(width, 0);
        }
    }
}
