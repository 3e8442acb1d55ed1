// Stand-in for UnityEngine's Gradient, GradientColorKey and GradientAlphaKey (engine not available here).
namespace UnityEngine
{
	public class Gradient
	{
		/// <summary>
		/// Starts with no keys here, while a new Unity Gradient starts with white, opaque keys at
		/// times 0 and 1.
		/// </summary>
		public GradientColorKey[] colorKeys { get; private set; } = new GradientColorKey[0];
		public GradientAlphaKey[] alphaKeys { get; private set; } = new GradientAlphaKey[0];

		public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
		{
			this.colorKeys = colorKeys;
			this.alphaKeys = alphaKeys;
		}
	}

	public struct GradientColorKey
	{
		public Color color;
		public float time;

		public GradientColorKey(Color col, float time) { color = col; this.time = time; }
	}

	public struct GradientAlphaKey
	{
		public float alpha;
		public float time;

		public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
	}
}
