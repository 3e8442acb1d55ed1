// Stand-in for UnityEngine's GraphicsBuffer (engine not available here): only named by a `using static`.
namespace UnityEngine
{
	/// <summary>
	/// Empty, unlike Unity's GraphicsBuffer, which has count, stride and SetData.
	/// </summary>
	public sealed class GraphicsBuffer
	{
	}
}
