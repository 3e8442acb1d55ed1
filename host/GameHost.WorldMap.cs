// The world map's scene pieces: its buttons, tab stops, teleporter list and hot spots, as the engine's scene holds them.
using System.Linq;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;

public static partial class GameHost
{
	// A list row and a map hot spot per teleporter (the most a planet names, Consts.TELEPORTER.TELEPORTER_NAMES).
	static int WorldMapTeleporters() { return Consts.TELEPORTER.TELEPORTER_NAMES.Max(n => n.Length); }

	// The buttons' kinds (WorldMapButton.BUTTONS) and the tab stops in WorldMap.TAB_GROUPS order; the teleporter list's rows and the map's hot spots.
	static void WireWorldMap()
	{
		WorldMap map = UIRoot.GetComponentInChildren<WorldMap>(true);
		// A button's kind is its index, so the array must stay in WorldMapButton.BUTTONS order.
		for (int i = 0; i < map.WorldMapButtons.Length; i++) map.WorldMapButtons[i].ButtonType = i;
		// Nine stops: three buttons, the teleporter list, four icon toggles, then the scanner
		// list. WorldMap.TAB_GROUPS indexes into this order.
		map.TabOrder = map.WorldMapButtons.Take(3).Select(b => b.gameObject).Append(map.theTeleportersListBox.gameObject)
			.Concat(new[] { map.PuzzleIconsCB, map.PortalIconsCB, map.ItemIconsCB, map.MiscIconsCB }.Select(t => t.gameObject)).Append(map.theItemScannerListBox.gameObject).ToArray();
		// The close button is shown but is not a tab stop.
		foreach (GameObject stop in map.TabOrder.Append(map.WorldMapButtons[WorldMapButton.BUTTONS.CLOSE].gameObject)) stop.SetActive(true);
		// Its icon toggles report to their handlers, and each scanner row's tick box to its row (a call the row's prefab keeps).
		map.PuzzleIconsCB.onValueChanged.AddListener(on => map.OnChangeColorPuzzleIcons());
		map.PortalIconsCB.onValueChanged.AddListener(on => map.OnChangeColorPortalIcons());
		map.ItemIconsCB.onValueChanged.AddListener(on => map.OnChangeColorItemIcons());
		map.MiscIconsCB.onValueChanged.AddListener(on => map.OnChangeColorMiscIcons());
		WorldMapIconsItem scannerRow = UIRoot.GetComponent<GUIController>().prefabWorldMapIconsItem.GetComponent<WorldMapIconsItem>();
		// Stored on the prefab as a persistent call, so it carries into every row made from that
		// prefab.
		UnityEventTools.AddVoidPersistentListener(scannerRow.TheChkBox.onValueChanged, scannerRow.ChkBoxChanged);
		map.theTeleportersListBox.content.gameObject.SetActive(true);
		map.theItemScannerListBox.content.gameObject.SetActive(true);
		map.TeleporterHSContainer.SetActive(true);
		map.TheMiniMapContainer.SetActive(true);
		// One row per teleporter of the planet with the most names; name lists of lengths 3, 5 and
		// 4 give 5 rows.
		for (int i = 0; i < WorldMapTeleporters(); i++)
		{
			GameObject row = new GameObject("Teleporter (" + i + ")", typeof(RectTransform));
			row.transform.SetParent(map.theTeleportersListBox.content, false);
			WorldMapTeleporterListBoxItem item = row.AddComponent<WorldMapTeleporterListBoxItem>();
			FocusControlWorldMap focus = row.AddComponent<FocusControlWorldMap>();
			focus.FocusObject = row;
			focus.FocusObjectGroup = map.TabOrder[WorldMap.TAB_GROUPS.TELEPORTERS];
			GameObject spot = new GameObject("TeleporterHS (" + i + ")", typeof(RectTransform), typeof(CircleCollider2D));
			spot.transform.SetParent(map.TeleporterHSContainer.transform, false);
			new GameObject("Glow", typeof(RectTransform), typeof(Image)).transform.SetParent(spot.transform, false);
			WorldMapTeleporterHS hs = spot.AddComponent<WorldMapTeleporterHS>();
			foreach (Component c in new Component[] { item, focus, hs })
			{
				built.Add(c);
				Fill(c, c.gameObject, 1);
			}
		}
		// The player's walking dust, a pool it cycles through on the ground (PlayerController.FixedUpdate).
		Counts.TryAdd("PlayerController.TheWalkingDust", () => 2);
		// The return to the ship scrolls the inventory's animal grid (ShipInvTabScrollView.ScrollItemIntoView), laid out by its grid.
		foreach (ShipInvTabScrollView view in built.OfType<ShipInvTabScrollView>().ToArray())
			if (view.ScrollViewContent.GetComponent<GridLayoutGroup>() == null && view.ScrollViewContent.GetComponent<LayoutGroup>() == null) built.Add(view.ScrollViewContent.AddComponent<GridLayoutGroup>());
	}
}
