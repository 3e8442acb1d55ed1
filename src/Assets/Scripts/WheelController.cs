/*
 * Runs the ship computer's four-panel wheel: it picks a panel from debug keys or controller
 * navigation, turns the wheel and cross-fades the panels. Selection is handed to the WheelButton
 * children, indexed by PanelWheel values. RotateTo and SwapPanel2 run as coroutines and clear
 * IsRotating and IsSwapping when they finish. Update ignores input while either flag is set.
 * ActivatePanel leaves only the shown panel taking raycasts and its ship script enabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WheelController : MonoBehaviour
{

    /// <summary>
    /// -1 means no panel is selected yet; from there, next gives panel 0, previous gives panel 3
    /// and opposite gives panel 1.
    /// </summary>
    public int CurrSelected = -1;
    /// <summary>
    /// Index of the button under the pointer, -1 for none; SwapPanel2 reapplies its hover effect
    /// after a fade.
    /// </summary>
    public int MouseOver = -1;
    public bool IsRotating;
    public bool IsSwapping;

    public GameObject fader;

    /// <summary>
    /// Alpha and dissolve change by 2 per second, so each half of a swap lasts about half a second.
    /// </summary>
    const float FADE_SPEED = 2f;

    public GameObject[] panels;

    WaitForEndOfFrame wfeof = new WaitForEndOfFrame();

    void Start()
    {
        int startButton;

        if (Globals.DataStoreGeneral.NewGame)
        {
            //new game
            startButton = (int)PanelWheel.TELEPORT;
        }
        else
        {
            startButton = (int)PanelWheel.TELEPORT;
        }

        // The teleport panel opens first, without animation.
        transform.GetChild(startButton).GetComponent<WheelButton>().SelectButton(false,null);

    }

    public void SelectPanel(int panel, bool animate, System.Action callback = null)
    {

        // Reselecting the current panel skips the button but still runs the callback at once, so
        // callers get it either way.
        if (panel == CurrSelected)
        {
            if (callback != null)
            {
                callback();
            }

            return;
        }

        transform.GetChild(panel).GetComponent<WheelButton>().SelectButton(animate, callback);

        IsRotating = false;
        IsSwapping = false;

    }

    // Update is called once per frame
    void Update()
    {
        // Input waits while the game is paused, a modal is open or the ship computer's screen is
        // disabled.
        if (Time.timeScale == 0)
        {
            return;
        }

        if (Globals.GUIController.IsModalOpen() || Globals.ShipComputer.ScreenDisable.activeInHierarchy)
        {
            return;
        }

        if (!IsRotating && !IsSwapping)
        {

            //Debug Keys
            int nextSelected = -1;

            if (Input.GetKeyDown(KeyCode.T))
                nextSelected = (int)PanelWheel.TELEPORT;
            if (Input.GetKeyDown(KeyCode.B))
                nextSelected = (int)PanelWheel.INVENTORY;
            if (Input.GetKeyDown(KeyCode.M))
                nextSelected = (int)PanelWheel.NETWORK;
            if (Input.GetKeyDown(KeyCode.C))
                nextSelected = (int)PanelWheel.BUILD;

            //Check input nav, left and right only
            if (Globals.GUIController.InputNavUI_GetController(6, 3))
            {
                nextSelected = CurrSelected + 1;
                if (nextSelected > 3)
                    nextSelected = 0;
            }
            if (Globals.GUIController.InputNavUI_GetController(6, 2))
            {
                nextSelected = CurrSelected - 1;
                if (nextSelected < 0)
                    nextSelected = 3;
            }
            //update
            if (Globals.GUIController.InputNavUI_GetController(6, 1))
            {
                // Jumps to the opposite panel: from 1 it gives 3, and from 3 the sum 5 is past the
                // end, so it falls back to 1.
                nextSelected = CurrSelected + 2;
                if (nextSelected > 3)
                    nextSelected = CurrSelected - 2;
            }

            // Only a real change animates; pressing the current panel's key does nothing.
            if (nextSelected != -1 && CurrSelected != nextSelected)
                transform.GetChild(nextSelected).GetComponent<WheelButton>().SelectButton(true, null);

        }

    }

    //Animate the Wheel, Rotation
    public IEnumerator RotateTo(float targetAngle, System.Action callback)
    {
        Quaternion from = transform.rotation;
        Quaternion target = Quaternion.Euler(new Vector3(0f, 0f, -1 * targetAngle));

        // t grows by twice the frame time, so the turn takes about half a second, and the line
        // after the loop snaps to the exact target.
        for (float t = 0f; t < 1f; t += (Time.deltaTime * 2f))
        {
            transform.rotation = Quaternion.Lerp(from, target, t);

            SetLockRot();

            yield return null;
        }

        transform.rotation = target;
        IsRotating = false;

        // A one-time tutorial note the first time the wheel lands on the network panel after the
        // tutorial was shown.
        if (Globals.DataStoreGeneral.TutorialWasShown && CurrSelected == (int)PanelWheel.NETWORK && Globals.DataStoreGeneral.TutorialFirstMessageScreen == false)
        {
            Globals.DataStoreGeneral.TutorialFirstMessageScreen = true;
            Globals.GUIController.DisplayModalInfo("I'll <b>log</b> everything myself and the pirate says here.", new[] { "OK" }, new System.Action[] {
                    () => {} }, 0, 0, 1);

        }

        if (CurrSelected == (int)PanelWheel.TELEPORT && Globals.DataStoreGeneral.TutorialStage == 3)
        {
            Globals.DataStoreGeneral.TutorialStage++;
            Globals.GUIController._KeyBindings.GetComponent<KeyBindings>().GetActivityDesc((int)KeyBindings.Activities.TutorialGoingHome);
            Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", 26, Globals.DataStoreStats.GetStatKey());
            Globals.DataStorePirateMessages.IssueMsg(107, false, true);
        }

        // The callback runs only after the rotation and any tutorial steps have finished.
        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// Each button's lock is turned against the wheel's z angle plus a fixed offset per button (0,
    /// 90, -180, -90). This keeps the locks' screen orientation fixed whatever the wheel's angle,
    /// both during RotateTo and after RotateToNoLerp.
    /// </summary>
    void SetLockRot()
    {
        transform.GetChild((int)PanelWheel.TELEPORT).GetComponent<WheelButton>().TheButtonLock.transform.localEulerAngles = new Vector3(0f, 0f, -transform.eulerAngles.z);
        transform.GetChild((int)PanelWheel.INVENTORY).GetComponent<WheelButton>().TheButtonLock.transform.localEulerAngles = new Vector3(0f, 0f, -transform.eulerAngles.z + 90f);
        transform.GetChild((int)PanelWheel.NETWORK).GetComponent<WheelButton>().TheButtonLock.transform.localEulerAngles = new Vector3(0f, 0f, -transform.eulerAngles.z - 180f);
        transform.GetChild((int)PanelWheel.BUILD).GetComponent<WheelButton>().TheButtonLock.transform.localEulerAngles = new Vector3(0f, 0f, -transform.eulerAngles.z - 90f);
    }

    public void RotateToNoLerp(float targetAngle)
    {
        Quaternion target = Quaternion.Euler(new Vector3(0f, 0f, -1 * targetAngle));

        transform.rotation = target;

        SetLockRot();
    }

    public void SwapPanel(int from, int to, bool animate)
    {
        if (animate)
        {
            StartCoroutine(SwapPanel2(from, to));
        }
        else
        {
            // Instant swap: only the target panel ends at alpha 1 and takes raycasts; every other
            // panel is set to 0.
            for (int i = 0; i < panels.Length; i++)
            {
                if (i == to)
                {
                    ActivatePanel(i, true);
                }
                else
                {
                    ActivatePanel(i, false);
                }
            }
        }

        // Runs at once even when animated, so the sound stops as the fade begins.
        Globals.ShipInventory.StopRelicSound();

    }

    /// <summary>
    /// blocksRaycasts and the panel's ship script always follow act; only alpha depends on doAlpha.
    /// </summary>
    void ActivatePanel(int p, bool act, bool doAlpha) //doAlpha: activate with the current alpha (for animated), or 0/1 on activate (for instant)
    {
        if (act)
        {
            if (doAlpha)
                panels[p].GetComponent<CanvasGroup>().alpha = 1f;
            panels[p].GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
        else
        {
            if (doAlpha)
                panels[p].GetComponent<CanvasGroup>().alpha = 0f;
            panels[p].GetComponent<CanvasGroup>().blocksRaycasts = false;
        }

        //Disable all the other panel Updates
        switch (p)
        {
            case (int)PanelWheel.INVENTORY:
                Globals.ShipInventory.enabled = act;
                break;
            case (int)PanelWheel.NETWORK:
                Globals.ShipNetwork.enabled = act;
                break;
            case (int)PanelWheel.TELEPORT:
                Globals.ShipTeleporter.enabled = act;
                break;
            case (int)PanelWheel.BUILD:
                Globals.ShipCustomize.enabled = act;
                break;
            default:
                break;
        }
    }
    void ActivatePanel(int p, bool act)
    {
        ActivatePanel(p, act, true);
    }

    IEnumerator SwapPanel2(int from, int to)
    {

        Material myMat = fader.GetComponent<Image>().material;
        fader.SetActive(true);

        // The old panel stops taking clicks and its script stops at once, but it keeps its alpha
        // so it can fade out.
        ActivatePanel(from, false, false);

        float i = 1.0f;
        // Fades dissolve and alpha from 1 to 0 at FADE_SPEED, then snaps both to 0; the second
        // loop fades the new panel in to 1 the same way.
        while (i >= 0f)
        {
            myMat.SetFloat("_DissolvePercentage", i);
            panels[from].GetComponent<CanvasGroup>().alpha = i;
            yield return wfeof;
            i -= FADE_SPEED * Time.deltaTime;
        }
        myMat.SetFloat("_DissolvePercentage", 0f);
        panels[from].GetComponent<CanvasGroup>().alpha = 0f;

        i = 0f;
        while (i <= 1.0f)
        {
            myMat.SetFloat("_DissolvePercentage", i);
            panels[to].GetComponent<CanvasGroup>().alpha = i;
            yield return wfeof;
            i += FADE_SPEED * Time.deltaTime;
        }
        myMat.SetFloat("_DissolvePercentage", 1f);
        panels[to].GetComponent<CanvasGroup>().alpha = 1f;

        // Only now does the new panel take raycasts and get its script enabled.
        ActivatePanel(to, true);

        IsSwapping = false;
        fader.SetActive(false);

        //Check mouse over new buttons maintains an effect 
        if (MouseOver != -1 && CurrSelected != MouseOver)
        {
            transform.GetChild(MouseOver).GetComponent<WheelButton>().MouseOverButton();
        }
    }
}
