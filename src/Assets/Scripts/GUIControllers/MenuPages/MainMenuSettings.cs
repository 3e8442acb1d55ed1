/*
 * Runs a modal settings panel. OpenWindow fills the dropdowns, toggles and sliders from
 * Globals.DataStoreGeneral.Settings and keeps copies of the HUD and shake values. Update handles
 * keyboard and controller input while the panel is enabled: it moves focus through TabOrder, opens
 * and drives the three dropdowns, and steps sliders with auto-repeat. Action buttons and
 * controller shortcuts set CurrTabGroup through ChangeTabGroup and then call ButtonAction, which
 * waits out the click sound before it applies, cancels, resets, shows credits or opens key
 * bindings. HUD sliders write into Settings as they move, so CloseWindow(true) puts the saved
 * copies back, while ApplySettings saves and closes with CloseWindow(false).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

public class MainMenuSettings : MonoBehaviour
{
	public MainMenu  MainMenu;
	/// <summary>
	/// Shown by DisablePanel and hidden by EnablePanel, so it covers the panel while a prompt, a
	/// delayed button action or the credits run.
	/// </summary>
	public GameObject PanelDisable;

	/// <summary>
	/// Update gives these three dropdowns the same open, close and item-select handling, and
	/// whether any of them is expanded decides which input branch runs.
	/// </summary>
	public TMP_Dropdown GraphicsRes,WindowMode,TexturesQual;

	public Toggle GraphicsVsync,GraphicsFPS;

	public Slider GraphicsBrightness;
	public Toggle FogFlag;

	public Slider AudioVolMaster,AudioVolMusic,AudioVolVoices,AudioVolEffects,AudioVolButtonClick,AudioVolMining;

	public Slider HudOpacity,HudScale,HudScaleInfo,HudScaleMiniMap,HudScaleInventory,HudScaleScannerIcons,HudCursorSize,ShakeEffectMul;

	public TextMeshProUGUI VersionValue;

	public Image ResolutionDropdownArrow;
	public		Toggle		ColorBlindFlag,RunInBackground, LockMouse;

	public TextMeshProUGUI BetaDemo,BetaSerialKey;

	/// <summary>
	/// This is the focus cycle for keyboard and controller. TabOrderIdx indexes it and stays -1
	/// until FocusItem or SetTabIdx sets it. The non-dropdown branch of Update reads
	/// TabOrder[TabOrderIdx] every frame, so OpenWindow must run before the panel updates.
	/// </summary>
	public GameObject[] TabOrder;
	private int TabOrderIdx=-1;
	/// <summary>
	/// ButtonActionInternal reads this only after its sound delay, so it must be set through
	/// ChangeTabGroup before ButtonAction is called.
	/// </summary>
	public int	CurrTabGroup;		// 0-5	// 0=normal menu, 1=key bindings, 2=OK, 3=cancel, 4=credits, 5=reset
	/// <summary>
	/// These are unscaled times, reset on any key press in Update. AutoRepeatDelay reads them to
	/// pace slider steps.
	/// </summary>
	private float keyDownStartTime = -1;
	private float autoRepeatLastTime = -1;

	/// <summary>
	/// Registered through SetDropDown. CloseWindow destroys each one and its children when it is
	/// set.
	/// </summary>
	public	GameObject		DropDownRef0,DropDownRef1,DropDownRef2;

	public	int				DropDownItemToSelect;

	/// <summary>
	/// This is true while OpenWindow writes values into the controls. The colour-blind, texture,
	/// run-in-background and fog handlers then return early, so loading the controls shows none of
	/// their prompts.
	/// </summary>
	bool	settingData=false;

	/// <summary>
	/// CloseWindow re-enables this behaviour. The reset path passes it back into OpenWindow so it
	/// survives a reopen.
	/// </summary>
	private  Behaviour CallingPanel;
	/// <summary>
	/// WaitForSecondsRealtime counts unscaled time, so the button delay still ends while
	/// Time.timeScale is 0. It is built once in Awake from the length of the same sound that
	/// ButtonAction plays.
	/// </summary>
	private WaitForSecondsRealtime	WFSR;


	/// <summary>
	/// Assigning WindowMode.value in SetWindowedMode(false) can raise OnChangedWindowMode. This
	/// flag stops that event from running SetWindowedMode(true), which would replace the stored
	/// resolution caption with a default one.
	/// </summary>
	private bool skipChange=false;

	/// <summary>
	/// These are copies taken at the end of OpenWindow. CloseWindow(true) restores them because the
	/// HUD and shake sliders change Settings live, and ApplySettings compares origRes with the
	/// caption to detect a resolution change made by the user.
	/// </summary>
	private string 	origRes="";
	private float 	origHudAlpha,origHudScale,origHudScaleInfo,origHudScaleMiniMap,origHudScaleInventory,origHudScaleScannerIcons;
	private int		origHudCursorSize;
	private float 	origShakeEffectMul;

	/// <summary>
	/// This is false until the first slider step after a key press, so that step happens at once
	/// and later steps wait for the repeat delay.
	/// </summary>
	private	bool autoRepeatDoneOne = false;

	private void Awake()
	{
		// The delay length comes from sound 9, the same index that ButtonAction plays.
		WFSR								=new	WaitForSecondsRealtime(Globals.SoundController.GetLength(9));
	}

	/// <summary>
	/// These values are the ones stored in CurrTabGroup and matched in the ButtonActionInternal
	/// switch.
	/// </summary>
	public static class TAB_GROUPS
	{
		public const int		ITEMS				=	0;
		public const int		KEY_BINDINGS		=	1;
		public const int		OK					=	2;
		public const int		CANCEL				=	3;
		public const int		CREDITS				=	4;
		public const int		RESET				=	5;
	}

	/// <summary>
	/// This works on the currently selected dropdown item and only when a ScrollRect sits four
	/// parents above it. Positions are divided by the canvas y scale so that world positions
	/// compare in canvas units. The first test checks whether the item's lower bound has dropped
	/// below the viewport's lower bound. If it has, the content scrolls so the item's lower edge
	/// lines up with the viewport bottom. For example, an item at local y -200 with height 20 in a
	/// 150-high viewport gives 200 + 20 - 150 = 70. The second test scrolls the item to 10 units
	/// below the top when it has risen above the viewport.
	/// </summary>
	void ScrollLBItemIntoView(int item)
	{
		if(!EventSystem.current.currentSelectedGameObject)		return;
		if(!EventSystem.current.currentSelectedGameObject.transform.parent.parent.parent.parent.GetComponent<ScrollRect>())		return;

		float	scaleFactor	=Globals.GUIController.mainCanvas.GetComponent<RectTransform>().localScale.y;
		float	ItemTopPos	=(EventSystem.current.currentSelectedGameObject.GetComponent<RectTransform>().position.y)/scaleFactor-EventSystem.current.currentSelectedGameObject.GetComponent<RectTransform>().rect.size.y;
		float	ViewportBot	=(EventSystem.current.currentSelectedGameObject.transform.parent.parent.parent.parent.GetComponent<ScrollRect>().viewport.position.y)/scaleFactor-EventSystem.current.currentSelectedGameObject.transform.parent.parent.parent.parent.GetComponent<ScrollRect>().viewport.rect.size.y;
		if(ItemTopPos<ViewportBot)
		{
			float	itemTopPos	=Mathf.Abs(EventSystem.current.currentSelectedGameObject.GetComponent<RectTransform>().localPosition.y)+EventSystem.current.currentSelectedGameObject.GetComponent<RectTransform>().rect.size.y;
			EventSystem.current.currentSelectedGameObject.transform.parent.parent.parent.parent.GetComponent<ScrollRect>().content.anchoredPosition	=
					new	Vector3(0, (itemTopPos)-(EventSystem.current.currentSelectedGameObject.transform.parent.parent.parent.parent.GetComponent<ScrollRect>().viewport.rect.size.y), 0);
		}

		ItemTopPos	=(EventSystem.current.currentSelectedGameObject.GetComponent<RectTransform>().position.y)/scaleFactor;
		ViewportBot	=(EventSystem.current.currentSelectedGameObject.transform.parent.parent.parent.parent.GetComponent<ScrollRect>().viewport.position.y)/scaleFactor;
		if(ItemTopPos>ViewportBot)
		{
			float	itemTopPos	=Mathf.Abs(EventSystem.current.currentSelectedGameObject.GetComponent<RectTransform>().localPosition.y);
			EventSystem.current.currentSelectedGameObject.transform.parent.parent.parent.parent.GetComponent<ScrollRect>().content.anchoredPosition	=
					new	Vector3(0, itemTopPos-10, 0);
		}
	}


	// Update is called once per frame
	void Update ()
	{
		// This is computed before any input is handled. An Escape press while a list is open
		// therefore only closes the list further down and does not also close the window in the
		// same frame.
		bool dropDownOpen = GraphicsRes.IsExpanded || WindowMode.IsExpanded || TexturesQual.IsExpanded;
		if(Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.Escape) || Globals.GUIController.InputNavUI_GetControllerCancelUpDown())
		{
			if(!dropDownOpen)
			{
				CloseWindow(true);
				return;
			}
		}
		// Ctrl+C copies the serial key no matter which element has focus.
		if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl))
		{
			if (Input.GetKeyDown(KeyCode.C))
			{
				Utils.CopyTextToClipBoard(	Globals.DataStoreGeneral.Settings.SerialKey);
			}
		}
		if(EventSystem.current.currentSelectedGameObject)
		{
			// Return or the controller press opens the list when it is closed. While it is
			// expanded only Return hides it here, so the list stays open for the controller item
			// handling below.
			if(EventSystem.current.currentSelectedGameObject==GraphicsRes.gameObject || GraphicsRes.IsExpanded)
			{
				if(Input.GetKeyDown(KeyCode.Return) || Globals.GUIController.InputNavUI_ControllerDo())
				{
					if(GraphicsRes.IsExpanded)
					{
						if(!Globals.GUIController.InputNavUI_ControllerDo())	GraphicsRes.Hide();
					}
					else																GraphicsRes.Show();
				}
			}
		}
		if(EventSystem.current.currentSelectedGameObject)
		{
			if(EventSystem.current.currentSelectedGameObject==WindowMode.gameObject || WindowMode.IsExpanded)
			{
				if(Input.GetKeyDown(KeyCode.Return) || Globals.GUIController.InputNavUI_ControllerDo())
				{
					if(WindowMode.IsExpanded)
					{
						if(!Globals.GUIController.InputNavUI_ControllerDo())	WindowMode.Hide();
					}
					else																WindowMode.Show();
				}
			}
		}
		if(EventSystem.current.currentSelectedGameObject)
		{
			if(EventSystem.current.currentSelectedGameObject==TexturesQual.gameObject || TexturesQual.IsExpanded)
			{
				if(Input.GetKeyDown(KeyCode.Return) || Globals.GUIController.InputNavUI_ControllerDo())
				{
					if(TexturesQual.IsExpanded)
					{
						if(!Globals.GUIController.InputNavUI_ControllerDo())	TexturesQual.Hide();
					}
					else																TexturesQual.Show();
				}
			}
		}

		if(dropDownOpen)
		{
			// Holding up or down keeps the highlighted entry visible, but only for entries that
			// carry SettingsResolutionKeepInView.
			if (Globals.GUIController.InputNavUI_GetKey(KeyCode.UpArrow) || Globals.GUIController.InputNavUI_GetKey(KeyCode.DownArrow))
			{
				if(EventSystem.current.currentSelectedGameObject && EventSystem.current.currentSelectedGameObject.GetComponent<SettingsResolutionKeepInView>())
				{
					ScrollLBItemIntoView(EventSystem.current.currentSelectedGameObject.transform.GetSiblingIndex());
				}
			}
			if(Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.Escape,false,false,true) || Globals.GUIController.InputNavUI_GetControllerCancelUpDown())
			{
				if(GraphicsRes.IsExpanded)		GraphicsRes.Hide();
				if(WindowMode.IsExpanded)		WindowMode.Hide();
				if(TexturesQual.IsExpanded)		TexturesQual.Hide();
			}

			// The selection moves to the previous sibling but stops at sibling index 1. Index 1
			// maps to option 0 in the commit code below.
			if(Globals.GUIController.InputNavUI_GetControllerDown(6) || Globals.GUIController.InputNavUI_GetControllerDown(20))
			{
				if(EventSystem.current.currentSelectedGameObject)
				{
					int siblingIdx	=EventSystem.current.currentSelectedGameObject.transform.GetSiblingIndex();
					if(siblingIdx>1)
					{
						EventSystem.current.SetSelectedGameObject(EventSystem.current.currentSelectedGameObject.transform.parent.GetChild(siblingIdx-1).gameObject);
					}
				}
			}
			// The selection moves to the next sibling until it reaches the last child of the list.
			if(Globals.GUIController.InputNavUI_GetControllerDown(3) || Globals.GUIController.InputNavUI_GetControllerDown(17))
			{
				if(EventSystem.current.currentSelectedGameObject)
				{
					int siblingIdx	=EventSystem.current.currentSelectedGameObject.transform.GetSiblingIndex();
					if(siblingIdx<EventSystem.current.currentSelectedGameObject.transform.parent.childCount-1)
					{
						EventSystem.current.SetSelectedGameObject(EventSystem.current.currentSelectedGameObject.transform.parent.GetChild(siblingIdx+1).gameObject);
					}
				}
			}


			// This commits the highlighted entry to whichever dropdown is expanded. The option
			// value is the sibling index minus 1, so sibling 3 selects option 2.
			if(Globals.GUIController.InputNavUI_GetControllerDown(0))
			{
				if(EventSystem.current.currentSelectedGameObject && EventSystem.current.currentSelectedGameObject.GetComponent<SettingsResolutionKeepInView>())
				{
					if(GraphicsRes.IsExpanded)
					{
						GraphicsRes.value	=EventSystem.current.currentSelectedGameObject.transform.GetSiblingIndex()-1;
						GraphicsRes.Hide();
					}
					if(WindowMode.IsExpanded)
					{
						WindowMode.value	=EventSystem.current.currentSelectedGameObject.transform.GetSiblingIndex()-1;
						WindowMode.Hide();
					}
					if(TexturesQual.IsExpanded)
					{
						TexturesQual.value	=EventSystem.current.currentSelectedGameObject.transform.GetSiblingIndex()-1;
						TexturesQual.Hide();
						return;
					}
				}
			}
		}
		else
		{
			// This runs every frame on the focused entry, so TabOrderIdx must already be a valid
			// index.
			Globals.GUIController.InputNavUI_CheckBoxToggleChk(TabOrder[TabOrderIdx]);

			// move through items
			if(Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.Tab) || Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.DownArrow) || Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.UpArrow) || Globals.GUIController.InputNavUI_GetControllerDown(8) || Globals.GUIController.InputNavUI_GetControllerDown(10))
			{
				// Buttons clear their own highlight, and other entries share the single FocusRect.
				// Shift+Tab, Up and controller input 8 move backwards, and everything else moves
				// forwards. Both loops wrap around, so moving back from 0 lands on TabOrder.Length
				// - 1. They keep stepping past entries that ControllerSkipThisObject rejects, and
				// past the resolution dropdown while it is not interactable.
				if (TabOrder[TabOrderIdx].GetComponent<MainMenuSettingsButton>()) TabOrder[TabOrderIdx].GetComponent<MainMenuSettingsButton>().Highlight(false);
				else Globals.GUIController.FocusRect.SetActive(false);
				if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift) || Globals.GUIController.InputNavUI_GetKeyDown(KeyCode.UpArrow) || Globals.GUIController.InputNavUI_GetControllerDown(8))
				{
					bool SkipNow = true;
					while (SkipNow == true) {
						TabOrderIdx--;
						if (TabOrderIdx<0) TabOrderIdx = TabOrder.Length-1;
						SkipNow = Globals.GUIController.ControllerSkipThisObject(TabOrder[TabOrderIdx].GetComponent<MainMenuSettingsButton>());
						if (!SkipNow && TabOrder[TabOrderIdx] == GraphicsRes.gameObject && !GraphicsRes.interactable)
						{
							SkipNow = true;
						}
						;}
				}
				else
				{
					bool SkipNow = true;
					while (SkipNow == true) {
						TabOrderIdx++;
						if (TabOrderIdx>TabOrder.Length-1) TabOrderIdx = 0;
						SkipNow = Globals.GUIController.ControllerSkipThisObject(TabOrder[TabOrderIdx].GetComponent<MainMenuSettingsButton>());
						if (!SkipNow && TabOrder[TabOrderIdx] == GraphicsRes.gameObject && !GraphicsRes.interactable)
						{
							SkipNow = true;
						}
						;}
				}
				// For a button the EventSystem selection is cleared so that only the button
				// highlight shows. Other entries become the selected object through FocusItem.
				if (TabOrder[TabOrderIdx].GetComponent<MainMenuSettingsButton>())
				{
					EventSystem.current.SetSelectedGameObject(null);
					TabOrder[TabOrderIdx].GetComponent<MainMenuSettingsButton>().Highlight(true);
				}
				else
				{
					FocusItem(TabOrderIdx);
				}
			}

			// click to do
			if(Globals.GUIController.KeyBoardMouseClick())
			{
				// Confirming activates the focused button or social-media button. Other entry
				// types ignore it.
				if(TabOrder[TabOrderIdx].GetComponent<MainMenuSettingsButton>())	TabOrder[TabOrderIdx].GetComponent<MainMenuSettingsButton>().ClickButton();
				if(TabOrder[TabOrderIdx].GetComponent<SocialMediaButton>())			TabOrder[TabOrderIdx].GetComponent<SocialMediaButton>().ClickTheButton();
			}
			if(Globals.GUIController.InputNavUI_GetControllerDown(7) && TabOrder[TabOrderIdx].GetComponent<SocialMediaButton>())	TabOrder[TabOrderIdx].GetComponent<SocialMediaButton>().ClickTheButton();

			// Shortcuts
			if(Globals.GUIController.InputNavUI_GetControllerDown(21))
			{
				// The controller shortcuts go down the same path as clicking the matching action
				// button.
				ChangeTabGroup(TAB_GROUPS.CREDITS);
				ButtonAction();
			}
			if(Globals.GUIController.InputNavUI_GetControllerDown(22))
			{
				ChangeTabGroup(TAB_GROUPS.KEY_BINDINGS);
				ButtonAction();
			}
			if(Globals.GUIController.InputNavUI_GetControllerDown(9))
			{
				ChangeTabGroup(TAB_GROUPS.RESET);
				ButtonAction();
			}
			if(Globals.GUIController.InputNavUI_GetControllerDown(0))
			{
				ChangeTabGroup(TAB_GROUPS.OK);
				ButtonAction();
			}
			// Any key press restarts the auto-repeat timing, so the next held step fires at once.
			if(Globals.GUIController.InputNavUI_AnyKeyDown())
			{
				keyDownStartTime = Time.unscaledTime;
				autoRepeatLastTime = Time.unscaledTime;
				autoRepeatDoneOne = false;
			}

			// modify slider values
			if(TabOrder[TabOrderIdx].GetComponent<Slider>())	// is Slider
			{
				// A slider changes only when exactly one of the four held inputs is active, so
				// pressing both directions does nothing. Each step is a tenth of the slider's
				// range: a 0 to 1 slider moves by 0.1 and a 0 to 100 slider by 10. The Slider
				// keeps the result within its minimum and maximum.
				if(1*(Globals.GUIController.InputNavUI_GetControllerHeld(4)?1:0)+
					1*(Globals.GUIController.InputNavUI_GetControllerHeld(5)?1:0)+
					1*(Globals.GUIController.InputNavUI_GetControllerHeld(18)?1:0)+
					1*(Globals.GUIController.InputNavUI_GetControllerHeld(19)?1:0)==1)
				{
					if(Globals.GUIController.InputNavUI_GetControllerHeld(4) || Globals.GUIController.InputNavUI_GetControllerHeld(18))
					{
						if(AutoRepeatDelay())		TabOrder[TabOrderIdx].GetComponent<Slider>().value	-=(TabOrder[TabOrderIdx].GetComponent<Slider>().maxValue-TabOrder[TabOrderIdx].GetComponent<Slider>().minValue)/10.0f;
					}
					if(Globals.GUIController.InputNavUI_GetControllerHeld(5) || Globals.GUIController.InputNavUI_GetControllerHeld(19))
					{
						if(AutoRepeatDelay())		TabOrder[TabOrderIdx].GetComponent<Slider>().value	+=(TabOrder[TabOrderIdx].GetComponent<Slider>().maxValue-TabOrder[TabOrderIdx].GetComponent<Slider>().minValue)/10.0f;
					}
				}
			}

		}
	}

	bool AutoRepeatDelay()
	{
		// The first call after a key press returns true. After that, a call returns true only once
		// the key has been held for over 0.5 s and more than 0.1 s has passed since the last step.
		// Pressing at t=0 steps at 0, skips at 0.3, then steps at 0.55 and at 0.66.
		bool toRet = (!autoRepeatDoneOne || (autoRepeatDoneOne && Time.unscaledTime - keyDownStartTime > 0.5f && Time.unscaledTime - autoRepeatLastTime > 0.1f));
		if (toRet)
		{
			autoRepeatDoneOne = true;
			autoRepeatLastTime = Time.unscaledTime;
		}
		return toRet;
	}
	//=====================================================================================================================
	public void OpenWindow(Behaviour callingPanel,bool reopen=false)
	{
		// With reopen true, as in the reset path, the controls are refilled without making the
		// panel modal again or recomputing its background. EnablePanel runs in both cases.
		settingData=true;

		DropDownItemToSelect=-1;

		CallingPanel		=callingPanel;
		EnablePanel();

		if(!reopen)
		{
			gameObject.SetActive(true);
			Globals.GUIController.ModalShow(gameObject);
			GetComponent<PanelBackground>().CalcBackground();
		}

		GraphicsRes.ClearOptions();

		// Screen.resolutions can list the same size at several refresh rates, so sizes are
		// deduplicated by their "w x h" text. Option indices follow the order of
		// Screen.resolutions.
		Dictionary<string, string> resDupCheck	=new Dictionary<string, string>();
		foreach (Resolution item in Screen.resolutions)
		{
		    if (resDupCheck.ContainsKey(item.width + " x " + item.height)==false)
			{
				GraphicsRes.options.Add(new TMP_Dropdown.OptionData() { text = item.width + " x " + item.height });
				resDupCheck.Add(item.width + " x " + item.height,"");
			}
		}

		// Option order is chosen so that the index equals the stored mode (0 fullscreen, 1
		// windowed, 2 borderless) and the texture level (0 normal, 1 low).
		WindowMode.ClearOptions();
		WindowMode.options.Add(new TMP_Dropdown.OptionData() { text = "Fullscreen" });
		WindowMode.options.Add(new TMP_Dropdown.OptionData() { text = "Windowed" });
		WindowMode.options.Add(new TMP_Dropdown.OptionData() { text = "Borderless" });

		TexturesQual.ClearOptions();
		TexturesQual.options.Add(new TMP_Dropdown.OptionData() { text = "Normal" });
		TexturesQual.options.Add(new TMP_Dropdown.OptionData() { text = "Low" });


		// skipChange is set here so that WindowMode changes made during SetWindowedMode(false) do
		// not rerun it with changeRes true. It is cleared afterwards in case no change event
		// fired.
		skipChange				=true;
		SetWindowedMode(false);
		skipChange				=false;

		// Any non-zero vSyncCount counts as vsync on.
		GraphicsVsync.isOn		=QualitySettings.vSyncCount==0?false:true;
		GraphicsFPS.isOn		=Globals.DataStoreGeneral.Settings.GraphicsFPS;

		GraphicsBrightness.GetComponent<SliderSnap>().SetSliderVal(Globals.DataStoreGeneral.Settings.GraphicsBrightness);

		AudioVolMaster.GetComponent<SliderSnap>().SetSliderVal(Globals.DataStoreGeneral.Settings.AudioVolMaster);
		AudioVolMusic.GetComponent<SliderSnap>().SetSliderVal(Globals.DataStoreGeneral.Settings.AudioVolMusic);
		AudioVolEffects.GetComponent<SliderSnap>().SetSliderVal(Globals.DataStoreGeneral.Settings.AudioVolEffects);
		AudioVolButtonClick.GetComponent<SliderSnap>().SetSliderVal(Globals.DataStoreGeneral.Settings.AudioVolButtonClick);
		AudioVolMining.GetComponent<SliderSnap>().SetSliderVal(Globals.DataStoreGeneral.Settings.AudioVolMining);
		AudioVolVoices.GetComponent<SliderSnap>().SetSliderVal(Globals.DataStoreGeneral.Settings.AudioVolVoices);

		HudOpacity.GetComponent<SliderSnap>().SetSliderVal(Globals.DataStoreGeneral.Settings.HUDAlpha);
		HudScale.GetComponent<SliderSnap>().SetSliderVal(Globals.DataStoreGeneral.Settings.HUDscale);
		HudScaleInfo.GetComponent<SliderSnap>().SetSliderVal(Globals.DataStoreGeneral.Settings.HUDscaleInfo);
		HudScaleMiniMap.GetComponent<SliderSnap>().SetSliderVal(Globals.DataStoreGeneral.Settings.HUDscaleMiniMap);
		HudScaleInventory.GetComponent<SliderSnap>().SetSliderVal(Globals.DataStoreGeneral.Settings.HUDscaleInventory);
		HudScaleScannerIcons.GetComponent<SliderSnap>().SetSliderVal(Globals.DataStoreGeneral.Settings.HUDscaleScannerIcons);
		HudCursorSize.GetComponent<SliderSnap>().SetSliderVal(Globals.DataStoreGeneral.Settings.HudCursorSize);

		ShakeEffectMul.GetComponent<SliderSnap>().SetSliderVal(Globals.DataStoreGeneral.Settings.ShakeEffectMul);

		VersionValue.text = (Globals.DataStoreGeneral.Settings.VersionNum).ToString("N3");
		if(Globals.DataStoreGeneral.Settings.VersionNum!=1.001f)	VersionValue.text+="<br><color=red>"+1.001f+"</color>";
		ColorBlindFlag.isOn		=Globals.DataStoreGeneral.Settings.ColorBlindFlag;
		RunInBackground.isOn	= Globals.DataStoreGeneral.Settings.RunInBackground;
		LockMouse.isOn			= Globals.DataStoreGeneral.Settings.LockMouse;
		FogFlag.isOn			=Globals.DataStoreGeneral.Settings.FogFlag;


		// The copies are taken after SetWindowedMode, so origRes holds the caption as it is shown
		// when the panel opens.
		origRes							=GraphicsRes.captionText.text;
		origHudAlpha					=Globals.DataStoreGeneral.Settings.HUDAlpha;
		origHudScale					=Globals.DataStoreGeneral.Settings.HUDscale;
		origHudScaleInfo				=Globals.DataStoreGeneral.Settings.HUDscaleInfo;
		origHudScaleMiniMap				=Globals.DataStoreGeneral.Settings.HUDscaleMiniMap;
		origHudScaleInventory			=Globals.DataStoreGeneral.Settings.HUDscaleInventory;
		origHudScaleScannerIcons		=Globals.DataStoreGeneral.Settings.HUDscaleScannerIcons;
		origHudCursorSize				=Globals.DataStoreGeneral.Settings.HudCursorSize;
		origShakeEffectMul				=Globals.DataStoreGeneral.Settings.ShakeEffectMul;

		// Index 0 is skipped while the resolution dropdown is locked, which is the same rule the
		// tab loop applies.
		if(GraphicsRes.interactable)	FocusItem(0);
		else							FocusItem(1);

		settingData=false;


		if (Consts.ENV_ALPHA)
		{
			if (Consts.ENV_DEMO)
			{
				BetaDemo.text		="DEMO";
			}
			else
			{
				BetaDemo.text		="BETA";
			}
			BetaSerialKey.text	="ID: "+Globals.DataStoreGeneral.Settings.SerialKey;
		}
		else
		{
			BetaDemo.text		="";
			BetaSerialKey.text	="";
		}
	}

	/// <summary>
	/// This keeps the EventSystem selection and TabOrderIdx in step, because Update reads the index
	/// every frame.
	/// </summary>
	private void FocusItem(int item)
	{
		EventSystem.current.SetSelectedGameObject(TabOrder[item]);
		TabOrderIdx		=item;
	}
	//=====================================================================================================================
	public void SetDropDown(GameObject refGO,int which)
	{
		// A value of which outside 0 to 2 is ignored.
		switch(which)
		{
		case 0:		DropDownRef0=refGO;		break;
		case 1:		DropDownRef1=refGO;		break;
		case 2:		DropDownRef2=refGO;		break;
		}
	}
	//=====================================================================================================================
	public void CloseWindow(bool reset)
	{
		// With reset true, the values saved at open are restored. ApplySettings passes false
		// because it has already stored and saved the new values. Each registered dropdown object
		// has its children destroyed first and is then destroyed itself.
		gameObject.SetActive(false);
		Globals.GUIController.ModalHide();
		CallingPanel.enabled	=true;

		Globals.GUIController.FocusRect.SetActive(false);

		if(DropDownRef0)
		{
			while(DropDownRef0.transform.childCount!=0)		DestroyImmediate(DropDownRef0.transform.GetChild(0).gameObject);
			DestroyImmediate(DropDownRef0);
		}
		if(DropDownRef1)
		{
			while(DropDownRef1.transform.childCount!=0)		DestroyImmediate(DropDownRef1.transform.GetChild(0).gameObject);
			DestroyImmediate(DropDownRef1);
		}
		if(DropDownRef2)
		{
			while(DropDownRef2.transform.childCount!=0)		DestroyImmediate(DropDownRef2.transform.GetChild(0).gameObject);
			DestroyImmediate(DropDownRef2);
		}

		if(reset)
		{
			// Only brightness reapplication needs a loaded world, shown by CurrWorldID not being
			// -1. The stored brightness undoes the live preview from OnChangedBrightness.
			if(Globals.DataStoreGeneral.CurrWorldID!=-1)	Globals.LevelController.AdjustSpotIntensity(Globals.DataStoreGeneral.Settings.GraphicsBrightness);
			Globals.DataStoreGeneral.Settings.HUDAlpha				=origHudAlpha;
			Globals.DataStoreGeneral.Settings.HUDscale				=origHudScale;
			Globals.DataStoreGeneral.Settings.HUDscaleInfo			=origHudScaleInfo;
			Globals.DataStoreGeneral.Settings.HUDscaleMiniMap		=origHudScaleMiniMap;
			Globals.DataStoreGeneral.Settings.HUDscaleInventory		=origHudScaleInventory;
			Globals.DataStoreGeneral.Settings.HUDscaleScannerIcons	=origHudScaleScannerIcons;
			Globals.DataStoreGeneral.Settings.HudCursorSize			=origHudCursorSize;
			// The cursor is refreshed so the restored cursor size takes effect.
			Globals.GUIController.SetCursorTypeForce(GUIController.CURSOR_TYPES.NORMAL);

			Globals.DataStoreGeneral.Settings.ShakeEffectMul		=origShakeEffectMul;
		}
	}
	//=====================================================================================================================
	public void ChangeTabGroup(int newGroup)
	{
		// This only records the group. ButtonAction acts on it later.
		CurrTabGroup=newGroup;
	}
	//=====================================================================================================================
	void DisablePanel()
	{
		// Disabling this component stops Update from taking input. Coroutines started on it, such
		// as ButtonActionInternal, keep running.
		enabled									=false;

		PanelDisable.SetActive(true);

		GraphicsRes.enabled						=false;
		WindowMode.enabled						=false;
		TexturesQual.enabled					=false;
	}
	public void EnablePanel()
	{
		enabled									=true;

		PanelDisable.SetActive(false);

		// The resolution dropdown stays disabled while the caption shows windowed mode, which
		// GetWinMode reports as 1.
		GraphicsRes.enabled						=GetWinMode()==1?false:true;
		WindowMode.enabled						=true;
		TexturesQual.enabled					=true;
	}
	//=====================================================================================================================
	public void ButtonAction()
	{
		// The panel is locked first so that no second action can start during the sound delay.
		DisablePanel();
		Globals.SoundController.PlaySound(9);
		StartCoroutine(ButtonActionInternal());
	}
	public IEnumerator ButtonActionInternal()
	{
		// The wait lasts as long as the click sound before any action runs.
		yield return WFSR;
		switch(CurrTabGroup)
		{
		// ApplySettings closes the window itself, and the settings output runs only after it has
		// finished.
		case TAB_GROUPS.OK:			yield return StartCoroutine(ApplySettings());	// Apply
									if(Consts.ENV_ALPHA)	Globals.Startup.OutputSettings(4);
									break;
		case TAB_GROUPS.KEY_BINDINGS:
			Globals.GUIController.DisplayPanel("KEY_BINDINGS");	// key bindings
			break;
		case TAB_GROUPS.CANCEL:		CloseWindow(true);							break;		// close
		case TAB_GROUPS.CREDITS:	StartCoroutine(DisplayCredits());			break;		// Credits
		case TAB_GROUPS.RESET:		// Reset
									// Reset clears the stored settings, reloads them and reopens
									// in place to refresh every control. Cancel only unlocks the
									// panel.
									Globals.GUIController.DisplayModalInfo("This will reset all settings to default.<br>Are You Sure?", new string[]{"Reset","Cancel"},
											new Action[]{
											()=>																		// Reset
											{
												Globals.DataStoreDB.ResetSettings();
												Globals.DataStoreGeneral.LoadSettings();
												OpenWindow(CallingPanel,true);
											},
											()=>																		// Cancel
											{
												EnablePanel();
											}
											}, 0, 1, 0);
									break;
		}
	}

	/// <summary>
	/// Finished is cleared before the fade so the wait loop does not exit on an earlier true.
	/// Credits start from the fade callback, the loop polls once per frame, and the panel is
	/// unlocked in the callback of the return fade.
	/// </summary>
	IEnumerator DisplayCredits()
	{
		Globals.GUIController._EndCredits.Finished=false;

		Globals.GUIController.Fade(1,1,()=>
		{
			Globals.GUIController._EndCredits.StartEndCredits();
		});
		while(!Globals.GUIController._EndCredits.Finished)
		{
			yield return null;
		}
		Globals.GUIController.Fade(-1,1,()=>
		{
			EnablePanel();
		});
	}



	//========================================== SET ===================================================================
	private int GetWinMode()
	{
		// The mode is read from the caption text, not the dropdown value, and any other text gives
		// -1. For this reason SetWindowedMode writes the caption directly.
		int toRet=-1;

		switch(WindowMode.captionText.text)
		{
		case "Fullscreen":		toRet=0;	break;
		case "Borderless":		toRet=2;	break;
		case "Windowed":		toRet=1;	break;
		}

		return toRet;
	}

	IEnumerator ApplySettings()
	{
		// The caption "1920 x 1080" splits on 'x' into "1920 " and " 1080". With spaces removed
		// these give 1920 and 1080. Convert.ToInt16 limits each part to 32767.
		string[] words	=GraphicsRes.captionText.text.Split('x');
		int		xRes	=Convert.ToInt16(words[0].Replace(" ", string.Empty));
		int		yRes	=Convert.ToInt16(words[1].Replace(" ", string.Empty));

 		// The user-change flag is only set when the caption differs from the one shown at open.
 		if(origRes!=GraphicsRes.captionText.text)	Globals.DataStoreGeneral.ResoltionChangedByUser	=true;

		Globals.DataStoreGeneral.Settings.Resolution		=new Vector2(xRes,yRes);
		Globals.DataStoreGeneral.Settings.WindowMode		=GetWinMode();
		Globals.DataStoreGeneral.Settings.Vsync				=GraphicsVsync.isOn;
		Globals.DataStoreGeneral.Settings.TextureLevel		=TexturesQual.value;
		Globals.DataStoreGeneral.Settings.GraphicsFPS		=GraphicsFPS.isOn;
		Globals.DataStoreGeneral.Settings.GraphicsBrightness=GraphicsBrightness.value;
		Globals.DataStoreGeneral.Settings.AudioVolMaster	=AudioVolMaster.value;
		Globals.DataStoreGeneral.Settings.AudioVolMusic		=AudioVolMusic.value;
		Globals.DataStoreGeneral.Settings.AudioVolEffects	=AudioVolEffects.value;
		Globals.DataStoreGeneral.Settings.AudioVolButtonClick=AudioVolButtonClick.value;
		Globals.DataStoreGeneral.Settings.AudioVolMining	=AudioVolMining.value;
		Globals.DataStoreGeneral.Settings.AudioVolVoices	=AudioVolVoices.value;

		// Volumes take effect at once, before the remaining steps.
		Globals.SoundController.AdjustVolAll();

		// The atlas is swapped only when the flag actually changed, and only in a loaded world.
		// The new flag is stored after the swap finishes.
		if(Globals.DataStoreGeneral.Settings.ColorBlindFlag!=ColorBlindFlag.isOn)
		{
			if(Globals.DataStoreGeneral.CurrWorldID!=-1)	yield return StartCoroutine(Globals.LevelController.SetColorBlindAtlas(ColorBlindFlag.isOn));
			Globals.DataStoreGeneral.Settings.ColorBlindFlag	=ColorBlindFlag.isOn;
		}
		Globals.DataStoreGeneral.Settings.RunInBackground	= RunInBackground.isOn;
		Globals.DataStoreGeneral.Settings.LockMouse			= LockMouse.isOn;
		Globals.DataStoreGeneral.Settings.FogFlag			=FogFlag.isOn;


		if(Globals.DataStoreGeneral.CurrWorldID!=-1)		Globals.LevelController.SetScreenEffects();

		// Settings are saved before the resolution change is applied, and one frame passes before
		// the window closes.
		Globals.DataStoreGeneral.SaveSettings();
		Globals.DataStoreGeneral.ApplyScreenResChange();
		yield return null;
		CloseWindow(false);
	}

	/// <summary>
	/// A prompt appears only when the option is turned on. The panel stays locked until OK is
	/// pressed.
	/// </summary>
	public void OnChangeColorBlindFlag()
	{
		if(settingData)		return;

		if(ColorBlindFlag.isOn)
		{
			DisablePanel();
			Globals.GUIController.DisplayModalInfo("Symbols will be placed on the colour puzzle blocks and at the location of where they need to be placed.", new string[] { "OK" },
									new Action[] {
										() =>																		// OK
										{
											EnablePanel();
										}
									}, 0, 0, 0);
		}
	}

	/// <summary>
	/// Any change asks for a restart. Choosing Low shows a performance note first, then the restart
	/// message from its OK callback. This also fires when Update sets TexturesQual.value.
	/// </summary>
	public void OnChangeTexturesQual()
	{
		if(settingData)		return;

		DisablePanel();
		if(TexturesQual.value==0)	IssueResetMsg();
		else
		{
			Globals.GUIController.DisplayModalInfo("Setting Textures to 'Low' will use reduced texture quality to help performance.<br>This should only be needed for graphics cards with<br>1GB VRAM or less.", new string[]{"OK"},
									new Action[]{
										()=>																		// OK
										{
											IssueResetMsg();
										}
									}, 0, 0, 0);
		}
	}
	void IssueResetMsg()
	{
		Globals.GUIController.DisplayModalInfo("Please restart the game to activate the new Textures setting.", new string[]{"OK"},
								new Action[]{
									()=>																		// OK
									{
										EnablePanel();
									}
								}, 0, 0, 0);
	}

	public void OnChangeRunInBackground()
	{
		if(settingData)		return;

		// A prompt appears only when the option is turned on, and the panel stays locked until OK.
		if(RunInBackground.isOn)
		{
			DisablePanel();
			Globals.GUIController.DisplayModalInfo("The game will continue to run when it loses focus to another window.", new string[]{"OK"},
									new Action[]{
										()=>																		// OK
										{
											EnablePanel();
										}
									}, 0, 0, 0);
		}
	}

	public void OnChangeFogFlag()
	{
		if(settingData)		return;

		// A prompt appears only when fog is turned off.
		if(!FogFlag.isOn)
		{
			DisablePanel();
			Globals.GUIController.DisplayModalInfo("Turning off Fog will help with FPS and performance. It will remove the Fog that is in the background of the caves.", new string[]{"OK"},
									new Action[]{
										()=>																		// OK
										{
											EnablePanel();
										}
									}, 0, 0, 0);
		}
	}
	/// <summary>
	/// This is a live preview in a loaded world only. The value is stored by ApplySettings and
	/// reverted by CloseWindow(true).
	/// </summary>
	public void OnChangedBrightness()
	{
		if(Globals.DataStoreGeneral.CurrWorldID!=-1)	Globals.LevelController.AdjustSpotIntensity(GraphicsBrightness.value);
	}
	public void OnChangedHudOpacity()
	{
		// HUD sliders write straight into Settings so the change shows at once, and
		// CloseWindow(true) restores the values saved at open.
		Globals.DataStoreGeneral.Settings.HUDAlpha				=HudOpacity.value;
	}
	public void OnChangedHudScale()
	{
		Globals.DataStoreGeneral.Settings.HUDscale				=HudScale.value;
	}
	public void OnChangedHudScaleInfo()
	{
		Globals.DataStoreGeneral.Settings.HUDscaleInfo			=HudScaleInfo.value;
	}
	public void OnChangedHudScaleMiniMap()
	{
		Globals.DataStoreGeneral.Settings.HUDscaleMiniMap		=HudScaleMiniMap.value;
	}
	public void OnChangedHudScaleInventory()
	{
		Globals.DataStoreGeneral.Settings.HUDscaleInventory		=HudScaleInventory.value;
	}
	public void OnChangedHudScaleScannerIcons()
	{
		Globals.DataStoreGeneral.Settings.HUDscaleScannerIcons	=HudScaleScannerIcons.value;
	}
	public void OnChangedHudCursorSize()
	{
		// The value is truncated to an int, so 2.7 becomes 2. The cursor is then refreshed to show
		// the new size.
		Globals.DataStoreGeneral.Settings.HudCursorSize			=(int)HudCursorSize.value;
		Globals.GUIController.SetCursorTypeForce(GUIController.CURSOR_TYPES.NORMAL);
	}
	public void OnChangedShakeEffectMul()
	{
		Globals.DataStoreGeneral.Settings.ShakeEffectMul		=ShakeEffectMul.value;
	}


	//===========================================================================
	public void OnChangedWindowMode()
	{
		// The flag is consumed by the first change event after it is set, whether or not that
		// event was skipped.
		if(!skipChange)		SetWindowedMode(true);
		skipChange	=false;
	}

	/// <summary>
	/// With changeRes false, the mode and texture captions and values are loaded from stored
	/// settings and the stored resolution is shown. With changeRes true, after a user mode change,
	/// a default resolution is chosen for the new mode. Windowed mode locks the resolution dropdown
	/// and greys its caption and arrow.
	/// </summary>
	public void SetWindowedMode(bool changeRes)
	{
		if(!changeRes)
		{
			switch(Globals.DataStoreGeneral.Settings.WindowMode)
			{
			    case 1:		WindowMode.captionText.text	="Windowed";			WindowMode.value=1;			break;
			    case 0:	    WindowMode.captionText.text	="Fullscreen";           WindowMode.value=0;			break;
			    case 2:	    WindowMode.captionText.text	="Borderless";           WindowMode.value=2;			break;
			}
			switch(Globals.DataStoreGeneral.Settings.TextureLevel)
			{
			    case 0:		TexturesQual.captionText.text	="Normal";				TexturesQual.value=0;		break;
			    case 1:		TexturesQual.captionText.text	="Low";					TexturesQual.value=1;		break;
			}
		}

		if (GetWinMode()==1)
		{
			GraphicsRes.interactable						=false;
			GraphicsRes.enabled							=false;
			GraphicsRes.captionText.color				=Globals.GUIController.OrangeDisabledColor;
			ResolutionDropdownArrow.color				=Globals.GUIController.OrangeDisabledColor;
			// Windowed mode defaults to half the screen maximum, truncated, so 2560 x 1440 becomes
			// "1280 x 720".
			if(changeRes)	GraphicsRes.captionText.text	=(int)(Globals.DataStoreGeneral.MaxResolutionForScreen().x/2)+" x "+(int)(Globals.DataStoreGeneral.MaxResolutionForScreen().y/2);
			else			GraphicsRes.captionText.text	=Globals.DataStoreGeneral.Settings.Resolution.x+" x "+Globals.DataStoreGeneral.Settings.Resolution.y;
		}
		else
		{
			GraphicsRes.interactable						=true;
			GraphicsRes.enabled							=true;
			GraphicsRes.captionText.color				=Globals.GUIController.OrangeMediumColor;
			ResolutionDropdownArrow.color				=Globals.GUIController.OrangeMediumColor;
			if(changeRes)	GraphicsRes.captionText.text	=Globals.DataStoreGeneral.MaxResolutionForScreen().x+" x "+Globals.DataStoreGeneral.MaxResolutionForScreen().y;
			else
			{
				GraphicsRes.value	=0;
				GraphicsRes.value	=1;

				int		selItem	=0;
				bool	found	=false;
				// The stored resolution is matched against each option's "w x h" text, and the
				// option index becomes the value. Options were deduplicated at open, so at most
				// one matches. When nothing matches, the last option is selected.
				foreach(TMP_Dropdown.OptionData data in GraphicsRes.options)
			    {
					string[] words	=data.text.Split('x');
					int		xRes	=Convert.ToInt16(words[0].Replace(" ", string.Empty));
					int		yRes	=Convert.ToInt16(words[1].Replace(" ", string.Empty));
			        if(Globals.DataStoreGeneral.Settings.Resolution.x==xRes && Globals.DataStoreGeneral.Settings.Resolution.y==yRes)
					{
						GraphicsRes.value	=selItem;
						found				=true;
					}
					selItem++;
				}
				if(!found && GraphicsRes.options.Count>0)
				{
					GraphicsRes.value	=GraphicsRes.options.Count-1;
				}
			}
		}
	}

	//===========================================================================
	public void SetTabIdx(GameObject go)
	{
		// This finds go in TabOrder and leaves the index unchanged when go is not present. It
		// clears the previous highlight, unless the index was -1, and then shows the new one: a
		// button highlight for buttons, and the shared FocusRect for everything else.
		int oldTabIndex=TabOrderIdx;

		for(int i=0;i<TabOrder.Length;i++)
		{
			if(TabOrder[i]==go)
			{
				TabOrderIdx=i;
				break;
			}
		}

		if(oldTabIndex!=-1)
		{
			if (TabOrder[oldTabIndex].GetComponent<MainMenuSettingsButton>()) TabOrder[oldTabIndex].GetComponent<MainMenuSettingsButton>().Highlight(false);
			else	Globals.GUIController.FocusRect.SetActive(false);
		}

		if (TabOrder[TabOrderIdx].GetComponent<MainMenuSettingsButton>())
		{
			EventSystem.current.SetSelectedGameObject(null);
			TabOrder[TabOrderIdx].GetComponent<MainMenuSettingsButton>().Highlight(true);
		}
		else	Globals.GUIController.FocusRect.SetActive(true);
	}
}
