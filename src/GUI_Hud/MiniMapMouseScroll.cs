using UnityEngine;
using UnityEngine.EventSystems;

// The mini-map's view: the mouse wheel zooms it while over it (PlayerController), the cursor keys scroll it
public class MiniMapMouseScroll : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public float ScrollStep = 10f;

    public void OnPointerEnter(PointerEventData eventData)
    {
        Globals.GUI_Hud.MiniMap.IsMouseOverMapContainer = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        Globals.GUI_Hud.MiniMap.IsMouseOverMapContainer = false;
    }

    // Moves the map the way the cursor moves; the map stops following the player
    public void CursorMove(int x, int y)
    {
        MiniMapController miniMap = Globals.GUI_Hud.MiniMap;
        if (miniMap.IsFollowFlag())
        {
            miniMap.ToggleFollowFlag();
        }

        RectTransform map = miniMap.spr.GetComponent<RectTransform>();
        map.anchoredPosition = new Vector2(map.anchoredPosition.x - x * ScrollStep, map.anchoredPosition.y - y * ScrollStep);
        miniMap.UpdateMapCenter();
        miniMap.UpdatePos(true);
    }
}
