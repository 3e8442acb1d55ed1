/*
 * Rebuilds this object's RectTransform layout immediately whenever it becomes enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ForceLayoutRebuildOnEnable : MonoBehaviour
{
    void OnEnable()
    {
        LayoutRebuilder.ForceRebuildLayoutImmediate(GetComponent<RectTransform>());
    }
}
