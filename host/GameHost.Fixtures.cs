// The engine's part for the fixtures: the prefabs LevelController and PhysBlockController load from Resources, and the packet panel's buttons.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static partial class GameHost
{
	// By fixture type (the grid's FixtureType byte, LevelController's prefab index): prefab, size in blocks, script, its trigger's interactable type (-1: none).
	static readonly (string name, int size, Type script, int interact)[] FixturePrefabs =
	{
		("FixtureOxygenStation", 2, typeof(FixtureOxygenStation), 1),
		("FixtureTeleporter", 2, typeof(FixtureTeleporter), 2),
		("FixtureLight", 1, typeof(FixtureLights), -1),
		("FixtureDoor", 1, typeof(FixtureDoor), -1),
		("FixtureDoorButton", 1, typeof(FixtureDoorButton), 0),
		("FixturePuzzleChest", 2, typeof(FixturePuzzleChest), 4),
		("FixtureMagBlockAttract", 1, typeof(FixtureMagBlock), -1),
		("FixtureMagBlockRepel", 1, typeof(FixtureMagBlock), -1),
		("FixtureTeleporterSecret", 2, typeof(FixtureTeleporter), 2),
		("FixturePuzzleChestBoss", 2, typeof(FixturePuzzleChest), 4),
		("FixturePuzzleID1", 1, typeof(FixturePuzzleID), -1),
		("FixturePuzzleID2", 1, typeof(FixturePuzzleID), -1),
		("FixturePuzzleID3", 1, typeof(FixturePuzzleID), -1),
		("FixturePuzzleID4", 1, typeof(FixturePuzzleID), -1),
		("FixturePuzzleID5", 1, typeof(FixturePuzzleID), -1),
		("FixturePuzzleID6", 1, typeof(FixturePuzzleID), -1),
		("FixturePuzzleID7", 1, typeof(FixturePuzzleID), -1),
		("FixturePuzzleID8", 1, typeof(FixturePuzzleID), -1),
		("FixturePuzzleID9", 1, typeof(FixturePuzzleID), -1),
		("FixturePuzzleID10", 1, typeof(FixturePuzzleID), -1),
		("FixturePortal", 2, typeof(FixturePortal), 5),
		("FixtureFreezer", 1, typeof(FixtureFreezer), 6),
		("FixtureUnknownGrave", 1, typeof(FixtureUnknownGrave), 7),
	};

	// The falling blocks' pieces PhysBlockController.Init loads.
	static readonly (string path, Type[] parts)[] PhysBlockPrefabs =
	{
		("Prefabs/PhysBlock", new[] { typeof(PhysBlock), typeof(MeshFilter), typeof(MeshRenderer), typeof(PolygonCollider2D), typeof(Rigidbody2D) }),
		("Prefabs/PhysBlockCol", new[] { typeof(PhysBlockStop), typeof(EdgeCollider2D) }),
		("Prefabs/SpriteAnimation", new[] { typeof(SpriteAnimator) }),
		("Prefabs/Particles/Particle_PhysBlock_Stockwaves", new[] { typeof(ParticleSystem) }),
	};

	// Set by LevelController when it pairs doors with buttons, or by the scripts themselves.
	static readonly string[] FixtureFieldsLeftEmpty = { "FixtureDoor.TheButton", "FixtureDoorButton.TheDoor", "FixtureFreezer.theFixtureFreezeMain", "InteractableObject.MainGO", "FixtureFreezerMain.TheFreezerActivators", "FixtureFreezerMain.TheFreezerBeams" };

	// Parts the scene puts on their owner's own object, with the tag it gives that object (the fixtures know the player's body by its tag;
	// the HUD's canvas group holds the whole HUD).
	static readonly Dictionary<string, string> OwnParts = new Dictionary<string, string> { { "PlayerController.TheBodyCollider", "ThePlayerTag" }, { "GUI_Hud.CanvasHUDGroup", "Untagged" } };

	static void Fixtures()
	{
		LeftEmpty.UnionWith(FixtureFieldsLeftEmpty);
		// Aura's portals show their numbers, one sprite per portal.
		Counts["LevelController.FixturePortalNum_W000"] = () => Consts.PORTALS.AURA_END_POINTS.Length;
		// A door's animation fades its light as it unlocks.
		Parts["SpriteAnimator.AminLights"] = new[] { typeof(Light) };
		// The player's close spot light fades out as he dies or is eaten, and dims while the camera pans to the Terrator level's final chest.
		Parts["LevelController.LightsPlayerSpotClose"] = new[] { typeof(Light), typeof(LightFader2) };
		// The Terrator level's final chest breaks its ice by a sprite animation, switched off until played.
		Counts["SpriteAnimatorSimple.TheFrames"] = () => 6;
		DisabledAtLoad.Add(typeof(SpriteAnimatorSimple));
		int scene = built.Count;
		for (int type = 0; type < FixturePrefabs.Length; type++)
		{
			var (name, size, script, interact) = FixturePrefabs[type];
			GameObject go = GameObject.CreatePrefab(name, typeof(FixtureController), typeof(MeshFilter), typeof(SpriteAnimator), script);
			go.GetComponent<FixtureController>().FixtureType = type;
			go.GetComponent<MeshFilter>().sharedMesh = Quad(size, size);
			foreach (Component c in go.GetComponents<Component>().Where(c => !(c is Transform))) Fill(c, go, 0);
			if (go.GetComponent<FixturePuzzleChest>() is FixturePuzzleChest chest) chest._frozenAnim.GetComponent<SpriteAnimatorSimple>().AnimationSpeed = 0.1f;
			if (interact >= 0)
			{
				GameObject trigger = (GameObject)script.GetField("Trigger").GetValue(go.GetComponent(script));
				InteractableObject io = trigger.GetComponent<InteractableObject>();
				trigger.SetActive(true);
				io.MainGO = go;
				io.InteractableType = interact;
				io.AnimationSpeed = 0.1f;
				io.enabled = false;
				// The trigger covers the fixture (which stands at its centre), set off by the player only.
				trigger.AddComponent<BoxCollider2D>().size = new Vector2(size, size);
				trigger.layer = PlayerTriggers;
			}
			if (script == typeof(FixtureDoor))
			{
				FixtureDoor door = go.GetComponent<FixtureDoor>();
				FixtureDoor_Collider hit = door.theCollider.gameObject.AddComponent<FixtureDoor_Collider>();
				hit.theDoor = door;
				// The door's trigger reaches half a block out either side of its solid block, for the player coming to it.
				go.AddComponent<BoxCollider2D>().size = new Vector2(2f, 1f);
				go.layer = PlayerTriggers;
			}
			if (script == typeof(FixtureMagBlock))
			{
				// The magnetic block's pull reaches some blocks round it: its trigger is on its own object, set off by the player.
				FixtureMagBlock mag = go.GetComponent<FixtureMagBlock>();
				Object.DestroyImmediate(mag.theTrigger.gameObject);
				mag.theTrigger = go.AddComponent<CircleCollider2D>();
				mag.theTrigger.radius = 4f;
				go.layer = PlayerTriggers;
			}
			Triggers(go);
			Resources.Register("Prefabs/Fixtures/" + name, go);
		}
		// The Terrator level's main freezer and its three beams (each beam's particles play together).
		Counts["FixtureFreezerMain.TheFixtureFreezerParticles"] = () => 2;
		Counts["FixtureFreezerBeam.TheFixtureFreezerBeamParticles"] = () => 2;
		GameObject main = GameObject.CreatePrefab("FixtureFreezerMain", typeof(FixtureFreezerMain));
		Fill(main.GetComponent<FixtureFreezerMain>(), main, 0);
		Resources.Register("Prefabs/Fixtures/FixtureFreezerMain", main);
		for (int fc = 0; fc < 3; fc++)
		{
			GameObject beam = GameObject.CreatePrefab("FixtureFreezerBeam" + fc, typeof(FixtureFreezerBeam));
			Fill(beam.GetComponent<FixtureFreezerBeam>(), beam, 0);
			Resources.Register("Prefabs/Fixtures/FixtureFreezerBeam" + fc, beam);
		}
		foreach (var (path, parts) in PhysBlockPrefabs)
		{
			GameObject go = GameObject.CreatePrefab(path.Split('/').Last(), parts);
			foreach (Component c in go.GetComponents<Component>().Where(c => !(c is Transform))) Fill(c, go, 0);
			if (go.GetComponent<PhysBlock>() != null) go.layer = Consts.LAYERS.INDEX.PHYS_BLOCKS;
			Resources.Register(path, go);
		}
		for (int bt = 0; bt < 10; bt++) Resources.Register("Meshes/PhysBlock_Type_" + bt.ToString("D2"), Quad(1, 1));
		built.RemoveRange(scene, built.Count - scene);

		// The packet panel's buttons in the order Packet.BUTTONS numbers them.
		Packet packet = UIRoot.GetComponentInChildren<Packet>(true);
		for (int i = 0; i < packet.PacketButtons.Length; i++)
		{
			packet.PacketButtons[i].ButtonType = i;
			packet.PacketButtons[i].gameObject.SetActive(true);
		}
		packet.PacketItemsContainer.SetActive(true);

		// The minimap's portal numbers: Aura's ten, or Lelantos' eleven pairs (its icons shown twice).
		MiniMapController map = UIRoot.GetComponentInChildren<MiniMapController>(true);
		map.PortalNumbers = Enumerable.Range(0, 22).Select(i => new GameObject("PortalNumbers (" + i + ")", typeof(RectTransform), typeof(Image))).ToArray();
		foreach (GameObject number in map.PortalNumbers) number.transform.SetParent(map.PortalNumbersGroup.transform, false);
		map.PortalNumbersIcons_W000 = Enumerable.Range(0, Consts.PORTALS.AURA_END_POINTS.Length).Select(i => new Sprite { name = "PortalNumbersIcons_W000 (" + i + ")" }).ToArray();
		map.PortalNumbersIcons_W003 = Enumerable.Range(0, 11).Select(i => new Sprite { name = "PortalNumbersIcons_W003 (" + i + ")" }).ToArray();

		// The backpack's item prefab, which the packet's Take fills.
		GameObject item = UIRoot.GetComponentInChildren<GUI_Backpack>(true).BackPackItemPrefab.gameObject;
		if (item.GetComponent<BackPackItem>() == null) Fill(item.AddComponent<BackPackItem>(), item, 1);
	}

	// The Aura Terrator level's dolly track the camera's cart runs along past the freezers (54.5-58.5, 30.5), among the
	// level's dolly tracks (the ends are laid at the player).
	static void DollyTrack(LevelController level, CameraFollow follow)
	{
		follow.TheDollyTrackAuraFinal.transform.SetParent(level.DollyTracks.transform, false);
		follow.TheDollyTrackAuraFinal.m_Waypoints = Enumerable.Range(0, 7).Select(i => new Cinemachine.CinemachineSmoothPath.Waypoint { position = new Vector3(44.5f + 4 * i, 34.5f, 0) }).ToArray();
		follow.TheDollyCart.m_Path = follow.TheDollyTrackAuraFinal;
	}

	// A mesh of w x h blocks from its bottom left corner, as the fixtures' and the falling blocks' meshes are.
	static Mesh Quad(int w, int h)
	{
		Mesh mesh = new Mesh { vertices = new[] { new Vector3(0, 0), new Vector3(0, h), new Vector3(w, h), new Vector3(w, 0) }, triangles = new[] { 0, 1, 2, 2, 3, 0 } };
		mesh.RecalculateBounds();
		return mesh;
	}
}
