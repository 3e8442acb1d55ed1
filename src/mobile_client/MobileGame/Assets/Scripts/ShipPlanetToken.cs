/*
 * Manages a row of teleporter token slots for the selected planet. PopulateTokens fills the child
 * ShipPlanetTokenItem objects with the matching tokens, KeyBoardCheck moves the selection between
 * them with arrow, WASD, Home and End keys, and DoTokenAnim flies a token into slot 10 and then
 * runs the unlock sequence. Selection state lives here in SelectedItem and MouseOverItem, but the
 * items write it themselves when they are selected or hovered. Children are addressed by index, so
 * each item's InternalID must match its position under this transform.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ShipPlanetToken : MonoBehaviour, IPointerClickHandler
{
	/// <summary>
	/// Overlay moved under whichever slot is selected, for every slot except InternalID 10;
	/// SelectedItemOverlay2 takes that role for slot 10.
	/// </summary>
	public GameObject SelectedItemOverlay;
	public GameObject SelectedItemOverlay2;
	/// <summary>
	/// Image that DoTokenAnim flies from the wheel button to slot 10; it is hidden again at the end
	/// of the animation.
	/// </summary>
	public GameObject TokenAnimation;

	/// <summary>
	/// Child index (the slot's InternalID) of the selected slot, or -1 when none is selected;
	/// written by ShipPlanetTokenItem.SelectItem and DeSelectItem.
	/// </summary>
	public int SelectedItem = -1;

	/// <summary>
	/// Child index under the pointer, or -1; kept by the slots' pointer handlers so that a
	/// deselected slot can return to its hover look.
	/// </summary>
	public int MouseOverItem = -1;

	public int TabGroup = 0;

	/// <summary>
	/// Auto-repeat timing for held navigation keys, reset on every new key press and read by
	/// AutoRepeatDelay.
	/// </summary>
	float keyDownStartTime = -1;
	float autoRepeatLastTime = -1;
	bool autoRepeatDoneOne = false;

	/// <summary>
	/// With nothing selected, highlighting selects the first slot; with a selection, it reselects
	/// or deselects that slot. Turning highlight off with nothing selected does nothing.
	/// </summary>
	public void HighLightGroup(bool highlight)
	{
		if (SelectedItem == -1 && highlight)
		{
			transform.GetChild(0).GetComponent<ShipPlanetTokenItem>().SelectItem();
		}
		else if (SelectedItem != -1)
		{
			if (highlight)
			{
				transform.GetChild(SelectedItem).GetComponent<ShipPlanetTokenItem>().SelectItem();
			}
			else
			{
				transform.GetChild(SelectedItem).GetComponent<ShipPlanetTokenItem>().DeSelectItem();
			}
		}
	}

	/// <summary>
	/// Clicking the group outside a slot still switches the teleporter's active tab group.
	/// </summary>
	public void OnPointerClick(PointerEventData eventData)
	{
		Globals.ShipTeleporter.ChangeTabGroup(TabGroup);
	}

	public void KeyBoardCheck()
	{
		// A fresh press restarts the auto-repeat clock, so the first step happens at once.
		if (Globals.GUIController.InputNavUI_AnyKeyDown())
		{
			keyDownStartTime = Time.time;
			autoRepeatLastTime = Time.time;
			autoRepeatDoneOne = false;
		}

		// Counts every navigation key held, from raw keys and from the GUI controller's navigation
		// queries; movement below runs only when the total is exactly one, so held key
		// combinations do nothing.
		int keystate = 0;

		if (Input.anyKey)
		{
			if (Input.GetKey(KeyCode.LeftArrow)) { keystate++; }
			if (Input.GetKey(KeyCode.A)) { keystate++; }
			if (Input.GetKey(KeyCode.UpArrow)) { keystate++; }
			if (Input.GetKey(KeyCode.W)) { keystate++; }

			if (Input.GetKey(KeyCode.RightArrow)) { keystate++; }
			if (Input.GetKey(KeyCode.D)) { keystate++; }
			if (Input.GetKey(KeyCode.DownArrow)) { keystate++; }
			if (Input.GetKey(KeyCode.S)) { keystate++; }

			if (Input.GetKey(KeyCode.Home)) { keystate++; }
			if (Input.GetKey(KeyCode.End)) { keystate++; }
		}

		if (Globals.GUIController.InputNavUI_GetKey(KeyCode.RightArrow, true)) { keystate++; }
		if (Globals.GUIController.InputNavUI_GetKey(KeyCode.DownArrow, true)) { keystate++; }
		if (Globals.GUIController.InputNavUI_GetKey(KeyCode.UpArrow, true)) { keystate++; }
		if (Globals.GUIController.InputNavUI_GetKey(KeyCode.LeftArrow, true)) { keystate++; }

		if (keystate == 1)
		{
			if (Globals.GUIController.InputNavUI_GetKey(KeyCode.RightArrow) || Globals.GUIController.InputNavUI_GetKey(KeyCode.DownArrow))
			{
				if (AutoRepeatDelay())
				{
					int selectedItem = SelectedItem;

					// Wraps forward: past slot 10, or past slot 9 when SelectedPlanetID is 0,
					// selectedItem becomes -1 so that -1 + 1 selects child 0.
					if ((SelectedItem == 10) || (Globals.ShipTeleporter.SelectedPlanetID == 0 && SelectedItem == 9))
					{
						selectedItem = -1;
					}

					transform.GetChild(selectedItem + 1).GetComponent<ShipPlanetTokenItem>().SelectItem();
				}
			}

			if (Globals.GUIController.InputNavUI_GetKey(KeyCode.LeftArrow) || Globals.GUIController.InputNavUI_GetKey(KeyCode.UpArrow))
			{
				if (AutoRepeatDelay())
				{
					int selectedItem = SelectedItem;
					// Wraps backward from slot 0: it goes to child 9 when SelectedPlanetID is 0
					// and to child 10 otherwise, by subtracting one from 10 or 11.
					if (SelectedItem == 0)
					{
                        if (Globals.ShipTeleporter.SelectedPlanetID == 0)
                        {
                            selectedItem = 10;
                        }
                        else
                        {
                            selectedItem = 11;
                        }
					}

					transform.GetChild(selectedItem - 1).GetComponent<ShipPlanetTokenItem>().SelectItem();
				}
			}

			// Home jumps to the first slot; End jumps to slot 10 only when SelectedPlanetID is not
			// 0, which matches the wrap range above.
			if (Input.GetKeyDown(KeyCode.Home))
            {
				transform.GetChild(0).GetComponent<ShipPlanetTokenItem>().SelectItem();
			}

            if (Globals.ShipTeleporter.SelectedPlanetID != 0 && 
				Input.GetKeyDown(KeyCode.End))
            {
				transform.GetChild(10).GetComponent<ShipPlanetTokenItem>().SelectItem();
			}
		}
	}

	/// <summary>
	/// The first call after a press passes; after that, a held key passes only once 0.5 s have gone
	/// since the press and 0.1 s since the last pass. For a press at 0 s, calls pass at 0, fail at
	/// 0.3, pass at 0.55, fail at 0.6 and pass at 0.66.
	/// </summary>
	bool AutoRepeatDelay()
	{
		bool valid = (!autoRepeatDoneOne) ||
			(autoRepeatDoneOne && Time.time - keyDownStartTime > 0.5f && Time.time - autoRepeatLastTime > 0.1f);

		if (valid)
		{
			autoRepeatDoneOne = true;
			autoRepeatLastTime = Time.time;
		}

		return valid;
	}

	/// <summary>
	/// Tokens whose ItemDistribution has the bit for planet set go to consecutive children in
	/// inventory order, and each gets its ItemID, InternalID, pulse effect and icon. Children past
	/// the last match keep their earlier values. Afterwards the last filled child is hidden for
	/// planet 0 and shown otherwise: with five matches, children 0–4 are filled and child 4 is the
	/// one toggled.
	/// </summary>
	public void PopulateTokens(int planet)
	{
		int loopHack = 0;
		for (int i = 0; i < Globals.DataStoreInventory.GetItemsCount(Consts.INVENT.TYPE_TELEPORTER_TOKENS); i++)
		{
			if (Utils.IsBitSet(Globals.DataStoreInventory.GetItem(Consts.INVENT.TYPE_TELEPORTER_TOKENS, i).ItemDistribution, planet))
			{
				transform.GetChild(loopHack).GetComponent<ShipPlanetTokenItem>().ItemID = i;
				transform.GetChild(loopHack).GetComponent<ShipPlanetTokenItem>().InternalID = loopHack;

				// Tokens with NewItems pulse; the others stop pulsing.
				if (Globals.DataStoreInventory.GetItem(Consts.INVENT.TYPE_TELEPORTER_TOKENS, i).NewItems == 0)
				{
					transform.GetChild(loopHack).GetComponent<ShipPlanetTokenItem>().ItemIcon.GetComponent<ImageRawPulse>().StopEffect();
				}
				else
				{
					transform.GetChild(loopHack).GetComponent<ShipPlanetTokenItem>().ItemIcon.GetComponent<ImageRawPulse>().StartEffect();
				}

				Globals.DataStoreInventory.SetItemIconDetails(Consts.INVENT.TYPE_SHIP_INVENTORY, 
					Consts.INVENT.TYPE_TELEPORTER_TOKENS, i, 
					transform.GetChild(loopHack).GetComponent<ShipPlanetTokenItem>().ItemIcon);

				loopHack++;
			}
		}

		if (planet == 0)
		{
			transform.GetChild(loopHack - 1).gameObject.SetActive(false);
		}
		else
		{
			transform.GetChild(loopHack - 1).gameObject.SetActive(true);
		}
	}

	public IEnumerator DoTokenAnim()
	{
		float t = 0.0f;
		// Start and end points are converted into main canvas space, minus this group's local y,
		// before they are used as anchoredPosition.
		Vector2 lerpFrom = Globals.GUIController.mainCanvas.transform.InverseTransformPoint(
            Globals.ShipComputer.TheWheelController.transform.GetChild(1).GetComponent<WheelButton>().TheText.GetComponent<RectTransform>().position) -
			new Vector3(0, GetComponent<RectTransform>().localPosition.y);
		Vector2 lerpTo = Globals.GUIController.mainCanvas.transform.InverseTransformPoint(transform.GetChild(10).transform.position) -
			new Vector3(0, GetComponent<RectTransform>().localPosition.y);

		int tokenID = 0;

		// Uses the icon of the LAST_TOKEN entry for the selected planet; its sprite index picks
		// the cell in atlas 3.
		tokenID = Globals.DataStoreInventory.GetItem(Consts.INVENT.TYPE_TELEPORTER_TOKENS, Consts.INVENT.ITEM_NAMES.TELEPORTER_TOKENS.LAST_TOKEN[Globals.ShipTeleporter.SelectedPlanetID]).IconSprite;

		Rect uvr = TokenAnimation.GetComponent<RawImage>().uvRect;

		// The UV rect for that cell steps by one cell including the border in column and row, adds
		// one pixel's UV size, and spans one cell in width and height.
		uvr.x = Consts.SPRITES.ATLAS_ONE_UV_UNIT_INC_BORDER[3] * ((((tokenID / Consts.SPRITES.ATLAS_SIZE_IN_SPRITES[3]) % 1.0f) * Consts.SPRITES.ATLAS_SIZE_IN_SPRITES[3])) + 
			Consts.SPRITES.ATLAS_ONE_PIXEL_UV_SIZE[3];
		uvr.y = Consts.SPRITES.ATLAS_ONE_UV_UNIT_INC_BORDER[3] * (int)(tokenID / Consts.SPRITES.ATLAS_SIZE_IN_SPRITES[3]) +
			Consts.SPRITES.ATLAS_ONE_PIXEL_UV_SIZE[3];
		uvr.width = Consts.SPRITES.ATLAS_ONE_UV_UNIT[3];
		uvr.height = Consts.SPRITES.ATLAS_ONE_UV_UNIT[3];
		TokenAnimation.GetComponent<RawImage>().uvRect = uvr;
		TokenAnimation.GetComponent<RectTransform>().anchoredPosition = lerpFrom;

		// The token starts fully dissolved; the loop below takes the shader value from 1 to 0 at
		// 1.5 per second, which takes about 0.67 s.
		TokenAnimation.GetComponent<RawImage>().material.SetFloat("_DissolvePercentage", 1);

		TokenAnimation.gameObject.SetActive(true);

		t = 1;
		while (t > 0.0f)
		{
			t -= Time.deltaTime * 1.5f;
			if (t < 0) { t = 0;  }
			TokenAnimation.GetComponent<RawImage>().material.SetFloat("_DissolvePercentage", t);
			yield return null;
		}

		// The token then flies along a cubic Bezier whose control points sit 500 units above the
		// start and 200 above the end, also over about 0.67 s.
		t = 0;
		while (t < 1)
		{
			t += Time.deltaTime * 1.5f;
			if (t > 1) { t = 1; }
			TokenAnimation.GetComponent<RectTransform>().anchoredPosition = Utils.CubeBezier3(lerpFrom, lerpFrom + new Vector2(0, 500), lerpTo + new Vector2(0, 200), lerpTo, t);
			yield return null;
		}

		Globals.SoundController.PlaySound(Consts.AUDIO.SFX_TELEPORTER_TOKEN_ADDED);

		// Waits for the unlock animation on the planet container child after SelectedPlanet before
		// it refreshes the slots, the locks and the dialogue.
		yield return StartCoroutine(Globals.ShipTeleporter.PlanetContainer.transform.GetChild(Globals.ShipTeleporter.SelectedPlanet+1).GetComponent<ShipPlanet>().UnLockPlanetAnim());

		yield return new WaitForSeconds(0.4f);

		PopulateTokens(Globals.ShipTeleporter.SelectedPlanetID);

		TokenAnimation.SetActive(false);

		Globals.ShipTeleporter.SetPlanetLocks();

		// Three planets bring up a dialogue panel and a message; any other planet shows nothing
		// extra.
		switch (Globals.ShipTeleporter.SelectedPlanetID)
		{
			case Consts.PLANETS.PALIIS:
				Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", Consts.GAMEPLAY.BORING_ACONVERSATIONS_ALIEN_PORTAL_PALIIS);
				Globals.DataStorePirateMessages.IssueMsg(Consts.PIRATEMSG.TELEPORTER_TOKENS_45_PALIIS);
				break;
			case Consts.PLANETS.GRESHKO:
				Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", Consts.GAMEPLAY.BORING_ACONVERSATIONS_ALIEN_PORTAL_GRESHKO);
				Globals.DataStorePirateMessages.IssueMsg(Consts.PIRATEMSG.TELEPORTER_TOKENS_46_GRESHKO); 
				break;
			case Consts.PLANETS.URSUUL:
				Globals.GUIController.DisplayPanelArgs("MSG_DIALOGUE", Consts.GAMEPLAY.BORING_ACONVERSATIONS_ALIEN_PORTAL_URSUUL);
				Globals.DataStorePirateMessages.IssueMsg(Consts.PIRATEMSG.TELEPORTER_TOKENS_47_URSUUL);
				break;
			default:
				break;

		}

		// Ends by selecting the same planet child that ran the unlock animation.
		Globals.ShipTeleporter.PlanetContainer.transform.GetChild(Globals.ShipTeleporter.SelectedPlanet + 1).GetComponent<ShipPlanet>().SelectItem();
	}
}
