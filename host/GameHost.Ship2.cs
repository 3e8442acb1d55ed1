// The ship computer's teleporter, customize and world map pieces that the code reaches by child index (added to the "Prefabs/Computer" prefab).
using System;
using System.Linq;
using UnityEngine;

public static partial class GameHost
{
	// The planets left to right: each next one is unlocked by the tokens of the one before (ShipTeleporter.GetPrevPlanet).
	static readonly int[] ShipPlanets = { Consts.INVENT.ITEM_PLANET_ID.GAZA, Consts.INVENT.ITEM_PLANET_ID.BARON, Consts.INVENT.ITEM_PLANET_ID.TORMENT9, Consts.INVENT.ITEM_PLANET_ID.ORANGETENTACLE };
	// Slots in each teleporter list (items of a kind on one planet) and the tokens row (ShipPlanetToken reaches child 10).
	const int ShipPlanetSlots = 24, ShipTokenSlots = 11;

	static void BuildShip2()
	{
		GameObject computer = (GameObject)UnityEngine.Resources.Load("Prefabs/Computer");
		ShipTeleporter teleporter = computer.GetComponentInChildren<ShipTeleporter>(true);
		for (int i = 0; i < ShipPlanets.Length; i++)
			FirstChildren<ShipPlanet>(teleporter.PlanetContainer, i, 1)[0].PlanetID = ShipPlanets[i];
		for (int v = 0; v < teleporter.TabScrollViews.Length; v++)
		{
			ShipPlanetTabScrollView view = teleporter.TabScrollViews[v];
			view.TabGroup = v;
			foreach (ShipPlanetItem item in FirstChildren<ShipPlanetItem>(view.ScrollViewContent, 0, ShipPlanetSlots)) item.ShipPlanetTabScrollView = view;
		}
		ShipPlanetToken tokens = teleporter.PlanetTokens.GetComponent<ShipPlanetToken>();
		foreach (ShipPlanetTokenItem item in FirstChildren<ShipPlanetTokenItem>(tokens.gameObject, 0, ShipTokenSlots))
		{
			item.ShipPlanetToken = tokens;
			item.ItemIcon.GetComponent<ImageRawPulse>().enabled = false;
		}
		teleporter.TeleportButton.TheText.GetComponent<TextPulse>().enabled = false;
	}

	// Children put first under a parent (the code reaches them by index), each with its script, filled as the scene's.
	static T[] FirstChildren<T>(GameObject parent, int at, int count) where T : Component
	{
		T[] made = new T[count];
		for (int i = 0; i < count; i++)
		{
			GameObject go = new GameObject(typeof(T).Name + " (" + (at + i) + ")", typeof(RectTransform));
			go.transform.SetParent(parent.transform, false);
			go.transform.SetSiblingIndex(at + i);
			made[i] = go.AddComponent<T>();
			built.Add(made[i]);
			Fill(made[i], go, 2);
		}
		return made;
	}
}
