/*
 * Horizontally scrolling picker for one inventory category, where CurrItem is the index of the
 * selected child of ScrollContainer. ScrollItem validates a move and updates the item info. It
 * then starts ScrollItemCR, which slides the container over a quarter second and fades the
 * highlight from the previous item to the new one. Requests that arrive during an animation go
 * into a one-slot buffer and are replayed when it ends, but only if the picker still has focus.
 * SetItem jumps to an item without animation. The arrow styling, lock icons and "all materials"
 * dots are refreshed from the selection and from inventory data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ShipCustWeapons : MonoBehaviour, IPointerClickHandler
{
    public GameObject ScrollContainer;
    public int InventoryType;
    public ShipCustWeaponsButton LeftArrow;
    public ShipCustWeaponsButton RightArrow;
    public ShipCustWeaponSetButton WeaponSetButton1;
    public ShipCustWeaponSetButton WeaponSetButton2;
    public GameObject GotAllMaterialsIcon;

    /// <summary>
    /// Starts at -1 before any selection. SetFocus and the coroutine use it directly as a child
    /// index.
    /// </summary>
    [HideInInspector] public int CurrItem = -1;
    /// <summary>
    /// The item whose highlight fades out while an animation runs.
    /// </summary>
    private int prevItem = -1;
    private bool isScrolling;
    private Color tmpColor;
    private bool hasFocus;
    /// <summary>
    /// One-slot buffer. A newer request made during the same animation overwrites an older one.
    /// </summary>
    private bool hasBuffer;
    private bool buffDir;
    private int buffnum;

    private void Update()
    {
        if (Time.timeScale == 0) { return; }

        if (Globals.GUIController.GUI_PanelOpen || !Globals.ShipCustomize.enabled || Globals.ShipComputer.ScreenDisable.activeInHierarchy) { return; }

        // This sits before the focus check, so it can trigger a build even when this picker does
        // not have focus.
        if (Globals.GUIController.KeyBoardMouseClick())
        { Globals.ShipCustomize.InfoBuildButton.GetComponent<ShipCustInfoBuildButton>().BuildItem(); }

        if (hasFocus)
        {
            if (Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.RightArrow))
            { ScrollItem(false, 1); }

            if (Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.LeftArrow))
            { ScrollItem(true, 1); }

            // Home scrolls toward lower indices by CurrItem steps, which lands on item 0. For
            // example, CurrItem 4 gives 4 - 4 = 0.
            if (Globals.GUIController.InputNavUI_GetKey(KeyCode.Home, false, true))
            { ScrollItem(true, CurrItem); }

            // End scrolls to the last child. For example, with 6 children and CurrItem 2, it
            // scrolls 3 steps and reaches index 5.
            if (Globals.GUIController.InputNavUI_GetKey(KeyCode.End, false, true))
            { ScrollItem(false, ScrollContainer.transform.childCount - CurrItem - 1); }
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        { Globals.ShipCustomize.ChangeTabGroup(3); }
    }

    /// <summary>
    /// A scrollRight of true moves the content right and lowers the index, while false raises it.
    /// Targets outside 0 to childCount-1, and a step of 0, are ignored without feedback. For
    /// example, CurrItem 0 with scrollRight true gives -1, so nothing happens.
    /// </summary>
    public void ScrollItem(bool scrollRight, int numItemsToScroll)
    {
        if (isScrolling)
        {
            hasBuffer = true;
            buffDir = scrollRight;
            buffnum = numItemsToScroll;
            return;
        }

        int item;
        if (scrollRight)
        {
            item = CurrItem - numItemsToScroll;
            if (item >= 0 && item != CurrItem)
            {
                prevItem = CurrItem;
                CurrItem = item;
                StartCoroutine(ScrollItemCR(scrollRight, numItemsToScroll));
                // The info panel and arrows update immediately, before the slide animation has
                // finished.
                Globals.ShipCustomize.UpdateItemInfo(InventoryType, CurrItem);
                SelectionChanged();
            }
        }
        else
        {
            item = CurrItem + numItemsToScroll;
            if (item < ScrollContainer.transform.childCount && item != CurrItem)
            {
                prevItem = CurrItem;
                CurrItem = item;
                StartCoroutine(ScrollItemCR(scrollRight, numItemsToScroll));
                Globals.ShipCustomize.UpdateItemInfo(InventoryType, CurrItem);
                SelectionChanged();
            }
        }
    }

    private IEnumerator ScrollItemCR(bool scrollRight, int numItemsToScroll)
    {
        float containerStart = ScrollContainer.transform.localPosition.x;
        float scrollAmt = -1;
        float startTime = Time.time;
        float t = 0;

        if (scrollRight)
        { scrollAmt = 1; }

        // The shift equals (first child's width + layout spacing) * steps, and is positive when
        // scrolling right. For example, a width of 100, spacing of 20 and 2 steps give +240. The
        // first child's width is used for every item.
        scrollAmt *= (ScrollContainer.transform.GetChild(0).GetComponent<RectTransform>().sizeDelta.x + ScrollContainer.GetComponent<HorizontalLayoutGroup>().spacing) * numItemsToScroll;

        isScrolling = true;
        while (t < 1)
        {
            // t reaches 1 after 0.25 seconds of scaled time. Mathf.SmoothStep clamps t, so the
            // last frame lands exactly on the target.
            t = (Time.time - startTime) * 4;
            ScrollContainer.transform.localPosition = new Vector2(Mathf.SmoothStep(containerStart, containerStart + scrollAmt, t), 0);

            // The highlight fades only while focused. SetFocus(false) clears both highlights
            // itself.
            if (hasFocus)
            {
                tmpColor = Globals.GUIController.OrangeLightColor;
                tmpColor.a = Mathf.SmoothStep(1f, 0f, t); 
                ScrollContainer.transform.GetChild(prevItem).transform.GetChild(0).GetComponent<Image>().color = tmpColor;

                tmpColor = Globals.GUIController.OrangeLightColor;
                tmpColor.a = Mathf.SmoothStep(0f, 1f, t); 
                ScrollContainer.transform.GetChild(CurrItem).transform.GetChild(0).GetComponent<Image>().color = tmpColor;
            }
            yield return null;
        }
        // The flag is cleared before the buffered request is replayed, so the replayed ScrollItem
        // runs instead of buffering again.
        isScrolling = false;
        
        if (hasBuffer)
        {
            hasBuffer = false;
            // If focus is lost during the animation, the buffered request is dropped.
            if (hasFocus)
            { ScrollItem(buffDir, buffnum); }
        }
    }

    public void SetItem(int i)
    {
        prevItem = CurrItem;
        CurrItem = i;
        // Anchored x equals 50 - (sprite rect width + spacing) * i. For example, a width of 100,
        // spacing of 20 and i = 3 give 50 - 360 = -310.
        ScrollContainer.GetComponent<RectTransform>().anchoredPosition = new Vector2(50 - (ScrollContainer.transform.GetChild(0).GetComponent<Image>().sprite.rect.size.x + ScrollContainer.GetComponent<HorizontalLayoutGroup>().spacing) * i, 0);

        SelectionChanged();
        // Reapplies the current focus state so the new CurrItem's highlight and info are set.
        SetFocus(hasFocus);
    }

    public void SetFocus(bool gotFocus)
    {
        hasFocus = gotFocus;

        // Gaining focus shows the full-alpha highlight on CurrItem and refreshes the item info.
        // Losing focus hides that highlight, and also hides prevItem's highlight if an animation
        // is mid-fade, because the coroutine stops fading once focus is gone.
        if (gotFocus)
        {
            tmpColor = Globals.GUIController.OrangeLightColor;
            tmpColor.a = 1f;
            ScrollContainer.transform.GetChild(CurrItem).transform.GetChild(0).GetComponent<Image>().color = tmpColor;
            Globals.ShipCustomize.UpdateItemInfo(InventoryType, CurrItem);
        }
        else
        {
            tmpColor = Globals.GUIController.OrangeLightColor;
            tmpColor.a = 0f;
            ScrollContainer.transform.GetChild(CurrItem).transform.GetChild(0).GetComponent<Image>().color = tmpColor;
            if (isScrolling)
            { ScrollContainer.transform.GetChild(prevItem).transform.GetChild(0).GetComponent<Image>().color = tmpColor; }
        }
    }

    public void ItemEnable(int i)
    {
        // Item 0 is never restyled by the enable or disable methods.
        if (i != 0)
        {
            ScrollContainer.transform.GetChild(i).GetComponent<Image>().material = null;
            ScrollContainer.transform.GetChild(i).GetComponent<Image>().color = Color.white;
            SetGotAllItemsDot(i);
        }
    }

    public void ItemDisable(int i)
    {
        if (i != 0)
        {
            ScrollContainer.transform.GetChild(i).GetComponent<Image>().material = Globals.GUIController.MatGreyScale;
            ScrollContainer.transform.GetChild(i).GetComponent<Image>().color = Globals.ShipCustomize.DisabledItemColScroll;
            SetGotAllItemsDot(i);
        }
    }

    private void SelectionChanged()
    {
        if (CurrItem == 0)
        {
            // NormalButton runs before the dark styling so that a hover outline does not stay on
            // an arrow that can no longer be used.
            LeftArrow.DisabledScrollButton = true;
            LeftArrow.NormalButton();
            LeftArrow.GradientImage.material = Globals.GUIController.MatGradientUIDark;
            LeftArrow.Outline.color = Globals.GUIController.ButtonDisableColor2;
        }
        else
        {
            LeftArrow.DisabledScrollButton = false;
            LeftArrow.GradientImage.material = Globals.GUIController.MatGradientUI;
            LeftArrow.Outline.color = Globals.GUIController.GreenColor;
        }

        if (CurrItem == ScrollContainer.transform.childCount - 1)
        {
            RightArrow.DisabledScrollButton = true;
            RightArrow.NormalButton();
            RightArrow.GradientImage.material = Globals.GUIController.MatGradientUIDark;
            RightArrow.Outline.color = Globals.GUIController.ButtonDisableColor2;
        }
        else
        {
            RightArrow.DisabledScrollButton = false;
            RightArrow.GradientImage.material = Globals.GUIController.MatGradientUI;
            RightArrow.Outline.color = Globals.GUIController.GreenColor;
        }
    }

    public void ItemLock(int i)
    {
        ScrollContainer.transform.GetChild(i).GetComponent<ShipCustWeaponsItem>().LockIcon.SetActive(true);
        SetGotAllItemsDot(i);
    }

    public void ItemUnlock(int i)
    {
        ScrollContainer.transform.GetChild(i).GetComponent<ShipCustWeaponsItem>().LockIcon.SetActive(false);
        SetGotAllItemsDot(i);
    }

    public void SetGotAllItemsDot(int i)
    {
        // Items 0 and 1 never get a dot.
        if (i == 0 || i == 1) { return; }

        // The item's dot shows only when all materials are present and none have been built yet.
        // The panel-level icon is switched on here but never switched off by this method.
        if (Globals.DataStoreInventory.GotAllBuildMats(24, i, true))
        {
            if (Globals.DataStoreInventory.GetItem(24, i).ItemInvCount > 0)
            {
                ScrollContainer.transform.GetChild(i).GetComponent<ShipCustWeaponsItem>().GotAllMaterialsIcon.SetActive(false);
            }
            else
            {
                ScrollContainer.transform.GetChild(i).GetComponent<ShipCustWeaponsItem>().GotAllMaterialsIcon.SetActive(true);
                GotAllMaterialsIcon.SetActive(true);
            }
        }
        else
        {
            ScrollContainer.transform.GetChild(i).GetComponent<ShipCustWeaponsItem>().GotAllMaterialsIcon.SetActive(false);
        }
    }
}
