/*
 * Teleport button on the ship teleporter screen: it shows hover and selection through outline,
 * gradient and text colour. On press it either explains why teleporting is blocked or sends the
 * player to the selected planet. TeleportButtonPress checks in order: a lock reason (unless the
 * dev console override is set), then that a primary or secondary weapon is equipped, then whether
 * a mini map image exists, which opens the world map panel instead of teleporting. TeleportToWorld
 * saves the game, creates the world if no grid data exists and reloads the game into it.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ShipTeleportButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
	public Image OutLine;

	public Image Background;

	public TextMeshProUGUI TheText;

	public GameObject TheLock;

	public Image GradientImage;

	/// <summary>
	/// Keeps the light gradient after the pointer leaves while the button is selected.
	/// </summary>
	bool selected = false;

	public void OnPointerEnter(PointerEventData eventData)
	{
		OutLine.sprite = Globals.GUIController.Outline5px;
		GradientImage.material = Globals.GUIController.MatGradientUILight;
		// Text colour follows whether the teleporter's lock icon is visible in the hierarchy.
		if (Globals.ShipTeleporter.TeleportButton.TheLock.activeInHierarchy)
        {
			TheText.color = Globals.GUIController.TeleporterLockedButtonTextLightColor;
		}
        else
        {
			TheText.color = Globals.GUIController.OrangeLightColor;
		}
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		OutLine.sprite = Globals.GUIController.Outline2px;
		if (Globals.ShipTeleporter.TeleportButton.TheLock.activeInHierarchy)
		{
			TheText.color = Globals.GUIController.TeleporterLockedButtonTextColor;
		}
		else
		{
			TheText.color = Globals.GUIController.OrangeMediumColor;
		}

		if (!selected)
		{
			GradientImage.material = Globals.GUIController.MatGradientUI;
		}
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		if (eventData.button == PointerEventData.InputButton.Left)
		{
			Globals.ShipTeleporter.ChangeTabGroup(Consts.INVENT.TAB_TELEPORTER_BUTTONS);
			TeleportButtonPress();
		}
	}

    public void UnSelectItem()
    {
        OutLine.color = Globals.GUIController.GreenColor;
		GradientImage.material = Globals.GUIController.MatGradientUI;
		selected = false;
	}

	public void SelectItem()
	{
		OutLine.color = Globals.GUIController.OrangeLightColor;
		GradientImage.material = Globals.GUIController.MatGradientUILight;
		// Passes the negated button type and -1 as the item id, so the info box shows the button
		// rather than an item.
		Globals.ShipTeleporter.UpdateInfoBoxItem(-Consts.INVENT.TYPE_TELEPORTER_BUTTONS, -1);
		selected = true;
	}

	public void TeleportButtonPress()
	{
		TeleportButtonPress(false);
	}

	public void TeleportButtonPress(bool noSound)
    {
		if (!noSound)
        {
			Globals.SoundController.PlaySound(Consts.AUDIO.SFX_TELEPORT_DOWN_BUTTON);
		}

		if (!Globals.ShipTeleporter.DEVCONSOLE_UnlockTeleporters && Globals.ShipTeleporter.TeleportLockReason != -1)
        {

			string Message = "";
			int TeleportLockPerson = Globals.ShipTeleporter.TeleportLockPerson;
			int TeleportLockReason = Globals.ShipTeleporter.TeleportLockReason;

			// Only the token lock reason fills the message, naming the previous planet; any other
			// reason shows an empty message.
			if (TeleportLockReason == Consts.TELEPORTER.LOCK_REASON_TOKENS)
			{
				Message = String.Format("This planet is not available to teleport to. " +
				"We need to collect all the Teleporter tokens on {0} before this planet is unlocked.",
					Consts.INVENT.ITEM_PLANET_TEXT.DESC[Globals.ShipTeleporter.GetPrevPlanet(Globals.ShipTeleporter.SelectedPlanetID)]);
			}

			// The OK action does nothing, and TeleportLockPerson is passed along to the dialog.
			Globals.GUIController.DisplayModalInfo(Message, new string[] { "OK" }, new Action[] { () =>
			{ return; } }, Consts.MODALDIALOG.DISPLAY, Consts.MODALDIALOG.CLOSE, TeleportLockPerson);
		}
        else if (Globals.DataStoreGeneral.Customize.CurrPrimaryGun == Consts.INVENT.ITEM_NAMES.WEAPONPRI.NONE && 
				Globals.DataStoreGeneral.Customize.CurrSecondaryGun == Consts.INVENT.ITEM_NAMES.WEAPONSEC.NONE)
        {
			Globals.GUIController.DisplayModalInfo("You can't send down a poor Alien without a weapon.<br>Please select one before teleporting.", new string[] { "OK" }, new Action[] { () =>
				{ return; } }, Consts.MODALDIALOG.DISPLAY, Consts.MODALDIALOG.CLOSE, 0);
		}
		else
		{
			// The world ID comes from the ShipPlanet at container index SelectedPlanet; a stored
			// mini map for that world and level opens the world map panel instead of a direct
			// teleport.
			int worldID = Globals.ShipTeleporter.PlanetContainer.transform.GetChild(Globals.ShipTeleporter.SelectedPlanet).GetComponent<ShipPlanet>().PlanetID;
			if (Globals.DataStoreDB.ExistsMiniMapPNG(Globals.DataStoreGeneral.CurrGameID, worldID, Globals.GUIController.ComeFromAuraTerratorLevel(worldID)))
            {
				Globals.GUIController.DisplayPanel(Consts.PANELS.WORLD_MAP);
			}
            else
			{
				TeleportToWorld();
			}
		}
	}

    public void TeleportToWorld()
    {
		int worldID = Globals.ShipTeleporter.PlanetContainer.transform.GetChild(Globals.ShipTeleporter.SelectedPlanet).GetComponent<ShipPlanet>().PlanetID;
		// Saves before any world is created or loaded.
		Globals.ShipComputer.SaveGame();

		if (!Globals.DataStoreDB.GameGridDataExists(Globals.DataStoreGeneral.CurrGameID, worldID))
		{
			Globals.DataStoreDB.CreateNewWorld(Globals.DataStoreGeneral.CurrGameID, worldID);

			// World 0 also gets a second world built with IsTerratorLevel set, and the flag is
			// cleared again afterwards.
			if (worldID == 0)
			{
				Globals.DataStoreGeneral.IsTerratorLevel = true;
				Globals.DataStoreDB.CreateNewWorld(Globals.DataStoreGeneral.CurrGameID, worldID);
				Globals.DataStoreGeneral.IsTerratorLevel = false;
			}
		}

		// The current world and the loading flag are set before the game reloads from CurrGameID.
		Globals.DataStoreGeneral.CurrWorldID = worldID;
		Globals.DataStoreGeneral.LoadingWorld = true;

		Globals.GUIController.LoadGameFromID(Globals.DataStoreGeneral.CurrGameID);
	}
}
