/*
 * Drives one cell inside a ShipInvItem row of a type 20 list; the cell stands for a data store
 * item of type 20 when isAnimal is set and type 3 otherwise. It limits pointer hits to its 2D
 * colliders, shows hover and selection through outline sprites, colours and a fuzz graphic, and
 * fills the info box when selected. The selected and hovered cells are shared through the scroll
 * view's SelectedSubInteralID and MouseOverSubInternalID (-1 for none), which are mostly checked
 * together with the row IDs. Cells are found by their row's child index under ScrollViewContent
 * and then by InternalID as an index into that row's ShipInvSubItem array.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;

public class ShipInvSubItem : MonoBehaviour, ICanvasRaycastFilter, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    /// <summary>
    /// These are the hit areas tested in IsRaycastLocationValid, and they are kept disabled outside
    /// that test.
    /// </summary>
    public Collider2D[] theColliders;
    public ShipInvTabScrollView ShipInvTabScrollView;
    public ShipInvItem ShipInvItem;
    public Image background;
    public Sprite outlineSprite2px;
    public Sprite outlineSprite5px;
    public Image outline;
    public Image fuzz;
    public TextMeshProUGUI Amt;

    public bool isAnimal;

    /// <summary>
    /// This is the cell's index in the parent row's ShipInvSubItem array. The lookups in
    /// MouseOverItem, NormalItem and SelectItem depend on that match.
    /// </summary>
    public int InternalID;
    public int ItemID;

    void Start()
    {
        // Sets the startup default: the cell named by the last keyboard-order entry of the row
        // whose ItemID is 0, but only while nothing is selected yet.
        if (ShipInvTabScrollView.SelectedInternalID == -1 && ShipInvItem.ItemID == 0 && InternalID == ShipInvItem.ShipInvSubItemKeyboardOrder[ShipInvItem.ShipInvSubItemKeyboardOrder.Length - 1])
        {
            SelectItem(true);
        }
    }
    /// <summary>
    /// Makes the EventSystem count a hit only inside the colliders' shapes instead of the whole
    /// rectangle. The screen point is projected onto the cell's plane, and each collider is
    /// switched on just for its OverlapPoint test and off again. It returns true at the first hit
    /// and false when the projection fails or no collider contains the point.
    /// </summary>
    public bool IsRaycastLocationValid(Vector2 screenPos, Camera eventCamera)
    {
        var worldPoint = Vector3.zero;

        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(GetComponent<RectTransform>(), screenPos, eventCamera, out worldPoint))
        {
            for (int i = 0; i < theColliders.Length; i++)
            {
                theColliders[i].enabled = true;
                if (theColliders[i].OverlapPoint(worldPoint))
                {
                    theColliders[i].enabled = false;
                    return true;
                }
                theColliders[i].enabled = false;
            }
        }
        return false;
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        
        // A cell counts as selected only if both its own ID and its row's ID match, so the same
        // cell index in another row still gets hover styling.
        if (InternalID != ShipInvTabScrollView.SelectedSubInteralID || ShipInvItem.InternalID != ShipInvTabScrollView.SelectedInternalID)
        {
            MouseOverItem(ShipInvItem.InternalID, InternalID);
        }
        ShipInvTabScrollView.MouseOverSubInternalID = InternalID;
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        
        if (InternalID != ShipInvTabScrollView.SelectedSubInteralID || ShipInvItem.InternalID != ShipInvTabScrollView.SelectedInternalID)
        {
            NormalItem(ShipInvItem.InternalID, InternalID);
        }
        ShipInvTabScrollView.MouseOverSubInternalID = -1;
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            Globals.ShipInventory.ChangeTabGroup(1);
            SelectItem(true);
        }
    }



    private void MouseOverItem(int item, int subItem)
    {
        // The row is found through ScrollViewContent rather than from this object, so the call can
        // restyle a cell in another row, as SelectItem does for the previous selection.
        ShipInvItem tempShipInvItem = ShipInvTabScrollView.ScrollViewContent.transform.GetChild(item).GetComponent<ShipInvItem>();
        tempShipInvItem.ShipInvSubItem[subItem].outline.sprite = tempShipInvItem.ShipInvSubItem[subItem].outlineSprite5px;
        tempShipInvItem.ShipInvSubItem[subItem].SetAmtColor(true);
    }
    private void NormalItem(int item, int subItem)
    {
        ShipInvItem tempShipInvItem = ShipInvTabScrollView.ScrollViewContent.transform.GetChild(item).GetComponent<ShipInvItem>();
        tempShipInvItem.ShipInvSubItem[subItem].outline.sprite = tempShipInvItem.ShipInvSubItem[subItem].outlineSprite2px;
        tempShipInvItem.ShipInvSubItem[subItem].SetAmtColor(false);

    }
    /// <summary>
    /// Sets the pulse, outline colour and background fill for the lit (hover or selected) or dim
    /// state, looking the item up as type 20 for animals and type 3 otherwise.
    /// </summary>
    public void SetAmtColor(bool light)
    {
        if (isAnimal)
        {
            // For animals, the pulse stops when the slot is empty with nothing new and starts for
            // exactly one new item; other cases leave it unchanged. The outline stays green, and
            // only the fill changes between white and 60% grey.
            if (Globals.DataStoreInventory.GetItem(20, ItemID).ItemInvCount == 0 && Globals.DataStoreInventory.GetItem(20, ItemID).NewItems == 0)
            {
                Amt.GetComponent<TextPulse>().StopEffect(true);
            }
            else if (Globals.DataStoreInventory.GetItem(20, ItemID).NewItems == 1)
            {
                Amt.GetComponent<TextPulse>().StartEffect();
            }
            if (light)
            {
                outline.color = Globals.GUIController.GreenColor;
                background.color = Color.white;
            }
            else
            {
                outline.color = Globals.GUIController.GreenColor;
                background.color = new Color(.6f, .6f, .6f);
            }
        }
        else
        {
            // For type 3, the pulse follows NewItems == 1 alone. Owned items (count above 0) get
            // the amount outline and white fill, while unowned ones get a green outline and plain
            // fill, each light or dark by the flag.
            if (Globals.DataStoreInventory.GetItem(3, ItemID).NewItems == 1)
            {
                Amt.GetComponent<TextPulse>().StartEffect();
            }
            else
            {
                Amt.GetComponent<TextPulse>().StopEffect(true);
            }

            if (light)
            {
                if (Globals.DataStoreInventory.GetItem(3, ItemID).ItemInvCount == 0)
                {
                    outline.color = Globals.GUIController.GreenColor;
                    background.color = Globals.GUIController.FossilFillLightColor;
                }
                else
                {
                    outline.color = Globals.GUIController.FossilOutlineAmtColor;
                    background.color = Globals.GUIController.FossilFillAmtWhiteLightColor;
                }
            }
            else
            {
                if (Globals.DataStoreInventory.GetItem(3, ItemID).ItemInvCount == 0)
                {
                    outline.color = Globals.GUIController.GreenColor;
                    background.color = Globals.GUIController.FossilFillDarkColor;
                }
                else
                {
                    outline.color = Globals.GUIController.FossilOutlineAmtColor;
                    background.color = Globals.GUIController.FossilFillAmtWhiteDarkColor;
                }
            }
          
        }
        
    }
    /// <summary>
    /// Makes this cell the selection and returns early if it already is. With processItem true the
    /// row selection is also handed to the scroll view; the row passes false when it selects its
    /// default cell itself.
    /// </summary>
    public void SelectItem(bool processItem)
    {
        if (ShipInvTabScrollView.SelectedSubInteralID == InternalID && ShipInvItem.InternalID == ShipInvTabScrollView.SelectedInternalID)
        {
            return;
        }

        //last Item Reset
        if (ShipInvTabScrollView.SelectedSubInteralID != -1)
        {
            // The old cell gets its hover look only if the pointer is on that same cell of that
            // same row, and its resting look otherwise. Its fuzz is hidden either way.
            if (ShipInvTabScrollView.MouseOverSubInternalID == ShipInvTabScrollView.SelectedSubInteralID && ShipInvTabScrollView.MouseOverInternalID == ShipInvTabScrollView.SelectedInternalID)
            {
                MouseOverItem(ShipInvTabScrollView.SelectedInternalID, ShipInvTabScrollView.SelectedSubInteralID);
            }
            else
            {
                NormalItem(ShipInvTabScrollView.SelectedInternalID, ShipInvTabScrollView.SelectedSubInteralID);
            }
           
            ShipInvTabScrollView.ScrollViewContent.transform.GetChild(ShipInvTabScrollView.SelectedInternalID).GetComponent<ShipInvItem>().ShipInvSubItem[ShipInvTabScrollView.SelectedSubInteralID].fuzz.gameObject.SetActive(false);
        }


        
        //current item set
        fuzz.gameObject.SetActive(true);
        // SetAmtColor also writes outline.color, so the orange outline below must come after it.
        SetAmtColor(true);

        outline.color = Globals.GUIController.OrangeLightColor;
        outline.sprite = ShipInvItem.ShipInvSubItem[InternalID].outlineSprite5px;


        if (processItem)
        {
            ShipInvTabScrollView.SelectItem(ShipInvItem.InternalID, false);
        }


        // Recorded after the reset above, because that reset needs the previous value.
        ShipInvTabScrollView.SelectedSubInteralID = InternalID;
        if (Globals.ShipInventory.CurrentTabGroup == 1)
        {
            HighLightGroup(true);
        }
        else
        {
            HighLightGroup(false);
        }

        UpdateInfoBox();
    }
    private void UpdateInfoBox()
    {
        Globals.ShipInventory.UpdateInfoBox(getFossilType(), ItemID);
    }
    /// <summary>
    /// Uses light orange when the item list has focus (tab group 1) and green otherwise, for both
    /// the fuzz and the outline.
    /// </summary>
    public void HighLightGroup(bool highlight)
    {
        if (highlight)
        {
            fuzz.color = Globals.GUIController.OrangeLightColor;
            outline.color = Globals.GUIController.OrangeLightColor;
        }
        else
        {
            fuzz.color = Globals.GUIController.GreenColor;
            outline.color = Globals.GUIController.GreenColor;
        }
    }


    /// <summary>
    /// Maps isAnimal to the data store item type: 20 for animals and 3 otherwise, the same types
    /// SetAmtColor reads.
    /// </summary>
    private int getFossilType()
    {
        int val = 3;
        if (isAnimal)
        {
            val = 20;
        }
        return val;
    }

    /// <summary>
    /// Updates the amount text and the dim colours after an inventory change. The info box is
    /// redrawn when this tab is shown and SelectedSubInteralID equals this cell's ID, and animal
    /// cells also reset the parent row's back gradient.
    /// </summary>
    public void Refresh()
    {
        Amt.text = Globals.DataStoreInventory.GetItem(getFossilType(), ItemID).ItemInvCount.ToString();
        SetAmtColor(false);
        if (ShipInvTabScrollView == Globals.ShipInventory.TabScrollViews[Globals.ShipInventory.CurrentTab] && ShipInvTabScrollView.SelectedSubInteralID == InternalID)
        {
            UpdateInfoBox();
        }
        if (isAnimal)
        {
            Globals.DataStoreInventory.SetItemBackGradient(20, ItemID, ShipInvItem.RansomMarker, ShipInvItem.GradientImage, false);
        }
    }
}
