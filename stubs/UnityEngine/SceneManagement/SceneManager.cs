// Stand-in for UnityEngine.SceneManagement's SceneManager: records the scenes asked for (engine not available here).
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	public static class SceneManager
	{
		// Host side: the scenes loaded by name, in order.
		public static readonly List<string> Loaded = new List<string>();
		// Host side: what builds a scene's objects when it loads, by name.
		public static readonly Dictionary<string, System.Action> Builders = new Dictionary<string, System.Action>();

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			if (mode == LoadSceneMode.Single) Loaded.Clear();
			Loaded.Add(sceneName);
			if (Builders.TryGetValue(sceneName, out System.Action build)) build();
			return new AsyncOperation();
		}

		public static AsyncOperation UnloadSceneAsync(string sceneName)
		{
			Loaded.Remove(sceneName);
			return new AsyncOperation();
		}
	}
}
