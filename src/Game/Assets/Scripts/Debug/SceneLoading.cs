/*
 * Waits one frame, then loads scene01 additively in the background, yielding every frame until
 * loading completes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoading : MonoBehaviour {
    IEnumerator Start() {
        yield return null;
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync("scene01", LoadSceneMode.Additive);
        while(!asyncLoad.isDone)
            yield return null;
    }
}
