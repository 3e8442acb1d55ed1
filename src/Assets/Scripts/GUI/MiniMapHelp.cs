/*
 * Shows the mini-map help as a modal and closes it on Escape, a keyboard or mouse click,
 * controller button 0 or controller cancel. OpenWindow records the frame it runs in, and Update
 * ignores that frame, so the input that opened the window does not close it at once.
 */
using UnityEngine;

// The mini-map's help window (what the map's colours and icons mean); any click or key closes it
public class MiniMapHelp : MonoBehaviour
{
    private int openedFrame;

    void Update()
    {
        if (Time.frameCount == openedFrame)
        {
            return;
        }
        if (Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.Escape) || Globals.GUIController.KeyBoardMouseClick() || Globals.GUIController.InputNavUI_GetControllerDown(0) || Globals.GUIController.InputNavUI_GetControllerCancelUpDown())
        {
            CloseWindow();
        }
    }

    public void OpenWindow()
    {
        openedFrame = Time.frameCount;
        gameObject.SetActive(true);
        Globals.GUIController.ModalShow(gameObject);
    }

    public void CloseWindow()
    {
        Globals.SoundController.PlaySound(9, false);
        // Skipped on the splash screen, world -1 (GameLogic.WORLD.SPLASH).
        if (Globals.DataStoreGeneral.CurrWorldID != -1)
        {
            Globals.LevelController.UnPauseGame();
        }
        gameObject.SetActive(false);
        Globals.GUIController.ModalHide();
        Globals.GUIController.PanelClosed();
    }
}
