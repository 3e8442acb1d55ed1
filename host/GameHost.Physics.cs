// The engine's part for the 2D physics queries: the layers the scene's objects stand on (the game's queries filter by them).
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public static partial class GameHost
{
	static readonly Dictionary<string, int> SceneLayers = new Dictionary<string, int>
	{
		{ "PlayerController.TheBodyCollider", Consts.LAYERS.INDEX.THE_PLAYER },
		{ "PhysObject.TheBody", Consts.LAYERS.INDEX.PHYS_OBJECTS },
	};

	static Object Layered(Object made, string key)
	{
		if (SceneLayers.TryGetValue(key, out int layer)) (made as GameObject ?? ((Component)made).gameObject).layer = layer;
		return made;
	}
}
