/*
 * Attaches a controller-prompt icon from the GUI controller's shared pool to this UI element. Each
 * ButtonType has an array of pooled button objects and a row in a used-flag grid. OnEnable claims
 * the first free slot, reparents, sizes and labels it, and OnDisable hides the icon and frees the
 * slot. While no slot is held, poolNumUsed is -1, and SetDisabled, SetSelected and SetButtonState
 * leave the pool untouched. The icon is shown only while a controller is active, and elements
 * flagged OnlyShowIfSelected start with it hidden.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

//---------------------------------------------------------------------
public class ControllerButtonController : MonoBehaviour
{
    public int ButtonType;
    public string ButtonDescription;
    public int ButtonImgSize;               //used as the width, height will be as specified in the prefab (use this for buttons with width/height sizes not 64x64)
    public TextMeshProUGUI ButtonText;
    public float TextPaddingLeft;
    public float ButtonImgPaddingLeft;
    public bool OnlyShowIfSelected;         //used for things like the mouse icon that just has the border for super transparency

    /// <summary>
    /// Invoked from OnEnable right after a slot is claimed and before the stored disabled state is
    /// applied, so a SetDisabled call made inside it takes effect on the new icon.
    /// </summary>
    public Action DisabledCB;

    /// <summary>
    /// Index of the claimed slot in the pool for ButtonType, or -1 when none is held.
    /// </summary>
    int poolNumUsed = -1;
    bool Disabled;
    bool selected = false;

    //---------------------------------------------------------------------
    public void SetDisabled(bool disabled)
    {
        // The flag is stored even when no slot is held, so OnEnable can apply it once a slot is
        // claimed.
        Disabled = disabled;

        //might not be initialized yet
        if (poolNumUsed == -1)
            return;

        // Disabled icons get the grey-scale material; setting the material to null returns the
        // Image to its default rendering.
        if (disabled)
            Globals.GUIController.ControllerButtons[ButtonType].TheButton[poolNumUsed].GetComponent<Image>().material = Globals.GUIController.MatGreyScale;
        else
            Globals.GUIController.ControllerButtons[ButtonType].TheButton[poolNumUsed].GetComponent<Image>().material = null;
    }

    //---------------------------------------------------------------------
    void OnEnable()
    {
        poolNumUsed = -1;
        selected = false;
        // If every slot for this type is flagged used, the loop ends without claiming one and
        // poolNumUsed stays -1, so this element shows no prompt.
        for (int i=0; i<Globals.GUIController.ControllerButtons[ButtonType].TheButton.Length; i++)
        {
            if (!Globals.GUIController.ControllerButtonsUsed[ButtonType,i])
            {
                Globals.GUIController.ControllerButtons[ButtonType].TheButton[i].SetActive(Globals.DataStoreGeneral.IsControllerActive() && !OnlyShowIfSelected);
                Globals.GUIController.ControllerButtons[ButtonType].TheButton[i].transform.SetParent(transform);
                poolNumUsed = i;

                if (DisabledCB != null)
                    DisabledCB();
                SetDisabled(Disabled);

                Globals.GUIController.ControllerButtons[ButtonType].TheButton[i].transform.localScale = new Vector3(1, 1, 1);

                float localPos;
                // A ButtonImgSize of 0 gives a 128x128 icon and any other value a square of that
                // side. Either way the icon sits at x 0 plus ButtonImgPaddingLeft, so size 64 with
                // padding 10 is placed at (10, 0).
                if (ButtonImgSize == 0)
                {
                    Globals.GUIController.ControllerButtons[ButtonType].TheButton[i].GetComponent<RectTransform>().sizeDelta = new Vector2(128f, 128f);
                    localPos = 0;
                }
                else
                {
                    Globals.GUIController.ControllerButtons[ButtonType].TheButton[i].GetComponent<RectTransform>().sizeDelta = new Vector2(ButtonImgSize, ButtonImgSize);
                    localPos = 0;
                }

                localPos += ButtonImgPaddingLeft;

                if (Globals.DataStoreGeneral.IsControllerActive())
                { 
                    if(ButtonText) 
                    { 
                        // On elements that also carry an InfoBoxButton, the text is pushed right
                        // to make room for the icon only when it is longer than 5 characters.
                        if(!GetComponent<InfoBoxButton>() || (GetComponent<InfoBoxButton>() != null && ButtonText.text.Length > 5))
                            ButtonText.margin = new Vector4(TextPaddingLeft, 0, 0, 0);
                    }
                }

                    Globals.GUIController.ControllerButtons[ButtonType].TheButton[i].GetComponent<RectTransform>().anchoredPosition = new Vector3(localPos, 0, 0);
                // Marking the slot used here is what stops another element enabled later from
                // claiming the same pooled object.
                Globals.GUIController.ControllerButtonsUsed[ButtonType, i] = true;

                // When the pooled object has children, its first child is taken as the TextMeshPro
                // label and given ButtonDescription.
                if (Globals.GUIController.ControllerButtons[ButtonType].TheButton[i].transform.childCount > 0)
                    Globals.GUIController.ControllerButtons[ButtonType].TheButton[i].transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = ButtonDescription;
                break;
            }
        }
    }

    //---------------------------------------------------------------------
    void OnDisable()
    {
        if (poolNumUsed  != -1)
        {            
            // Hiding the icon, freeing the slot and clearing the text margin undo OnEnable, so
            // another element can reuse the pooled object.
            Globals.GUIController.ControllerButtons[ButtonType].TheButton[poolNumUsed].SetActive(false);
            Globals.GUIController.ControllerButtonsUsed[ButtonType, poolNumUsed] = false;

            if (ButtonText)
                ButtonText.margin = Vector4.zero;

            poolNumUsed = -1;
        }
    }

    //---------------------------------------------------------------------
    public void SetSelected(bool s)
    {
        selected = s;
        SetButtonState(s, ButtonType, poolNumUsed);
    }

    //---------------------------------------------------------------------
    public void SetButtonState(bool visible, int type, int but)
    {
        // The type and index arguments must match this element's own slot, so a call aimed at
        // another pooled icon is ignored.
        if (poolNumUsed == -1)
            return;

        if (type != ButtonType || but != poolNumUsed)
            return;

        if (ButtonText)
        {
            if (Globals.DataStoreGeneral.IsControllerActive())
                ButtonText.margin = new Vector4(TextPaddingLeft, 0, 0, 0);
            else
                ButtonText.margin = Vector4.zero;
        }

        //if button only shows when selected, if it's not active only deactivate it
        if (OnlyShowIfSelected && !selected && visible)
            return;

        // Unselected OnlyShowIfSelected elements have already returned on a show request, so they
        // can be hidden but not shown. Otherwise the icon is shown only when visible is true and a
        // controller is active.
        Globals.GUIController.ControllerButtons[ButtonType].TheButton[poolNumUsed].SetActive(visible && Globals.DataStoreGeneral.IsControllerActive());
    }
}
