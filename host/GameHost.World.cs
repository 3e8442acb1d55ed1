// The engine's part for the worlds: the assets the game loads by path (Resources prefabs, materials) and the world scene (sceneWorld).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class GameHost
{
	// The world scene's top objects and the scripts on them (the level's blocks sit on the LevelController's object).
	static readonly (string name, Type[] scripts)[] WorldRoots =
	{
		("Level", new[] { typeof(LevelController), typeof(Blocks) }),
		("Player", new[] { typeof(PlayerController) }),
		("Controllers", new[] { typeof(PhysBlockController), typeof(PhysObjectController), typeof(EnemyController), typeof(ProjectileController) }),
	};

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
		{ "Prefabs/PhysObject", new[] { typeof(PhysObject) } },
		{ "Prefabs/Particles/Particle_Minerals", new[] { typeof(ParticleSystem) } },
		{ "Prefabs/Particles/Particle_Gems", new[] { typeof(ParticleSystem) } },
		{ "Prefabs/Particles/Particle_Gases", new[] { typeof(ParticleSystem) } },
		{ "Prefabs/ItemLights/ItemLight_H", new[] { typeof(Light) } },
		{ "Prefabs/Particles/Particles_Screen_Effect_000", new[] { typeof(ParticleSystem) } },
		{ "Prefabs/Particles/Particles_Screen_Effect_001", new[] { typeof(ParticleSystem) } },
		{ "Prefabs/Particles/Particles_Screen_Effect_002", new[] { typeof(ParticleSystem) } },
		{ "Prefabs/Particles/Particles_Screen_Effect_003", new[] { typeof(ParticleSystem) } },
	};

	// Scripts the scene holds switched off until the game starts them (a pulse runs only once started).
	static readonly HashSet<Type> DisabledAtLoad = new HashSet<Type> { typeof(ImagePulse) };

	// Materials the game loads from Resources by path.
	static readonly string[] Materials = Enumerable.Range(0, Consts.SPRITES.ATLAS_SIZE.Length)
		.SelectMany(i => new[] { "", "_Unlit", "_Emis", "_Color", "_Flash" }.Select(v => string.Format("Materials/AtlasMatFG_{0:D3}{1}", i, v))).ToArray();

	static void BuildAssets()
	{
		foreach (KeyValuePair<string, Type[]> p in Prefabs)
		{
			GameObject go = GameObject.CreatePrefab(p.Key.Split('/').Last(), typeof(RectTransform));
			foreach (Type t in p.Value) built.Add(go.AddComponent(t));
			foreach (Type t in p.Value) Fill(go.GetComponent(t), go, 0);
			Resources.Register(p.Key, go);
		}
		foreach (string m in Materials) Resources.Register(m, new Material { name = m.Split('/').Last() });
		SceneManager.Builders["sceneWorld"] = BuildWorld;
		Wire();
	}

	// Values the scene sets by hand: the difficulty buttons' kinds and the panel's tab order.
	static void Wire()
	{
		GameDifficulty difficulty = UIRoot.GetComponentInChildren<GameDifficulty>(true);
		for (int i = 0; i < difficulty.GameDifficultyButtons.Length; i++) difficulty.GameDifficultyButtons[i].ButtonType = i;
		difficulty.TabOrder = difficulty.GameDifficultyButtons.Take(4).Select(b => b.gameObject).Append(difficulty.SkipTutorial.gameObject).Concat(difficulty.GameDifficultyButtons.Skip(4).Take(2).Select(b => b.gameObject)).ToArray();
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
		built.AddRange(scripts);
		foreach (Component c in scripts) Fill(c, c.gameObject, 0);
		foreach (GameObject r in world) r.SetActive(true);
	}
}
