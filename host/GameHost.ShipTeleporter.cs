// The ship computer's teleporter, customize and world map pieces that the code reaches by child index (added to the "Prefabs/Computer" prefab).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static partial class GameHost
{
	// The planets left to right: each next one is unlocked by the tokens of the one before (ShipTeleporter.GetPrevPlanet).
	static readonly int[] ShipPlanets = { Consts.INVENT.ITEM_PLANET_ID.GAZA, Consts.INVENT.ITEM_PLANET_ID.BARON, Consts.INVENT.ITEM_PLANET_ID.TORMENT9, Consts.INVENT.ITEM_PLANET_ID.ORANGETENTACLE };
	// Slots in each teleporter list (items of a kind on one planet) and the tokens row (ShipPlanetToken reaches child 10).
	const int ShipPlanetSlots = 24, ShipTokenSlots = 11;

	// The customize panel's grid boxes (CUST_GRID_BOX_TYPE order): their tab group, item type and number of items (the game's fixed item lists).
	static readonly (Consts.CUST_TAB_GROUP tab, Consts.ITEM_DATA_TYPES type, int count)[] CustGridBoxes =
	{
		(Consts.CUST_TAB_GROUP.CHOOSE_RADAR, Consts.ITEM_DATA_TYPES.KNOWN_UPGRADES_DEVICE, 14),
		(Consts.CUST_TAB_GROUP.CHOOSE_ARMOUR, Consts.ITEM_DATA_TYPES.KNOWN_UPGRADES_ARMOUR, 6),
		(Consts.CUST_TAB_GROUP.CHOOSE_ENERGY, Consts.ITEM_DATA_TYPES.KNOWN_UPGRADES_ENERGY_STORAGE, 8),
		(Consts.CUST_TAB_GROUP.CHOOSE_ENGINE, Consts.ITEM_DATA_TYPES.KNOWN_UPGRADES_ENGINE, 3),
	};
	// Weapons in the scroll row, and places for the materials an item needs (the most any item needs).
	const int CustWeapons = 7, CustMaterials = 8;

	static void BuildTeleporter()
	{
		GameObject computer = (GameObject)UnityEngine.Resources.Load("Prefabs/Computer");
		ShipTeleporter teleporter = computer.GetComponentInChildren<ShipTeleporter>(true);
		for (int i = 0; i < ShipPlanets.Length; i++)
			FirstChildren<ShipPlanet>(teleporter.PlanetContainer, i, 1)[0].PlanetID = ShipPlanets[i];
		for (int v = 0; v < teleporter.TabScrollViews.Length; v++)
		{
			ShipPlanetTabScrollView view = teleporter.TabScrollViews[v];
			view.TabGroup = v;
			view.ScrollViewContent.SetActive(true);
			foreach (ShipPlanetItem item in FirstChildren<ShipPlanetItem>(view.ScrollViewContent, 0, ShipPlanetSlots))
			{
				item.ShipPlanetTabScrollView = view;
				// An enemy's box has no ransom marker (no enemy is held for ransom).
				if (v == Consts.TELEPORTER.TAB_GROUPS.ENEMIES)
				{
					Object.DestroyImmediate(item.RansomMarker);
					item.RansomMarker = null;
				}
			}
		}
		ShipPlanetToken tokens = teleporter.PlanetTokens.GetComponent<ShipPlanetToken>();
		// The tokens are their own tab group; the frames over the token selected are tinted.
		tokens.TabGroup = Consts.TELEPORTER.TAB_GROUPS.TOKENS;
		tokens.SelectedItemOverlay.AddComponent<Image>();
		tokens.SelectedItemOverlay2.AddComponent<Image>();
		// The token that flies to the planet it unlocks dissolves in by its material.
		tokens.TokenAnimation.GetComponent<RawImage>().material = (Material)Blank(typeof(Material), "Dissolve");
		foreach (ShipPlanetTokenItem item in FirstChildren<ShipPlanetTokenItem>(tokens.gameObject, 0, ShipTokenSlots))
		{
			item.ShipPlanetToken = tokens;
			item.ItemIcon.GetComponent<ImageRawPulse>().enabled = false;
		}
		teleporter.TeleportButton.TheText.GetComponent<TextPulse>().enabled = false;
		// The teleporter's planets, tokens, lists, button and background are shown in the prefab.
		BuildCustomize(computer.GetComponentInChildren<ShipCustomize>(true));
		foreach (GameObject shown in teleporter.TabScrollViews.Select(v => v.gameObject).Concat(new[] { teleporter.PlanetContainer, teleporter.PlanetTokens, teleporter.TeleportButton.gameObject, teleporter.BackgroundImgContainer })) shown.SetActive(true);
	}

	// The weapons row (an item each, its selection frame first), the grid boxes with their items, the materials list and the build button.
	static void BuildCustomize(ShipCustomize customize)
	{
		ShipCustWeapons weapons = customize.WeaponsSelect;
		weapons.InventoryType = (int)Consts.ITEM_DATA_TYPES.WEAPON_DEVICE_PART;
		weapons.RightArrow = Own<ShipCustWeaponsButton>(weapons, "RightArrow");
		weapons.LeftArrow.ScrollRight = true;
		weapons.WeaponSetButton2 = Own<ShipCustWeaponSetButton>(weapons, "WeaponSetButton2");
		weapons.WeaponSetButton1.WeaponType = 1;
		weapons.WeaponSetButton2.WeaponType = 2;
		weapons.ScrollContainer.AddComponent<HorizontalLayoutGroup>();
		foreach (ShipCustWeaponsItem item in FirstChildren<ShipCustWeaponsItem>(weapons.ScrollContainer, 0, CustWeapons))
		{
			item.gameObject.AddComponent<Image>().sprite = (Sprite)Blank(typeof(Sprite), item.name);
			FirstChildren<Image>(item.gameObject, 0, 1);
		}
		customize.GridBoxes = CustGridBoxes.Select((g, i) =>
		{
			ShipCustGridBox box = FirstChildren<ShipCustGridBox>(customize.gameObject, customize.transform.childCount, 1)[0];
			box.name = ((Consts.CUST_GRID_BOX_TYPE)i).ToString();
			box.SelectedItemOverlay.AddComponent<Image>();
			box.GridBoxType = i;
			box.GridBoxTabGroup = (int)g.tab;
			box.InventoryType = (int)g.type;
			foreach (ShipCustGridBoxItem item in FirstChildren<ShipCustGridBoxItem>(box.GridBoxContainer, 0, g.count))
			{
				item.GridBox = box;
				item.LockIconBreak = Own<UIAnimator>(item, "LockIconBreak");
			}
			box.GridBoxContainer.SetActive(true);
			return box;
		}).ToArray();
		FirstChildren<UpgradeMaterialItem>(customize.MaterialsNeededContainer, 0, CustMaterials);
		foreach (Component shown in new Component[] { weapons, weapons.ScrollContainer.transform, weapons.LeftArrow, weapons.RightArrow, weapons.WeaponSetButton1, weapons.WeaponSetButton2, customize.MaterialsNeededContainer.transform, customize.InfoBuildButton.transform }) shown.gameObject.SetActive(true);
		Fill(customize.InfoBuildButton.AddComponent<ShipCustInfoBuildButton>(), customize.InfoBuildButton, 2);
		Fill(customize.InfoBuildButton.AddComponent<ControllerButtonController>(), customize.InfoBuildButton, 2);
	}

	// A script of an object's own (the scene gives a field the one script of its kind already there).
	static T Own<T>(Component owner, string name) where T : Component
	{
		GameObject go = new GameObject(name, typeof(RectTransform));
		go.transform.SetParent(owner.transform, false);
		T made = go.AddComponent<T>();
		built.Add(made);
		Fill(made, go, 2);
		return made;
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
