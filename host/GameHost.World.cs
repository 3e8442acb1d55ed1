// The engine's part for the worlds: the assets the game loads by path (Resources prefabs, materials) and the world scene (sceneWorld).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class GameHost
{
	// The world scene's top objects and the scripts on them (the level's blocks sit on the LevelController's object).
	static readonly (string name, Type[] scripts)[] WorldRoots =
	{
		("Level", new[] { typeof(LevelController), typeof(Blocks) }),
		("Player", new[] { typeof(PlayerController), typeof(Rigidbody2D) }),
		("Controllers", new[] { typeof(PhysBlockController), typeof(EnemyController), typeof(ProjectileController) }),
	};

	// The level's groups and parts that stand active in the world scene.
	static readonly string[] WorldActiveAtLoad = { "LevelController._backgroundCamera", "LevelController._playerCameraLights", "LevelController.theBackgroundFar", "LevelController.theBackground", "LevelController.theForeground", "LevelController.fixturesGroup", "LevelController.physBlocksGroup", "LevelController.liquidsGroup", "LevelController.borderGroup", "LevelController.itemParticleGroup", "LevelController.itemLightsGroup", "LevelController.ftGroup", "LevelController.physObjectsGroup", "LevelController.theTilesFG", "LevelController.theTilesBG", "LevelController.MiningCursor", "LevelController.MiningCursorExpGroup", "LevelController.JaxerSpikes", "LevelController.JaxerSpawners", "PhysObject.TheBody", "PhysObject.PickupTrigger", "GUI_FloatingTextController.ftObjects" };

	// Prefabs the game loads from Resources by path, with the scripts on their top object.
	static readonly Dictionary<string, Type[]> Prefabs = new Dictionary<string, Type[]>
	{
		{ "Prefabs/PlayerProjectiles_Type0", new[] { typeof(ColliderGen) } },
		{ "Prefabs/PlayerProjectiles_Type1", new[] { typeof(ColliderGen) } },
		{ "Prefabs/PlayerProjectiles_Type2", new[] { typeof(ColliderGen) } },
		{ "Prefabs/PlayerProjectiles_Type3", new[] { typeof(FlameThrowerController) } },
		{ "Prefabs/PlayerProjectiles_Type4", new[] { typeof(ColliderGen) } },
		{ "Prefabs/PlayerProjectiles_Type5", new[] { typeof(ColliderGen) } },
		{ "Prefabs/PlayerProjectiles_Type6", new[] { typeof(ColliderGen) } },
		{ "Prefabs/SpriteAnimation", new[] { typeof(SpriteAnimator) } },
		{ "Prefabs/PhysObject", new[] { typeof(PhysObject), typeof(ColliderGen) } },
		{ "Prefabs/Particles/Particle_Grave", new[] { typeof(GraveParticles) } },
		{ "Prefabs/Particles/Particle_Minerals", new[] { typeof(ParticleSystem) } },
		{ "Prefabs/Particles/Particle_Gems", new[] { typeof(ParticleSystem) } },
		{ "Prefabs/Particles/Particle_Gases", new[] { typeof(ParticleSystem) } },
		{ "Prefabs/ItemLights/ItemLight_H", new[] { typeof(Light) } },
		{ "Prefabs/Particles/Particles_Screen_Effect_000", new[] { typeof(ParticleSystem) } },
		{ "Prefabs/Particles/Particles_Screen_Effect_001", new[] { typeof(ParticleSystem) } },
		{ "Prefabs/Particles/Particles_Screen_Effect_002", new[] { typeof(ParticleSystem) } },
		{ "Prefabs/Particles/Particles_Screen_Effect_003", new[] { typeof(ParticleSystem) } },
		{ "Prefabs/PlanetEffectsAura", new Type[0] },
		{ "Prefabs/Liquid", new[] { typeof(Liquid) } },
		{ "Prefabs/LiquidAbove_0", new[] { typeof(LiquidSmoke) } },
		{ "Prefabs/LiquidAbove_1", new[] { typeof(LiquidSmoke) } },
		{ "Prefabs/LiquidAbove_2", new[] { typeof(LiquidSmoke) } },
		{ "Prefabs/LiquidAbove_3", new[] { typeof(LiquidSmoke) } },
		{ "Prefabs/LiquidSplash", new[] { typeof(ParticleSystem) } },
		{ "Prefabs/JaxerSpawner", new[] { typeof(JaxerSpawner), typeof(BoxCollider2D) } },
		{ "Prefabs/JaxerSpike", new[] { typeof(JaxerSpikeCollider), typeof(BoxCollider2D) } },
	};

	// Children a prefab's code reaches by index (a screen effect's child 1 is its fog).
	static readonly Dictionary<string, string[]> PrefabChildren = Enumerable.Range(0, 4).ToDictionary(i => string.Format("Prefabs/Particles/Particles_Screen_Effect_{0:D3}", i), i => new[] { "Particles", "Fog" })
		.Append(new KeyValuePair<string, string[]>("Prefabs/PlanetEffectsAura", new[] { "Swirls", "Motes" })).ToDictionary(p => p.Key, p => p.Value);

	// Scripts the scene holds switched off until the game starts them (a pulse or a floating text runs only once started).
	static readonly HashSet<Type> DisabledAtLoad = new HashSet<Type> { typeof(ImagePulse), typeof(GUI_FloatingText) };

	// Materials the game loads from Resources by path.
	static readonly string[] Materials = Enumerable.Range(0, Consts.SPRITES.ATLAS_SIZE.Length)
		.SelectMany(i => new[] { "", "_Unlit", "_Emis", "_Color", "_Flash" }.Select(v => string.Format("Materials/AtlasMatFG_{0:D3}{1}", i, v)))
		.Concat(Enumerable.Range(0, 4).SelectMany(i => new[] { string.Format("Materials/VerticalWater_2D_{0:D3}", i), string.Format("Materials/VerticalWater_2D_2_{0:D3}", i) }))
		.Concat(new[] { "Materials/AtlasMatBG", "Materials/AtlasMatBGF" }).ToArray();

	static void BuildAssets()
	{
		ActiveAtLoad.UnionWith(WorldActiveAtLoad);
		// Aura's Jaxer spawners hang under the level's Jaxer controller; each shows its two ends, whose coming into view calls the Jaxer out.
		Parts["LevelController.JaxerSpawners"] = new[] { typeof(JaxerController) };
		foreach (string end in new[] { "JaxerSpawner.VisiblePointStart", "JaxerSpawner.VisiblePointEnd" })
		{
			Parts[end] = new[] { typeof(SpriteRenderer), typeof(JaxerSpawnerVisible) };
			ActiveAtLoad.Add(end);
		}
		// The drops' sprites, named "<kind>_<object type>_<sub type>_<frame>" (a grave takes the frames of its closing sub type): two frames of each
		// of the grave's sub types.
		Names["PhysObjectController.TheSprites"] = Enumerable.Range(0, 10).Select(i => "PhysObject_" + Consts.PHYS_OBJECT_TYPES.GRAVE + "_" + i / 2 + "_" + i % 2).ToArray();
		Counts["PhysObjectController.TheSprites"] = () => Names["PhysObjectController.TheSprites"].Length;
		// Tartarus's fire streams (its planet effect), each with its own light, which fades on and off with the stream.
		Counts["LevelController.TartarusEnvEffect"] = () => 6;
		Parts["LevelController.TartarusEnvEffect"] = new[] { typeof(FireStream), typeof(ParticleSystem), typeof(Light) };
		OwnParts["FireStream.TheLight"] = "Untagged";
		foreach (KeyValuePair<string, Type[]> p in Prefabs)
		{
			GameObject go = GameObject.CreatePrefab(p.Key.Split('/').Last(), typeof(RectTransform));
			foreach (Type t in p.Value) built.Add(go.AddComponent(t));
			if (go.GetComponent<ColliderGen>() != null && go.GetComponent<PhysObject>() != null) go.GetComponent<ColliderGen>().TheObject = go;
			foreach (Type t in p.Value) Fill(go.GetComponent(t), go, 0);
			// A drop's collider maker lays its edge under the body, which falls, on the drops' own ground; the body and its pickup trigger
			// are half a block. A grave's interactable stands on the body and covers its block, set off by the player only.
			if (go.GetComponent<PhysObject>() is PhysObject drop)
			{
				go.GetComponent<ColliderGen>().TheObject = drop.TheBody;
				foreach (EdgeCollider2D edge in go.GetComponent<ColliderGen>()._TheColliders) edge.gameObject.layer = DropGround;
				drop.TheBody.GetComponent<BoxCollider2D>().size = drop.PickupTrigger.GetComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
				drop.InteractObject.MainGO = go;
				drop.InteractObject.enabled = false;
				drop.InteractObject.gameObject.AddComponent<BoxCollider2D>();
				drop.InteractObject.gameObject.layer = PlayerTriggers;
			}
			Triggers(go);
			// (with their renderers, whose tint Aura's planet effect fades)
			foreach (string child in PrefabChildren.TryGetValue(p.Key, out string[] children) ? children : new string[0])
				new GameObject(child, typeof(ParticleSystem), typeof(ParticleSystemRenderer)).transform.SetParent(go.transform, false);
			Resources.Register(p.Key, go);
		}
		// A spawner's column and the spikes at a Jaxer's ends are set off by the player (shots know the spikes by their tag).
		GameObject spike = (GameObject)Resources.Load("Prefabs/JaxerSpike");
		spike.layer = ((GameObject)Resources.Load("Prefabs/JaxerSpawner")).layer = PlayerTriggers;
		spike.tag = "JaxerSpikeTag";
		foreach (string m in Materials) Resources.Register(m, new Material { name = m.Split('/').Last() });
		SceneManager.Builders["sceneWorld"] = BuildWorld;
		Wire();
	}

	// Values the scene sets by hand in the HUD: its tab stops, device panel and backpack.
	static void Wire()
	{
		// The HUD's tab stop 12 is the minimap's item list, scrolled over the minimap's items container, which holds the list's rows. A row's
		// tick box reports to its row (a call the row's prefab keeps) and stands in stop 12 for its row. The item icons' group sits on the map's
		// picture, as the icons' scale (1 / the picture's) says.
		GUI_Hud hud = UIRoot.GetComponentInChildren<GUI_Hud>(true);
		MiniMapController map = hud.MiniMap;
		hud.TabOrder[12].name = "IconsItemsListBox";
		ScrollRect items = hud.TabOrder[12].AddComponent<ScrollRect>();
		items.content = map.MiniMapItemsContainer.GetComponent<RectTransform>();
		items.viewport = hud.TabOrder[12].GetComponent<RectTransform>();
		map.MiniMapItemsContainer.transform.SetParent(hud.TabOrder[12].transform, false);
		MiniMapIconsItem itemRow = UIRoot.GetComponent<GUIController>().prefabMiniMapIconsItem.GetComponent<MiniMapIconsItem>();
		UnityEventTools.AddVoidPersistentListener(itemRow.TheChkBox.onValueChanged, itemRow.ChkBoxChanged);
		FocusControlHUD tick = itemRow.TheChkBox.GetComponent<FocusControlHUD>();
		tick.TabIdx = 12;
		tick.FocusObject = itemRow.TheChkBox.gameObject;
		tick.FocusObjectParent = itemRow.gameObject;
		map.ItemsNumbersGroup.transform.SetParent(map.spr.transform, false);
		// Stop 1 is the zoom slider, which sets the HUD's zoom; 3 the minimap's view, which the cursor keys scroll; 4-7 and 13 the buttons beside
		// the minimap (zoom in, zoom out, bigger, smaller, follow); 8-11 the icon toggles, joined to their handlers, which with the item list
		// sit in the minimap's icons panel that the icons button beside the minimap shows. Each stop's focus control knows its index and
		// puts the focus on its stop.
		hud.TheZoomLevel.minValue = -20;
		hud.TheZoomLevel.maxValue = 20;
		hud.TheZoomLevel.wholeNumbers = true;
		hud.TheZoomLevel.onValueChanged.AddListener(hud.ZoomChange);
		AddPart<MiniMapMouseScroll>(map.MapContainer);
		string[] buttons = { "ZoomIn", "ZoomOut", "Bigger", "Smaller", "Follow" };
		for (int i = 0; i < buttons.Length; i++)
		{
			GameObject button = hud.TabOrder[i < 4 ? 4 + i : 13];
			button.name = buttons[i];
			button.transform.SetParent(map.transform, false);
			AddPart<MiniMapZoomButton>(button).ButtonType = i;
		}
		map.IconPuzzles.onValueChanged.AddListener(on => map.IconPuzzlesChkChange());
		map.IconMisc.onValueChanged.AddListener(on => map.IconMiscChkChange());
		map.IconPortals.onValueChanged.AddListener(on => map.IconPortalsChkChange());
		map.IconItems.onValueChanged.AddListener(on => map.IconItemsChkChange());
		GameObject[] stops = { hud.TheZoomLevel.gameObject, map.MapContainer, map.IconPuzzles.gameObject, map.IconMisc.gameObject, map.IconPortals.gameObject, map.IconItems.gameObject };
		int[] places = { 1, 3, 8, 9, 10, 11 };
		for (int i = 0; i < stops.Length; i++)
		{
			UnityEngine.Object.DestroyImmediate(hud.TabOrder[places[i]]);
			hud.TabOrder[places[i]] = stops[i];
			if (i >= 2) stops[i].transform.SetParent(map.MiniMapIcons.transform, false);
		}
		hud.TabOrder[12].transform.SetParent(map.MiniMapIcons.transform, false);
		map.IconsButton.SetActive(true);
		map.IconsButton.AddComponent<Button>().onClick.AddListener(() => map.MiniMapIcons.SetActive(true));
		for (int i = 0; i < hud.TabOrder.Length; i++)
		{
			FocusControlHUD focus = hud.TabOrder[i].GetComponent<FocusControlHUD>() ?? AddPart<FocusControlHUD>(hud.TabOrder[i]);
			focus.TabIdx = i;
			focus.FocusObject = hud.TabOrder[i];
		}
		// The HUD's tab stops, device panel and the backpack's grid stand shown in the HUD.
		foreach (GameObject stop in hud.TabOrder) stop.SetActive(true);
		hud.TheDevice.SetActive(true);
		hud.TheBackpackRef.BackPackContainer.SetActive(true);
		// The backpack item info's rows of the weapons and upgrades an item goes into: an icon for each of the customize
		// panel's weapons and upgrades, over its mark for "all materials got".
		BackpackItemInfo info = hud.TheBackpackRef.BackpackItemInfo;
		foreach (Component icon in FirstChildren<Image>(info.BuildingWeaponsContainer, 0, CustWeapons).Concat<Component>(FirstChildren<RawImage>(info.BuildingUpgradesContainer, 0, CustGridBoxes.Sum(b => b.count))))
			new GameObject("AllMaterialsGot", typeof(RectTransform)).transform.SetParent(icon.transform, false);
	}

	// The minimap's item icons: as many as the scanner can show at once on a world, the most that three items' counts in one world's data
	// (type 200 rows count the level's blocks and fixtures) add up to.
	static int ScannerIcons()
	{
		return Enumerable.Range(0, Consts.LEVELS.MAX_GAME_WORLDS).Select(w => w.ToString()).Append("0t")
			.Max(w => Resources.Load<TextAsset>("GameData/ItemWorldCountsData_" + w).text.Split('\n', StringSplitOptions.RemoveEmptyEntries)
				.Select(row => row.Trim().Split('|')).Where(row => row[0] != "200").Select(row => int.Parse(row[2])).OrderByDescending(n => n).Take(3).Sum());
	}

	// The world scene as the engine loads it: every object first, then Awake/OnEnable root by root.
	static void BuildWorld()
	{
		List<GameObject> world = new List<GameObject>();
		List<Component> scripts = new List<Component>();
		foreach (var (name, types) in WorldRoots)
		{
			GameObject go = new GameObject(name);
			go.SetActive(false);
			foreach (Type t in types) scripts.Add(go.AddComponent(t));
			world.Add(go);
			roots.Add(go);
		}
		// The player's camera: one object with the camera and its follow script, which the level names three ways.
		GameObject camera = new GameObject("PlayerCamera");
		camera.SetActive(false);
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraFollow>();
		world.Add(camera);
		roots.Add(camera);
		LevelController level = world[0].GetComponent<LevelController>();
		level._playerCamera = camera;
		level._playerCameraCamera = camera.GetComponent<Camera>();
		level._playerCameraFollow = camera.GetComponent<CameraFollow>();
		// The player's body carries its rigidbody (the player info moves the object the controller is on).
		world[1].GetComponent<PlayerController>().PlayerRB = world[1].GetComponent<Rigidbody2D>();
		scripts.Add(level._playerCameraFollow);
		// The player's collider maker stands at the level's origin (it lays its edges in world coordinates) and follows the player.
		GameObject maker = new GameObject("PlayerCollider") { layer = Consts.LAYERS.INDEX.GEOM };
		maker.transform.SetParent(world[0].transform, false);
		ColliderGen gen = maker.AddComponent<ColliderGen>();
		gen.TheObject = world[1];
		world[1].GetComponent<PlayerController>().TheCollider = gen;
		scripts.Add(gen);
		built.AddRange(scripts);
		foreach (Component c in scripts) Fill(c, c.gameObject, 0);
		foreach (GameObject r in world) Triggers(r);
		DollyTrack(level, level._playerCameraFollow);
		// The main freezer's countdown over the player stands hidden until a freezer's beam starts it.
		world[1].GetComponent<PlayerController>().FreezerCountdownText.gameObject.SetActive(false);
		foreach (GameObject r in world) r.SetActive(true);
	}
}
