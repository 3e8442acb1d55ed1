// The engine's part for the menus: the values and shared references their scene file sets, which no empty field can give.
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class GameHost
{
	static T Built<T>() where T : Component { return (T)built.Find(c => c is T); }

	static void WireMenus()
	{
		// The difficulty panel: each button knows its place; the tab order runs the four levels, the skip tutorial toggle, start and cancel.
		GameDifficulty difficulty = Built<GameDifficulty>();
		for (int i = 0; i < difficulty.GameDifficultyButtons.Length; i++) difficulty.GameDifficultyButtons[i].ButtonType = i;
		difficulty.TabOrder = new GameObject[7];
		for (int i = 0; i < 7; i++) difficulty.TabOrder[i] = i < 4 ? difficulty.GameDifficultyButtons[i].gameObject : i == 4 ? difficulty.SkipTutorial.gameObject : difficulty.GameDifficultyButtons[i - 1].gameObject;

		// The game select panel's buttons, by their MainMenuGSButton.BUTTONS numbers.
		MainMenuGameSelect select = Built<MainMenuGameSelect>();
		select.LoadButton.GetComponent<MainMenuGSButton>().ButtonType = 1;
		select.RemoveButton.GetComponent<MainMenuGSButton>().ButtonType = 2;
		select.RenameButton.GetComponent<MainMenuGSButton>().ButtonType = 3;
		select.CancelButton.GetComponent<MainMenuGSButton>().ButtonType = 4;

		// The settings panel: its sliders snap and report to their handlers, its buttons (by MainMenuSettingsButton.BUTTONS) sit in the panel,
		// and the tab order runs the controls as the panel lists them, then the buttons.
		MainMenuSettings settings = Built<MainMenuSettings>();
		Slider[] sliders = { settings.GraphicsBrightness, settings.AudioVolMaster, settings.AudioVolMusic, settings.AudioVolVoices, settings.AudioVolEffects, settings.AudioVolButtonClick, settings.AudioVolMining,
			settings.HudOpacity, settings.HudScale, settings.HudScaleInfo, settings.HudScaleMiniMap, settings.HudScaleInventory, settings.HudScaleScannerIcons, settings.HudCursorSize, settings.ShakeEffectMul };
		UnityAction[] changed = { settings.OnChangedBrightness, null, null, null, null, null, null,
			settings.OnChangedHudOpacity, settings.OnChangedHudScale, settings.OnChangedHudScaleInfo, settings.OnChangedHudScaleMiniMap, settings.OnChangedHudScaleInventory, settings.OnChangedHudScaleScannerIcons, settings.OnChangedHudCursorSize, settings.OnChangedShakeEffectMul };
		for (int i = 0; i < sliders.Length; i++)
		{
			AddPart<SliderSnap>(sliders[i].gameObject);
			UnityAction call = changed[i];
			if (call != null) sliders[i].onValueChanged.AddListener(v => call());
		}
		// Its toggles and the window mode and texture dropdowns report to their handlers.
		settings.ColorBlindFlag.onValueChanged.AddListener(on => settings.OnChangeColorBlindFlag());
		settings.FogFlag.onValueChanged.AddListener(on => settings.OnChangeFogFlag());
		settings.RunInBackground.onValueChanged.AddListener(on => settings.OnChangeRunInBackground());
		settings.WindowMode.onValueChanged.AddListener(v => settings.OnChangedWindowMode());
		settings.TexturesQual.onValueChanged.AddListener(v => settings.OnChangeTexturesQual());
		List<GameObject> order = new List<GameObject> { settings.GraphicsRes.gameObject, settings.WindowMode.gameObject, settings.TexturesQual.gameObject, settings.GraphicsVsync.gameObject, settings.GraphicsFPS.gameObject, settings.GraphicsBrightness.gameObject, settings.FogFlag.gameObject };
		order.AddRange(sliders.Skip(1).Select(s => s.gameObject));
		order.AddRange(new Toggle[] { settings.ColorBlindFlag, settings.RunInBackground, settings.LockMouse }.Select(t => t.gameObject));
		string[] buttons = { "Close", "Key Bindings", "Cancel", "OK", "Credits", "Reset" };
		for (int i = 0; i < buttons.Length; i++)
		{
			GameObject button = Child(settings.transform, buttons[i], true).gameObject;
			button.AddComponent<Image>();
			AddPart<MainMenuSettingsButton>(button).ButtonType = i;
			button.GetComponentInChildren<TMP_Text>(true).text = buttons[i];
			if (i > 0) order.Add(button);
		}
		settings.TabOrder = order.ToArray();

		// Each dropdown's list template: an inactive "Template" scroll view (DropDownClose) whose item (a toggle the settings keep in view) holds the
		// option's label; the resolution items' label splits into width and height (SettingsResLabel). The items sit four levels below the scroll view.
		TMP_Dropdown[] dropdowns = { settings.GraphicsRes, settings.WindowMode, settings.TexturesQual };
		for (int i = 0; i < dropdowns.Length; i++)
		{
			Transform template = dropdowns[i].template.transform;
			template.name = "Template";
			template.gameObject.SetActive(false);
			ScrollRect scroll = template.gameObject.AddComponent<ScrollRect>();
			scroll.viewport = (RectTransform)Child(template, "Viewport", true);
			scroll.content = (RectTransform)Child(scroll.viewport, "Content", true);
			DropDownClose close = template.gameObject.AddComponent<DropDownClose>();
			close.BackRef = settings;
			close.Which = i;
			GameObject item = Child(Child(scroll.content, "Items", true), "Item", true).gameObject;
			item.AddComponent<Toggle>();
			item.AddComponent<SettingsResolutionKeepInView>();
			Object.DestroyImmediate(dropdowns[i].itemText.gameObject);
			dropdowns[i].itemText = Child(item.transform, "Item Label", true).gameObject.AddComponent<TextMeshProUGUI>();
			if (i > 0) continue;
			SettingsResLabel label = dropdowns[i].itemText.gameObject.AddComponent<SettingsResLabel>();
			label.TheWidth = Child(item.transform, "Width", true).gameObject.AddComponent<TextMeshProUGUI>();
			label.TheHeight = Child(item.transform, "Height", true).gameObject.AddComponent<TextMeshProUGUI>();
		}

		// The key bindings panel: a row per key bind (SettingsKeyBindings) and a filler below them; rows 20-22 take only controller
		// buttons, the rows without a controller default take only keys and mouse; a click on a row's key or button binds it.
		KeyBindings keys = Built<KeyBindings>();
		for (int i = 0; i < keys.KeyBindingsButtons.Length; i++) keys.KeyBindingsButtons[i].ButtonType = i;
		for (int i = 0; i < KeyRows.Length; i++)
		{
			GameObject row = Child(keys.KeyItemsContainer.transform, KeyRows[i], true).gameObject;
			KeyBindingsKeyButton key = AddPart<KeyBindingsKeyButton>(row);
			key.Text.text = KeyRows[i];
			key.KeyDisabled = i >= 20 && i <= 22;
			// Their keys are the scene's, as the shipped SettingsKeyBindData has them (HUD Clean H, Focus HUD Tab).
			if (key.KeyDisabled) key.KeyCodeVal = i == 21 ? KeyCode.H : i == 22 ? KeyCode.Tab : KeyCode.None;
			key.KeyDisabledController = i == 3 || i == 11 || (i >= 13 && i <= 19) || i == 23;
			AddPart<KeyBindingsKeyAssigned>(key.KeyAssignedImage.gameObject).TheKey = row;
			AddPart<KeyBindingsButtonAssigned>(key.KeyAssignedButtonImage.gameObject).TheKey = row;
		}
		Child(keys.KeyItemsContainer.transform, "Filler", true);
		GameObject list = Child(keys.transform, "KeyList", true).gameObject;
		list.AddComponent<ScrollRect>();
		List<GameObject> keyOrder = new List<GameObject> { list };
		foreach (Selectable item in new Selectable[] { keys.ControllerEnabled, keys.ControllerHideCursor, keys.ControllerAutoAimEnemies, keys.ControllerAutoAimSomethings,
			keys.ControllerDeadZoneLSH, keys.ControllerDeadZoneLSV, keys.ControllerDeadZoneRSH, keys.ControllerDeadZoneRSV, keys.ControllerDeadZoneLT, keys.ControllerDeadZoneRT })
		{
			if (item is Slider) AddPart<SliderSnap>(item.gameObject);
			AddPart<FocusControlKeyBind>(item.gameObject).FocusObject = item.gameObject;
			keyOrder.Add(item.gameObject);
		}
		// Its controller toggles report to their handlers.
		keys.ControllerEnabled.onValueChanged.AddListener(on => keys.OnChangeControllerEnabled());
		keys.ControllerHideCursor.onValueChanged.AddListener(on => keys.OnChangeHideCursor());
		keys.ControllerAutoAimEnemies.onValueChanged.AddListener(on => keys.OnChangeAutoAimEnemies());
		keys.ControllerAutoAimSomethings.onValueChanged.AddListener(on => keys.OnChangeAutoAimSomethings());
		keyOrder.AddRange(keys.KeyBindingsButtons.Take(4).Select(b => b.gameObject));
		keys.TabOrder = keyOrder.ToArray();
	}

	// The key bind rows' labels, by KeyBindings.Control.
	static readonly string[] KeyRows = { "Move Left", "Move Right", "Jetpack", "Aim", "Fire Device", "Use", "Push / Pull Block", "Reset Hazard", "Previous Device", "Cycle Device",
		"Next Gun", "Alternate Gun", "Statistics", "Backpack", "Messages", "Player Info", "Map Zoom In", "Map Zoom Out", "Map Bigger", "Map Smaller", "Aim / Look", "HUD Clean", "Focus HUD", "Mouse Lock" };

	static T AddPart<T>(GameObject go) where T : Component
	{
		T part = go.AddComponent<T>();
		built.Add(part);
		Fill(part, go, 1);
		return part;
	}
}
