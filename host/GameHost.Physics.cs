// The engine's part for the 2D physics: the layers the scene's objects stand on (the game's queries filter by them), the
// project's layer collision matrix, and which colliders are triggers.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static partial class GameHost
{
	// The engine's built-in layer the triggers only the player sets off stand on.
	const int PlayerTriggers = 2;
	// The project's layer the drops' collider makers lay their edges on (the prefab's, unnamed in Consts), which only the drops meet: the
	// level refreshes only the player's and the enemies' edges as blocks go.
	const int DropGround = 22;

	static readonly Dictionary<string, int> SceneLayers = new Dictionary<string, int>
	{
		{ "PlayerController.TheBodyCollider", Consts.LAYERS.INDEX.THE_PLAYER },
		{ "PhysObject.TheBody", Consts.LAYERS.INDEX.PHYS_OBJECTS },
		{ "PhysObject.PickupTrigger", PlayerTriggers },
		{ "ColliderGen._TheColliders", Consts.LAYERS.INDEX.GEOM },
		{ "FixtureDoor.theCollider", Consts.LAYERS.INDEX.DOORS },
		{ "EnemyAI.EnemyTouchTrigger", Consts.LAYERS.INDEX.ENEMIES_TOUCH_TRIGGER },
		{ "EnemyAI.PlayerAttractionZone", PlayerTriggers },
		{ "EnemyAI.PlayerAttackZone", PlayerTriggers },
		{ "TerratorSegment.TheTouchTrigger", Consts.LAYERS.INDEX.ENEMIES_TOUCH_TRIGGER },
		{ "TerratorHead.mouthOpenZone", PlayerTriggers },
		{ "TerratorHead.eatZone", PlayerTriggers },
	};

	// The project's layer collision matrix: each layer and the layers it meets (every other pair is ignored). Player shots fly on Default.
	static readonly (int layer, int[] meets)[] LayerMatrix =
	{
		(Consts.LAYERS.INDEX.THE_PLAYER, new[] { Consts.LAYERS.INDEX.GEOM, Consts.LAYERS.INDEX.DOORS, Consts.LAYERS.INDEX.PHYS_BLOCKS, PlayerTriggers, Consts.LAYERS.INDEX.ENEMIES_TOUCH_TRIGGER, Consts.LAYERS.INDEX.WEBS }),
		(0, new[] { Consts.LAYERS.INDEX.GEOM, Consts.LAYERS.INDEX.DOORS, Consts.LAYERS.INDEX.PHYS_BLOCKS, Consts.LAYERS.INDEX.ENEMIES_TOUCH_TRIGGER, Consts.LAYERS.INDEX.WEBS }),
		(Consts.LAYERS.INDEX.PHYS_OBJECTS, new[] { DropGround, Consts.LAYERS.INDEX.DOORS, Consts.LAYERS.INDEX.PHYS_BLOCKS }),
		(Consts.LAYERS.INDEX.ENEMIES, new[] { Consts.LAYERS.INDEX.ENEMIES_GEOM, Consts.LAYERS.INDEX.DOORS, Consts.LAYERS.INDEX.PHYS_BLOCKS }),
		(Consts.LAYERS.INDEX.ENEMIES_JAIL, new[] { Consts.LAYERS.INDEX.ENEMIES_GEOM_JAIL, Consts.LAYERS.INDEX.DOORS, Consts.LAYERS.INDEX.PHYS_BLOCKS }),
		(Consts.LAYERS.INDEX.PHYS_BLOCKS, new[] { Consts.LAYERS.INDEX.PHYS_BLOCKS }),
	};

	static void LayerCollisions()
	{
		for (int a = 0; a < 32; a++)
			for (int b = 0; b < 32; b++) Physics2D.IgnoreLayerCollision(a, b, !LayerMatrix.Any(m => m.layer == a && m.meets.Contains(b) || m.layer == b && m.meets.Contains(a)));
	}

	// The particle systems the game starts itself whose prefabs keep them from playing on awake: the freezers' beams and glow.
	static readonly HashSet<string> StillAtAwake = new HashSet<string> { "FixtureFreezerBeam.TheFixtureFreezerBeamParticles", "FixtureFreezerMain.TheFixtureFreezerParticles" };

	// The particle systems that play once and then do their stop action: the portal's switches itself off.
	static readonly Dictionary<string, ParticleSystemStopAction> PlayedOnce = new Dictionary<string, ParticleSystemStopAction> { { "PlayerController.PortalParticle", ParticleSystemStopAction.Disable } };

	// The cameras that draw only the UI's layer (5, the engine's built-in one): the HUD's, the GUI's, the teleport effect's and the 3D one; the world is the player camera's.
	static readonly HashSet<string> UiCameras = new HashSet<string> { "GUIController._TheHud", "GUIController.guiCamera", "GUIController.TeleportParticleRenderCamera", "GUI_Hud.CameraResizeForHUD", "LevelController.Camera3D" };

	static Object Layered(Object made, string key)
	{
		if (UiCameras.Contains(key)) (made as GameObject ?? ((Component)made).gameObject).GetComponent<Camera>().cullingMask = 1 << 5;
		if (SceneLayers.TryGetValue(key, out int layer)) (made as GameObject ?? ((Component)made).gameObject).layer = layer;
		if (StillAtAwake.Contains(key) && made is ParticleSystem ps)
		{
			ParticleSystem.MainModule main = ps.main;
			main.playOnAwake = false;
		}
		if (PlayedOnce.TryGetValue(key, out ParticleSystemStopAction stop)) Once(((GameObject)made).GetComponent<ParticleSystem>(), stop);
		return made;
	}

	// A burst: half a second of particles living half a second each, then the stop action.
	static void Once(ParticleSystem ps, ParticleSystemStopAction stop)
	{
		ParticleSystem.MainModule main = ps.main;
		main.loop = false;
		main.duration = 0.5f;
		main.startLifetime = 0.5f;
		main.stopAction = stop;
	}

	// A collider on an object whose script takes trigger messages is a trigger, and a particle system whose script takes
	// particle collisions or triggers has that module on (its flames reaching some 4 blocks), as the prefabs have them; one
	// whose script hears of its end (an impact) plays once and calls back.
	static void Triggers(GameObject go)
	{
		foreach (Collider2D c in go.GetComponentsInChildren<Collider2D>(true))
			if (Takes(c, "OnTriggerEnter2D", "OnTriggerStay2D", "OnTriggerExit2D")) c.isTrigger = true;
		foreach (ParticleSystem ps in go.GetComponentsInChildren<ParticleSystem>(true))
		{
			ParticleSystem.CollisionModule collision = ps.collision;
			ParticleSystem.TriggerModule trigger = ps.trigger;
			collision.enabled = Takes(ps, "OnParticleCollision");
			trigger.enabled = Takes(ps, "OnParticleTrigger");
			if (Takes(ps, "OnParticleSystemStopped")) Once(ps, ParticleSystemStopAction.Callback);
			ParticleSystem.MainModule main = ps.main;
			if (collision.enabled || trigger.enabled) main.startLifetime = 0.8f;
		}
	}

	static bool Takes(Component c, params string[] messages)
	{
		return c.GetComponents<MonoBehaviour>().Any(s => messages.Any(m => s.GetType().GetMethod(m, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null));
	}
}
