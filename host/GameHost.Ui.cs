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
