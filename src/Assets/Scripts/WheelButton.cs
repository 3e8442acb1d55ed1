/*
 * Drives one button on a rotating panel wheel. It accepts pointer hits only inside its polygon
 * collider, switches between normal, hover and selected looks, and on selection has the shared
 * WheelController rotate and swap panels. The button's sibling index is its panel index, and it is
 * compared with the controller's CurrSelected and MouseOver. Clicks are ignored while the
 * controller is rotating or swapping. A locked button shows a tutorial message instead of
 * selecting.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WheelButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler, ICanvasRaycastFilter
{
    public WheelController TheWheelController;
    public Image TheBackground;
    public Image TheText;
    public Image GradientImage;
    public GameObject TheButtonLock;

    private bool buttonLocked;
    /// <summary>
    /// Starting at -1 means the first click can't count as a double click: at Time.time 0 the gap
    /// is already 1 second, which is over 0.5.
    /// </summary>
    private float timeLastClicked = -1f;

    private PolygonCollider2D TheCollider;
    private RectTransform TheRectTransform;

    void Awake()
    {
        TheCollider = GetComponent<PolygonCollider2D>();
        TheRectTransform = GetComponent<RectTransform>();
        // Every button starts with the dark, unselected look until one is selected.
        NormalButton();
    }

    public bool IsLocked()
    {
        return buttonLocked;
    }

    public void LockWheelButton()
    {
        buttonLocked = true;
        TheButtonLock.SetActive(true);
    }

    public void UnLockWheelButton()
    {
        buttonLocked = false;
        TheButtonLock.SetActive(false);
    }

    //Mouse Over
    public void OnPointerEnter(PointerEventData eventData)
    {
        if (buttonLocked)
            return;
        
        // The hovered index is recorded before the rotation check, so the controller knows it even
        // while the wheel is moving.
        TheWheelController.MouseOver = transform.GetSiblingIndex();

        if (TheWheelController.IsRotating || TheWheelController.IsSwapping)
            return;

        // The selected button keeps its light look; only other buttons get the hover look.
        if (TheWheelController.CurrSelected != transform.GetSiblingIndex())
            MouseOverButton();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Exit always clears MouseOver and restores a look, including for locked buttons that
        // skipped the enter handler.
        TheWheelController.MouseOver = -1;

        if (TheWheelController.CurrSelected == transform.GetSiblingIndex())
            SelectedButton();
        else
            NormalButton();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (TheWheelController.IsRotating || TheWheelController.IsSwapping)
            return;

        if (eventData.button == PointerEventData.InputButton.Left)
        {
            if (TheWheelController.CurrSelected != transform.GetSiblingIndex())
            {
                SelectButton(true, null);
            }
            else
            {
                //Check for double click teleport
                if (Time.time - timeLastClicked <= 0.5f)
                {
                    // The teleport check runs as the sound's callback rather than immediately.
                    Globals.SoundController.PlaySound(9, () => { DoubleClick(); });
                }
                else
                {
                    timeLastClicked = Time.time;
                    Globals.SoundController.PlaySound(9);
                }
            }
        }
    }

    void DoubleClick()
    {
        // The teleport fires only when the teleport panel is selected and the teleporter reports a
        // lock reason of -1.
        if (TheWheelController.CurrSelected == (int)PanelWheel.TELEPORT && Globals.ShipTeleporter.TeleportLockReason == -1)
            Globals.ShipTeleporter.TeleportButton.TeleportButtonPress(true);

    }

    //Start Visual Effects
    public void MouseOverButton()
    {
        GradientImage.material = Globals.GUIController.MatGradientUIWheel;

        TheText.color = Globals.GUIController.OrangeLightColor;
    }

    public void NormalButton()
    {
        GradientImage.material = Globals.GUIController.MatGradientUIWheelDark;

        TheText.color = Globals.GUIController.OrangeDarkColor;
    }

    void SelectedButton()
    {
        GradientImage.material = Globals.GUIController.MatGradientUIWheelLight;

        TheText.color = Globals.GUIController.OrangeLightColor;
    }

    public void ClearEffect()
    {
        TheText.GetComponent<ImagePulse>().StopEffect();
    }

    public void SetEffect()
    {
        TheText.GetComponent<ImagePulse>().StartEffect(1.5f, true, Globals.GUIController.OrangeDarkColor, Globals.GUIController.OrangeLightColor);
    }

    public void SelectButton(bool animate, System.Action callback)
    {
        if (buttonLocked)
        {
            Globals.SoundController.PlaySound(9);
            string lockedMessage = "";
            // The lock message depends on the tutorial stage.
            switch (Globals.DataStoreGeneral.TutorialStage)
            {
                case 0:
                    // This tests the currently selected panel, not the panel of the button that
                    // was pressed.
                    if (TheWheelController.CurrSelected == (int)PanelWheel.INVENTORY)
                        lockedMessage = "Let's teleport to Metis first.";
                    else
                        lockedMessage = "Let's teleport down to the planet first.";
                    break;
                case 1:
                    lockedMessage = "Not yet, let's head to the teleporter for now.";
                    break;
                case 2:
                    lockedMessage = "Press the <b>'Build'</b> button on the right to build the Mining Upgrade.";
                    break;
            }
            Globals.GUIController.DisplayModalInfo(lockedMessage, new[] { "OK" }, new System.Action[] {
                    () => {} }, 0, 0, 1);
            return;
        }

        //Reset the previous Button
        if (TheWheelController.CurrSelected != -1)
            transform.parent.GetChild(TheWheelController.CurrSelected).GetComponent<WheelButton>().NormalButton();

        ClearEffect();
        SelectedButton();

        //Determine others to deactivate
        switch (transform.GetSiblingIndex())
        {
            case (int)PanelWheel.INVENTORY:
                Globals.ShipInventory.ReCalcPanelBackgrounds();
                break;
            case (int)PanelWheel.NETWORK:

                //show latest message by default.
                Globals.ShipNetwork.TabScrollViews[(int)DataStorePirateMessages.PSCREENS.MESSAGES].SelectItem(Globals.ShipNetwork.TabScrollViews[(int)DataStorePirateMessages.PSCREENS.MESSAGES].NetworkItemCount - 1);

                StartCoroutine(Globals.DataStorePirateMessages.ScrollMessagesToBottom());

                Globals.ShipNetwork.TheBackground.CalcBackground(Globals.ShipTeleporter.SelectedPlanetID, 0);
                break;
            case (int)PanelWheel.TELEPORT:
                Globals.ShipTeleporter.ReCalcPanelBackgrounds();
                break;
            case (int)PanelWheel.BUILD:
                Globals.ShipCustomize.UpdatePanelAlphas();
                break;
        }

        //Rotate the Wheel
        if (animate)
        {
            // Setting both flags makes the enter and click handlers ignore input while RotateTo
            // runs.
            TheWheelController.IsRotating = true; //only rotate on a click
            TheWheelController.IsSwapping = true;

            Globals.SoundController.PlaySound(36);

            // The wheel turns to this button's own local z angle.
            StartCoroutine(TheWheelController.RotateTo(transform.localEulerAngles.z, callback));
        }
        else
            TheWheelController.RotateToNoLerp(transform.localEulerAngles.z);

        // SwapPanel must get the old CurrSelected, so this call has to come before the assignment
        // below.
        TheWheelController.SwapPanel(TheWheelController.CurrSelected, transform.GetSiblingIndex(), animate);

        TheWheelController.CurrSelected = transform.GetSiblingIndex();
    }

    /// <summary>
    /// A hit must fall inside the RectTransform and also overlap the polygon collider, so a
    /// button's rectangular bounds don't take clicks outside its collider shape.
    /// </summary>
    public bool IsRaycastLocationValid(Vector2 screenPos, Camera eventCamera)
    {
        Vector3 Position;
        // This returns false when the screen ray doesn't meet the rectangle's plane; otherwise
        // Position gets the world-space hit point that the collider test needs.
        bool isWithin = RectTransformUtility.ScreenPointToWorldPointInRectangle(TheRectTransform, screenPos, eventCamera, out Position);
        if (isWithin)
        {
            isWithin = TheCollider.OverlapPoint(Position);
        }

        return isWithin;
    }

}
