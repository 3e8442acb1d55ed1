// Stand-in for UnityEngine's Sprite and UnityEngine.U2D's SpriteAtlas (engine not available here).
using System;

namespace UnityEngine
{
	public enum SpriteMeshType
	{
		FullRect = 0,
		Tight = 1,
	}

	public class Sprite : Object
	{
		public Rect rect { get; private set; }
		public Texture2D texture { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f, uint extrude = 0, SpriteMeshType meshType = SpriteMeshType.Tight, Vector4 border = default(Vector4), bool generateFallbackPhysicsShape = false)
		{
			return new Sprite { texture = texture, rect = rect };
		}
	}
}

namespace UnityEngine.U2D
{
	public class SpriteAtlas : Object
	{
	}

	public static class SpriteAtlasManager
	{
		public static event Action<string, Action<SpriteAtlas>> atlasRequested;

		// The engine asks for a late-bound atlas by its tag; the host calls this as the engine would.
		public static void RequestAtlas(string tag)
		{
			if (atlasRequested != null) atlasRequested(tag, atlas => { });
		}
	}
}
