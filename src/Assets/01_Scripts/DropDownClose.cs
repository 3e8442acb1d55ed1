/*
 * Registers a dropdown's scroll list with the main menu settings when it appears. For list 0, it
 * also scrolls the list near the current value.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DropDownClose : MonoBehaviour
{
    public MainMenuSettings BackRef;
    public int Which;
    void Start() 
    {
        BackRef.SetDropDown(gameObject, Which);
        if (Which == 0)
        {
            ((RectTransform)GetComponent<ScrollRect>().content.transform).localPosition = 
                new Vector3(130, Mathf.Clamp(     (((RectTransform)transform.parent).GetComponent<TMP_Dropdown>().value - 5) * 45   , 0, 99999));
        }
    }
}
