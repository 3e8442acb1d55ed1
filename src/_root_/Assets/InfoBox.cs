/*
 * A modal message box that shows a text and a row of buttons, each bound to a callback, and closes
 * by running one of them. OpenWindow fills the buttons and delegates, picks colours and icon by
 * message type, pauses the game inside a world, starts chatter sounds and registers for controller
 * plugin updates. Update then polls keyboard and controller input each frame, moves the selection
 * and wobbles the entity icon while chatter plays. Each input-driven exit calls DisablePanel and
 * then DoCallBack, which closes the window before invoking the chosen delegate.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public class InfoBox : MonoBehaviour
{
	public InfoBoxButton[] TheButtons;
	public GameObject PanelDisable;
	public TextMeshProUGUI TheMsg;
	public Image EntityIcon;
	public VerticalLayoutGroup MessageContainer;
	public Image BackGradient;
	public OpenHyperLinks TheHyperLinks;

	public enum MODAL_ALIGNMENT { LEFT, CENTER }
	
	/// <summary>
	/// Index into TheButtons, or -1 when nothing is selected; InfoBoxButton.SelectButton writes its
	/// sibling index here, so hierarchy order must match the array order.
	/// </summary>
	public int selectedButton;
	
	private WaitForSecondsRealtime WFSR;
	/// <summary>
	/// Parallel to TheButtons; slots for hidden buttons stay null and DoCallBack skips them.
	/// </summary>
	private System.Action[] TheDelegates;
	private int cancelButton;
	private int doButton;
	/// <summary>
	/// Index of the last shown button, used as the upper clamp for navigation.
	/// </summary>
	private int lastButton;
	private bool chainMsgs;
    private bool cursorStateOnEntry;
    private bool controllerEnabledOnEntry;

    private Vector2 lerpTo;
    private Vector2 lerpFrom;
    private float lerp;
    private Vector2 lerpCentral;
    /// <summary>
    /// Time at which the icon's pause at a target ends; 0 means no pause is running.
    /// </summary>
    private float pauseLerpEnd;
    private Vector2 entityDefaultPos;

    private int msgType;
    private float startTime;
    private bool relicChatterStarted;
    private float entityIconMoveSpeed;

    /// <summary>
    /// Per-button press timestamp for hold-to-confirm; 0 means not held. It is sized 3 in
    /// OpenWindow, so A_ButtonNum must stay below 3.
    /// </summary>
    private float [] controllerButtonDownTime;
    private int msgID;

    /// <summary>
    /// Index of the shown button whose ButtonType equals doButton, or -1 so the hold animation is
    /// skipped.
    /// </summary>
    private int A_ButtonNum;

    void Awake ()
	{
		// Wait as long as sound 9, the click sound in ClickButton, so a mouse click's callback
		// runs after it; realtime so it elapses while the game is paused.
		WFSR = new WaitForSecondsRealtime (Globals.SoundController.GetLength (9));
        // Layout position the icon returns to on each OpenWindow, undoing the previous message's
        // wobble.
        entityDefaultPos = EntityIcon.GetComponent<RectTransform>().anchoredPosition;
    }

	void Update ()
	{
        // if this is a relic message: start the relic chatter 1.5 seconds after the message opens
        if(!relicChatterStarted && msgType == 3 && Time.unscaledTime - startTime > 1.5f)
        {
            // The sound id is offset by world: in world 2 this plays sound 157. The slower speed
            // of 1 replaces the 3 set in OpenWindow.
            Globals.SoundController.PlaySound(155 + Globals.DataStoreGeneral.CurrWorldID);
            relicChatterStarted = true;
            entityIconMoveSpeed = 1;
        }

        // entity icon moves around the screen while they're chattering
        if(Globals.SoundController.IsChatting() || Globals.SoundController.IsPlaying(155 + Globals.DataStoreGeneral.CurrWorldID))
        {
            if (!Globals.SoundController.IsChattingPause())
            {
                if(lerp == 0)
                {
                    // lerp at 0 starts a new segment from the current position to a random point
                    // within 30 units of the centre.
                    lerpTo = lerpCentral + Random.insideUnitCircle * 30f;
                    lerpFrom = EntityIcon.GetComponent<RectTransform>().anchoredPosition;
                }

                // With speed 3 a segment takes about 0.33 s; with speed 1, about 1 s.
                lerp += Time.unscaledDeltaTime * entityIconMoveSpeed;
                if (lerp > 1)
                {
                    // Clamping makes lerp land exactly on 1 so the equality test below detects the
                    // end of a segment.
                    lerp = 1;
                }

                EntityIcon.GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(lerpFrom, lerpTo, lerp);

                if (lerp == 1)
                {
                    if(pauseLerpEnd == 0)
                    {
                        // Hold at the target for a random 0.1–0.5 s before the next segment
                        // begins.
                        pauseLerpEnd = Time.unscaledTime + Random.Range(0.1f, 0.5f);
                    }
                    if(Time.unscaledTime > pauseLerpEnd)
                    {
                        pauseLerpEnd = 0;
                        lerp = 0;
                    }
                }
            }          
        }        

        // start by selecting the first button on any navigation key
        if (selectedButton == -1)
        {            
           // With nothing selected, any navigation key only selects the first button rather than
           // moving.
           if (Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.LeftArrow, true) ||
                Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.RightArrow, true) ||
                Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.Home, true) ||
                Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.End, true))
            {
                TheButtons[0].SelectButton();
            }
        }
        else // check arrow key navigation
        {
            // home: selects first button
            if (Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.Home, true))
            {
                TheButtons[0].SelectButton();
            }
            // end: selects last button
            if (Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.End, true))
            {                
                TheButtons[lastButton].SelectButton();
            }
            // right or tab: move right along buttons, but staying on last one
            if (Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.RightArrow, true) ||
                Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.Tab, true))
            {
                // Example with three buttons: lastButton is 2, so pressing right on button 2 stays
                // on 2.
                TheButtons[Mathf.Clamp(selectedButton + 1, 0, lastButton)].SelectButton();
            }
            // left: move left along buttons, staying on first one
            if (Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.LeftArrow, true))
            {
                TheButtons[Mathf.Clamp(selectedButton - 1, 0, lastButton)].SelectButton ();
			}
		}

		// return key or mouse click
		if (Globals.GUIController.KeyBoardMouseClick ()) {
			if (selectedButton == -1) {
				// Confirming with no selection acts on doButton.
				selectedButton = doButton;
			}
			DisablePanel ();
			DoCallBack (selectedButton);
			// Returning stops this frame from handling further input after the panel has closed.
			return;
		}

		// escape
		if (Globals.GUIController.InputNavUI_GetKeyDown (KeyCode.Escape) ||
			(Globals.DataStoreGeneral.CurrWorldID == -1 && Globals.GUIController.InputNavUI_GetControllerCancelUpDown ())) {
			DisablePanel ();
			DoCallBack (cancelButton);
			return;
		}
            		
		// controller cancel button
		if (Globals.GUIController.InputNavUI_GetControllerDown (1)) {
			// Inside a world with a single modal and one button that is both cancel and do,
			// controller button 1 does nothing.
			if (Globals.DataStoreGeneral.CurrWorldID == -1 || Globals.GUIController.IsManyModal () || cancelButton != doButton) {
				DisablePanel ();
				DoCallBack (cancelButton);
			}
		}
        
		// do call on the 'A' button
		ControllerButtonPress (0, doButton, A_ButtonNum);

        // hotkey for the button that is neither the cancel nor the do button
        if (Globals.GUIController.InputNavUI_GetControllerDown (21)) {
			// Controller button 21 fires the first active button whose ButtonType is neither
			// cancel nor do; nothing happens if none is found.
			int stop_button_number = -1;
			for (int i = 0; i < TheButtons.Length; i++) {
				if (TheButtons [i].GetComponent<ControllerButtonController> ().ButtonType != cancelButton && 
					TheButtons [i].GetComponent<ControllerButtonController> ().ButtonType != doButton &&
					TheButtons [i].gameObject.activeInHierarchy) {
					stop_button_number = i;
					break;
				}
			}
			if (stop_button_number != -1) {
				DisablePanel ();
				DoCallBack (stop_button_number);
			}
		}
	}

	/// <summary>
	/// Outside a world or with several modals open, a press fires at once; otherwise the button
	/// must be held for 1 s while its fill image grows (0.5 s held gives fill 0.5) and releasing
	/// early hides the fill and resets the timer.
	/// </summary>
	void ControllerButtonPress(int button, int button2, int bidx) {		
		// first controller button
		if (Globals.GUIController.InputNavUI_GetControllerDown (button)) {			
			if (Globals.DataStoreGeneral.CurrWorldID == -1 || Globals.GUIController.IsManyModal ()) {
				DisablePanel ();
				DoCallBack (button2);
				return;
			}
		}
		if (bidx == -1) {
			return;
		}

		// down
		if (Globals.GUIController.InputNavUI_GetControllerDown (button)) {
			TheButtons [bidx].ControllerDownAnim.fillAmount = 0;
			TheButtons[bidx].ControllerDownAnim.gameObject.SetActive (true);
            controllerButtonDownTime[bidx] = Time.unscaledTime;
        }
        if (controllerButtonDownTime[bidx] != 0 && Globals.GUIController.InputNavUI_GetControllerHeld (button)) {
			bool didHold = false;
			if (controllerButtonDownTime[bidx] != 0) {
				float heldFor = Time.unscaledTime - controllerButtonDownTime[bidx];
				TheButtons [bidx].ControllerDownAnim.fillAmount = heldFor / 1f;
				if (TheButtons [bidx].ControllerDownAnim.fillAmount >= 1) {
					TheButtons [bidx].ControllerDownAnim.gameObject.SetActive (false);
					didHold = true;
					controllerButtonDownTime[bidx] = 0;
				}
			}
			if (didHold) {
				DisablePanel ();
				DoCallBack (button2);
				return;
			}
		} else if (controllerButtonDownTime[bidx] != 0) {
			TheButtons [bidx].ControllerDownAnim.gameObject.SetActive (false);
            controllerButtonDownTime[bidx] = 0;
        }
	}

	public void CloseWindow ()
	{
        // restore main cursor state
        if (controllerEnabledOnEntry != Globals.DataStoreGeneral.IsControllerActive())
        {
            if (Globals.DataStoreGeneral.IsControllerActive() && Globals.DataStoreGeneral.Settings.ControllerHideCursor)
            {
                Globals.GUIController.SetCursorVisible(false);
            }
            if (!Globals.DataStoreGeneral.IsControllerActive())
            {
                Globals.GUIController.SetCursorVisible(true);
            }
        }
        else
        {
            Globals.GUIController.SetCursorVisible(cursorStateOnEntry);
        }

		// unpause if pausing was involved
		if (Globals.DataStoreGeneral.CurrWorldID != -1 && !chainMsgs) {
			Globals.LevelController.UnPauseGame ();
		}

		gameObject.SetActive (false);
		Globals.GUIController.ModalHide ();
		Globals.GUIController.PanelClosed ();
        if(Globals.SoundController.IsChatting())
        {
            Globals.SoundController.StopChat();
        }
        if (relicChatterStarted && Globals.SoundController.IsPlaying(155 + Globals.DataStoreGeneral.CurrWorldID))
        {
            Globals.SoundController.StopSound(155 + Globals.DataStoreGeneral.CurrWorldID);
        }
        // Unregisters the plugin callback registered at the end of OpenWindow.
        Globals.GUIController.ControllerPluginDelegate (ControllerPluginSetup, false);
	}

    /// <summary>
    /// dButton and cButton are button indices passed to DoCallBack; mType 0–3 picks the style; mID
    /// -1 turns off text refresh in ControllerPluginSetup. buttonCallbacks needs an entry for each
    /// shown button, and text beyond TheButtons.Length is ignored.
    /// </summary>
    public void OpenWindow (string msg, string[] buttonText, System.Action[] buttonCallbacks, int dButton, int cButton, int mType, bool varWidth, bool chain, int mID)
	{
        // save cursor state
        cursorStateOnEntry = Cursor.visible;
        controllerEnabledOnEntry = Globals.DataStoreGeneral.IsControllerActive();
        // Hold timers start cleared for every message.
        controllerButtonDownTime = new float[3];
        // The cursor is forced visible while open; CloseWindow restores it.
        Globals.GUIController.SetCursorVisible(true);

        msgType = mType;
        msgID = mID;

        // pause		
        if (Globals.DataStoreGeneral.CurrWorldID != -1 && !chainMsgs) {
			Globals.LevelController.PauseGame (true, false);
		}

		// width
		if (varWidth) {
			MessageContainer.childControlWidth = true;
		} else {
			MessageContainer.childControlWidth = false;
			// Fixed-width messages use a 1500-wide text box.
			TheMsg.GetComponent<RectTransform> ().sizeDelta = new Vector2 (1500, 0);
		}

		// set default
		selectedButton = -1;

		// set delegates
		TheDelegates = new System.Action[TheButtons.Length];
		
		// set message text
		UpdateMsgText (msg);

		// store cancel/do button for future ref
		cancelButton = cButton;
		doButton = dButton;
		chainMsgs = chain;

		// set buttons
		for (int i = 0; i < TheButtons.Length; i++) {
			if (i < buttonText.Length) {
				TheButtons [i].gameObject.SetActive (true);
				TheButtons[i].Text.text = buttonText[i];
				TheButtons[i].UnSelectButton ();
				TheButtons [i].ControllerDownAnim.gameObject.SetActive (false);
				TheDelegates[i] = buttonCallbacks[i];
				lastButton = i;
			} else {
				TheButtons [i].gameObject.SetActive (false);
			}
		}

		// find matching 'do' button for easy access
		A_ButtonNum = -1;
		for (int i = 0; i < TheButtons.Length; i++) {
			// If several buttons match, the last one wins.
			if (TheButtons [i].gameObject.activeSelf && TheButtons [i].GetComponent<ControllerButtonController> ().ButtonType == doButton) {
				A_ButtonNum = i;
			}
		}

		// default type colors and icons
		MessageContainer.padding.right = 500;
		TheMsg.alignment = TextAlignmentOptions.Left;
		// A type outside 0–3 keeps the colour, material and icon left by the previous message.
		switch (msgType) {
		// bad
		case 2:
			TheMsg.color = Globals.GUIController.PirateTextDarkColor;
			BackGradient.material = Globals.GUIController.MatGradientUIRansom;
			EntityIcon.sprite = Globals.GUIController.EntityIconBadLarge;
			EntityIcon.enabled = true;
			break;
		// keyboard / good
		case 0:
		case 1:
			TheMsg.color = Globals.GUIController.OrangeMediumColor;
			BackGradient.material = Globals.GUIController.MatGradientUI;
			if (msgType == 1) {
				EntityIcon.sprite = Globals.GUIController.EntityIconGoodLarge;
				EntityIcon.enabled = true;
			// no icon
			} else {
				EntityIcon.enabled = false;
				MessageContainer.padding.right = MessageContainer.padding.left;
				TheMsg.alignment = TextAlignmentOptions.Center;
			}
			break;
		// relic
		case 3:
			TheMsg.color = Globals.GUIController.OrangeMediumColor;
			BackGradient.material = Globals.GUIController.MatGradientUI;
			EntityIcon.sprite = Globals.GUIController.EntityIconRelicLarge;
			EntityIcon.enabled = true;
			break;
		}
			
		EnablePanel ();		
		gameObject.SetActive (true);
		Globals.GUIController.ModalShow (gameObject);

        // Types 1 and 2 start chatter driven by the message text; the relic type starts its sound
        // later from Update.
        switch (msgType)
        {
            case 1:
                Globals.SoundController.PlaySoundChatter(154, msg);
                break;
            case 2:
                Globals.SoundController.PlaySoundChatter(153, msg);
                break;
        }

        // relic msg timer
        startTime = Time.unscaledTime;
        relicChatterStarted = false;

        // move start icon to center
        EntityIcon.GetComponent<RectTransform> ().anchoredPosition = entityDefaultPos;
        // The reset position is the centre the wobble targets circle around.
        lerpCentral = EntityIcon.GetComponent<RectTransform>().anchoredPosition;
        lerp = 0;
        entityIconMoveSpeed = 3;

        Globals.GUIController.ControllerPluginDelegate (ControllerPluginSetup, true);
	}

	void UpdateMsgText(string msg) {
		// TextMeshPro sprite tags get 15 extra line spacing to fit the inline images.
		if (msg.IndexOf ("<sprite=") >= 0) {
			TheMsg.lineSpacing = 15;
		} else {
			TheMsg.lineSpacing = 0;
		}
		TheMsg.text = Globals.GUIController.FormatBold (msg, msgType);
	}

	/// <summary>
	/// Called through the delegate registered in OpenWindow; it rebuilds the text for a message id
	/// so changed parameters show up.
	/// </summary>
	public void ControllerPluginSetup() {
        if(msgID != -1)
        {
            string msg = Globals.DataStorePirateMessages.AddStaticParams(msgID);
            // things may have changed from previous ones
            UpdateMsgText(msg);
        }
    }

    /// <summary>
    /// Stops Update and shows the blocking overlay, so no second input can fire while a callback is
    /// pending.
    /// </summary>
    private void DisablePanel ()
	{
		enabled = false;
		PanelDisable.SetActive (true);
	}

	private void EnablePanel ()
	{
		enabled = true;
		PanelDisable.SetActive (false);
	}
	
	/// <summary>
	/// Mouse path: play the click sound, then run the callback after WFSR.
	/// </summary>
	public void ClickButton (int button)
	{
		DisablePanel ();
		Globals.SoundController.PlaySound (9);
		StartCoroutine (ClickButtonInternal (button));
	}

	public System.Collections.IEnumerator ClickButtonInternal (int button)
	{
		yield return WFSR;
		DoCallBack (button);
	}

    private void DoCallBack (int button)
	{
		// Closing first lets the delegate open another message on this box.
		CloseWindow ();
		if (TheDelegates [button] != null)
			TheDelegates [button] ();
	}
}
