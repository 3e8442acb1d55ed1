// The engine's part for the 2D physics queries: the layers the scene's objects stand on (the game's queries filter by them).
using System.Collections.Generic;

public static partial class GameHost
{
	static readonly Dictionary<string, int> SceneLayers = new Dictionary<string, int>
	{
		{ "PlayerController.TheBodyCollider", Consts.LAYERS.INDEX.THE_PLAYER },
		{ "PhysObject.TheBody", Consts.LAYERS.INDEX.PHYS_OBJECTS },
	};
}
