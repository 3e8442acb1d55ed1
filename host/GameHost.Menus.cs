// The engine's part for the menus: the values and shared references their scene file sets, which no empty field can give.
using UnityEngine;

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
	}
}
