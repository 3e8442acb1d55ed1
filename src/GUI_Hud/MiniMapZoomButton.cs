/*
 * Passes a left click on a button beside the mini-map to the MiniMapController, and the ButtonType
 * set on the button picks the action.
 */
using UnityEngine;
using UnityEngine.EventSystems;

// A button beside the mini-map: zoom in/out, make the map bigger/smaller, follow the player
public class MiniMapZoomButton : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Must match one of the BUTTONS values; any other number makes a click do nothing.
    /// </summary>
    public int ButtonType;

    private static class BUTTONS
    {
        public const int ZOOM_IN = 0;
        public const int ZOOM_OUT = 1;
        public const int SIZE_UP = 2;
        public const int SIZE_DOWN = 3;
        public const int FOLLOW = 4;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            ClickButton();
        }
    }

    /// <summary>
    /// Being public, it can also be called without a pointer event; the +1 and -1 choose the
    /// direction of the rescale or resize.
    /// </summary>
    public void ClickButton()
    {
        switch (ButtonType)
        {
            case BUTTONS.ZOOM_IN:
                Globals.GUI_Hud.MiniMap.ReScale(1);
                break;
            case BUTTONS.ZOOM_OUT:
                Globals.GUI_Hud.MiniMap.ReScale(-1);
                break;
            case BUTTONS.SIZE_UP:
                Globals.GUI_Hud.MiniMap.ReSize(1);
                break;
            case BUTTONS.SIZE_DOWN:
                Globals.GUI_Hud.MiniMap.ReSize(-1);
                break;
            case BUTTONS.FOLLOW:
                Globals.GUI_Hud.MiniMap.ToggleFollowFlag();
                break;
        }
    }
}
