// Stand-in for UnityEngine.SceneManagement's SceneManager: runs a scene's builder when it loads and destroys a scene's objects when it unloads (engine not available here).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	public static class SceneManager
	{
		// Host side: what builds a scene's objects when it loads, by name.
		public static readonly Dictionary<string, System.Action> Builders = new Dictionary<string, System.Action>();
		// The top objects each loaded scene built, destroyed when it unloads.
		static readonly Dictionary<string, List<GameObject>> sceneRoots = new Dictionary<string, List<GameObject>>();

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			HashSet<GameObject> before = new HashSet<GameObject>(EngineLoop.AllGameObjects());
			if (Builders.TryGetValue(sceneName, out System.Action build)) build();
			sceneRoots[sceneName] = EngineLoop.AllGameObjects().Where(g => !before.Contains(g) && g.transform.parent == null).ToList();
			return new AsyncOperation();
		}

		public static AsyncOperation UnloadSceneAsync(string sceneName)
		{
			// The operation is done at once, so the scene's objects are gone before the caller goes on (as the engine's unload ends).
			if (sceneRoots.Remove(sceneName, out List<GameObject> gone)) foreach (GameObject g in gone) if (g) EngineLoop.DestroyNow(g);
			return new AsyncOperation();
		}
	}
}
