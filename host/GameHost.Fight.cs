// The engine's part for the fights: the enemy, projectile and Terrator prefabs the game loads from Resources, as their prefab files hold them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static partial class GameHost
{
	// The prefabs by Resources path, with the scripts on their top object (player shots and the flame thrower wait inactive until fired); they take the place of the world's first ones.
	static IEnumerable<(string path, Type[] scripts, bool active)> FightPrefabs()
	{
		yield return ("Prefabs/Enemy", new[] { typeof(EnemyAI), typeof(ColliderGen) }, true);
		yield return ("Prefabs/EnemyExpAnim", new[] { typeof(SpriteAnimator), typeof(AudioSource), typeof(MeshRenderer) }, true);
		yield return ("Prefabs/EnemyProjectilesController", new[] { typeof(EnemyProjectiles) }, true);
		yield return ("Prefabs/EnemyWeb", new[] { typeof(Webs), typeof(MeshRenderer) }, true);
		for (int i = 0; i <= 10; i++) yield return ("Prefabs/EnemyProjectiles_Type" + i, new[] { GameType("EnemyProjectileType" + i) }, true);
		for (int i = 0; i < Consts.RESOURCES.PREFABS.PLAYER_PROJECTILES.Length; i++)
			yield return (Consts.RESOURCES.PREFABS.PLAYER_PROJECTILES[i], new[] { i == 3 ? typeof(FlameThrowerController) : typeof(ColliderGen) }, false);
		yield return ("Prefabs/Terrator/TerratorBase", new[] { typeof(TerratorController), typeof(UnityEngine.Rendering.SortingGroup) }, true);
		yield return ("Prefabs/Terrator/SegmentSeg", new[] { typeof(TerratorSegment), typeof(SpriteAnimator), typeof(MeshRenderer), typeof(CircleCollider2D) }, true);
		for (int w = 0; w < Consts.LEVELS.MAX_GAME_WORLDS; w++)
		{
			yield return ("Prefabs/Terrator/SegmentHead_" + w, new[] { typeof(TerratorHead), typeof(TerratorSegment), typeof(SpriteAnimator), typeof(MeshRenderer), typeof(BoxCollider2D) }, true);
			yield return ("Prefabs/Terrator/TerratorExplodingRocks" + w, new[] { typeof(ParticleSystem) }, true);
			Type projectiles = GameType("TerratorProjectileType" + w + "Controller");
			if (projectiles != null) yield return ("Prefabs/Terrator/TerratorProjectiles_" + w, new[] { projectiles }, true);
		}
	}

	// What the code reaches on a prefab's field objects ("Owner.field", or "Prefab:Owner.field" for one prefab only).
	static readonly Dictionary<string, Type[]> FightParts = new Dictionary<string, Type[]>
	{
		{ "Enemy:ColliderGen.TheObject", new[] { typeof(Rigidbody2D) } },
		{ "EnemyAI.EnemyTouchTrigger", new[] { typeof(EnemyTouchTrigger), typeof(CircleCollider2D), typeof(CapsuleCollider2D), typeof(PolygonCollider2D) } },
		{ "EnemyAI.TheEnemySprite", new[] { typeof(SpriteAnimator), typeof(MeshRenderer) } },
		{ "EnemyAI.HealthBar", new[] { typeof(SpriteRenderer) } },
		{ "EnemyAI.HealthBarDamage", new[] { typeof(SpriteRenderer) } },
		{ "EnemyAI.PlayerAttractionZone", new[] { typeof(EnemyAttractionZone), typeof(CircleCollider2D) } },
		{ "EnemyAI.PlayerAttackZone", new[] { typeof(EnemyAttackZone), typeof(CircleCollider2D) } },
		{ "EnemyAI.MonodonParticleEffect", new[] { typeof(ParticleSystem) } },
		{ "ColliderGen.TheObject", new[] { typeof(ProjectileAI), typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(SpriteRenderer) } },
		{ "ProjectileAI.TheImpact", new[] { typeof(ProjectileImpact), typeof(ParticleSystem), typeof(ProjectileImpactStop) } },
		{ "TheImpact", new[] { typeof(EnemyProjectileImpact), typeof(ParticleSystem) } },
		{ "TheProjectile", new[] { typeof(EnemyProjectileData), typeof(ParticleSystem) } },
		{ "ProjectileImpact.TheLight", new[] { typeof(Light), typeof(ProjectileImpactLight) } },
		{ "TerratorSegment.TheShield", new[] { typeof(MeshRenderer) } },
		{ "TerratorSegment.TheTouchTrigger", new[] { typeof(TerratorTouchTrigger) } },
		{ "TerratorHead.mouthOpenZone", new[] { typeof(TerratorMouthOpenTrigger), typeof(CircleCollider2D) } },
		{ "TerratorHead.eatZone", new[] { typeof(TerratorEatPlayerTrigger), typeof(CapsuleCollider2D) } },
		{ "TerratorHead.theParticles", new[] { typeof(ParticleSystem) } },
	};

	// Field objects that are another object of the prefab: a path under its top ("" the top itself, "." the owner's own object); null: set by the code.
	static readonly Dictionary<string, string> FightLinks = new Dictionary<string, string>
	{
		{ "Enemy:ColliderGen.TheObject", "TheBody" },
		{ "EnemyAI._theBodyRB", "TheBody" },
		{ "EnemyAI._EnemyColliderGen", "" },
		{ "EnemyAI._EnemyCollider", "TheBody" },
		{ "EnemyAI._EnemyCapsuleCollider", "TheBody" },
		{ "EnemyAI._EnemyPolygonCollider", "TheBody" },
		{ "EnemyAI._EnemyCircleCollider", "TheBody" },
		{ "EnemyAI.TheEnemySprite", "TheBody/TheEnemySprite" },
		{ "EnemyAI._EnemyAnim", "TheBody/TheEnemySprite" },
		{ "EnemyAI._EnemyMR", "TheBody/TheEnemySprite" },
		{ "EnemyAI.EnemyTouchTrigger", "TheBody/EnemyTouchTrigger" },
		{ "EnemyAI.EnemyCircleTouchTrigger", "TheBody/EnemyTouchTrigger" },
		{ "EnemyAI.EnemyCapsuleTouchTrigger", "TheBody/EnemyTouchTrigger" },
		{ "EnemyAI.EnemyPolygonTouchTrigger", "TheBody/EnemyTouchTrigger" },
		{ "EnemyAI.HealthBar", "TheBody/HealthBar" },
		{ "EnemyAI.HealthBarDamage", "TheBody/HealthBarDamage" },
		{ "EnemyAI.PlayerAttractionZone", "TheBody/PlayerAttractionZone" },
		{ "EnemyAI._EnemyAttractZoneCol", "TheBody/PlayerAttractionZone" },
		{ "EnemyAI.PlayerAttackZone", "TheBody/PlayerAttackZone" },
		{ "EnemyAI._EnemyAttackZoneCol", "TheBody/PlayerAttackZone" },
		{ "EnemyAI.PS", "TheBody/PS" },
		{ "ColliderGen._TheColliders", "." },
		{ "ProjectileAI.ColliderObject", "" },
		{ "ProjectileAI.TheRB", "TheObject" },
		{ "ProjectileAI.TheImpact", "TheImpact" },
		{ "ProjectileImpact.ColliderObject", "" },
		{ "ProjectileImpactLight.li", "." },
		{ "EnemyProjectileImpact.li", "." },
		{ "TerratorSegment.TheShield", "TheShield" },
		{ "EnemyAI.Projectiles", null },
		{ "EnemyAI.TheWeb", null },
		{ "EnemyAI.ExpAnim", null },
		{ "EnemyAI.KatorHitExp", null },
		{ "EnemyAI.jaxerSpawner", null },
		{ "EnemyProjectiles.TheEnemyAI", null },
		{ "Webs.TheEnemyAI", null },
		{ "TerratorController.TerratorSpawner", null },
		{ "TerratorController.swallowPoint", null },
		{ "TerratorController.mouthOpenZone", null },
		{ "TerratorController.eatZone", null },
		{ "TerratorController.theParticles", null },
		{ "TerratorController.Flames", null },
		{ "TerratorController.TheHead", null },
		{ "TheController", null },
		{ "TheProjectileType0", null }, { "TheProjectileType1", null }, { "TheProjectileType2", null }, { "TheProjectileType3", null },
		{ "TheProjectileType4", null }, { "TheProjectileType5", null }, { "TheProjectileType6", null }, { "TheProjectileType7", null },
		{ "TheProjectileType8", null }, { "TheProjectileType9", null }, { "TheProjectileType10", null },
		{ "TerratorHead.eatZone", "eatZone" },
		{ "FlameThrowerController.thePS", "." },
		{ "TerratorFlameController.thePS", "." },
		{ "TerratorHead.mouthOpenZone", "mouthOpenZone" },
	};

	static readonly Dictionary<string, string> FightTags = new Dictionary<string, string>
	{
		{ "EnemyAI.EnemyTouchTrigger", "EnemyTag" },
		{ "EnemyAI._EnemyCollider", "EnemyTag" },
		{ "EnemyWeb:", "EnemyWeb" },
		{ "TerratorSegment.TheTouchTrigger", "TerratorSegmentTag" },
	};

	// Array lengths: the elements made (true) or left for the code to fill (false).
	static readonly Dictionary<string, (int count, bool made)> FightCounts = new Dictionary<string, (int, bool)>
	{
		// the most fire points an enemy type has (DataStoreEnemy: 8), and the projectile sub types used (0-3)
		{ "TheProjectiles", (8, true) },
		{ "ProjectileSubTypes", (4, true) },
		// the Terrator's rocks: a trail, a collider maker and an impact for each
		{ "TheProjectilesTrail", (8, true) },
		{ "TheProjectilesColliders", (8, true) },
		{ "TheImpacts", (8, true) },
		// the edge the collider maker lays under a body standing on a block (types 1 and 2 use the first; type 0 adds more)
		{ "ColliderGen._TheColliders", (1, true) },
		{ "TerratorController.theSegmentsTransform", (Consts.TERRATOR.SEG_SIZE.Max() + 1, false) },
		{ "TerratorController.theSegmentsScript", (Consts.TERRATOR.SEG_SIZE.Max() + 1, false) },
		{ "TerratorController.theSegmentsShieldAnim", (Consts.TERRATOR.SEG_SIZE.Max() + 1, false) },
		{ "TerratorController.theSegmentsShieldMR", (Consts.TERRATOR.SEG_SIZE.Max() + 1, false) },
		{ "TerratorController.theSegmentsHealthBarTransform", (Consts.TERRATOR.SEG_SIZE.Max() + 1, false) },
	};

	static Type GameType(string name) { return typeof(StartUp).Assembly.GetType(name); }

	static void BuildFightPrefabs()
	{
		// The enemy sounds, one slot per enemy type (the Terrators of the four worlds last).
		foreach (string sounds in new[] { "Ambient", "Event0", "Event1", "Fire", "FireImpact", "Death" })
			Counts["EnemyController.EnemyAudio" + sounds] = () => Consts.ENEMY.TERRATOR.ID + Consts.LEVELS.MAX_GAME_WORLDS;
		// The Terrators' spawner runs in the world from the start (the Terrators hang under it).
		ActiveAtLoad.Add("LevelController.TerratorSpawner");
		// The gun's muzzle flashes, one per device (the shot's type).
		Counts["PlayerController.TheWeaponMuzzleParticles"] = () => Consts.DEVICES.NUM_OF;
		Parts["PlayerController.TheWeaponMuzzleParticles"] = new[] { typeof(ParticleSystem) };
		// Each enemy projectile's trigger sits on its flying part (type 8 has none: its trigger on the impact).
		for (int i = 0; i <= 10; i++)
			if (GameType("EnemyProjectileType" + i + "Trigger") is Type trigger)
			{
				FightParts["EnemyProjectileType" + i + "Nav." + (i == 8 ? "TheImpact" : "TheProjectile")] = new[] { i == 8 ? typeof(EnemyProjectileImpact) : typeof(EnemyProjectileData), typeof(ParticleSystem), typeof(CircleCollider2D), trigger };
				SceneLayers["EnemyProjectileType" + i + "Nav." + (i == 8 ? "TheImpact" : "TheProjectile")] = PlayerTriggers;
			}
		// Each Terrator rock hits by its collider script; its impact, a particle system, carries the impact script.
		for (int w = 0; w < Consts.LEVELS.MAX_GAME_WORLDS; w++)
			if (GameType("TerratorProjectileType" + w + "Collider") is Type rock)
			{
				string controller = "TerratorProjectileType" + w + "Controller.";
				FightParts[controller + "TheProjectiles"] = new[] { typeof(CircleCollider2D), rock };
				FightParts[controller + "TheImpacts"] = GameType("TerratorProjectileType" + w + "Impact") is Type impact ? new[] { impact } : new Type[0];
				FightLinks["TerratorProjectiles_" + w + ":ColliderGen.TheObject"] = null;
			}
		// Type 4 hits by its particles: its trigger sits on the particle system whose trigger module the code points at the player.
		FightParts.Remove("EnemyProjectileType4Nav.TheProjectile");
		FightParts["EnemyProjectileType4Nav.ProjectileParticleMain"] = new[] { typeof(EnemyProjectileType4Trigger) };
		foreach (var (path, scripts, active) in FightPrefabs())
		{
			GameObject top = GameObject.CreatePrefab(path.Split('/').Last());
			foreach (Type t in scripts) top.AddComponent(t);
			foreach (Component c in top.GetComponents<Component>()) FillPrefab(top, c, top, 0);
			if (FightTags.TryGetValue(top.name + ":", out string tag)) top.tag = tag;
			Triggers(top);
			// A Terrator's flames blow ahead of its head and burn the player and enemies (once it breathes them); it opens its mouth for the player some
			// 3 blocks off, its mouth a block wide and two high.
			if (top.GetComponent<TerratorHead>() is TerratorHead head)
			{
				head.Flames.transform.localRotation = Quaternion.Euler(0f, 90f, 0f);
				ParticleSystem.CollisionModule burns = head.Flames.thePS.collision;
				burns.collidesWith = Consts.LAYERS.MASKS.THE_PLAYER | Consts.LAYERS.MASKS.ENEMY_COLLIDERS;
				ParticleSystem.MainModule flames = head.Flames.thePS.main;
				flames.playOnAwake = false;
				head.mouthOpenZone.GetComponent<CircleCollider2D>().radius = 3f;
				head.eatZone.GetComponent<CapsuleCollider2D>().size = new Vector2(1f, 2f);
			}
			// A Dipper's wave plays once as it comes active; its Nav ends it once it has ended. The waves run up, across and along
			// both diagonals (EnemyProjectileType3Nav.dir 0-3), in turn over the fire points.
			foreach (EnemyProjectileType3Nav wave in top.GetComponentsInChildren<EnemyProjectileType3Nav>(true))
			{
				Once(wave.ProjectileParticleMain, ParticleSystemStopAction.None);
				wave.dir = Array.IndexOf(wave.TheType.TheProjectiles, wave) % 4;
			}
			// A player shot's body is light (the fire force of 7 sends it off at some 14 units/s) and flies straight, the bomb
			// (type 4) falling; its collider maker's edges (on the top object) are the level's.
			if (top.GetComponentInChildren<ProjectileAI>(true) is ProjectileAI shot)
			{
				shot.TheRB.mass = 0.01f;
				shot.TheRB.gravityScale = path.EndsWith("4") ? 1f : 0f;
				top.layer = Consts.LAYERS.INDEX.GEOM;
			}
			// The Terrator's rocks and their impacts know their controller and their numbers (as their names give them); a rock's
			// collider maker lays the level's edges under it.
			if (path.StartsWith("Prefabs/Terrator/TerratorProjectiles_"))
				foreach (MonoBehaviour part in top.GetComponentsInChildren<MonoBehaviour>(true))
				{
					string no = part.name.Split('(', ')').ElementAtOrDefault(1);
					if (part.GetType().GetField("ProjectileNo") is FieldInfo number)
					{
						number.SetValue(part, int.Parse(no));
						part.GetType().GetField("TheController").SetValue(part, top.GetComponent(scripts[0]));
					}
					if (part is ColliderGen gen) gen.TheObject = top.transform.Find("TheProjectiles (" + no + ")").gameObject;
				}
			top.SetActive(active);
			Resources.Register(path, top);
			Prefabs.Remove(path);
		}
	}

	// As Fill, inside one prefab: a field's object is the one it links to, one above it with that script, or a new child named after the field.
	static void FillPrefab(GameObject top, object owner, GameObject host, int depth)
	{
		if (depth > 8) return;
		for (Type t = owner.GetType(); t != null && t.Assembly == typeof(StartUp).Assembly; t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (f.IsInitOnly || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsDefined(typeof(HideInInspector))) continue;
				string key = t.Name + "." + f.Name, prefabKey = top.name + ":" + key;
				string found = FightLinks.ContainsKey(prefabKey) ? prefabKey : FightLinks.ContainsKey(key) ? key : f.Name;
				if (FightLinks.TryGetValue(found, out string link) && link == null) continue;
				object value = f.GetValue(owner);
				Type ft = f.FieldType;
				if (ft == typeof(string)) { if (value == null) f.SetValue(owner, ""); continue; }
				if (ft.IsArray && ft.GetArrayRank() == 1)
				{
					if (value != null && ((Array)value).Length > 0) continue;
					if (!FightCounts.TryGetValue(key, out var n) && !FightCounts.TryGetValue(f.Name, out n)) n = (0, false);
					Array list = Array.CreateInstance(ft.GetElementType(), n.count);
					for (int i = 0; n.made && i < n.count; i++) list.SetValue(MakeInPrefab(ft.GetElementType(), key, found, f.Name + " (" + i + ")", top, host, depth, true), i);
					f.SetValue(owner, list);
				}
				else if (!ft.IsArray && !(typeof(IList).IsAssignableFrom(ft)) && (value == null || value is Object o && !o))
					f.SetValue(owner, MakeInPrefab(ft, key, found, f.Name, top, host, depth, false));
			}
	}

	static object MakeInPrefab(Type type, string key, string found, string name, GameObject top, GameObject host, int depth, bool element)
	{
		if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type))
		{
			if (typeof(Object).IsAssignableFrom(type)) return Blank(type, name);
			if (!type.IsClass || !type.IsDefined(typeof(SerializableAttribute)) || type.Assembly != typeof(StartUp).Assembly || type.GetConstructor(Type.EmptyTypes) == null) return null;
			object value = Activator.CreateInstance(type);
			FillPrefab(top, value, host, depth + 1);
			return value;
		}
		bool script = type.Assembly == typeof(StartUp).Assembly;
		FightLinks.TryGetValue(found, out string link);
		if (script && !element && link == null)
			for (Transform t = host.transform; t != null; t = t.parent)
				if (t.GetComponent(type) != null) return t.GetComponent(type);
		Transform at = link == null ? null : link == "." ? host.transform : top.transform;
		foreach (string part in (link ?? "").Split('/', StringSplitOptions.RemoveEmptyEntries).Where(p => p != ".")) at = ChildOf(at, part);
		GameObject go = at != null ? at.gameObject : ChildOf(host.transform, name).gameObject;
		string tagKey = top.name + ":" + key;
		if (FightTags.TryGetValue(FightTags.ContainsKey(tagKey) ? tagKey : key, out string tag)) go.tag = tag;
		if (SceneLayers.TryGetValue(key, out int layer)) go.layer = layer;
		List<Type> parts = new List<Type>(FightParts.TryGetValue(FightParts.ContainsKey(tagKey) ? tagKey : FightParts.ContainsKey(key) ? key : key.Split('.').Last(), out Type[] more) ? more : new Type[0]);
		if (type != typeof(GameObject) && !typeof(Transform).IsAssignableFrom(type)) parts.Insert(0, type);
		foreach (Type p in parts)
			if (go.GetComponent(p) == null) FillPrefab(top, go.AddComponent(p), go, depth + 1);
		if (type == typeof(GameObject)) return go;
		return typeof(Transform).IsAssignableFrom(type) ? go.transform : go.GetComponent(type);
	}

	static Transform ChildOf(Transform parent, string name)
	{
		Transform found = parent.Find(name);
		if (found != null) return found;
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent, false);
		return go.transform;
	}
}
