// Stand-in for the engine namespaces UnityEngine.PlayerLoop and UnityEngine.SocialPlatforms.Impl, which scripts import without using a member.
namespace UnityEngine.PlayerLoop
{
	public struct TimeUpdate { }
}

namespace UnityEngine.SocialPlatforms.Impl
{
	/// <summary>
	/// Empty, unlike Unity's LocalUser, which implements ILocalUser.
	/// </summary>
	public class LocalUser { }
}
