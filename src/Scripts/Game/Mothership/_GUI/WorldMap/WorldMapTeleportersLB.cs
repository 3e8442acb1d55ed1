/*
 * A left click on the teleporter list box makes the fourth entry of the WorldMap's TabOrder the
 * current tab.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class WorldMapTeleportersLB : MonoBehaviour, IPointerClickHandler, IEventSystemHandler
{
	public void OnPointerClick(PointerEventData eventData)
	{
		if (eventData.button == PointerEventData.InputButton.Left)
		{
			this.WorldMap.SetTabIdx(this.WorldMap.TabOrder[3]);
		}
	}

	public WorldMap WorldMap;
}
