using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PreLoaderController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(PreLoadDisable());
    }
    
    /// <summary>
    /// Stays active for two frames after Start, then deactivates itself.
    /// </summary>
    private IEnumerator PreLoadDisable()
    {
        yield return null;
        yield return null;
        gameObject.SetActive(false);
    }
}
