// The ship computer's inventory, network and dialogue pieces: the objects their prefabs hold, as the engine's asset database has them.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class GameHost
{
	// Fields holding a prefab the code instantiates (named without "prefab").
	static readonly HashSet<string> PrefabFields = new HashSet<string> { "ShipInventory.ShipInvItem", "ShipInventory.ShipInvItemFiller", "ShipNetwork.ShipMsgItem" };

	// The inventory's tabs show their scroll views' contents; the animal tab holds an item per animal with a place per fossil, the relic row an item per relic.
	static void WireShipPanels()
	{
		// The network's one tab (DataStorePirateMessages.PSCREENS), unless the table already gave it.
		ShipNetwork network = (ShipNetwork)built.Find(c => c is ShipNetwork);
		// Only an empty array is replaced; tabs the table already supplied are kept as they are.
		if (network.TabScrollViews.Length == 0)
		{
			// One slot, so index 0 below exists on both paths.
			network.TabScrollViews = new ShipNetTabScrollView[1];
			Fill(network, network.gameObject, 1);
		}
		// Its message list shows as the panel loads.
		network.TabScrollViews[0].gameObject.SetActive(true);
		// Both the tab and its content are switched on; either one left off hides the list.
		network.TabScrollViews[0].ScrollViewContent.SetActive(true);
		// The wheel's pulse waits, switched off, for its StartEffect.
		foreach (WheelButton button in built.OfType<WheelButton>()) button.TheText.GetComponent<ImagePulse>().enabled = false;
		// The wheel's fader dissolves by its material.
		WheelController wheel = (WheelController)built.Find(c => c is WheelController);
		wheel.fader.GetComponent<Image>().material = (Material)Blank(typeof(Material), "Dissolve");
		// ShipComputer.UpdateEnergy pulses the customize panel's energy too.
		ShipCustomize customize = (ShipCustomize)built.Find(c => c is ShipCustomize);
		// Checked first so that a prefab already carrying a TextPulse doesn't get a second one.
		if (customize.EnergyTotal.GetComponent<TextPulse>() == null) customize.EnergyTotal.gameObject.AddComponent<TextPulse>();
		ShipInventory inv = (ShipInventory)built.Find(c => c is ShipInventory);
		// The inventory panel lays its tabs out in a row; the return trip's flying icons dissolve by their material.
		inv.gameObject.AddComponent<HorizontalLayoutGroup>();
		foreach (Transform icon in ((ShipInvBackpack)built.Find(c => c is ShipInvBackpack)).TheIcons) icon.GetComponent<RawImage>().material = (Material)Blank(typeof(Material), "Dissolve");
		// Its tab buttons and the first tab's list stand shown (a tab's items select their first as they first show).
		for (int i = 0; i < inv.TabScrollViews.Length; i++)
		{
			// TabScrollViewsContent and TabButtons are indexed by the same i, so both need at
			// least as many slots as TabScrollViews.
			inv.TabScrollViewsContent[i] = inv.TabScrollViews[i].ScrollViewContent;
			inv.TabScrollViewsContent[i].SetActive(true);
			// Only tab 0 starts visible.
			inv.TabScrollViews[i].gameObject.SetActive(i == 0);
			inv.TabButtons[i].TabID = i;
			// Every button gets the same full list of tab objects, in tab order.
			inv.TabButtons[i].Tabs = inv.TabScrollViews.Select(t => t.gameObject).ToArray();
			inv.TabButtons[i].gameObject.SetActive(true);
		}
		// Each tab's main item type (ShipInventory's tab groups: minerals, fertilisers, gases, artefacts, animals).
		int[] tabTypes = { 2, 8, 9, 4, 20 };
		// There are five types, so TabScrollViews needs at least five entries; index 4 is the
		// animal tab filled below.
		for (int i = 0; i < tabTypes.Length; i++) inv.TabScrollViews[i].TabMainItemType = tabTypes[i];
		// 12 animals of 9 fossil places each gives 108 sub-items under tab 4.
		for (int a = 0; a < 12; a++)
		{
			ShipInvItem animal = Object.Instantiate(inv.ShipInvItem, inv.TabScrollViewsContent[4].transform).GetComponent<ShipInvItem>();
			animal.name = "Animal (" + a + ")";
			animal.ShipInvTabScrollView = inv.TabScrollViews[4];
			animal.ShipInvSubItem = new ShipInvSubItem[9];
			for (int f = 0; f < animal.ShipInvSubItem.Length; f++)
			{
				GameObject place = new GameObject("Fossil (" + f + ")", typeof(RectTransform));
				place.transform.SetParent(animal.transform, false);
				animal.ShipInvSubItem[f] = place.AddComponent<ShipInvSubItem>();
				Fill(animal.ShipInvSubItem[f], place, 1);
				// Each place points back to its animal and to the same tab as the animal.
				animal.ShipInvSubItem[f].ShipInvItem = animal;
				animal.ShipInvSubItem[f].ShipInvTabScrollView = inv.TabScrollViews[4];
			}
			// Keyboard order is plain index order, 0 to 8.
			animal.ShipInvSubItemKeyboardOrder = Enumerable.Range(0, animal.ShipInvSubItem.Length).ToArray();
		}
		// The slide shows: an image per slide under each show's image; the text box is the next button, beside it the skip button.
		DialogSlideShow slides = (DialogSlideShow)built.Find(c => c is DialogSlideShow);
		// TEXT needs an entry for each slide show image; show t gets one slide per text in
		// TEXT[t].
		for (int t = 0; t < slides.Images.Length; t++)
			for (int i = 0; i < Consts.UI_INFO.GAME_MSGS.DIALOG_SLIDE.TEXT[t].Length; i++)
			{
				GameObject slide = new GameObject("Slide (" + i + ")", typeof(RectTransform));
				slide.transform.SetParent(slides.Images[t].transform, false);
				slide.AddComponent<Image>();
			}
		slides.SkipBut.GetComponent<DialogSlideShowButton>().ButtonType = DialogSlideShow.BUTTONS.SKIP;
		// The dialogue's close button.
		((ShipDialogue)built.Find(c => c is ShipDialogue)).TheCloseButton.GetComponent<ShipDialogueButton>().ButtonType = ShipDialogue.BUTTONS.CLOSE;
		// Four relic items go under the relic row.
		for (int r = 0; r < 4; r++)
		{
			GameObject relic = new GameObject("Relic (" + r + ")", typeof(RectTransform));
			relic.transform.SetParent(inv.RelicItems.transform, false);
			Fill(relic.AddComponent<ShipRelicItem>(), relic, 1);
		}
		// The rows of the weapons and upgrades an item goes into: a build item for each of the customize panel's weapons and upgrades.
		foreach (BuildItem weapon in FirstChildren<BuildItem>(inv.BuildingWeaponsContainer, 0, CustWeapons)) weapon.gameObject.AddComponent<Image>();
		foreach (BuildItem upgrade in FirstChildren<BuildItem>(inv.BuildingUpgradesContainer, 0, CustGridBoxes.Sum(b => b.count))) upgrade.gameObject.AddComponent<RawImage>();
		// The relic row is shown in the prefab; the frame over the relic selected is tinted.
		inv.RelicItems.SetActive(true);
		inv.RelicSelectedItemOverlay.AddComponent<Image>();
	}
}
