// The engine's part for the info box, the pause menu and the achievements window: the numbers the scene gives each of a panel's buttons, and the objects they share;
// and the buttons no field names.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class GameHost
{
	// Array elements whose part carries its own place in the array in a field ("Owner.field" -> the part and its field).
	static readonly Dictionary<string, (Type part, string field)> Numbered = new Dictionary<string, (Type, string)>
	{
		{ "InfoBox.TheButtons", (typeof(ControllerButtonController), "ButtonType") },
		{ "EscMenu.EscMenuButtons", (typeof(EscMenuButton), "ButtonType") },
	};

	static void Number()
	{
		foreach (KeyValuePair<string, (Type part, string field)> n in Numbered)
		{
			string[] key = n.Key.Split('.');
			foreach (Component owner in built.Where(c => c && c.GetType().Name == key[0]).ToArray())
			{
				IList list = (IList)owner.GetType().GetField(key[1]).GetValue(owner);
				for (int i = 0; i < list.Count; i++)
				{
					Component part = ((Component)list[i]).GetComponent(n.Value.part);
					part.GetType().GetField(n.Value.field).SetValue(part, i);
				}
			}
		}
		// The pause menu's quit label is its quit button's text.
		foreach (EscMenu esc in built.OfType<EscMenu>()) esc.QuitGameButton = esc.EscMenuButtons[EscMenu.BUTTONS.QUIT_GAME].Text;
		// The achievement items go in the window's list.
		foreach (Achievements a in built.OfType<Achievements>()) a.TheAchievementistContainer = a.TheAchievementsWindow.AchievementListContainer;
	}

	// The UI's colours (0xRRGGBBAA): the orange of a highlight or a got achievement, the green of outlines and links, the greys of what is
	// locked or disabled, the reds of the pirate and of warnings.
	static readonly Dictionary<string, uint> Colours = new Dictionary<string, uint>
	{
		{ "OrangeDarkColor", 0x803C12FF }, { "OrangeMediumColor", 0xC85F1CFF }, { "OrangeLightColor", 0xFF7823FF }, { "OrangeDisabledColor", 0x803C1280 },
		{ "BackgroundLightColor", 0x283824FF }, { "BackgroundDarkColor", 0x162014FF }, { "BackgroundVeryDarkColor", 0x0A100AFF },
		{ "BackgroundNewMsgLightColor", 0x783C14FF }, { "BackgroundNewMsgDarkColor", 0x46230CFF },
		{ "FossilFillLightColor", 0x9AC171A0 }, { "FossilFillDarkColor", 0x4D6139A0 }, { "FossilFillAmtWhiteLightColor", 0xFFFFFFFF }, { "FossilFillAmtWhiteDarkColor", 0xB4B4B4FF },
		{ "FossilOutlineAmtColor", 0x9AC171FF }, { "GreenColor", 0x9AC171FF }, { "GreenDisabledColor", 0x4D6139FF }, { "GreenDisabledColor2", 0x9AC17150 }, { "GreenHudOutlineColor", 0x9AC17180 },
		{ "ButtonDisableColor", 0x5A5A5AFF }, { "ButtonDisableColor2", 0x3C3C3CFF }, { "KeyBindingControllerPanelDisabledColor", 0x5A5A5A80 },
		{ "PirateTextLightColor", 0xFC462EFF }, { "PirateTextDarkColor", 0xBA0000FF }, { "GameDiffSelectedColor", 0xFBB622FF },
		{ "DeviceAlertEmptyLightColor", 0xFC462EFF }, { "DeviceAlertEmptyDarkColor", 0xBA0000FF }, { "TextWarningDark", 0xBA0000FF }, { "TeleportDeathColor", 0xBA0000FF },
		{ "TeleporterLockedButtonTextColor", 0x787878FF }, { "TeleporterLockedButtonTextLightColor", 0xAAAAAAFF }, { "TeleportTextColorTerratorLevel", 0x8DB5FFFF },
		{ "AchievementTextGrey", 0x808080FF }, { "AchievementTextGreyHighlight", 0xB0B0B0FF },
	};

	static void SetColours()
	{
		GUIController gui = UIRoot.GetComponent<GUIController>();
		foreach (KeyValuePair<string, uint> c in Colours)
			typeof(GUIController).GetField(c.Key).SetValue(gui, (Color)new Color32((byte)(c.Value >> 24), (byte)(c.Value >> 16), (byte)(c.Value >> 8), (byte)c.Value));
	}

	// Buttons no field names: the start error's cover is a button that closes the game; the HUD's backpack button sits beside the backpack, the item info's close button in the info.
	static void AddButtons()
	{
		GUIController gui = UIRoot.GetComponent<GUIController>();
		gui.ClickToCloseError.AddComponent<Button>().onClick.AddListener(gui.ClickToCloseError.GetComponent<ClickToCloseGameError>().CloseGameError);
		GUI_Hud hud = gui._TheHud.GetComponent<GUI_Hud>();
		GameObject backpack = Child(hud.TheBackpackRef.transform.parent, "BackpackButton", true).gameObject;
		backpack.AddComponent<Image>();
		AddPart<GUI_BackpackButton>(backpack).TheText.text = "Backpack";
		BackpackItemInfo info = hud.TheBackpackRef.BackpackItemInfo;
		AddPart<BackpackItemInfoButton>(Child(info.transform, "CloseButton", true).gameObject);
	}
}
