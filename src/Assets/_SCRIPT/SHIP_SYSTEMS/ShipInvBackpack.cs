/*
 * Animates an item icon flying from a fixed start point to the spot on the ship inventory that
 * matches the item's type. Each DoAnim coroutine takes an inactive icon from the TheIcons pool,
 * waiting a frame at a time if none is free. It sets the icon's atlas UVs, moves the icon along a
 * Bezier arc, refreshes the matching inventory item, then dissolves the icon through its material
 * and deactivates it. The static running counter is shared by all instances and counts coroutines
 * that have started but not finished.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ShipInvBackpack : MonoBehaviour {
    public static int running = 0;
    public RectTransform BackpackItemRect;
    private Vector2 startPos;

    /// <summary>
    /// An icon counts as free while its GameObject is inactive in the hierarchy.
    /// </summary>
    public Transform[] TheIcons = new Transform[10];

    private void Awake() {
        // Every animation starts from the first icon's anchored position, so all icons are
        // expected to share one start point.
        startPos = TheIcons[0].GetComponent<RectTransform>().anchoredPosition;
    }

    public IEnumerator DoAnim(int itemType, int itemID) {
        running++;
        int freeItem = -1;
        // If all icons are busy, the coroutine keeps yielding until one is deactivated by another
        // run.
        while (freeItem == -1) {
            for (int i = 0; i < TheIcons.Length; i++) {
                if (!TheIcons[i].gameObject.activeInHierarchy) {
                    freeItem = i;
                    break;
                }
            }
            if (freeItem == -1) {
                yield return null;
            }
        }

        Vector2 startSize = new Vector2(128, 128);
        Vector2 lerpTo = Vector2.zero;
        // These are the absolute values of this object's anchored position, added to most targets
        // to turn inventory-relative offsets into offsets from this object.
        Vector2 bottomLeftPoorPos = new Vector2(Mathf.Abs(GetComponent<RectTransform>().anchoredPosition.x), Mathf.Abs(GetComponent<RectTransform>().anchoredPosition.y));

        // Types not listed below keep lerpTo at zero, so the icon flies to this object's own
        // origin.
        switch (itemType) {
            case 2:
            case 17:
            if ((itemType == 17) && (itemID == 5)) {
                    // The EnergyTotal position is converted into main-canvas space, then the
                    // inventory's and this object's local positions are subtracted, then the
                    // result is moved 50 units left.
                    Vector3 lerpTo3 = Globals.GUIController.mainCanvas.transform.InverseTransformPoint(Globals.ShipInventory.EnergyTotal.GetComponent<RectTransform>().position);
                    lerpTo = lerpTo3 - (Globals.ShipInventory.GetComponent<RectTransform>().localPosition + GetComponent<RectTransform>().localPosition);
                    lerpTo.x -= 50;
                } else {
                    // The slot position comes from GetItemObjectPos, minus the inventory layout
                    // group's left and top padding.
                    lerpTo = bottomLeftPoorPos + Globals.ShipInventory.GetItemObjectPos(itemType, itemID) - new Vector2(Globals.ShipInventory.GetComponent<HorizontalLayoutGroup>().padding.left, Globals.ShipInventory.GetComponent<HorizontalLayoutGroup>().padding.top);
                }
                break;
            case 8:
                // Types 8, 9, 4 and 3 fly to tab buttons 1, 2, 3 and 4, offset by the tab
                // container's position.
                lerpTo = bottomLeftPoorPos + Globals.ShipInventory.TheTabContainer.anchoredPosition + Globals.ShipInventory.TabButtons[1].GetComponent<RectTransform>().anchoredPosition;
                break;
            case 9:
                lerpTo = bottomLeftPoorPos + Globals.ShipInventory.TheTabContainer.anchoredPosition + Globals.ShipInventory.TabButtons[2].GetComponent<RectTransform>().anchoredPosition;
                break;
            case 4:
                lerpTo = bottomLeftPoorPos + Globals.ShipInventory.TheTabContainer.anchoredPosition + Globals.ShipInventory.TabButtons[3].GetComponent<RectTransform>().anchoredPosition;
                break;
            case 3:
                lerpTo = bottomLeftPoorPos + Globals.ShipInventory.TheTabContainer.anchoredPosition + Globals.ShipInventory.TabButtons[4].GetComponent<RectTransform>().anchoredPosition;
                break;
            case 29:
                Vector3 lerpTo2 = Globals.GUIController.mainCanvas.transform.InverseTransformPoint(Globals.ShipComputer.TheWheelController.transform.GetChild(0).GetComponent<WheelButton>().TheText.GetComponent<RectTransform>().position);
                lerpTo = lerpTo2 - (Globals.ShipInventory.GetComponent<RectTransform>().localPosition + GetComponent<RectTransform>().localPosition);
                break;
            case 30:
                // For type 30, the result of GetItemObjectPos is treated as a world point, moved
                // 35 units right, and the icon starts smaller at 102.
                lerpTo = transform.InverseTransformPoint(Globals.ShipInventory.GetItemObjectPos(itemType, itemID));
                lerpTo.x += 35.0f;
                startSize = new Vector2(102, 102);
                break;
        }
        
        int iconS = Globals.DataStoreInventory.GetItem(itemType, itemID).IconSprite;
        Rect thisInvUVRect = TheIcons[freeItem].GetComponent<RawImage>().uvRect;
        // x is taken from the fractional part of iconS divided by the atlas width in sprites, and
        // y from its whole part. Each is scaled by one UV unit including border and inset by one
        // pixel.
        thisInvUVRect.x = Consts.SPRITES.ATLAS_ONE_UV_UNIT_INC_BORDER[3] * ((iconS / Consts.SPRITES.ATLAS_SIZE_IN_SPRITES[3] % 1.0f) * Consts.SPRITES.ATLAS_SIZE_IN_SPRITES[3]) + Consts.SPRITES.ATLAS_ONE_PIXEL_UV_SIZE[3];
        thisInvUVRect.y = Consts.SPRITES.ATLAS_ONE_UV_UNIT_INC_BORDER[3] * (int)(iconS / Consts.SPRITES.ATLAS_SIZE_IN_SPRITES[3]) + Consts.SPRITES.ATLAS_ONE_PIXEL_UV_SIZE[3];
        thisInvUVRect.width = Consts.SPRITES.ATLAS_ONE_UV_UNIT[3];
        thisInvUVRect.height = Consts.SPRITES.ATLAS_ONE_UV_UNIT[3];
        TheIcons[freeItem].GetComponent<RawImage>().uvRect = thisInvUVRect;

        TheIcons[freeItem].GetComponent<RectTransform>().sizeDelta = startSize;
        TheIcons[freeItem].GetComponent<RectTransform>().anchoredPosition = startPos;

        // The dissolve is reset to 0 because a previous run leaves it partly dissolved.
        TheIcons[freeItem].GetComponent<RawImage>().material.SetFloat("_DissolvePercentage", 0.0f);
        TheIcons[freeItem].gameObject.SetActive(true);
        yield return null;
        float t = 0.0f;
        float lastYpos = 0.0f;
        bool swappedZ = false;
        while (t < 1.0f) {
            // At 1.5 per second the flight lasts about 0.67 s. Clamping t makes the last frame
            // land exactly on lerpTo.
            t += (Time.deltaTime * 1.5f);
            if (t > 1.0f) {
                t = 1.0f;
            }
            // The control points sit 500 above the start and 200 above the target, so the icon
            // arcs upward before descending.
            TheIcons[freeItem].GetComponent<RectTransform>().anchoredPosition = Utils.CubeBezier3(startPos, startPos + new Vector2(0, 500), lerpTo + new Vector2(0, 200), lerpTo, t);
            if ((itemType == 29) && (!swappedZ)) {
                // For type 29, the icon is moved to the last sibling once it starts falling, so it
                // draws above its siblings from then on.
                if (TheIcons[freeItem].GetComponent<RectTransform>().anchoredPosition.y < lastYpos) {
                    TheIcons[freeItem].SetAsLastSibling();
                    swappedZ = true;
                }
            }
            lastYpos = TheIcons[freeItem].GetComponent<RectTransform>().anchoredPosition.y;
            yield return null;
        }

        if ((itemType != 29) && (itemType != 30)) {
            Globals.ShipInventory.RefreshItem(itemType, itemID);
        }
        t = 0.0f;
        // The dissolve rises at the same rate and stops once t reaches 0.8, which takes about 0.53
        // s.
        while (t < 0.8f) {
            t += (Time.deltaTime * 1.5f);
            if (t > 1.0f) {
                t = 1.0f;
            }
            TheIcons[freeItem].GetComponent<RawImage>().material.SetFloat("_DissolvePercentage", t);
            yield return null;
        }
        // Deactivating the icon returns it to the pool for the next DoAnim.
        TheIcons[freeItem].gameObject.SetActive(false);
        running--;
    }
}
