/*
 * Shows the world map's help window as a modal over the map and closes it after any confirm,
 * cancel or navigation input. OpenWindow fills the legend swatches in ColorsOnMap from the minimap
 * color tables. It picks the planet-dependent colors by the PlanetID of the planet currently
 * selected in the ship teleporter. Closing goes through ClickButton, which disables the panel and
 * this component, plays sound 9 and waits that sound's length. It then re-enables the WorldMap
 * panel and hides the window.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class WorldMapHelp : MonoBehaviour
{
    private void Awake()
    {
        // The wait is built once from the length of sound 9 and reused by every close. It runs in
        // real time, so a zero time scale does not stall it.
        this.WFSR = new WaitForSecondsRealtime(Globals.SoundController.GetLength(9));
    }

    private void Update()
    {
        if (Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.LeftArrow, true) || Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.RightArrow, true) || Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.Home, true) || Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.End, true))
        {
            this.ClickButton();
        }
        if (Globals.GUIController.KeyBoardMouseClick() || Globals.GUIController.InputNavUI_GetControllerDown(0))
        {
            this.ClickButton();
        }
        if (Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.Escape) || Globals.GUIController.InputNavUI_GetControllerCancelUpDown())
        {
            this.ClickButton();
        }
    }

    public void CloseWindow()
    {
        base.gameObject.SetActive(false);
        Globals.GUIController.ModalHide();
        Globals.GUIController.PanelClosed();
    }

    public void OpenWindow()
    {
        this.EnablePanel();
        base.gameObject.SetActive(true);
        Globals.GUIController.ModalShow(base.gameObject);
        // The selected planet index picks a child of the teleporter's planet container, and that
        // child's ShipPlanet supplies the PlanetID used to index the per-planet color arrays
        // below.
        int planetID = Globals.ShipTeleporter.PlanetContainer.transform.GetChild(Globals.ShipTeleporter.SelectedPlanet).GetComponent<ShipPlanet>().PlanetID;
        // Index 0 of ColorsOnMap is not set here.
        this.ColorsOnMap[1].color = Consts.MINI_MAP_COLORS.BLOCKS_MINABLE[planetID];
        this.ColorsOnMap[2].color = Consts.MINI_MAP_COLORS.BLOCKS_UNMINABLE[planetID];
        this.ColorsOnMap[3].color = Consts.MINI_MAP_COLORS.NO_BLOCK;
        this.ColorsOnMap[4].color = Consts.MINI_MAP_COLORS.PUZZLE_AREA;
        this.ColorsOnMap[5].color = Consts.MINI_MAP_COLORS.FIXTURES[5, 0];
        this.ColorsOnMap[6].color = Consts.MINI_MAP_COLORS.GRAVE;
        this.ColorsOnMap[7].color = Consts.MINI_MAP_COLORS.FIXTURES[3, 0];
        this.ColorsOnMap[8].color = Consts.MINI_MAP_COLORS.FIXTURE_OPENDOORS;
        this.ColorsOnMap[9].color = Consts.MINI_MAP_COLORS.LIQUID[planetID];
        this.ColorsOnMap[10].color = Consts.MINI_MAP_COLORS.FIXTURES[0, 0];
        this.ColorsOnMap[11].color = Consts.MINI_MAP_COLORS.OXYGEN_EMPTY;
        this.ColorsOnMap[12].color = Consts.MINI_MAP_COLORS.TELEPORTER_USED;
        this.ColorsOnMap[13].color = Consts.MINI_MAP_COLORS.FIXTURES[1, 0];
        this.ColorsOnMap[14].color = Consts.MINI_MAP_COLORS.FIXTURES[20, 0];
    }

    private void DisablePanel()
    {
        base.enabled = false;
        this.PanelDisable.SetActive(true);
    }

    private void EnablePanel()
    {
        base.enabled = true;
        this.PanelDisable.SetActive(false);
    }

    public void ClickButton()
    {
        // Disabling this component first stops Update from handling input in the frames while the
        // closing sound plays.
        this.DisablePanel();
        Globals.SoundController.PlaySound(9, false);
        base.StartCoroutine(this.ClickButtonInternal());
    }

    public IEnumerator ClickButtonInternal()
    {
        yield return this.WFSR;
        this.WorldMap.EnablePanel();
        CloseWindow();
        yield break;
    }

    public WorldMap WorldMap;

    public GameObject PanelDisable;

    public Image[] ColorsOnMap;

    private WaitForSecondsRealtime WFSR;
}
